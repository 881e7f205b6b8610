// Stand-in for the OpaqueLayer library, which no registry here serves: a translucent layer that
// covers a control and takes its clicks until it is hidden.
using System.Drawing;
using System.Windows.Forms;

namespace OpaqueLayer
{
    public class OpaqueCommand
    {
        private Layer _Layer;

        /// <summary>
        /// Covers control with a black layer of the given alpha (0 to 255), with a loading text
        /// when showLoadingImage is true.
        /// </summary>
        public void ShowOpaqueLayer(Control control, int alpha, bool showLoadingImage)
        {
            if (_Layer == null)
            {
                _Layer = new Layer { Alpha = alpha, ShowLoading = showLoadingImage, Dock = DockStyle.Fill };
                control.Controls.Add(_Layer);
            }
            _Layer.BringToFront();
            _Layer.Show();
        }

        public void HideOpaqueLayer()
        {
            if (_Layer != null) _Layer.Hide();
        }

        private class Layer : Control
        {
            public int Alpha;
            public bool ShowLoading;

            public Layer()
            {
                SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
                BackColor = Color.Transparent;
                Cursor = Cursors.WaitCursor;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                using (var brush = new SolidBrush(Color.FromArgb(Alpha, Color.Black)))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                if (ShowLoading)
                    TextRenderer.DrawText(e.Graphics, "加载中...", Font, ClientRectangle, Color.White,
                                          TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
