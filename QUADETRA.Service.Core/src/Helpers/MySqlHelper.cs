/*
 * Runs SQL against a MySQL database using the connection string named defaultConnectDB, which the
 * static constructor reads once from configuration into the shared ConnectionString field. Each
 * public method builds a new MySqlCommand and passes it through PrepareCommand, which opens the
 * connection if needed and attaches the text, command type, optional transaction and parameters;
 * the method then executes it. Methods that take only SQL text create their own connection, while
 * the overloads taking a MySqlConnection or MySqlTransaction leave the connection's lifetime to
 * the caller. Error handling differs per method: some log and return an empty DataSet, null, false
 * or 0, and others let exceptions reach the caller.
 */
using System;
using MySql.Data.MySqlClient;
using System.Data;
using System.Configuration;
using System.IO;

namespace LorveZo.Service.Core.Helpers
{
    /// <summary>
    /// 封装mysql数据库连接数据库操作等
    /// </summary>
    public abstract class MySqlHelper
    {
        /// <summary>
        /// Stays null if no defaultConnectDB entry exists or if reading the configuration fails;
        /// every method that creates its own connection uses this value.
        /// </summary>
        public static string ConnectionString;
        static MySqlHelper()
        {
            try
            {
                // Scans all configured connection strings, keeps the first whose name equals
                // defaultConnectDB exactly (case-sensitive), and stops there.
                foreach (ConnectionStringSettings item in ConfigurationManager.ConnectionStrings)
                {
                    if (item != null && item.Name.Equals("defaultConnectDB"))
                    {
                        ConnectionString = item.ConnectionString;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // A configuration failure is only logged, so type initialization still succeeds
                // and ConnectionString keeps whatever value it already had.
                LogHelper.Instance.LogError("读取连接字符串错误", ex);
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="cmdParms"></param>
        /// <returns></returns>
        public static DataSet ExecuteDataSet(string cmdText, params MySqlParameter[] cmdParms)
        {
            // Only MySqlException is caught: a database error yields a DataSet with no tables,
            // while other exception types propagate.
            try
            {
                PrintSqlCommand(cmdText);
                MySqlCommand cmd = new MySqlCommand();

                // The connection is disposed on return, but Fill has already copied the rows into
                // memory, so the DataSet stays usable.
                using (MySqlConnection conn = new MySqlConnection(ConnectionString))
                {
                    PrepareCommand(conn, null, cmd, CommandType.Text, cmdText, cmdParms);
                    MySqlDataAdapter adapter = new MySqlDataAdapter(cmd);
                    DataSet ds = new DataSet();
                    adapter.Fill(ds);
                    cmd.Parameters.Clear();

                    return ds;
                }
            }
            catch (MySqlException ex)
            {
                LogHelper.Instance.LogError("访问数据库异常", ex);
                DataSet ds = new DataSet();
                return ds;
            }
        }

        /// <summary>
        /// 访问数据库获取DataReader
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="cmdParms"></param>
        /// <returns></returns>
        public static MySqlDataReader ExecuteReader(string cmdText, params MySqlParameter[] cmdParms)
        {
            PrintSqlCommand(cmdText);
            MySqlCommand cmd = new MySqlCommand();
            // The connection is not in a using block because CommandBehavior.CloseConnection ties
            // its closing to the returned reader, so the caller must close or dispose the reader.
            MySqlConnection conn = new MySqlConnection(ConnectionString);
            try
            {
                PrepareCommand(conn, null, cmd, CommandType.Text, cmdText, cmdParms);
                MySqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return reader;
            }
            catch (Exception ex)
            {
                // On failure the connection is closed here and null is returned, so callers must
                // check for null before reading.
                conn.Close();
                LogHelper.Instance.LogError("访问数据库异常", ex);
                return null;
            }
        }

        /// <summary>
        /// 预处理Command
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="trans"></param>
        /// <param name="cmd"></param>
        /// <param name="cmdType"></param>
        /// <param name="cmdText"></param>
        /// <param name="cmdParms"></param>

        private static void PrepareCommand(MySqlConnection conn, MySqlTransaction trans, MySqlCommand cmd, CommandType cmdType, string cmdText, MySqlParameter[] cmdParms)
        {
            // Only MySqlException is caught and logged, not rethrown; the calling method then goes
            // on to execute the command as it stands.
            try
            {
                // Connections passed in by callers may already be open; connections created by the
                // public methods are opened here.
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                cmd.Connection = conn;
                cmd.CommandText = cmdText;

                // trans is null for every non-transactional caller; when it is set, it must belong
                // to conn.
                if (trans != null)
                    cmd.Transaction = trans;

                cmd.CommandType = cmdType;

                // A null cmdParms adds nothing; a params call with no arguments arrives as an
                // empty array instead.
                if (cmdParms != null)
                {

                    foreach (MySqlParameter parm in cmdParms)
                        cmd.Parameters.Add(parm);
                }
            }
            catch (MySqlException ex)
            {
                LogHelper.Instance.LogError("Command预处理异常", ex);
            }
        }

        /// <summary>
        /// 修改，插入，删除数据库
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="cmdParms"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string cmdText, params MySqlParameter[] cmdParms)
        {
            PrintSqlCommand(cmdText);
            MySqlCommand cmd = new MySqlCommand();

            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                PrepareCommand(conn, null, cmd, CommandType.Text, cmdText, cmdParms);
                // Returns the affected-row count; exceptions are not caught here and reach the
                // caller.
                int val = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                return val;
            }
        }

        /// <summary>
        /// Returns the new auto-increment id after an insert, or 0 when no row was affected.
        /// Example: an INSERT of one row that receives id 57 gives val 1 from ExecuteNonQuery,
        /// which LastInsertedId then replaces with 57.
        /// </summary>
        public static long ExecuteSqlWithLastInsertedId(string cmdText, params MySqlParameter[] cmdParms)
        {
            PrintSqlCommand(cmdText);
            MySqlCommand cmd = new MySqlCommand();

            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                PrepareCommand(conn, null, cmd, CommandType.Text, cmdText, cmdParms);
                long val = cmd.ExecuteNonQuery();
                if (val > 0)
                {
                    val = cmd.LastInsertedId;
                }
                cmd.Parameters.Clear();
                return val;
            }
        }

        private static void PrintSqlCommand(string cmdText)
        {
        }

        /// <summary>
        /// 修改，插入，删除数据库，指定数据库连接
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="cmdType"></param>
        /// <param name="cmdText"></param>
        /// <param name="cmdParms"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(MySqlConnection conn, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {
            // The caller owns conn: PrepareCommand opens it if it is closed, but nothing here
            // closes or disposes it.
            PrintSqlCommand(cmdText);
            MySqlCommand cmd = new MySqlCommand();
            PrepareCommand(conn, null, cmd, cmdType, cmdText, cmdParms);
            int val = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            return val;
        }

