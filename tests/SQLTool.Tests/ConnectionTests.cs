/*
 * Drives Form1 through its test and connect handlers against the server process supplied by the
 * Server collection, then checks what each handler leaves behind. Login shows a fresh form, then
 * fills in the server, the first verification choice, user sa and a password. Opened sets the mode
 * and database, fires btnConnection_Click and returns the one open form of the wanted type. The
 * tests cover listing databases, a rejected password, the Command and Document modes and the
 * refusal for a 2000 server.
 */
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Xunit;

namespace SQLTool.Tests
{
    /// <summary>
    /// Form1's connection flow against the SQL Server stand-in.
    /// </summary>
    [Collection("Server")]
    public class ConnectionTests
    {
        /// <summary>
        /// Injected by the Server collection fixture, so this server is shared with other classes;
        /// each test here creates its databases under its own names, such as listed and documented.
        /// </summary>
        private readonly SqlServerProcess _Server;

        public ConnectionTests(SqlServerProcess server)
        {
            _Server = server;
        }

        private static Form1 Login(string dataSource, string password)
        {
            // The form is shown before any control is set, so the load-time work that copies saved
            // settings into the controls runs first and cannot overwrite these values.
            var form = new Form1();
            form.Show();
            Ui.Get<ComboBoxEx>(form, "cbServer").Text = dataSource;
            // Index 0 is the choice that CommandModeOpensForm2AndSavesTheSettings later finds
            // saved as IdentityVerification; index 1 disables and clears the user and password
            // boxes.
            Ui.Get<ComboBoxEx>(form, "cbIdentityVerification").SelectedIndex = 0;
            Ui.Get<TextBoxX>(form, "tbUserID").Text = "sa";
            Ui.Get<TextBoxX>(form, "tbPassword").Text = password;
            return form;
        }

        private static T Opened<T>(Form1 form, string mode, string database) where T : Form
        {
            Ui.Get<ComboBoxEx>(form, "cbType").Text = mode;
            Ui.Get<ComboBoxEx>(form, "cbDatabase").Text = database;
            // The connect handler must give an empty result and hide Form1; Single then fails if
            // no open form of type T exists, or if more than one does.
            Assert.Empty(Ui.Call(form, "btnConnection_Click"));
            Assert.False(form.Visible);
            return Application.OpenForms.OfType<T>().Single();
        }

        [Fact]
        public void TestConnectionListsTheDatabases()
        {
            // The database is created before login, so the test connection can list it next to
            // master.
            _Server.NewDatabase("listed", null);
            using (var form = Login(_Server.DataSource, SqlServerProcess.Password))
            {
                // Exactly one message with this text is expected, and afterwards cbDatabase and
                // btnConnection must both be enabled.
                Assert.Equal(new[] { "数据库连接成功." }, Ui.Call(form, "btnTestConnection_Click"));
                var cbDatabase = Ui.Get<ComboBoxEx>(form, "cbDatabase");
                Assert.Contains("master", cbDatabase.Items.Cast<string>());
                Assert.Contains("listed", cbDatabase.Items.Cast<string>());
                Assert.True(cbDatabase.Enabled);
                Assert.True(Ui.Get<ButtonX>(form, "btnConnection").Enabled);
            }
        }

        [Fact]
        public void WrongPasswordShowsTheErrorMessage()
        {
            using (var form = Login(_Server.DataSource, "wrong"))
            {
                var messages = Ui.Call(form, "btnTestConnection_Click");
                // Only the start of the single message is checked, so any text that follows it may
                // vary; a failed test must leave cbDatabase disabled.
                Assert.StartsWith("无法正常连接数据库.", Assert.Single(messages));
                Assert.False(Ui.Get<ComboBoxEx>(form, "cbDatabase").Enabled);
            }
        }

        [Fact]
        public void CommandModeOpensForm2AndSavesTheSettings()
        {
            using (var form = Login(_Server.DataSource, SqlServerProcess.Password))
            using (var form2 = Opened<Form2>(form, "Command", "master"))
            {
                // The title joins the mode, the server's data source, the database and the version
                // label 2008 reported by the shared server.
                Assert.Equal("Command  [Server:" + _Server.DataSource + "  DataBase:master  SQL Version:2008]", form2.Text);
                // Reload rereads the stored settings, so the asserts see what the connect step
                // saved and not values still held in memory.
                Settings.Default.Reload();
                Assert.Equal(_Server.DataSource, Settings.Default.DataSource);
                Assert.Equal("SQL SERVER 身份验证", Settings.Default.IdentityVerification);
                Assert.Equal("sa", Settings.Default.UserID);
                Assert.Equal("Command", Settings.Default.Type);
            }
        }

        [Fact]
        public void DocumentModeOpensForm3()
        {
            // The goods table gives the generated document a known name to search for in
            // tbDocument.
            _Server.NewDatabase("documented", "CREATE TABLE goods(id int, title nvarchar(50))");
            using (var form = Login(_Server.DataSource, SqlServerProcess.Password))
            using (var form3 = Opened<Form3>(form, "Document", "documented"))
            {
                Assert.Contains("goods", Ui.Get<TextBoxX>(form3, "tbDocument").Text);
            }
        }

        [Fact]
        public void DocumentModeRefusesSqlServer2000()
        {
            // A separate server started with "2000" is created and disposed inside this test, so
            // the shared server is not involved.
            using (var server2000 = new SqlServerProcess("2000"))
            using (var form = Login(server2000.DataSource, SqlServerProcess.Password))
            {
                Ui.Get<ComboBoxEx>(form, "cbType").Text = "Document";
                Ui.Get<ComboBoxEx>(form, "cbDatabase").Text = "master";
                // In Document mode the connect handler gives exactly this one message, Form1 stays
                // visible and no Form3 opens.
                Assert.Equal(new[] { "暂时不支持SQL Server 2000 Document." }, Ui.Call(form, "btnConnection_Click"));
                Assert.True(form.Visible);
                Assert.Empty(Application.OpenForms.OfType<Form3>());
            }
        }
    }
}
