/*
 * Wraps one SQL Server connection. The constructors build or parse a connection string, and the
 * public query methods put a new SqlCommand into the shared SqlComm field. A private dispatcher
 * then runs that command and packs the outcome into an SqlInfo, and SqlValueType picks how the
 * result is read: affected-row flag or count, scalar, first-column strings, first row, first
 * column, table or data set. Execution errors are caught and recorded in SqlInfo.Error with
 * Complete false. The catalog helpers query sysobjects, syscolumns, systypes and the xp_msver
 * procedure through the same path.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;



namespace SQLTool
{
    /// <summary>
    /// 数据库访问辅助类
    /// </summary> 
    public class SqlHelper
    {
        #region 变量
        private string _ConnectionString;//连接字符串 
        private string _DataSource;//服务器名称 
        private string _DataBase;//数据库名称
        private string _UserID;
        private string _PassWord;
        /// <summary>
        /// Shared by every command built here. The Bool, Int and Value paths open and close it
        /// around each call, while the adapter paths leave opening and closing to
        /// SqlDataAdapter.Fill.
        /// </summary>
        private SqlConnection _SqlConn;//数据连接
        /// <summary>
        /// Replaced by each public query call and read by the private ExcutionQuery, so the command
        /// must be set immediately before dispatch.
        /// </summary>
        private SqlCommand _SqlComm;//SQL语句
        #endregion

        #region 属性
        /// <summary>
        /// 数据库连接字符串
        /// </summary> 
        public string ConnectionString
        {
            get { return _ConnectionString; }
            set { _ConnectionString = value; }
        }
        /// <summary>
        /// 获取服务器名称
        /// </summary> 
        public string DataSource
        {
            get { return _DataSource; }
            set { _DataSource = value; }
        }

        /// <summary>
        /// 获取数据库名称
        /// </summary> 
        public string DataBase
        {
            get { return _DataBase; }
            set { _DataBase = value; }
        }

        public string UserID
        {
            set { _UserID = value; }
        }

        public string PassWord
        {
            set { _PassWord = value; }
        }


        /// <summary>
        /// 获取或设置一个SqlConnection
        /// </summary>
        public SqlConnection SqlConn
        {
            get { return _SqlConn; }
            set { _SqlConn = value; }
        }

        /// <summary>
        /// 获取或设置一个 SqlComm
        /// </summary>
        public SqlCommand SqlComm
        {
            get { return _SqlComm; }
            set { _SqlComm = value; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// Lets SqlConnection parse the string, so DataSource and DataBase take its Data Source and
        /// Initial Catalog values; the login fields stay unset. A malformed string throws from the
        /// SqlConnection constructor.
        /// </summary>
        public SqlHelper(string connectionString)
        {
            SqlConn = new SqlConnection(connectionString);

            _ConnectionString = connectionString;
            _DataSource = SqlConn.DataSource;
            _DataBase = SqlConn.Database;
        }
        public SqlHelper(string dataSource, string dataBase, string userID, string passWord)
        {
   
            // Example: ("srv", "db", "sa", "pw") gives "Data Source=srv;Initial Catalog=db;User
            // ID=sa;Password=pw", a SQL Server authentication login. The builder quotes a value
            // that holds ';' or '=', so it stays one value.
            _ConnectionString = new SqlConnectionStringBuilder { DataSource = dataSource, InitialCatalog = dataBase, UserID = userID, Password = passWord }.ConnectionString;

            // These assignments only record the parts; the connection below is built from the
            // builder's string.
            DataSource = dataSource;
            DataBase = dataBase;
            UserID = userID;
            PassWord = passWord;

            SqlConn = new SqlConnection(ConnectionString);
        }
        #endregion

        #region 检测连接字符串
        /// <summary>
        /// 检测连接字符串
        /// </summary>
        public SqlInfo TestSqlConnection()
        {
            SqlInfo sqlInfo = new SqlInfo();
            SqlConnection sqlConn = new SqlConnection(ConnectionString);
            try
            {
                sqlConn.Open();
                sqlInfo.Value = true;
                sqlInfo.ValueType = SqlValueType.Bool;
                sqlInfo.Complete = true;
            }
            

            catch (Exception e)
            {
                sqlInfo.Value = false;
                sqlInfo.ValueType = SqlValueType.Bool;
                sqlInfo.Error = e;
                sqlInfo.Complete = false;
            }
            finally
            {
                sqlConn.Close();
            }
            return sqlInfo;
        }
        #endregion

        #region 执行存储过程
        /// <summary>
        /// Runs the stored procedure proName on SqlConn, with values as parameters (null means
        /// none), and reads the result in the shape valueType asks for. Bool is true only when
        /// ExecuteNonQuery reports more than zero affected rows, so a procedure reporting -1 (SET
        /// NOCOUNT ON) gives false. Failed Bool, Int and Value calls leave Value false; the other
        /// shapes leave null.
        /// </summary>
        public SqlInfo ExcutionProcedure(string proName, SqlParameter[] values, SqlValueType valueType)
        {
            SqlInfo sqlv = new SqlInfo();

            SqlComm = new SqlCommand();
            SqlComm.Connection = SqlConn;
            SqlComm.CommandType = CommandType.StoredProcedure;
            SqlComm.CommandText = proName;
            // The SqlParameter objects join this command's collection. AddRange throws for a
            // parameter already held by another collection, and this happens outside the try
            // blocks, so each call needs fresh parameter objects.
            if (values != null) SqlComm.Parameters.AddRange(values);

            // Bool, Int and Value open SqlConn themselves and close it in finally, so the
            // connection is closed again on return whatever the outcome.
            if (valueType == SqlValueType.Bool)
            {
                try
                {
                    SqlConn.Open();
                    sqlv.Value = SqlComm.ExecuteNonQuery() > 0 ? true : false;
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value = false;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }
                finally { SqlConn.Close(); }
            }
            if (valueType == SqlValueType.Int)
            {
                try
                {
                    SqlConn.Open();
                    sqlv.Value = SqlComm.ExecuteNonQuery();
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value = false;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }
                finally { SqlConn.Close(); }
            }

            else if (valueType == SqlValueType.Table)
            {
                try
                {
                    // Fill opens the closed SqlConn for the read and closes it again, so this
                    // branch needs no Open or Close.
                    SqlDataAdapter myda = new SqlDataAdapter(SqlComm);
                    DataTable dt = new DataTable();
                    myda.Fill(dt);
                    sqlv.Value = dt;
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value = null;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }
            }

            else if (valueType == SqlValueType.DataSet)
            {
                try
                {
                    SqlDataAdapter myda = new SqlDataAdapter(SqlComm);
                    DataSet ds = new DataSet();
                    myda.Fill(ds);
                    sqlv.Value = ds;
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value = null;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }

            }

            else if (valueType == SqlValueType.Row)
            {
                try
                {
                    SqlDataAdapter myda = new SqlDataAdapter(SqlComm);
                    DataTable dt = new DataTable();
                    myda.Fill(dt);
                    // With no rows, Value stays null yet Complete is true; callers tell an empty
                    // result from a failed one by Complete.
                    if (dt.Rows.Count > 0) sqlv.Value = dt.Rows[0];
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value = null;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }
            }

            else if (valueType == SqlValueType.Column)
            {
                try
                {
                    SqlDataAdapter myda = new SqlDataAdapter(SqlComm);
                    DataTable dt = new DataTable();
                    myda.Fill(dt);
                    // The first DataColumn is returned only when at least one row came back; an
                    // empty result leaves Value null with Complete true.
                    if (dt.Rows.Count > 0) sqlv.Value = dt.Columns[0];
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value = null;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }
            }

            else if (valueType == SqlValueType.Value)
            {
                try
                {
                    SqlConn.Open();
                    // ExecuteScalar gives the first column of the first row. It returns null when
                    // there are no rows and DBNull.Value when that cell is NULL.
                    sqlv.Value = SqlComm.ExecuteScalar();
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value = false;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }
                finally { SqlConn.Close(); }
            }

            else if (valueType == SqlValueType.Values)
            {
                try
                {
                    SqlDataAdapter myda = new SqlDataAdapter(SqlComm);
                    DataTable dt = new DataTable();

                    myda.Fill(dt);
                    List<string> list = new List<string>();
                    // Example: first-column values 'a', NULL, 'c' give the list "a", "", "c",
                    // since DBNull converts to an empty string.
                    for (int i = 0; i < dt.Rows.Count; i++)
                        list.Add(dt.Rows[i][0].ToString());
                    
                    sqlv.Value = list;
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value =null;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }

            }
            // The requested shape is stamped even on failure, so callers can choose how to cast
            // Value from ValueType.
            sqlv.ValueType = valueType;
            return sqlv;
        }
        #endregion

        #region 执行数据库查询
        //带SqlParameter
        public SqlInfo ExcutionQuery(string cmdText, SqlParameter[] sqlParameters, SqlValueType valueType, bool isTransaction)
        {
            // Each call builds a new command on SqlConn, so no transaction carries over from an
            // earlier call. CommandTimeout 0 removes the time limit.
            SqlComm = new SqlCommand(cmdText, SqlConn);
            SqlComm.CommandType = CommandType.Text;
            // sqlParameters must not be null, because AddRange throws on null; calls without
            // parameters use the overload below.
            SqlComm.Parameters.AddRange(sqlParameters);
            SqlComm.CommandTimeout = 0;
            return ExcutionQuery(valueType, isTransaction);
        }

        //不带SqlParameter
        public SqlInfo ExcutionQuery(string cmdText, SqlValueType valueType, bool isTransaction)
        {
            SqlComm = new SqlCommand(cmdText, SqlConn);
            SqlComm.CommandType = CommandType.Text;
            SqlComm.CommandTimeout = 0;
            return ExcutionQuery(valueType, isTransaction);
        }



        /// <summary>
        /// Gives the same result shapes as ExcutionProcedure, with two differences. Column indexes
        /// without checking for rows. A failed Value call leaves null here. With isTransaction the
        /// command runs in a transaction that is committed once it has run.
        /// </summary>
        private SqlInfo ExcutionQuery(SqlValueType valueType, bool isTransaction)
        {
            SqlInfo sqlv = new SqlInfo();
            if (valueType == SqlValueType.Bool)
            {
                try
                {
                    SqlConn.Open();
                    // The command arrives without a transaction, so with isTransaction a new one
                    // begins on the freshly opened connection; otherwise the field is cleared.
                    // Commit runs only after execution returns. When execution throws, Commit is
                    // skipped and finally still closes the connection.
                    if (isTransaction && SqlComm.Transaction == null)
                        SqlComm.Transaction = SqlConn.BeginTransaction();
                    else
                        SqlComm.Transaction = null;
                    sqlv.Value = SqlComm.ExecuteNonQuery() > 0 ? true : false;
                    if (SqlComm.Transaction != null) SqlComm.Transaction.Commit();
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value = false;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }
                finally { SqlConn.Close(); }
            }

            else if (valueType == SqlValueType.Int)
            {
                try
                {
                    SqlConn.Open();

                    if (isTransaction && SqlComm.Transaction == null)
                        SqlComm.Transaction = SqlConn.BeginTransaction();
                    else
                        SqlComm.Transaction = null;

                    sqlv.Value = SqlComm.ExecuteNonQuery();
                    if (SqlComm.Transaction != null) SqlComm.Transaction.Commit();
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value = false;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }
                finally { SqlConn.Close(); }
            }

            else if (valueType == SqlValueType.Value)
            {
                try
                {
                    SqlConn.Open();
                    if (isTransaction && SqlComm.Transaction == null)
                        SqlComm.Transaction = SqlConn.BeginTransaction();
                    else
                        SqlComm.Transaction = null;
                    sqlv.Value = SqlComm.ExecuteScalar();
                    if (SqlComm.Transaction != null) SqlComm.Transaction.Commit();
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value = null;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }
                finally { SqlConn.Close(); }
            }

            else if (valueType == SqlValueType.Table)
            {
                try
                {
                    SqlDataAdapter myda = new SqlDataAdapter(SqlComm);
                    // The adapter paths run without a transaction even when isTransaction is true.
                    // The connection is still closed at this point, and Fill opens it.
                    SqlComm.Transaction = null;
                    DataTable dt = new DataTable();
                    myda.Fill(dt);
                    sqlv.Value = dt;
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value = null;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }
            }

            else if (valueType == SqlValueType.DataSet)
            {
                try
                {
                    SqlDataAdapter myda = new SqlDataAdapter(SqlComm);
                    SqlComm.Transaction = null;
                    DataSet ds = new DataSet();
                    myda.Fill(ds);
                    sqlv.Value = ds;
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value = null;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }
            }

            else if (valueType == SqlValueType.Row)
            {
                try
                {
                    SqlDataAdapter myda = new SqlDataAdapter(SqlComm);
                    SqlComm.Transaction = null;
                    DataTable dt = new DataTable();
                    myda.Fill(dt);
                    if (dt.Rows.Count > 0) sqlv.Value = dt.Rows[0];
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value = null;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }
            }

            else if (valueType == SqlValueType.Column)
            {
                try
                {
                    SqlDataAdapter myda = new SqlDataAdapter(SqlComm);
                    SqlComm.Transaction = null;
                    DataTable dt = new DataTable();
                    myda.Fill(dt);
                    // The first column is taken without checking for rows, so an empty result
                    // still returns its first DataColumn. A result with no columns throws and is
                    // reported as a failure.
                    sqlv.Value = dt.Columns[0];
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value = null;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }
            }

            else if (valueType == SqlValueType.Values)
            {
                try
                {
                    SqlDataAdapter myda = new SqlDataAdapter(SqlComm);
                    SqlComm.Transaction = null;
                    DataTable dt = new DataTable();
                    myda.Fill(dt);
                    List<string> list = new List<string>();
                    for (int i = 0; i < dt.Rows.Count; i++)
                        list.Add(dt.Rows[i][0].ToString());
                    sqlv.Value = list;
                    sqlv.Complete = true;
                }
                catch (Exception e)
                {
                    sqlv.Value = null;
                    sqlv.Error = e;
                    sqlv.Complete = false;
                }
            }
            sqlv.ValueType = valueType;
            return sqlv;
        }
        #endregion

  

        #region 取得表的字段名
        /// <summary>
        /// Returns the column names of tableName as a Values list sorted by name; an unknown table
        /// gives an empty list with Complete true. A null name is sent as an empty string, because
        /// a parameter whose Value is null is not sent and the query would fail.
        /// </summary>
        public SqlInfo GetFields(string tableName)
        {
            return ExcutionQuery("SELECT name FROM syscolumns WHERE id=OBJECT_ID(@tableName)  ORDER BY name"
                , new SqlParameter[] { new SqlParameter("@tableName", tableName ?? "") }, SqlValueType.Values, false);
        }
        #endregion

        #region 获取数据库中所有用户表
        /// <summary>
        /// Type 'U' in sysobjects marks user tables; the names come back sorted as a Values list.
        /// </summary>
        public SqlInfo GetTableNames()
        {
            return ExcutionQuery("SELECT name FROM sysobjects WHERE type = 'U'  ORDER BY name"
              , SqlValueType.Values, false);
        }
        #endregion

        #region 获取数据库中所有存储过程
        /// <summary>
        /// XTYPE 'P' marks stored procedures; the result is a sorted Values list.
        /// </summary>
        public SqlInfo GetProcNames()
        {
            return ExcutionQuery("SELECT NAME FROM SYSOBJECTS WHERE XTYPE='P' ORDER BY NAME "
              , SqlValueType.Values, false);
        }
        #endregion

        #region 获取数据库中所有标量值函数
        /// <summary>
        /// 'FN' covers scalar functions only; table-valued functions carry other type codes and are
        /// not listed.
        /// </summary>
        public SqlInfo GetFunctionNames()
        {
            return ExcutionQuery("SELECT NAME FROM SYSOBJECTS WHERE XTYPE='FN' ORDER BY NAME "
             , SqlValueType.Values, false);
        }
        #endregion 

        #region 获取数据库中所有触发器
        /// <summary>
        /// 'TR' marks triggers; the result is a sorted Values list.
        /// </summary>
        public SqlInfo GetTriggerNames()
        {
            return ExcutionQuery("SELECT NAME FROM SYSOBJECTS WHERE XTYPE='TR' ORDER BY NAME "
           , SqlValueType.Values, false);
        }
        #endregion

        #region 取得表的字段类型

        /// <summary>
        /// Returns an n×2 array of [column name, type name] in the order the server returns the
        /// rows. The result is null when the query fails or the table has no columns. Rows typed
        /// sysname are excluded because sysname shares its xtype with nvarchar, and the xtype join
        /// would otherwise list each nvarchar column twice.
        /// </summary>
        public string[,] GetTableFieldType(string tableName)
        {
            string[,] TableFieldType=null;
            string selectStr = "SELECT a.name,b.name FROM syscolumns a INNER JOIN systypes b ON a.xtype=b.xtype WHERE id=OBJECT_ID(@tableName)  AND b.name<>'sysname' ";

            SqlInfo sqlv = ExcutionQuery(selectStr, new SqlParameter[] { new SqlParameter("@tableName", tableName ?? "") }, SqlValueType.Table, false);

            if (sqlv.Value != null)
            {
                DataTable dt = sqlv.Value as DataTable;
                if (dt.Rows.Count > 0)
                {
                    TableFieldType = new string[dt.Rows.Count,2];
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        TableFieldType[i, 0] = dt.Rows[i][0].ToString();
                        TableFieldType[i, 1] = dt.Rows[i][1].ToString();
                    }
                }
            }

            return TableFieldType;
        }

        #endregion

        #region 取得表的某个字段类型
        /// <summary>
        /// Returns one column's type name as a Value result: a string on a match, or null when the
        /// table or column is not found.
        /// </summary>
        public SqlInfo GetTableFieldType(string tableName, string fieldName)
        {
            return ExcutionQuery("SELECT b.name FROM syscolumns a INNER JOIN systypes b ON a.xtype=b.xtype  WHERE id=OBJECT_ID(@tableName)  AND b.name<>'sysname'   AND a.name=@fieldName"
                , new SqlParameter[] { new SqlParameter("@tableName", tableName ?? ""), new SqlParameter("@fieldName", fieldName ?? "") }
                , SqlValueType.Value, false);
        }
        
        #endregion

        #region 获取服务器系统信息
        /// <summary>
        /// Calls xp_msver and copies each row's Character_Value into the property named by that
        /// row's Name. Names not listed are skipped, and properties with no matching row stay null.
        /// If the call fails, an empty MSverInfo is returned rather than null.
        /// </summary>
        public  MSverInfo Getmsver()
        {
            MSverInfo  svr = new MSverInfo ();
            SqlInfo sqlv = ExcutionProcedure("xp_msver", null, SqlValueType.Table);
              
            if (sqlv.Value != null)
            {
                DataTable dt = sqlv.Value as DataTable;

                for (int i = 0; i < dt.Rows.Count;i++ )
                {
                    string colname = dt.Rows[i]["Name"].ToString();
                    switch (colname)
                    {
                        case "ProductName":
                            svr.ProductName = dt.Rows[i]["Character_Value"].ToString() ;  break;
                        case "ProductVersion":
                             svr.ProductVersion = dt.Rows[i]["Character_Value"].ToString(); break ;
                        case "Language":
                             svr.Language = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "Platform":
                              svr.Platform = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "Comments":
                             svr.Comments = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "CompanyName":
                             svr.CompanyName = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "FileDescription":
                               svr.FileDescription = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "FileVersion":
                              svr.FileVersion = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "InternalName":
                             svr.InternalName = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "LegalCopyright":
                             svr.LegalCopyright = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "LegalTrademarks":
                              svr.LegalTrademarks = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "OriginalFilename":
                            svr.OriginalFilename = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "PrivateBuild":
                              svr.PrivateBuild = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "SpecialBuild":
                             svr.SpecialBuild = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "WindowsVersion":
                             svr.WindowsVersion = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "ProcessorCount":
                              svr.ProcessorCount = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "ProcessorActiveMask":
                             svr.ProcessorActiveMask = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "ProcessorType":
                            svr.ProcessorType = dt.Rows[i]["Character_Value"].ToString(); break;
                        case "PhysicalMemory":
                            svr.PhysicalMemory= dt.Rows[i]["Character_Value"].ToString(); break;
                        case "Product ID":
                             svr.ProductID= dt.Rows[i]["Character_Value"].ToString(); break;
                    }
                }
             }
            return svr;
        }
        #endregion

        #region 取得表的某列数据
        /// <summary>
        /// Returns one string per row from the column at columnIndex; NULL cells become empty
        /// strings, and an empty table gives an empty array. An out-of-range index throws.
        /// </summary>
        public  string[] GetColumnData(DataTable table, int columnIndex)
        {
            string[] str = new string[table.Rows.Count];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                str[i] = table.Rows[i][columnIndex].ToString();
            }
            return str;
        }

        /// <summary>
        /// Works the same way by column name; an unknown name throws.
        /// </summary>
        public string[] GetColumnData(DataTable table, string columnName)
        {
            string[] str = new string[table.Rows.Count];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                str[i] = table.Rows[i][columnName].ToString();
            }
            return str;
        }


        #endregion

        #region 获取数据库登录的服务器版本信息
        public string GetVersion()
        {
            return   ExcutionQuery("SELECT LEFT(LTRIM(REPLACE(@@version,'Microsoft SQL Server','')),4) "
                , SqlValueType.Value, false).Value.ToString();
        }
        #endregion

    }

    /// <summary>   
    /// 指示执行对数据库操作的结果信息类    
    /// </summary>  
    public class SqlInfo
    {
        /// <summary>
        /// The runtime type follows ValueType: bool for Bool, int for Int, the scalar object for
        /// Value, List&lt;string&gt; for Values, DataRow for Row, DataColumn for Column, DataTable
        /// for Table and DataSet for DataSet.
        /// </summary>
        private object _Value;
        private SqlValueType _ValueType;

        /// <summary>
        /// True only when the database call ran without an exception; Value can still be null in
        /// that case.
        /// </summary>
        private bool _Complete;
        /// <summary>
        /// Holds the caught exception when Complete is false; stays null on success because each
        /// call creates a new SqlInfo.
        /// </summary>
        private Exception _Error;

        /// <summary>  
        /// 对数据库操作的结果值
        /// </summary>
        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        /// <summary>  
        /// 指示SqlHelper执行过程是否发生错误
        /// </summary>
        public bool Complete
        {
            get { return _Complete; }
            set { _Complete = value; }
        }

        /// <summary>  
        /// 对数据库操作的返回值类型
        /// </summary>
        public SqlValueType ValueType
        {
            get { return _ValueType; }
            set { _ValueType = value; }
        }

        public Exception Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        /// <summary>
        /// 初始化SqlInfo类
        /// </summary>
        public SqlInfo()
        {
            _Error = null;
               
        }
    }

    /// <summary>   
    /// Microsoft SQL SERVER 系统环境信息类    
    /// </summary>   
    public class MSverInfo
    {
        /// <summary>
        /// One field per xp_msver Name row, filled by SqlHelper.Getmsver; each keeps that row's
        /// Character_Value as text, so counts and memory sizes are strings, not numbers.
        /// </summary>
        private string _ProductName;
        private string _ProductVersion;
        private string _Language;
        private string _Platform;
        private string _Comments;
        private string _CompanyName;
        private string _FileDescription;
        private string _FileVersion;
        private string _InternalName;
        private string _LegalCopyright;
        private string _LegalTrademarks;
        private string _OriginalFilename;
        private string _PrivateBuild;
        private string _SpecialBuild;
        private string _WindowsVersion;
        private string _ProcessorCount;
        private string _ProcessorActiveMask;
        private string _ProcessorType;
        private string _PhysicalMemory;
        private string _ProductID;

        public string ProductName
        {
            get { return _ProductName; }
            set { _ProductName = value; }
        }
        public string ProductVersion
        {
            get { return _ProductVersion; }
            set { _ProductVersion = value; }
        }
        public string Language
        {
            get { return _Language; }
            set { _Language = value; }
        }
        public string Platform
        {
            get { return _Platform; }
            set { _Platform = value; }
        }
        public string Comments
        {
            get { return _Comments; }
            set { _Comments = value; }
        }
        public string CompanyName
        {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }
        public string FileDescription
        {
            get { return _FileDescription; }
            set { _FileDescription = value; }
        }
        public string FileVersion
        {
            get { return _FileVersion; }
            set { _FileVersion = value; }
        }
        public string InternalName
        {
            get { return _InternalName; }
            set { _InternalName = value; }
        }
        public string LegalCopyright
        {
            get { return _LegalCopyright; }
            set { _LegalCopyright = value; }
        }
        public string LegalTrademarks
        {
            get { return _LegalTrademarks; }
            set { _LegalTrademarks = value; }
        }
        public string OriginalFilename
        {
            get { return _OriginalFilename; }
            set { _OriginalFilename = value; }
        }
        public string PrivateBuild
        {
            get { return _PrivateBuild; }
            set { _PrivateBuild = value; }
        }
        public string SpecialBuild
        {
            get { return _SpecialBuild; }
            set { _SpecialBuild = value; }
        }
        public string WindowsVersion
        {
            get { return _WindowsVersion; }
            set { _WindowsVersion = value; }
        }
        public string ProcessorCount
        {
            get { return _ProcessorCount; }
            set { _ProcessorCount = value; }
        }
        public string ProcessorActiveMask
        {
            get { return _ProcessorActiveMask; }
            set { _ProcessorActiveMask = value; }
        }
        public string ProcessorType
        {
            get { return _ProcessorType; }
            set { _ProcessorType = value; }
        }
        public string PhysicalMemory
        {
            get { return _PhysicalMemory; }
            set { _PhysicalMemory = value; }
        }
        public string ProductID
        {
            get { return _ProductID; }
            set { _ProductID = value; }
        }

    }

    /// <summary>
    /// 返回值类型枚举
    /// </summary>
    public enum SqlValueType 
    { 
        /// <summary>
        /// Picks the result shape read by ExcutionProcedure and ExcutionQuery; both compare against
        /// these names one branch at a time.
        /// </summary>
        Value,Values, Int,Bool,Row, Column, Table, DataSet
    }
}
