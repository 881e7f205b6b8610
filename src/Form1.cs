/*
 * Connection dialog for SQL Server. On load it restores saved server, authentication, user and
 * window type. Listing servers runs on a background thread, and testing a connection fills the
 * database list from the server. The Connect button starts disabled and is enabled only by a
 * successful test; changing the authentication mode disables it again. Connecting opens a query or
 * document window, saves the settings and hides this form.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using OpaqueLayer;

namespace SQLTool
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Built from the connect string only after that connection has opened, then passed to the
		/// window that is opened.
		/// </summary>
		private SqlHelper _SqlHelper;
		private Thread _SearchThread;
		private StyleManager styleManager1;

		public delegate void InvokeHandler();

		public Form1()
		{
		    InitializeComponent();
		}

		#region 窗体事件

		private void Form1_Load(object sender, EventArgs e)
		{
			cbServer.Text = Settings.Default.DataSource;
			cbIdentityVerification.Text = Settings.Default.IdentityVerification;

			// The user name is restored after the authentication text is set, because setting that
			// text can raise SelectedIndexChanged, which clears both text boxes. Index 0 is SQL
			// Server authentication.
			if (cbIdentityVerification.SelectedIndex == 0)
				tbUserID.Text = Settings.Default.UserID;

			var fle = new FontLightEffect();

			fle.ColorFore = System.Drawing.Color.DimGray;
			fle.ColorBack = System.Drawing.Color.DarkGray;
			fle.BlurConsideration = 5;
			cbType.Text = Settings.Default.Type;
			pb.Image = fle.GetText("Copyright © 示例作者 2012-2013  VER:2.1.3");
		}

		#endregion

		#region 连接选项事件

		private void btnGetSQLDataSource_Click(object sender, EventArgs e)
		{
			// Enumerating servers blocks for a while, so it runs off the UI thread and touches
			// controls only through Invoke. As a background thread it does not outlive the program.
			_SearchThread = new Thread(GetSQLDataSource) { IsBackground = true };
			_SearchThread.Start();
		}

		private void GetSQLDataSource()
		{
			var oc = new OpaqueCommand();

			// The overlay covers the panel while the search runs and is removed in the same Invoke
			// that fills the list, or that tells the search failed.
			try
			{
				Invoke(new InvokeHandler(() => oc.ShowOpaqueLayer(panel, 100, true)));

				// Blocks until the network search ends and returns a DataTable with one row per
				// server found.
				var table = SqlDataSourceEnumerator.Instance.GetDataSources();

				// 显示当前电脑网络中所有的SQL SERVER
				Invoke(new InvokeHandler(() =>
				                         	{
				                         		cbServer.Items.Clear();
				                         		foreach (DataRow row in table.Rows)
				                         		{
				                         			cbServer.Items.Add(row["ServerName"].ToString());
				                         		}

				                         		cbServer.DroppedDown = true;

				                         		oc.HideOpaqueLayer();
				                         	}));
			}
			catch
			{
				// A window closed while the search ran has nothing left to update.
				if (IsHandleCreated)
					Invoke(new InvokeHandler(() =>
					                         	{
					                         		oc.HideOpaqueLayer();
					                         		MessageBox.Show("无法获取网络中的SQL Server列表.", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					                         	}));
			}
		}

		private void btnTestConnection_Click(object sender, EventArgs e)
		{
			var csb = new SqlConnectionStringBuilder();
			var conn = new SqlConnection();

			// Both branches target master with a 5-second timeout; index 0 signs in with the typed
			// login, any other index uses integrated security.
			if (cbIdentityVerification.SelectedIndex == 0)
			{
				csb.DataSource = cbServer.Text;
				csb.InitialCatalog = "master";
				csb.UserID = tbUserID.Text;
				csb.Password = tbPassword.Text;
				csb.ConnectTimeout = 5;
			}
			else
			{
				csb.DataSource = cbServer.Text;
				csb.InitialCatalog = "master";
				csb.IntegratedSecurity = true;
				csb.ConnectTimeout = 5;
			}
			conn.ConnectionString = csb.ConnectionString;

			try
			{
				conn.Open();
				// Clearing first keeps repeated tests from adding duplicate database names.
				cbDatabase.Items.Clear();

				// sp_helpdb returns one row per database with the name in column 0.
				var myCommand = new SqlCommand("sp_helpdb", conn);
				SqlDataReader sdr = myCommand.ExecuteReader();

				while (sdr.Read())
				{
					cbDatabase.Items.Add(sdr[0].ToString());
				}

				MessageBox.Show("数据库连接成功.", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				cbDatabase.Enabled = true;
				cbDatabase.DroppedDown = true;
				cbDatabase.Focus();
				// Success enables the database list and the Connect button together.
				btnConnection.Enabled = true;
			}
			catch
			{
				MessageBox.Show("无法正常连接数据库.\r\n1.请检测网络与服务器连接是否畅通.\r\n2.请确认当前设置的信息是否正确.", "提示",
				                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				cbDatabase.Enabled = false;
			}
			finally
			{
				// Runs whether or not Open succeeded; closing the connection also closes the open
				// reader.
				conn.Close();
			}
		}

		private void btnConnection_Click(object sender, EventArgs e)
		{
			// An empty or whitespace-only database name moves focus to the list instead of
			// connecting.
			if (cbDatabase.Text.Trim() == "")
			{
				cbDatabase.Focus();
				return;
			}

			var csb = new SqlConnectionStringBuilder();
			var conn = new SqlConnection();

			// Same choice of credentials as the test, but the catalog is the chosen database and
			// no timeout is set, so the client default applies.
			if (cbIdentityVerification.SelectedIndex == 0)
			{
				csb.DataSource = cbServer.Text;
				csb.InitialCatalog = cbDatabase.Text;
				csb.UserID = tbUserID.Text;
				csb.Password = tbPassword.Text;
			}
			else
			{
				csb.DataSource = cbServer.Text;
				csb.InitialCatalog = cbDatabase.Text;
				csb.IntegratedSecurity = true;
			}

			string connStr = csb.ConnectionString;
			conn.ConnectionString = connStr;

			try
			{
				// The connection is opened only to check the settings; the helper gets the
				// connection string, not this connection.
				conn.Open();

				_SqlHelper = new SqlHelper(connStr);
				string server = cbServer.Text; // Server 
				string dataBase = cbDatabase.Text.Trim(); // DataBase
				string version = _SqlHelper.GetVersion();

			     // "Command" opens Form2; any other type opens Form3, which is refused for version
			     // "2000". That early return skips saving settings and hiding, but finally still
			     // closes the connection.
			     if (cbType.SelectedItem.ToString() == "Command")
				{
					var frm = new Form2(_SqlHelper, version, dataBase);
					frm.Text = frm.Text + "  [Server:" + server + "  DataBase:" + dataBase + "  SQL Version:" + version + "]";
			         frm.Show();
				} 
				else
				{
					// 暂时不支持SQL Server 2000
					if (version == "2000")
					{
						MessageBox.Show("暂时不支持SQL Server 2000 Document.", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					var frm = new Form3(_SqlHelper, version, dataBase);
					frm.Text = frm.Text + "  [Server:" + server + "  DataBase:" + dataBase + "  SQL Version:" + version + "]";
                    frm.Show();

				}

				// Settings are saved only after a window has opened; the password is never stored.
				Settings.Default.DataSource = cbServer.Text;
				Settings.Default.IdentityVerification = cbIdentityVerification.SelectedItem.ToString();
				Settings.Default.UserID = tbUserID.Text;
				Settings.Default.Type = cbType.SelectedItem.ToString();
				Settings.Default.Save();

				Hide();
			}
			catch
			{
				MessageBox.Show("无法正常连接数据库.\r\n1.请检测网络与服务器连接是否畅通.\r\n2.请确认当前设置的信息是否正确.", "提示",
				                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				cbDatabase.SelectAll();
				cbDatabase.Focus();
			}
			finally
			{
				conn.Close();
			}
		}

		private void cbIdentityVerification_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any change in authentication mode clears the credentials and the database list, so a
			// new successful test is needed before Connect works again.
			tbPassword.Enabled = tbUserID.Enabled = cbIdentityVerification.SelectedIndex == 0;

			tbUserID.Clear();
			tbPassword.Clear();

			cbDatabase.Items.Clear();
			cbDatabase.Text = "";
			cbDatabase.Enabled = false;
			btnConnection.Enabled = false;
		}

		#endregion

		#region 退出

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Exits the whole application, not just this form.
			Application.Exit();
		}

		#endregion

		#region 获取背景色

		private void pbLog_Click(object sender, EventArgs e)
		{
			// The style tint becomes the screen color under the cursor, so clicking the logo picks
			// a color from it.
			styleManager1.ManagerColorTint = ColorPickerManager.GetColor(Cursor.Position.X, Cursor.Position.Y);
		}

		#endregion

		private void pb_Click(object sender, EventArgs e)
		{
		}
	}
}
