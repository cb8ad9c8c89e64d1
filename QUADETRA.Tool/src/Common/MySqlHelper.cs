/*
 * Wraps MySql.Data command execution in static helpers that share one connection string, built
 * once from a template whose {0} slot is filled with a host name. Methods without a connection
 * argument open a fresh connection per call and dispose it on return. Methods taking a connection
 * or transaction reuse the caller's, opening it if needed and leaving it open. Every path runs
 * PrepareCommand to open, bind and add parameters, then clears the parameter collection after
 * execution. On failure the DataSet helpers return an empty DataSet (MySqlException only),
 * ExecuteReader returns null, the string ExecuteNonQuery returns -1, and the rest let exceptions
 * reach the caller.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Diagnostics;
using System.Net.Sockets;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;

namespace LorveZo.Tool.Common
{
    public abstract class MySqlHelper
    {
        /// <summary>
        /// Read by every self-connecting method when it creates its connection, so a change here
        /// affects only calls made afterward; it is public and can be overwritten from outside the
        /// class.
        /// </summary>
        public static string ConnectionString;
        private static readonly string connBaseStr;
        static MySqlHelper()
        {
            connBaseStr = "Database='members';Data Source='{0}';User Id='<DB_USER>';Password='<DB_PASSWORD>';charset='utf8';port=6307;Connect Timeout=60;";
            // The main host uses localhost; on any other host the address from the loaded
            // configuration is read when the class is first used.
            ConnectionString = string.Format(connBaseStr, SystemValue.IsMainHost ? "localhost" : ConfigManager.Instance.Config.Server.Address);
        }

        /// <summary>
        /// 重设当前连接字符串
        /// </summary>
        public static void ResetConnectionString()
        {
            // Unlike the static constructor, this ignores IsMainHost and always uses the
            // configured server address, so calling it on the main host moves away from localhost.
            ConnectionString = string.Format(connBaseStr, ConfigManager.Instance.Config.Server.Address);
        }

        public static DataSet ExecuteDataSet(string cmdText, params MySqlParameter[] cmdParms)
        {
            try
            {
                PrintSqlCommand(cmdText);

                MySqlCommand cmd = new MySqlCommand();
                // The connection is already open from PrepareCommand when Fill runs, so the
                // adapter leaves it open and the using block is what closes it.
                using (MySqlConnection conn = new MySqlConnection(ConnectionString))
                {
                    PrepareCommand(conn, null, cmd, CommandType.Text, cmdText, cmdParms);
                    MySqlDataAdapter sda = new MySqlDataAdapter(cmd);
                    DataSet ds = new DataSet();
                    sda.Fill(ds);
                    // Clearing detaches the caller's parameter objects from this command once the
                    // data has been read.
                    cmd.Parameters.Clear();
                    return ds;
                }
            }
            catch (MySqlException ex)
            {
                // Only MySqlException is caught here; other exception types propagate. On failure
                // callers get a DataSet with no tables, so code reading ds.Tables[0] must check
                // the table count first.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                return new DataSet();
            }
        }

        /// <summary>
        /// 使用事务执行数据库操作（增删改查）
        /// </summary>
        /// <param name="connection">事物连接</param>
        /// <param name="cmdText">SQL执行语句</param>
        /// <param name="cmdParms">SQL执行语句参数</param>
        public static DataSet ExecuteDataSetTrans(MySqlConnection connection, string cmdText, params MySqlParameter[] cmdParms)
        {
            try
            {
                PrintSqlCommand(cmdText);
                MySqlCommand cmd = new MySqlCommand();
                // The caller's connection is used as is, opened if closed and left open afterward,
                // and no transaction object is attached to the command; the connection's lifetime
                // belongs to the caller.
                PrepareCommand(connection, null, cmd, CommandType.Text, cmdText, cmdParms);
                MySqlDataAdapter sda = new MySqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                sda.Fill(ds);
                cmd.Parameters.Clear();
                return ds;
            }
            catch (MySqlException ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                return new DataSet();
            }

        }


        /// <summary>
        /// 执行查询并返回MySqlDataReader，读取器关闭时连接随之关闭。
        /// 使用参数数组形式提供参数列表
        /// </summary>
        /// <param name="cmdText">T-SQL命令行</param>
        /// <param name="cmdParms">参数数组</param>
        /// <returns>返回 MySqlDataReader，出错时返回null</returns>

        public static MySqlDataReader ExecuteReader(string cmdText, params MySqlParameter[] cmdParms)
        {
            PrintSqlCommand(cmdText);
            MySqlCommand cmd = new MySqlCommand();
            // The connection is not in a using block because the returned reader still needs it;
            // CloseConnection makes closing the reader close this connection, so the caller must
            // dispose the reader.
            MySqlConnection conn = new MySqlConnection(ConnectionString);
            try
            {
                PrepareCommand(conn, null, cmd, CommandType.Text, cmdText, cmdParms);
                MySqlDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return rdr;
            }
            catch (Exception e)
            {
                // On any failure no reader took ownership of the connection, so it is disposed
                // here before logging and returning null.
                conn.Dispose();
                SysLogsManager.Instance.AddLogs(
                    string.Format("ExecuteReader:Message:{0},Source:{1},StackTrace:{2}", e.Message, e.Source,
                        e.StackTrace));
                return null;
            }

        }


        /// <summary>
        /// Opens the connection only when it is not already open, so callers may pass either a
        /// closed or an open connection. A MySqlException raised while opening or binding is
        /// logged, only on the main host, and then swallowed: control returns to the caller, which
        /// goes on to execute the command. Exceptions of other types propagate.
        /// </summary>
        private static void PrepareCommand(MySqlConnection conn, MySqlTransaction trans, MySqlCommand cmd, CommandType cmdType, string cmdText, MySqlParameter[] cmdParms)
        {
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                cmd.Connection = conn;
                cmd.CommandText = cmdText;
                // A transaction is attached only when one is given; only the transaction overload
                // of ExecuteNonQuery and the self-contained ExecuteNonQueryTrans pass one.
                if (trans != null)
                {
                    cmd.Transaction = trans;
                }
                cmd.CommandType = cmdType;
                // A null parameter array, as when the params argument is passed an explicit null,
                // is skipped; calling with no parameters gives an empty array.
                if (cmdParms != null)
                {
                    foreach (MySqlParameter parm in cmdParms)
                    {
                        cmd.Parameters.Add(parm);
                    }
                }

            }
            catch (MySqlException ex)
            {
                if (SystemValue.IsMainHost)
                {
                    SysLogsManager.Instance.AddLogs(string.Format("【Mysql】{0}\r\n{1}\r\n{2}",
                        ex.Message, cmdText, conn.DataSource
                        ));
                }
            }
        }

        /// <summary>
        /// 执行一个MySqlCommand命令，返回受影响的行数。
        /// 使用参数数组形式提供参数列表
        /// </summary>
        /// <param name="cmdText">T-MySql命令行</param>
        /// <param name="cmdParms">参数数组</param>
        /// <returns>返回受影响的行数，出错时返回-1</returns>
        public static int ExecuteNonQuery(string cmdText, params MySqlParameter[] cmdParms)
        {
            try
            {
                PrintSqlCommand(cmdText);
                MySqlCommand cmd = new MySqlCommand();
                using (MySqlConnection conn = new MySqlConnection(ConnectionString))
                {
                    PrepareCommand(conn, null, cmd, CommandType.Text, cmdText, cmdParms);
                    int val = cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    return val;
                }
            }
            catch (Exception ex)
            {
                // Every exception type is caught here, so a -1 return covers connection, syntax
                // and constraint errors alike.
                SysLogsManager.Instance.AddLogs(ex, "ExecuteNonQuery");
                return -1;
            }
        }

        /// <summary>
        /// 使用事务执行数据库操作（增删改，修改表结构，创造表，创建视图，等）
        /// </summary>
        /// <param name="connection">事物连接</param>
        /// <param name="cmdText">SQL执行语句</param>
        /// <param name="cmdParms">SQL执行语句参数</param>
        public static int ExecuteNonQueryTrans(MySqlConnection connection, string cmdText, params MySqlParameter[] cmdParms)
        {
            PrintSqlCommand(cmdText);
            MySqlCommand cmd = new MySqlCommand();
            // No try block: exceptions from the command propagate to the caller, who owns the
            // connection.
            PrepareCommand(connection, null, cmd, CommandType.Text, cmdText, cmdParms);
            int val = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            return val;


        }


        /// <summary>
        /// 执行一条SQL语句，有受影响的行时返回最后插入的ID，否则返回受影响的行数。
        /// </summary>
        /// <param name="cmdText">SQL执行语句</param>
        /// <param name="cmdParms">SQL执行语句参数</param>
        /// <returns>最后插入的ID</returns>
        public static long ExecuteSqlWithLastInsertedId(string cmdText, params MySqlParameter[] cmdParms)
        {
            PrintSqlCommand(cmdText);
            MySqlCommand cmd = new MySqlCommand();
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                PrepareCommand(connection, null, cmd, CommandType.Text, cmdText, cmdParms);
                // Example: an INSERT of one row into a table whose auto-increment counter yields
                // id 57 affects 1 row, so 57 is returned; a statement affecting no rows returns 0.
                long obj = cmd.ExecuteNonQuery();
                if (obj > 0) obj = cmd.LastInsertedId;
                cmd.Parameters.Clear();
                return obj;
            }
        }



        public static long ExecuteSqlWithLastInsertedIdTrans(MySqlConnection connection, string cmdText, params MySqlParameter[] cmdParms)
        {
            PrintSqlCommand(cmdText);
            MySqlCommand cmd = new MySqlCommand();
            PrepareCommand(connection, null, cmd, CommandType.Text, cmdText, cmdParms);
            long obj = cmd.ExecuteNonQuery();
            // Same rule as the self-connecting version, but on the caller's connection, which
            // stays open.
            if (obj > 0) obj = cmd.LastInsertedId;
            cmd.Parameters.Clear();
            return obj;
        }



        private static void PrintSqlCommand(string cmdText)
        {
            if (ConfigManager.Instance.Config.IsDebugMode)
            {
            }
        }


        public static int ExecuteNonQuery(MySqlConnection conn, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {
            PrintSqlCommand(cmdText);
            MySqlCommand cmd = new MySqlCommand();

            // cmdType lets callers run stored procedures as well as plain text; the caller's
            // connection is opened if closed and left open.
            PrepareCommand(conn, null, cmd, cmdType, cmdText, cmdParms);
            int val = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            return val;
        }


        /// <summary>
        /// 在指定事务中执行指定的使用类型的命令，使用提供的参数。
        /// 使用参数数组形式提供参数列表
        /// </summary>
        /// <param name="trans">一个现有的事务</param>
        /// <param name="cmdType">Command 类型 (指存储过程, 指令文件, ...)</param>
        /// <param name="cmdText">存储过程名称或T-MySql命令行</param>
        /// <param name="cmdParms">存储过程的参数</param>
        /// <returns>返回执行结果</returns>
        public static int ExecuteNonQuery(MySqlTransaction trans, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {

            MySqlCommand cmd = new MySqlCommand();

            // The command runs on the transaction's own connection and is enlisted in it;
            // committing or rolling back is left to the caller.
            PrepareCommand(trans.Connection, trans, cmd, cmdType, cmdText, cmdParms);
            int val = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            return val;
        }


        /// <summary>
        /// 执行T-Sql命令(insert,update或delete)后直接返回受影响的行数，采用事务方式
        /// </summary>
        /// <param name="cmdText">T-Sql命令(insert,update或delete)</param>
        /// <returns></returns>
        public static int ExecuteNonQueryTrans(string cmdText, params MySqlParameter[] cmdParms)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                // The transaction covers exactly one statement. If ExecuteNonQuery throws, Commit
                // is never reached and the connection is disposed with the transaction
                // uncommitted.
                MySqlTransaction trans = conn.BeginTransaction();
                MySqlCommand cmd = new MySqlCommand(cmdText, conn);
                // The command already has its text and connection from the constructor;
                // PrepareCommand sets them again, skips Open because the connection is open, and
                // attaches the transaction.
                PrepareCommand(conn, trans, cmd, CommandType.Text, cmdText, cmdParms);
                int val = cmd.ExecuteNonQuery();
                //提交事务; 
                trans.Commit();
                cmd.Parameters.Clear();
                return val;
            }
        }

        /// <summary>
        /// 返回结果集中的第一行第一列，忽略其他行列.
        /// 使用参数数组提供参数
        /// </summary>
        /// <param name="cmdText">T-MySql命令行</param>
        /// <param name="cmdParms">参数数组</param>
        /// <returns>返回查询结果</returns>
        public static object ExecuteScalar(string cmdText, params MySqlParameter[] cmdParms)
        {
            PrintSqlCommand(cmdText);
            MySqlCommand cmd = new MySqlCommand();
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                PrepareCommand(connection, null, cmd, CommandType.Text, cmdText, cmdParms);

                // Returns the first column of the first row; by ADO.NET convention this is null
                // when there are no rows and DBNull.Value when the column is NULL. Exceptions
                // propagate.
                object val = cmd.ExecuteScalar();

                cmd.Parameters.Clear();
                return val;
            }
        }


        /// <summary>
        /// 对指定的连接执行查询，返回结果集中的第一行第一列。
        /// 使用参数数组形式提供参数列表
        /// </summary>
        /// <param name="connection">一个有效的连接</param>
        /// <param name="cmdText">T-MySql命令行</param>
        /// <param name="cmdParms">参数数组</param>
        /// <returns>返回查询结果</returns>
        public static object ExecuteScalarTrans(MySqlConnection connection, string cmdText, params MySqlParameter[] cmdParms)
        {
            PrintSqlCommand(cmdText);
            MySqlCommand cmd = new MySqlCommand();

            PrepareCommand(connection, null, cmd, CommandType.Text, cmdText, cmdParms);
            object val = cmd.ExecuteScalar();

            cmd.Parameters.Clear();
            return val;
        }
        /// <summary>
        /// 对指定的连接执行的使用类型查询，使用提供的参数包含第一行第一列（忽略其他行列）.
        /// 使用参数数组形式提供参数列表
        /// </summary>
        /// <param name="conn">一个现有的连接</param>
        /// <param name="cmdType">Command 类型 (指存储过程, 指令文件, ...)</param>
        /// <param name="cmdText">存储过程名称或T-MySql命令行</param>
        /// <param name="cmdParms">存储过程参数数组</param>
        /// <returns></returns>
        public static object ExecuteScalar(MySqlConnection conn, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {
            MySqlCommand cmd = new MySqlCommand();

            PrepareCommand(conn, null, cmd, cmdType, cmdText, cmdParms);
            object val = cmd.ExecuteScalar();

            cmd.Parameters.Clear();
            return val;
        }


        /// <summary>
        /// 判断连接是否正常
        /// </summary>
        /// <returns></returns>
        public static bool IsConnection(string Ip)
        {
            // Probes the given host with its own connection string, leaving ConnectionString
            // untouched. Any exception, including a timeout after the 60-second connect limit,
            // yields false, and the detail goes only to the debug output.
            bool isConn = true;
            try
            {
                MySqlConnection conn = new MySqlConnection("Database='members';Data Source='" + Ip + "';User Id='<DB_USER>';Password='<DB_PASSWORD>';charset='utf8';port=6307;Connect Timeout=60");
                conn.Open();
                conn.Close();
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.ToString());
                isConn = false;
            }

            return isConn;
        }
        //查询mysql连接状态
        public static bool IsConnectionWithSocket(string host, int port = 6307, int millisecondsTimeout = 10000)
        {
            // Checks only that a TCP connection to the port can be made, with no MySQL login. The
            // wait ends on connect, on failure, or after millisecondsTimeout ms (default 10000);
            // Connected is read at that moment and the client is closed in finally either way.
            // Example: an unreachable host with the default timeout returns false after about 10
            // seconds.
            TcpClient client = new TcpClient();
            try
            {
                IAsyncResult ar = client.BeginConnect(host, port, null, null);
                ar.AsyncWaitHandle.WaitOne(millisecondsTimeout);
                return client.Connected;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                client.Close();
            }
        }
    }
}
