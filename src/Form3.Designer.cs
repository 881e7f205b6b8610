namespace SQLTool
{
	partial class Form3
	{
		private DevComponents.DotNetBar.PanelEx panel;
		private DevComponents.DotNetBar.Controls.TextBoxX tbDocument;
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panel = new DevComponents.DotNetBar.PanelEx();
			this.tbDocument = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.CanvasColor = System.Drawing.SystemColors.Control;
			this.panel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panel.Controls.Add(this.tbDocument);
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Padding = new System.Windows.Forms.Padding(12);
			this.panel.Size = new System.Drawing.Size(784, 561);
			this.panel.TabIndex = 0;
			// 
			// tbDocument
			// 
			this.tbDocument.Border.Class = "TextBoxBorder";
			this.tbDocument.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.tbDocument.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbDocument.Multiline = true;
			this.tbDocument.Name = "tbDocument";
			this.tbDocument.ReadOnly = true;
			this.tbDocument.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbDocument.TabIndex = 0;
			this.tbDocument.WordWrap = false;
			// 
			// Form3
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 561);
			this.Controls.Add(this.panel);
			this.Name = "Form3";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Document";
			this.Load += new System.EventHandler(this.Form3_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form3_FormClosed);
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
