/*
 * Runs SqlHelper's public calls against a database named helper, which the Shop class fixture
 * builds once for the whole class: three goods rows, a log table that an insert trigger writes to,
 * two procedures and a function. Each call returns an SqlInfo, and the tests read its Complete,
 * Value and Error; the SqlValueType argument chooses what Value holds. All tests share that helper
 * and its rows, so a change made by one test is seen by the tests that run after it. That is why
 * the rename test puts its title back.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace SQLTool.Tests
{
    /// <summary>
    /// SqlHelper's public calls against the SQL Server stand-in, on a database made for the try.
    /// </summary>
    [Collection("Server")]
    public class SqlHelperTests : IClassFixture<SqlHelperTests.Shop>
    {
        /// <summary>
        /// xUnit builds this once per test class and injects the collection's server; each
        /// Assert.True makes the setup fail if a procedure or the function cannot be created.
        /// </summary>
        public class Shop
        {
            public readonly SqlHelper Helper;

            public Shop(SqlServerProcess server)
            {
                Helper = server.NewDatabase("helper",
                    "CREATE TABLE goods(id int, title nvarchar(50), price float);" +
                    "CREATE TABLE log(at datetime, note nvarchar(20));" +
                    "INSERT INTO goods VALUES (1, 'pen', 1.5), (2, 'book', 12), (3, 'desk', 90);" +
                    "CREATE TRIGGER goods_log AFTER INSERT ON goods BEGIN INSERT INTO log VALUES (CURRENT_TIMESTAMP, NEW.title); END;");
                // cheaper selects titles priced under @max or equal to @title, ordered by id;
                // rename sets the title of the row with the given id.
                Assert.True(Helper.ExcutionQuery("CREATE PROCEDURE cheaper @max float, @title nvarchar(50) AS SELECT title FROM goods WHERE price < @max OR title = @title ORDER BY id", SqlValueType.Int, false).Complete);
                Assert.True(Helper.ExcutionQuery("CREATE PROCEDURE rename @id int, @title nvarchar(50) AS UPDATE goods SET title = @title WHERE id = @id", SqlValueType.Int, false).Complete);
                Assert.True(Helper.ExcutionQuery("CREATE FUNCTION twice(@x int) RETURNS int AS BEGIN RETURN @x * 2 END", SqlValueType.Int, false).Complete);
            }
        }

        private readonly SqlServerProcess _Server;
        private readonly SqlHelper _Helper;

        public SqlHelperTests(SqlServerProcess server, Shop shop)
        {
            _Server = server;
            _Helper = shop.Helper;
        }

        /// <summary>
        /// Each call builds a new array, so no SqlParameter is passed to more than one command;
        /// ADO.NET rejects a parameter that another parameter collection already holds.
        /// </summary>
        private static SqlParameter[] Max(double max)
        {
            return new[] { new SqlParameter("@max", max) };
        }

        [Fact]
        public void TestSqlConnectionTellsGoodFromBad()
        {
            SqlInfo good = new SqlHelper(_Server.ConnectionString("helper")).TestSqlConnection();
            Assert.Equal(true, good.Value);
            Assert.Null(good.Error);

            // The constructor taking data source, database, user and password is tried with a
            // wrong password, a password containing a semicolon, and the right one; the semicolon
            // case must still fail with a login error.
            SqlInfo bad = new SqlHelper(_Server.DataSource, "helper", "sa", "wrong").TestSqlConnection();
            Assert.Equal(false, bad.Value);
            Assert.Contains("Login failed for user 'sa'", bad.Error.Message);
            Assert.Contains("Login failed for user 'sa'", new SqlHelper(_Server.DataSource, "helper", "sa", "wrong;pw").TestSqlConnection().Error.Message);
            Assert.True(new SqlHelper(_Server.DataSource, "helper", "sa", SqlServerProcess.Password).TestSqlConnection().Complete);
        }

        [Fact]
        public void ExcutionQueryGivesEachShape()
        {
            const string select = "SELECT title, price FROM goods WHERE price < @max ORDER BY id";
            // With prices 1.5, 12 and 90 and @max 20, pen and book match; Value takes the first
            // cell, Values the first column, Row the first row, Table the whole result and Column
            // its first column.
            Assert.Equal("pen", _Helper.ExcutionQuery(select, Max(20), SqlValueType.Value, false).Value);
            Assert.Equal(new List<string> { "pen", "book" }, _Helper.ExcutionQuery(select, Max(20), SqlValueType.Values, false).Value);
            Assert.Equal("pen", ((DataRow)_Helper.ExcutionQuery(select, Max(20), SqlValueType.Row, false).Value)[0]);
            Assert.Equal("book", ((DataTable)_Helper.ExcutionQuery(select, Max(20), SqlValueType.Table, false).Value).Rows[1][0]);
            Assert.Equal("title", ((DataColumn)_Helper.ExcutionQuery(select, Max(20), SqlValueType.Column, false).Value).ColumnName);
            Assert.Equal(3, ((DataSet)_Helper.ExcutionQuery("SELECT * FROM goods", SqlValueType.DataSet, false).Value).Tables[0].Rows.Count);
            // The count is 2, from book at 12 and desk at 90; it is taken before the update below,
            // which moves desk to 95 and leaves the count at 2.
            Assert.Equal(2, _Helper.ExcutionQuery("SELECT count(*) FROM goods WHERE price > 10", SqlValueType.Value, true).Value);
            // Int gives the number of affected rows, here 1 for id 3; Bool must be false when no
            // row is changed, as with id 99.
            Assert.Equal(1, _Helper.ExcutionQuery("UPDATE goods SET price = 95 WHERE id = 3", SqlValueType.Int, true).Value);
            Assert.Equal(false, _Helper.ExcutionQuery("UPDATE goods SET price = 1 WHERE id = 99", SqlValueType.Bool, false).Value);
        }

        [Fact]
        public void ExcutionProcedureRunsAStoredProcedure()
        {
            var parameters = new[] { new SqlParameter("@max", 20.0), new SqlParameter("@title", "desk") };
            // With @max 20 and @title desk, pen and book pass on price and desk passes on title,
            // and they come back in id order.
            Assert.Equal(new List<string> { "pen", "book", "desk" }, _Helper.ExcutionProcedure("cheaper", parameters, SqlValueType.Values).Value);
            Assert.Equal("pen", ((DataRow)_Helper.ExcutionProcedure("cheaper", Max(5), SqlValueType.Row).Value)[0]);
            // With a null parameter array, Row's Value must be null.
            Assert.Null(_Helper.ExcutionProcedure("cheaper", null, SqlValueType.Row).Value);
            Assert.Equal(true, _Helper.ExcutionProcedure("rename", new[] { new SqlParameter("@id", 2), new SqlParameter("@title", "novel") }, SqlValueType.Bool).Value);
            Assert.Equal("novel", _Helper.ExcutionQuery("SELECT title FROM goods WHERE id = 2", SqlValueType.Value, false).Value);
            // Renaming id 2 back to book restores the title that GetColumnDataByIndexAndName
            // expects in the shared rows.
            _Helper.ExcutionProcedure("rename", new[] { new SqlParameter("@id", 2), new SqlParameter("@title", "book") }, SqlValueType.Int);
        }

        [Fact]
        public void SchemaCallsGiveTheRealNamesAndTypes()
        {
            Assert.Equal(new List<string> { "goods", "log" }, _Helper.GetTableNames().Value);
            // GetFields returns names sorted alphabetically, while GetTableFieldType keeps table
            // order; both are checked on goods.
            Assert.Equal(new List<string> { "id", "price", "title" }, _Helper.GetFields("goods").Value);
            Assert.Equal(new List<string> { "cheaper", "rename" }, _Helper.GetProcNames().Value);
            Assert.Equal(new List<string> { "twice" }, _Helper.GetFunctionNames().Value);
            Assert.Equal(new List<string> { "goods_log" }, _Helper.GetTriggerNames().Value);
            Assert.Equal(new[,] { { "id", "int" }, { "title", "nvarchar" }, { "price", "float" } }, _Helper.GetTableFieldType("goods"));
            Assert.Equal("datetime", _Helper.GetTableFieldType("log", "at").Value);

            // Unknown names give an empty list from GetFields, a null array from the table-only
            // GetTableFieldType and a null Value from the table-and-column form.
            Assert.Empty((List<string>)_Helper.GetFields("missing").Value);
            Assert.Null(_Helper.GetTableFieldType("missing"));
            Assert.Null(_Helper.GetTableFieldType("goods", "missing").Value);
        }

        [Fact]
        public void ServerDetailsAndVersion()
        {
            MSverInfo msver = _Helper.Getmsver();
            Assert.Equal("Microsoft SQL Server", msver.ProductName);
            // ProcessorCount is compared as a string with the processor count of the machine
            // running the tests.
            Assert.Equal(System.Environment.ProcessorCount.ToString(), msver.ProcessorCount);
            Assert.Equal("2008", _Helper.GetVersion());
        }

        [Fact]
        public void GetColumnDataByIndexAndName()
        {
            var table = (DataTable)_Helper.ExcutionQuery("SELECT id, title FROM goods ORDER BY id", SqlValueType.Table, false).Value;
            // Cells come back as strings, so the int ids read as "1", "2" and "3".
            Assert.Equal(new[] { "1", "2", "3" }, _Helper.GetColumnData(table, 0));
            Assert.Equal(new[] { "pen", "book", "desk" }, _Helper.GetColumnData(table, "title"));
        }

        [Fact]
        public void FailingStatementGivesCompleteFalseWithError()
        {
            // Both the Int and the Table shape must report a failure through Complete false and
            // Error, without throwing.
            foreach (SqlValueType shape in new[] { SqlValueType.Int, SqlValueType.Table })
            {
                SqlInfo info = _Helper.ExcutionQuery("SELECT * FROM missing", shape, false);
                Assert.False(info.Complete);
                Assert.Contains("no such table: missing", info.Error.Message);
            }
            Assert.False(_Helper.ExcutionProcedure("missing", null, SqlValueType.Values).Complete);
        }

        [Fact]
        public void TransactionsChangeIsKept()
        {
            // A parameter and the true flag are passed together; the count that follows checks
            // that the row reached log.
            SqlInfo info = _Helper.ExcutionQuery("INSERT INTO log VALUES (NULL, @note)", new[] { new SqlParameter("@note", "kept") }, SqlValueType.Bool, true);
            Assert.Equal(true, info.Value);
            // Filtering on the note kept counts only this insert, so log rows written elsewhere do
            // not change the result of 1.
            Assert.Equal(1, _Helper.ExcutionQuery("SELECT count(*) FROM log WHERE note = 'kept'", SqlValueType.Value, false).Value);
        }

        [Fact]
        public void EmptyResultInRowShapeIsComplete()
        {
            // No goods row has id 99, and the Row shape must then report Complete true with a null
            // Value.
            SqlInfo info = _Helper.ExcutionQuery("SELECT title FROM goods WHERE id = 99", SqlValueType.Row, false);
            Assert.True(info.Complete);
            Assert.Null(info.Value);
        }
    }
}
