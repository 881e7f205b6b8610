/*
 * Runs the SQL typed in the text box through the SqlHelper it is given. It shows the first result
 * table in the grid, or the error or a completion message in the label. Closing the window ends
 * the whole application.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace SQLTool
{
	/// <summary>
	/// Command 窗口: 执行 SQL 语句
	/// </summary>
	public partial class Form2 : Form
	{
		private readonly SqlHelper _SqlHelper;

		public Form2(SqlHelper sqlHelper, string version, string dataBase)
		{
			InitializeComponent();
			_SqlHelper = sqlHelper;
		}

		#region 执行

		private void btnExecute_Click(object sender, EventArgs e)
		{
			// Blank or whitespace-only text never reaches the database; focus goes back to the box
			// instead.
			if (tbSql.Text.Trim() == "")
			{
				tbSql.Focus();
				return;
			}

			SqlInfo sqlInfo = _SqlHelper.ExcutionQuery(tbSql.Text, SqlValueType.DataSet, false);
			if (!sqlInfo.Complete)
			{
				dgvResult.DataSource = null;
				lblMessage.Text = sqlInfo.Error.Message;
				return;
			}

			var ds = (DataSet)sqlInfo.Value;
			if (ds.Tables.Count > 0)
			{
				dgvResult.DataSource = ds.Tables[0];
				lblMessage.Text = "(" + ds.Tables[0].Rows.Count + " 行受影响)";
			}
			else
			{
				dgvResult.DataSource = null;
				lblMessage.Text = "命令已成功完成。";
			}
		}

		#endregion

		#region 退出

		private void Form2_FormClosed(object sender, FormClosedEventArgs e)
		{
			// 登录窗口已隐藏, 关闭本窗口即退出程序
			Application.Exit();
		}

		#endregion
	}
}
