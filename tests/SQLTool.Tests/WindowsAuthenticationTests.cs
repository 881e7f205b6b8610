using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Xunit;

namespace SQLTool.Tests
{
    /// <summary>
    /// Windows authentication through the Kerberos realm of stubs/Kerberos, the stand-in for the
    /// domain sign-in.
    /// </summary>
    public class WindowsAuthenticationTests
    {
        /// <summary>
        /// Binding to port 0 lets the OS choose a free port, which is read back and released so
        /// another process can bind it.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void WindowsAuthenticationListsTheDatabasesAndOpensForm2()
        {
            string krb = Path.Combine(Path.GetTempPath(), "sqltool-krb-" + Guid.NewGuid().ToString("N"));
            // The same port goes to realm.sh and to SqlServerProcess, so the realm and the server
            // agree on it.
            int port = FreePort();
            using (var realm = Process.Start(new ProcessStartInfo("bash", "stubs/Kerberos/realm.sh " + krb + " " + port + " " + FreePort())
                   { WorkingDirectory = SqlServerProcess.Root, UseShellExecute = false }))
            {
                // The script must finish first, because the env and kdc.pid files are read from
                // its folder afterwards.
                realm.WaitForExit();
                Assert.Equal(0, realm.ExitCode);
            }
            // The realm's env file: "export NAME=VALUE ...", for the stand-in and for SqlClient.
            foreach (string pair in File.ReadAllText(Path.Combine(krb, "env")).Trim().Substring("export ".Length).Split(' '))
                Environment.SetEnvironmentVariable(pair.Split('=')[0], pair.Substring(pair.IndexOf('=') + 1));
            try
            {
                using (var server = new SqlServerProcess("2008", port))
                using (var form = new Form1())
                {
                    form.Show();
                    Ui.Get<ComboBoxEx>(form, "cbServer").Text = server.DataSource;
                    // Index 1 of the identity combo box is the choice this test relies on for
                    // Windows authentication.
                    Ui.Get<ComboBoxEx>(form, "cbIdentityVerification").SelectedIndex = 1;

                    Assert.Equal(new[] { "数据库连接成功." }, Ui.Call(form, "btnTestConnection_Click"));
                    Assert.Contains("master", Ui.Get<ComboBoxEx>(form, "cbDatabase").Items.Cast<string>());

                    Ui.Get<ComboBoxEx>(form, "cbType").Text = "Command";
                    Ui.Get<ComboBoxEx>(form, "cbDatabase").Text = "master";
                    // An empty list means no message box appeared. The next line needs exactly one
                    // open Form2, and disposes it because the using block only covers Form1.
                    Assert.Empty(Ui.Call(form, "btnConnection_Click"));
                    Application.OpenForms.OfType<Form2>().Single().Dispose();
                }
            }
            finally
            {
                Process.GetProcessById(int.Parse(File.ReadAllText(Path.Combine(krb, "kdc.pid")).Trim())).Kill();
                Directory.Delete(krb, true);
            }
        }
    }
}
