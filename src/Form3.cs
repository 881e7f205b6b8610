/*
 * Builds a plain-text report of the connected database once, when the window loads, and shows it
 * read-only. The report holds the database name and version, the server's MSverInfo values, then a
 * section each for user tables with their fields, stored procedures, scalar functions and
 * triggers, all read through SqlHelper. A listing that fails writes its error under its section's
 * title and leaves the section empty, so the rest of the report still completes. Closing the
 * window ends the application.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace SQLTool
{
	/// <summary>
	/// Document 窗口: 数据库文档
	/// </summary>
	public partial class Form3 : Form
	{
		private readonly SqlHelper _SqlHelper;
		private readonly string _Version;
		private readonly string _DataBase;

		public Form3(SqlHelper sqlHelper, string version, string dataBase)
		{
			InitializeComponent();
			_SqlHelper = sqlHelper;
			_Version = version;
			_DataBase = dataBase;
		}

		#region 窗体事件

		private void Form3_Load(object sender, EventArgs e)
		{
			var sb = new StringBuilder();
			sb.AppendLine("数据库: " + _DataBase);
			sb.AppendLine("SQL 版本: " + _Version);

			sb.AppendLine();
			sb.AppendLine("服务器信息");
			MSverInfo msver = _SqlHelper.Getmsver();
			// Each public property of MSverInfo is written by name through reflection; one whose
			// value is null gets no line.
			foreach (PropertyInfo property in typeof(MSverInfo).GetProperties())
			{
				object value = property.GetValue(msver, null);
				if (value != null)
					sb.AppendLine("    " + property.Name + ": " + value);
			}

			foreach (string table in Section(sb, "用户表", _SqlHelper.GetTableNames()))
			{
				sb.AppendLine("    " + table);
				string[,] fields = _SqlHelper.GetTableFieldType(table);
				// fields holds one row per column, name then type; when it is null the table gets
				// its name line only.
				for (int i = 0; fields != null && i < fields.GetLength(0); i++)
					sb.AppendLine("        " + fields[i, 0] + "  " + fields[i, 1]);
			}
			foreach (string name in Section(sb, "存储过程", _SqlHelper.GetProcNames()))
				sb.AppendLine("    " + name);
			foreach (string name in Section(sb, "标量值函数", _SqlHelper.GetFunctionNames()))
				sb.AppendLine("    " + name);
			foreach (string name in Section(sb, "触发器", _SqlHelper.GetTriggerNames()))
				sb.AppendLine("    " + name);

			tbDocument.Text = sb.ToString();
		}

		/// <summary>
		/// Writes a section's title and gives its names, or writes the call's error in their place.
		/// </summary>
		private static List<string> Section(StringBuilder sb, string title, SqlInfo names)
		{
			sb.AppendLine();
			sb.AppendLine(title);
			if (names.Complete)
				return (List<string>)names.Value;
			sb.AppendLine("    " + names.Error.Message);
			return new List<string>();
		}

		#endregion

		#region 退出

		private void Form3_FormClosed(object sender, FormClosedEventArgs e)
		{
			// 登录窗口已隐藏, 关闭本窗口即退出程序
			Application.Exit();
		}

		#endregion
	}
}
