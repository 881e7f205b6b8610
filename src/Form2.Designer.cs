namespace SQLTool
{
	partial class Form2
	{
		private DevComponents.DotNetBar.PanelEx panel;
		private DevComponents.DotNetBar.Controls.TextBoxX tbSql;
		private DevComponents.DotNetBar.ButtonX btnExecute;
		private System.Windows.Forms.DataGridView dgvResult;
		private DevComponents.DotNetBar.LabelX lblMessage;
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
			this.tbSql = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.btnExecute = new DevComponents.DotNetBar.ButtonX();
			this.dgvResult = new System.Windows.Forms.DataGridView();
			this.lblMessage = new DevComponents.DotNetBar.LabelX();
			this.panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvResult)).BeginInit();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.CanvasColor = System.Drawing.SystemColors.Control;
			this.panel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panel.Controls.Add(this.tbSql);
			this.panel.Controls.Add(this.btnExecute);
			this.panel.Controls.Add(this.dgvResult);
			this.panel.Controls.Add(this.lblMessage);
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(784, 561);
			this.panel.TabIndex = 0;
			// 
			// tbSql
			// 
			this.tbSql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSql.Border.Class = "TextBoxBorder";
			this.tbSql.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.tbSql.Location = new System.Drawing.Point(12, 12);
			this.tbSql.Multiline = true;
			this.tbSql.Name = "tbSql";
			this.tbSql.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbSql.Size = new System.Drawing.Size(760, 180);
			this.tbSql.TabIndex = 0;
			this.tbSql.WordWrap = false;
			// 
			// btnExecute
			// 
			this.btnExecute.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnExecute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExecute.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnExecute.Location = new System.Drawing.Point(692, 200);
			this.btnExecute.Name = "btnExecute";
			this.btnExecute.Size = new System.Drawing.Size(80, 25);
			this.btnExecute.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnExecute.TabIndex = 1;
			this.btnExecute.Text = "执行";
			this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
			// 
			// dgvResult
			// 
			this.dgvResult.AllowUserToAddRows = false;
			this.dgvResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.dgvResult.Location = new System.Drawing.Point(12, 233);
			this.dgvResult.Name = "dgvResult";
			this.dgvResult.ReadOnly = true;
			this.dgvResult.Size = new System.Drawing.Size(760, 290);
			this.dgvResult.TabIndex = 2;
			// 
			// lblMessage
			// 
			this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblMessage.Location = new System.Drawing.Point(12, 529);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(760, 23);
			this.lblMessage.TabIndex = 3;
			// 
			// Form2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 561);
			this.Controls.Add(this.panel);
			this.Name = "Form2";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Command";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form2_FormClosed);
			this.panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvResult)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
