namespace SQLTool
{
	partial class Form1
	{
		private DevComponents.DotNetBar.PanelEx panel;
		private DevComponents.DotNetBar.Controls.ComboBoxEx cbServer;
		private DevComponents.DotNetBar.LabelX labelX1;
		private System.Windows.Forms.PictureBox pbLog;
		private DevComponents.DotNetBar.Controls.TextBoxX tbPassword;
		private DevComponents.DotNetBar.Controls.TextBoxX tbUserID;
		private DevComponents.DotNetBar.Controls.ComboBoxEx cbIdentityVerification;
		private DevComponents.Editors.ComboItem comboItem1;
		private DevComponents.Editors.ComboItem comboItem2;
		private DevComponents.DotNetBar.ButtonX btnCancel;
		private DevComponents.DotNetBar.ButtonX btnConnection;
		private DevComponents.DotNetBar.ButtonX btnTestConnection;
		private DevComponents.DotNetBar.Controls.ComboBoxEx cbDatabase;
		public DevComponents.DotNetBar.ButtonX btnGetSQLDataSource;
		private System.Windows.Forms.PictureBox pb;
		private DevComponents.DotNetBar.Controls.ComboBoxEx cbType;
		private DevComponents.Editors.ComboItem comboItem3;
		private DevComponents.Editors.ComboItem comboItem4;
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.styleManager1 = new DevComponents.DotNetBar.StyleManager(this.components);
			this.panel = new DevComponents.DotNetBar.PanelEx();
			this.btnCancel = new DevComponents.DotNetBar.ButtonX();
			this.btnConnection = new DevComponents.DotNetBar.ButtonX();
			this.btnTestConnection = new DevComponents.DotNetBar.ButtonX();
			this.cbDatabase = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.tbPassword = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.tbUserID = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.cbIdentityVerification = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.comboItem1 = new DevComponents.Editors.ComboItem();
			this.comboItem2 = new DevComponents.Editors.ComboItem();
			this.cbServer = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.labelX1 = new DevComponents.DotNetBar.LabelX();
			this.pb = new System.Windows.Forms.PictureBox();
			this.btnGetSQLDataSource = new DevComponents.DotNetBar.ButtonX();
			this.pbLog = new System.Windows.Forms.PictureBox();
			this.cbType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.comboItem3 = new DevComponents.Editors.ComboItem();
			this.comboItem4 = new DevComponents.Editors.ComboItem();
			this.panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pb)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbLog)).BeginInit();
			this.SuspendLayout();
			// 
			// styleManager1
			// 
			this.styleManager1.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2007VistaGlass;
			this.styleManager1.MetroColorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(System.Drawing.Color.White, System.Drawing.Color.FromArgb(255, 163, 26));
			// 
			// panel
			// 
			this.panel.CanvasColor = System.Drawing.SystemColors.Control;
			this.panel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panel.Controls.Add(this.cbType);
			this.panel.Controls.Add(this.pb);
			this.panel.Controls.Add(this.btnGetSQLDataSource);
			this.panel.Controls.Add(this.btnCancel);
			this.panel.Controls.Add(this.btnConnection);
			this.panel.Controls.Add(this.btnTestConnection);
			this.panel.Controls.Add(this.cbDatabase);
			this.panel.Controls.Add(this.tbPassword);
			this.panel.Controls.Add(this.tbUserID);
			this.panel.Controls.Add(this.cbIdentityVerification);
			this.panel.Controls.Add(this.cbServer);
			this.panel.Controls.Add(this.labelX1);
			this.panel.Controls.Add(this.pbLog);
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(494, 522);
			this.panel.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panel.Style.GradientAngle = 90;
			this.panel.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnCancel.FocusCuesEnabled = false;
			this.btnCancel.Location = new System.Drawing.Point(332, 452);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 25);
			this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnConnection
			// 
			this.btnConnection.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnConnection.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnConnection.Enabled = false;
			this.btnConnection.FocusCuesEnabled = false;
			this.btnConnection.Location = new System.Drawing.Point(207, 452);
			this.btnConnection.Name = "btnConnection";
			this.btnConnection.Size = new System.Drawing.Size(80, 25);
			this.btnConnection.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnConnection.TabIndex = 7;
			this.btnConnection.Text = "确定";
			this.btnConnection.Click += new System.EventHandler(this.btnConnection_Click);
			// 
			// btnTestConnection
			// 
			this.btnTestConnection.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnTestConnection.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnTestConnection.FocusCuesEnabled = false;
			this.btnTestConnection.Location = new System.Drawing.Point(82, 452);
			this.btnTestConnection.Name = "btnTestConnection";
			this.btnTestConnection.Size = new System.Drawing.Size(80, 25);
			this.btnTestConnection.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnTestConnection.TabIndex = 6;
			this.btnTestConnection.Text = "测试连接";
			this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
			// 
			// cbDatabase
			// 
			this.cbDatabase.DisplayMember = "Text";
			this.cbDatabase.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbDatabase.Enabled = false;
			this.cbDatabase.FocusCuesEnabled = false;
			this.cbDatabase.FormattingEnabled = true;
			this.cbDatabase.ItemHeight = 15;
			this.cbDatabase.Location = new System.Drawing.Point(138, 397);
			this.cbDatabase.Name = "cbDatabase";
			this.cbDatabase.Size = new System.Drawing.Size(180, 21);
			this.cbDatabase.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbDatabase.TabIndex = 5;
			// 
			// tbPassword
			// 
			this.tbPassword.Border.Class = "TextBoxBorder";
			this.tbPassword.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.tbPassword.Location = new System.Drawing.Point(138, 355);
			this.tbPassword.MaxLength = 20;
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.PasswordChar = '*';
			this.tbPassword.Size = new System.Drawing.Size(267, 21);
			this.tbPassword.TabIndex = 4;
			// 
			// tbUserID
			// 
			this.tbUserID.Border.Class = "TextBoxBorder";
			this.tbUserID.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.tbUserID.Location = new System.Drawing.Point(138, 314);
			this.tbUserID.MaxLength = 20;
			this.tbUserID.Name = "tbUserID";
			this.tbUserID.Size = new System.Drawing.Size(267, 21);
			this.tbUserID.TabIndex = 3;
			// 
			// cbIdentityVerification
			// 
			this.cbIdentityVerification.DisplayMember = "Text";
			this.cbIdentityVerification.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbIdentityVerification.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbIdentityVerification.FocusCuesEnabled = false;
			this.cbIdentityVerification.FormattingEnabled = true;
			this.cbIdentityVerification.ItemHeight = 15;
			this.cbIdentityVerification.Items.AddRange(new object[] {
			this.comboItem1,
			this.comboItem2});
			this.cbIdentityVerification.Location = new System.Drawing.Point(138, 274);
			this.cbIdentityVerification.Name = "cbIdentityVerification";
			this.cbIdentityVerification.Size = new System.Drawing.Size(267, 21);
			this.cbIdentityVerification.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbIdentityVerification.TabIndex = 2;
			this.cbIdentityVerification.SelectedIndexChanged += new System.EventHandler(this.cbIdentityVerification_SelectedIndexChanged);
			// 
			// comboItem1
			// 
			this.comboItem1.Text = "SQL SERVER 身份验证";
			// 
			// comboItem2
			// 
			this.comboItem2.Text = "WINDOWS 身份验证";
			// 
			// cbServer
			// 
			this.cbServer.DisplayMember = "Text";
			this.cbServer.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbServer.FocusCuesEnabled = false;
			this.cbServer.FormattingEnabled = true;
			this.cbServer.ItemHeight = 15;
			this.cbServer.Location = new System.Drawing.Point(138, 233);
			this.cbServer.Name = "cbServer";
			this.cbServer.Size = new System.Drawing.Size(267, 21);
			this.cbServer.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbServer.TabIndex = 1;
			this.cbServer.Text = "127.0.0.1";
			// 
			// labelX1
			// 
			this.labelX1.BackgroundStyle.Class = "";
			this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.labelX1.Location = new System.Drawing.Point(3, 236);
			this.labelX1.Name = "labelX1";
			this.labelX1.Size = new System.Drawing.Size(108, 182);
			this.labelX1.TabIndex = 0;
			this.labelX1.Text = "服务器名称:\r\n\r\n\r\n身份证验证:\r\n\r\n\r\n登录名:\r\n\r\n\r\n密码:\r\n\r\n\r\n数据库:";
			this.labelX1.TextAlignment = System.Drawing.StringAlignment.Far;
			this.labelX1.TextLineAlignment = System.Drawing.StringAlignment.Near;
			// 
			// pb
			// 
			this.pb.Location = new System.Drawing.Point(12, 491);
			this.pb.Name = "pb";
			this.pb.Size = new System.Drawing.Size(470, 23);
			this.pb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pb.TabIndex = 11;
			this.pb.TabStop = false;
			this.pb.Click += new System.EventHandler(this.pb_Click);
			// 
			// btnGetSQLDataSource
			// 
			this.btnGetSQLDataSource.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnGetSQLDataSource.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnGetSQLDataSource.FocusCuesEnabled = false;
			this.btnGetSQLDataSource.Image = ((System.Drawing.Image)(resources.GetObject("btnGetSQLDataSource.Image")));
			this.btnGetSQLDataSource.Location = new System.Drawing.Point(405, 233);
			this.btnGetSQLDataSource.Name = "btnGetSQLDataSource";
			this.btnGetSQLDataSource.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
			this.btnGetSQLDataSource.Size = new System.Drawing.Size(24, 21);
			this.btnGetSQLDataSource.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnGetSQLDataSource.TabIndex = 9;
			this.btnGetSQLDataSource.Tooltip = "列出局域网内所有可用的服务器";
			this.btnGetSQLDataSource.Click += new System.EventHandler(this.btnGetSQLDataSource_Click);
			// 
			// pbLog
			// 
			this.pbLog.Image = ((System.Drawing.Image)(resources.GetObject("pbLog.Image")));
			this.pbLog.Location = new System.Drawing.Point(163, 38);
			this.pbLog.Name = "pbLog";
			this.pbLog.Size = new System.Drawing.Size(169, 156);
			this.pbLog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbLog.TabIndex = 0;
			this.pbLog.TabStop = false;
			this.pbLog.Click += new System.EventHandler(this.pbLog_Click);
			// 
			// cbType
			// 
			this.cbType.DisplayMember = "Text";
			this.cbType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbType.FocusCuesEnabled = false;
			this.cbType.FormattingEnabled = true;
			this.cbType.ItemHeight = 15;
			this.cbType.Items.AddRange(new object[] {
			this.comboItem3,
			this.comboItem4});
			this.cbType.Location = new System.Drawing.Point(318, 397);
			this.cbType.Name = "cbType";
			this.cbType.Size = new System.Drawing.Size(87, 21);
			this.cbType.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbType.TabIndex = 12;
			// 
			// comboItem3
			// 
			this.comboItem3.Text = "Command";
			// 
			// comboItem4
			// 
			this.comboItem4.Text = "Document";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(494, 522);
			this.Controls.Add(this.panel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MelteTro For SQL Server";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pb)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbLog)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
