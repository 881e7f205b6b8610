/*
 * Builds Form2 and Form3 directly on a SqlHelper returned by NewDatabase, passing the version
 * label 2008 and the database name, and checks what each form shows. The Form2 test runs three
 * statements in order through btnExecute_Click: a batch that creates and fills table t, a query
 * over t, then a misspelt query. The Form3 test makes a table, a trigger, a procedure and a
 * function, then looks for every name and column type in the generated text.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Xunit;

namespace SQLTool.Tests
{
    /// <summary>
    /// Form2 and Form3 on a SqlHelper, as Form1 hands it to them.
    /// </summary>
    [Collection("Server")]
    public class DocumentTests
    {
        private readonly SqlServerProcess _Server;

        public DocumentTests(SqlServerProcess server)
        {
            _Server = server;
        }

        [Fact]
        public void Form2RunsStatementsAndShowsRowsOrErrors()
        {
            using (var form = new Form2(_Server.NewDatabase("commands", null), "2008", "commands"))
            {
                form.Show();
                var tbSql = Ui.Get<TextBoxX>(form, "tbSql");
                var lblMessage = Ui.Get<LabelX>(form, "lblMessage");
                var dgvResult = Ui.Get<DataGridView>(form, "dgvResult");

                // The later steps read table t, so this batch must run first; only the completion
                // message is checked for it.
                tbSql.Text = "CREATE TABLE t(id int, name nvarchar(20)); INSERT INTO t VALUES (1, '甲'), (2, '乙');";
                Ui.Call(form, "btnExecute_Click");
                Assert.Equal("命令已成功完成。", lblMessage.Text);

                tbSql.Text = "SELECT name FROM t ORDER BY id";
                Ui.Call(form, "btnExecute_Click");
                Assert.Equal(2, dgvResult.Rows.Count);
                // ORDER BY id puts id 2 in row index 1, so that cell must hold its name.
                Assert.Equal("乙", dgvResult.Rows[1].Cells[0].Value);

                tbSql.Text = "SELEC name FROM t";
                Ui.Call(form, "btnExecute_Click");
                Assert.Contains("syntax error", lblMessage.Text);
                // After the failing statement the grid's DataSource must be null, so the rows from
                // the previous query are no longer bound.
                Assert.Null(dgvResult.DataSource);
            }
        }

        [Fact]
        public void Form3DocumentsTheDatabase()
        {
            SqlHelper helper = _Server.NewDatabase("shop",
                "CREATE TABLE goods(id int, title nvarchar(50), price float);" +
                "CREATE TABLE log(at datetime);" +
                "CREATE TRIGGER goods_log AFTER INSERT ON goods BEGIN INSERT INTO log VALUES (CURRENT_TIMESTAMP); END;");
            // The procedure and the function are added with separate ExcutionQuery calls after
            // NewDatabase, one statement per call.
            helper.ExcutionQuery("CREATE PROCEDURE cheap @max float AS SELECT title FROM goods WHERE price < @max", SqlValueType.Int, false);
            helper.ExcutionQuery("CREATE FUNCTION twice(@x int) RETURNS int AS BEGIN RETURN @x * 2 END", SqlValueType.Int, false);
            using (var form = new Form3(helper, "2008", "shop"))
            {
                form.Show();
                string text = Ui.Get<TextBoxX>(form, "tbDocument").Text;
                foreach (string part in new[] { "shop", "2008", "ProductName: Microsoft SQL Server", "goods", "id  int", "title  nvarchar", "price  float", "at  datetime", "cheap", "twice", "goods_log" })
                    Assert.Contains(part, text);
                // Columns must appear in table order, with id listed before title.
                Assert.True(text.IndexOf("id  int") < text.IndexOf("title  nvarchar"));
            }
        }
    }
}
