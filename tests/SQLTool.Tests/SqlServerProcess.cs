using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace SQLTool.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in of stubs/SqlServer on a free port, with its data in a new
    /// folder, and stops it at the end.
    /// </summary>
    public class SqlServerProcess : IDisposable
    {
        public const string Password = "Test-Password1";
        private readonly Process _Process;
        private readonly string _Data = Path.Combine(Path.GetTempPath(), "sqltool-" + Guid.NewGuid().ToString("N"));

        public SqlServerProcess() : this("2008")
        {
        }

        internal SqlServerProcess(string year, int port = 0)
        {
            _Process = Process.Start(new ProcessStartInfo("dotnet",
                "\"" + Path.Combine(Root, "stubs/SqlServer/bin/SqlServer.dll") + "\" --port " + port + " --year " + year + " --password " + Password + " --data \"" + _Data + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true });
            // The stand-in's first line is "listening on 127.0.0.1,PORT".
            DataSource = _Process.StandardOutput.ReadLine().Substring("listening on ".Length);
        }

        public string DataSource { get; }

        /// <summary>
        /// The folder of the repository.
        /// </summary>
        public static string Root
        {
            get
            {
                string root = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(root, "SQLTool.slnx")))
                    root = Path.GetDirectoryName(root.TrimEnd('/'));
                return root;
            }
        }

        public string ConnectionString(string database)
        {
            return "Data Source=" + DataSource + ";Initial Catalog=" + database + ";User ID=sa;Password=" + Password;
        }

        /// <summary>
        /// Makes a new database and gives a SqlHelper on it.
        /// </summary>
        public SqlHelper NewDatabase(string name, string sql)
        {
            Assert.True(new SqlHelper(ConnectionString("master")).ExcutionQuery("CREATE DATABASE " + name, SqlValueType.Int, false).Complete);
            var helper = new SqlHelper(ConnectionString(name));
            if (sql != null) Assert.True(helper.ExcutionQuery(sql, SqlValueType.Int, false).Complete);
            return helper;
        }

        public void Dispose()
        {
            _Process.Kill();
            Directory.Delete(_Data, true);
        }
    }

    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<SqlServerProcess>
    {
    }
}
