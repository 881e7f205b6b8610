// Stand-in for Microsoft SQL Server: one database, kept in a SQLite file, and the SQL Server pieces
// that SQLTool's own SQL uses (sysobjects, syscolumns, systypes, OBJECT_ID, LEFT, @@version,
// sp_helpdb, xp_msver, stored procedures), computed from the database itself.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    public class Database : IDisposable
    {
        // Procedures and functions are kept in this table; sysobjects lists them beside SQLite's own
        // tables, views and triggers.
        private const string Setup = @"
CREATE TABLE IF NOT EXISTS sys_modules(name TEXT PRIMARY KEY COLLATE NOCASE, xtype TEXT, params TEXT, body TEXT);
CREATE TEMP TABLE systypes(name TEXT, xtype INTEGER);
INSERT INTO systypes VALUES ('bigint',127),('binary',173),('bit',104),('char',175),('date',40),('datetime',61),
 ('datetime2',42),('decimal',106),('float',62),('image',34),('int',56),('money',60),('nchar',239),('ntext',99),
 ('numeric',108),('nvarchar',231),('real',59),('smalldatetime',58),('smallint',52),('sql_variant',98),
 ('sysname',231),('text',35),('time',41),('tinyint',48),('uniqueidentifier',36),('varbinary',165),('varchar',167),('xml',241);
CREATE INDEX temp.systypes_xtype ON systypes(xtype);
CREATE TEMP VIEW sysobjects AS
 SELECT name, rowid AS id, CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'TR' END AS xtype,
  CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'TR' END AS type
 FROM main.sqlite_master WHERE type IN ('table', 'view', 'trigger') AND name NOT LIKE 'sqlite%' AND name <> 'sys_modules'
 UNION ALL SELECT name, 1000000 + rowid, xtype, xtype FROM main.sys_modules;
-- LIMIT keeps the view whole inside a join and no automatic index goes on it, so that a join with
-- systypes, by its index, gives the columns in their order.
PRAGMA automatic_index = OFF;
CREATE TEMP VIEW syscolumns AS
 SELECT o.id AS id, c.name AS name, c.cid + 1 AS colid,
  COALESCE((SELECT t.xtype FROM systypes t WHERE t.name = lower(trim(substr(c.type, 1, instr(c.type || '(', '(') - 1)))), 98) AS xtype
 FROM sysobjects o, pragma_table_info(o.name) c WHERE o.xtype IN ('U', 'V') LIMIT -1;";

        private readonly SqliteConnection _Conn;
        private readonly string _Folder;
        private readonly string _Version;

        public Database(string folder, string name, string year)
        {
            _Folder = folder;
            _Conn = new SqliteConnection("Data Source=" + FileOf(folder, name) + ";Pooling=False");
            _Conn.Open();
            // @@version always shows build 10.0.1600.22 with the year given at start and the host
            // system, where a real server reports its own build.
            _Version = "Microsoft SQL Server " + year + " - 10.0.1600.22 (SQLite " + _Conn.ServerVersion + " stand-in) on " + RuntimeInformation.OSDescription;
            _Conn.CreateFunction("T_LEFT", (string s, int n) => s == null ? null : s.Substring(0, Math.Min(n, s.Length)));
            // Only the bare name is matched and no type argument is taken, so OBJECT_ID('dbo.T')
            // gives NULL, unlike SQL Server.
            _Conn.CreateFunction("OBJECT_ID", (string name) => Scalar("SELECT id FROM sysobjects WHERE name = $name COLLATE NOCASE", name));
            Command(Setup).ExecuteNonQuery();
        }

        public static string FileOf(string folder, string name)
        {
            return Path.Combine(folder, name + ".db");
        }

        public static bool Exists(string folder, string name)
        {
            return File.Exists(FileOf(folder, name));
        }

        /// <summary>
        /// True while a transaction is open on this database.
        /// </summary>
        public bool InTransaction
        {
            get { return SQLitePCL.raw.sqlite3_get_autocommit(_Conn.Handle) == 0; }
        }

        public void Dispose()
        {
            _Conn.Dispose();
        }

        /// <summary>
        /// Runs a statement of SQLite's own, such as BEGIN, COMMIT or ROLLBACK.
        /// </summary>
        public void Run(string sql)
        {
            Command(sql).ExecuteNonQuery();
        }

        /// <summary>
        /// Runs a T-SQL batch with its parameters (names with their @) and gives its results.
        /// </summary>
        public DbDataReader Execute(string sql, IDictionary<string, object> parameters)
        {
            string batch = sql.Trim().TrimEnd(';').Trim();
            if (batch.Equals("sp_helpdb", StringComparison.OrdinalIgnoreCase))
                return HelpDb();

            // Only CREATE DATABASE with a bare name is handled; any further clause passes the text
            // on to SQLite, which rejects it.
            Match m = Regex.Match(batch, @"^CREATE\s+DATABASE\s+\[?(\w+)\]?$", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                if (Exists(_Folder, m.Groups[1].Value))
                    throw new InvalidOperationException("Database '" + m.Groups[1].Value + "' already exists. Choose a different database name.");
                new Database(_Folder, m.Groups[1].Value, "").Dispose();
                return Empty();
            }

            // T-SQL keeps the whole rest of the batch as the module's body.
            m = Regex.Match(batch, @"^CREATE\s+(PROC(?:EDURE)?|FUNCTION)\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?(.*?)\bAS\b(.*)$",
                            RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (m.Success)
            {
                var cmd = Command("INSERT INTO sys_modules VALUES ($name, $xtype, $params, $body)");
                cmd.Parameters.AddWithValue("$name", m.Groups[2].Value);
                cmd.Parameters.AddWithValue("$xtype", m.Groups[1].Value.ToUpperInvariant() == "FUNCTION" ? "FN" : "P");
                cmd.Parameters.AddWithValue("$params", m.Groups[3].Value);
                cmd.Parameters.AddWithValue("$body", m.Groups[4].Value);
                cmd.ExecuteNonQuery();
                return Empty();
            }

            // SQLite takes LEFT only as a join word, and @@version is no SQLite name.
            sql = Regex.Replace(sql, @"@@version\b", "'" + _Version.Replace("'", "''") + "'", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bLEFT\s*\(", "T_LEFT(", RegexOptions.IgnoreCase);
            var command = Command(sql);
            foreach (var p in parameters)
                command.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
            return command.ExecuteReader();
        }

        /// <summary>
        /// Runs a stored procedure by name: xp_msver, or one made with CREATE PROCEDURE, whose
        /// parameters that are not given are NULL.
        /// </summary>
        public DbDataReader ExecuteProcedure(string name, IDictionary<string, object> parameters)
        {
            if (name.Equals("xp_msver", StringComparison.OrdinalIgnoreCase))
                return MsVer();
            var cmd = Command("SELECT params, body FROM sys_modules WHERE name = $name AND xtype = 'P'");
            cmd.Parameters.AddWithValue("$name", name);
            string declared, body;
            using (var r = cmd.ExecuteReader())
            {
                if (!r.Read())
                    throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
                declared = r.GetString(0);
                body = r.GetString(1);
            }
            // Each declared @name starts as NULL, so an omitted parameter runs as NULL and
            // declared defaults are ignored, whereas SQL Server applies the default or raises an
            // error.
            var all = Regex.Matches(declared, @"@\w+").ToDictionary(p => p.Value, p => (object)DBNull.Value, StringComparer.OrdinalIgnoreCase);
            foreach (var p in parameters)
                all[p.Key] = p.Value;
            return Execute(body, all);
        }

        private SqliteCommand Command(string sql)
        {
            var cmd = _Conn.CreateCommand();
            cmd.CommandText = sql;
            return cmd;
        }

        private object Scalar(string sql, string name)
        {
            var cmd = Command(sql);
            cmd.Parameters.AddWithValue("$name", name ?? "");
            return cmd.ExecuteScalar();
        }

        private static DbDataReader Empty()
        {
            return new DataTable().CreateDataReader();
        }

        /// <summary>
        /// Only name and db_size, the file's size, are listed; SQL Server's sp_helpdb also gives
        /// owner, dbid, created, status and compatibility_level.
        /// </summary>
        private DbDataReader HelpDb()
        {
            var table = new DataTable();
            table.Columns.Add("name");
            table.Columns.Add("db_size");
            foreach (var file in new DirectoryInfo(_Folder).GetFiles("*.db").OrderBy(f => f.Name))
                table.Rows.Add(Path.GetFileNameWithoutExtension(file.Name), (file.Length / 1048576.0).ToString("0.00") + " MB");
            return table.CreateDataReader();
        }

        /// <summary>
        /// Nine rows are given; SQL Server's xp_msver lists more, such as CompanyName and
        /// FileVersion.
        /// </summary>
        private DbDataReader MsVer()
        {
            var table = new DataTable();
            table.Columns.Add("Index", typeof(int));
            table.Columns.Add("Name");
            table.Columns.Add("Internal_Value", typeof(long));
            table.Columns.Add("Character_Value");
            long memory = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1048576;
            var rows = new object[,]
            {
                { "ProductName", null, "Microsoft SQL Server" },
                { "ProductVersion", 655360L, "10.0.1600.22" },
                { "Language", 1033L, "English (United States)" },
                { "Platform", null, RuntimeInformation.OSDescription },
                { "FileDescription", null, "SQL Server stand-in on SQLite " + _Conn.ServerVersion },
                { "WindowsVersion", null, Environment.OSVersion.VersionString },
                { "ProcessorCount", (long)Environment.ProcessorCount, Environment.ProcessorCount.ToString() },
                { "ProcessorType", null, RuntimeInformation.ProcessArchitecture.ToString() },
                { "PhysicalMemory", memory, memory + " (" + memory * 1048576 + ")" },
            };
            for (int i = 0; i < rows.GetLength(0); i++)
                table.Rows.Add(i + 1, rows[i, 0], rows[i, 1] ?? DBNull.Value, rows[i, 2]);
            return table.CreateDataReader();
        }
    }
}