        /// <summary>
        /// 修改，插入，删除数据库
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="cmdType"></param>
        /// <param name="cmdText"></param>
        /// <param name="cmdParms"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(MySqlTransaction trans, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {

            MySqlCommand cmd = new MySqlCommand();
            // trans.Connection supplies the connection and trans is attached to the command;
            // commit and rollback are left to the caller.
            PrepareCommand(trans.Connection, trans, cmd, cmdType, cmdText, cmdParms);
            int val = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            return val;
        }

        /// <summary>
        /// 执行事务
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="cmdParms"></param>
        /// <returns></returns>
        public static int ExecuteNonQueryTrans(string cmdText, params MySqlParameter[] cmdParms)
        {
            // Wraps a single statement in its own transaction, which is committed right after the
            // statement runs; no explicit rollback runs if it throws, and the exception
            // propagates.
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                MySqlTransaction trans = conn.BeginTransaction();

                // The text and connection given here are set again by PrepareCommand, which also
                // attaches trans.
                MySqlCommand cmd = new MySqlCommand(cmdText, conn);

                PrepareCommand(conn, trans, cmd, CommandType.Text, cmdText, cmdParms);
                int val = cmd.ExecuteNonQuery();

                trans.Commit();

                cmd.Parameters.Clear();
                return val;
            }
        }

        /// <summary>
        /// 执行事务
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static bool ExecuteNonQueryTrans2(Action<MySqlCommand> cmd)
        {
            // Lets the delegate run any number of statements on one command bound to an open
            // connection and transaction; the delegate must set CommandText itself. The commit
            // happens only after the delegate returns, and any exception from the delegate or the
            // commit is logged, rolls back when a transaction was begun, and makes the method
            // return false.
            bool flag = false;
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                MySqlTransaction trans = null;
                try
                {
                    conn.Open();
                    trans = conn.BeginTransaction();
                    MySqlCommand oCmd = conn.CreateCommand();
                    oCmd.CommandType = CommandType.Text;
                    oCmd.Connection = conn;
                    oCmd.Transaction = trans;
                    if (conn.State != ConnectionState.Open) { conn.Open(); }
                    cmd(oCmd);

                    trans.Commit();

                    oCmd.Parameters.Clear();
                    flag = true;
                }
                catch (Exception ex)
                {
                    if (trans != null)
                        trans.Rollback();
                    flag = false;
                    LogHelper.Instance.LogError("执行事务出错", ex);
                }

            }
            return flag;
        }

        /// <summary>
        /// 执行数据库文件脚本
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>受影响的行数</returns>
        public static int ExecuteScript(string filePath)
        {
            // Returns 0 when the file is missing; otherwise it returns the count
            // MySqlScript.Execute reports, which is logged as a number of statements.
            int effectedNum = 0;
            if (!File.Exists(filePath))
            {
                LogHelper.Instance.LogError(string.Format("执行的脚本文件不存在 path:{0}", filePath));
                return 0;
            }

            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                // The connection is opened outside the try, so a failure to connect propagates
                // instead of returning 0.
                conn.Open();
                try
                {
                    if (conn.State != ConnectionState.Open) { conn.Open(); }
                    FileInfo versionSqlFile = new FileInfo(filePath);
                    // 从脚本文件中读取SQL语句
                    string versionSqlString = versionSqlFile.OpenText().ReadToEnd();
                    // 执行脚本文件所包含的SQL语句（脚本）
                    MySqlScript script = new MySqlScript(conn);
                    // MySqlScript splits the text into statements on its delimiter and runs them
                    // in sequence on this connection, with no transaction around them.
                    script.Query = versionSqlString;
                    effectedNum = script.Execute();
                    LogHelper.Instance.LogDbInfo(string.Format("执行了脚本文件 path:{0}  共{1}statement(s)", filePath, effectedNum));
                }
                catch (MySqlException ex)
                {
                    // A failing script is logged and the method returns 0, because effectedNum is
                    // assigned only after Execute completes; statements that ran before the
                    // failure are not undone here.
                    LogHelper.Instance.LogError("执行升级脚本时 Command预处理异常", ex);
                }

                return effectedNum;
            }
        }
        /// <summary>
        /// 返回结果集的第一行第一列
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="cmdParms"></param>
        /// <returns></returns>
        public static object ExecuteScalar(string cmdText, params MySqlParameter[] cmdParms)
        {
            // Returns the first column of the first row: no rows gives null, and a SQL NULL gives
            // DBNull.Value.
            PrintSqlCommand(cmdText);
            MySqlCommand cmd = new MySqlCommand();

            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                PrepareCommand(conn, null, cmd, CommandType.Text, cmdText, cmdParms);
                object val = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return val;
            }
        }

        /// <summary>
        /// Same as the overload above, but on a caller-owned connection, which is opened if closed
        /// and left open.
        /// </summary>
        public static object ExecuteScalar(MySqlConnection conn, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {
            MySqlCommand cmd = new MySqlCommand();
            PrepareCommand(conn, null, cmd, cmdType, cmdText, cmdParms);
            object val = cmd.ExecuteScalar();
            cmd.Parameters.Clear();
            return val;
        }
    }

}
