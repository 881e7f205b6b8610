// Stand-in for DevComponents DotNetBar, a commercial control library that no registry here serves.
// It holds only the types and members that SQLTool uses. Each control is its System.Windows.Forms
// counterpart; members that only change looks are kept and otherwise ignored.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eStyle { Office2007VistaGlass }
    public enum eDotNetBarStyle { StyleManagerControlled }
    public enum eColorSchemePart { PanelBackground, PanelBackground2, PanelBorder, PanelText }
    public enum eBorderType { SingleLine }
    public enum eCornerType { Square }
    public enum eButtonColor { OrangeWithBackground }

    /// <summary>
    /// Sets the colour scheme of the program's windows: ManagerColorTint tints the background of
    /// every PanelEx that it controls in the open windows.
    /// </summary>
    public class StyleManager : Component
    {
        private Color _ManagerColorTint = Color.Empty;

        public StyleManager(IContainer container)
        {
            container.Add(this);
        }

        public eStyle ManagerStyle { get; set; }

        public Metro.ColorTables.MetroColorGeneratorParameters MetroColorParameters { get; set; }

        public Color ManagerColorTint
        {
            get { return _ManagerColorTint; }
            set
            {
                _ManagerColorTint = value;
                foreach (Form form in Application.OpenForms)
                    Tint(form.Controls);
            }
        }

        private void Tint(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                var panel = control as PanelEx;
                if (panel != null && panel.ColorSchemeStyle == eDotNetBarStyle.StyleManagerControlled)
                {
                    // Half the tint over the panel's own canvas colour.
                    Color c = panel.CanvasColor;
                    panel.BackColor = Color.FromArgb((c.R + _ManagerColorTint.R) / 2, (c.G + _ManagerColorTint.G) / 2, (c.B + _ManagerColorTint.B) / 2);
                }
                Tint(control.Controls);
            }
        }
    }

    /// <summary>
    /// Looks of a DotNetBar element; kept and ignored.
    /// </summary>
    public class ElementStyle
    {
        public string Class { get; set; }
        public eCornerType CornerType { get; set; }
        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
    }

    public class ColorEx
    {
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    public class RoundRectangleShapeDescriptor
    {
    }

    public class PanelEx : Panel
    {
        public Color CanvasColor { get; set; } = SystemColors.Control;
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
    }

    public class ButtonX : Button
    {
        private readonly ToolTip _ToolTip = new ToolTip();
        private string _Tooltip;

        public eButtonColor ColorTable { get; set; }
        public bool FocusCuesEnabled { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public RoundRectangleShapeDescriptor Shape { get; set; }

        public string Tooltip
        {
            get { return _Tooltip; }
            set { _Tooltip = value; _ToolTip.SetToolTip(this, value); }
        }
    }

    public class LabelX : Label
    {
        private StringAlignment _TextAlignment;
        private StringAlignment _TextLineAlignment;

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public StringAlignment TextAlignment
        {
            get { return _TextAlignment; }
            set { _TextAlignment = value; Align(); }
        }

        public StringAlignment TextLineAlignment
        {
            get { return _TextLineAlignment; }
            set { _TextLineAlignment = value; Align(); }
        }

        // ContentAlignment has one bit per cell of a 3×3 grid, four bits a row.
        private void Align()
        {
            TextAlign = (ContentAlignment)((1 << (int)_TextAlignment) << (4 * (int)_TextLineAlignment));
        }
    }
}

namespace DevComponents.DotNetBar.Metro.ColorTables
{
    public class MetroColorGeneratorParameters
    {
        // Metro colours only change looks.
        public MetroColorGeneratorParameters(Color canvasColor, Color baseColor)
        {
        }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class ComboBoxEx : ComboBox
    {
        public bool FocusCuesEnabled { get; set; }
        public eDotNetBarStyle Style { get; set; }

        // The designer sets DrawMode.OwnerDrawFixed, so the items are drawn here.
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    public class TextBoxX : TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();
    }
}

namespace DevComponents.Editors
{
    public class ComboItem
    {
        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
