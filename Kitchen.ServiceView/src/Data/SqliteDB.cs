/*
 * Gives the kitchen client one static gateway to a local SQLite file. Every public call opens its
 * own connection through Open, builds a parameterised command with CreateCommand, and disposes
 * both before returning. ExecuteReader is the exception: its connection stays open until the
 * returned reader is closed. Open runs Schema only on the call that finds the file missing, so the
 * first query of any kind also creates the tables and the default Sys_Configure rows.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace Kitchen.Data
{
    /// <summary>
    /// 本地SQLite数据库访问类(传菜系统本地缓存)
    /// </summary>
    public static class SqliteDB
    {
        /// <summary>
        /// 本地数据库文件路径
        /// </summary>
        public static string DbPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Kitchen.db");

        /// <summary>
        /// Covers only the file check, the opening and the schema creation inside Open; the
        /// commands themselves run outside the lock, each on its own connection.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// 本地库结构: 数据库文件不存在时创建
        /// </summary>
        public const string Schema = @"
CREATE TABLE IF NOT EXISTS Kit_TableType (TT_ID TEXT PRIMARY KEY, TT_Name TEXT, TT_Status INTEGER NOT NULL DEFAULT 1);
CREATE TABLE IF NOT EXISTS Kit_Table (Table_ID TEXT PRIMARY KEY, Table_Name TEXT, TT_ID TEXT);
CREATE TABLE IF NOT EXISTS Kit_DishesType (DT_ID TEXT PRIMARY KEY, DT_Name TEXT, DT_Sort INTEGER);
CREATE TABLE IF NOT EXISTS Kit_RefinedDishes (RD_ID INTEGER PRIMARY KEY AUTOINCREMENT, DT_ID TEXT, RD_IsRefinedDishes TEXT);
CREATE TABLE IF NOT EXISTS Kit_Order (Order_ID TEXT PRIMARY KEY, Table_ID TEXT, Order_Code TEXT, Order_Name TEXT, Order_Type INTEGER,
    Order_Date DATETIME, Order_Remarks TEXT, Order_RoomDate DATETIME);
CREATE TABLE IF NOT EXISTS Kit_OrderDishes (OD_ID TEXT PRIMARY KEY, Order_ID TEXT, OD_DishesID TEXT, OD_DishesSort TEXT, OD_DishesCode TEXT,
    OD_DishesName TEXT, OD_OrderDate DATETIME, OD_DishesRemarks TEXT, OD_DishesMeasure TEXT, OD_DishesServiceState INTEGER DEFAULT 0,
    OD_DishesMeasurement TEXT, DT_ID TEXT, OD_DishesState TEXT, OD_IsMeasure INTEGER DEFAULT 0, OD_IsPackage INTEGER DEFAULT 0, OD_Specs TEXT,
    OD_IsPassDish INTEGER DEFAULT 0, OD_SpecsID TEXT, OD_PinYinCode TEXT, OD_IsDone INTEGER DEFAULT 0, OD_DishesTimeout DATETIME,
    OD_OrderTimeout DATETIME, OD_ServingTime DATETIME);
CREATE TABLE IF NOT EXISTS Sys_News (N_ID INTEGER PRIMARY KEY AUTOINCREMENT, N_Type INTEGER, N_Text TEXT, N_Key TEXT, N_Json TEXT,
    N_IsRead INTEGER DEFAULT 0, N_Date DATETIME);
CREATE TABLE IF NOT EXISTS Sys_Configure (C_ID TEXT PRIMARY KEY, C_Name TEXT, C_Value TEXT);
CREATE TABLE IF NOT EXISTS Sys_TemporarySortTable (Order_ID TEXT, Order_Type INTEGER, Order_Name TEXT, OD_ID TEXT, OD_DishesID TEXT,
    OD_DishesName TEXT, OD_OrderDate DATETIME, Count INTEGER, TimeoutCount INTEGER, MixTimeout DATETIME, Remarks TEXT, OD_Specs TEXT, OD_SpecsID TEXT);
INSERT OR IGNORE INTO Sys_Configure (C_ID, C_Name, C_Value) VALUES ('C1', '切菜间隔时间', '');
INSERT OR IGNORE INTO Sys_Configure (C_ID, C_Name, C_Value) VALUES ('C2', '超时时间', '');
INSERT OR IGNORE INTO Sys_Configure (C_ID, C_Name, C_Value) VALUES ('C3', '外卖报警时间', '');
INSERT OR IGNORE INTO Sys_Configure (C_ID, C_Name, C_Value) VALUES ('C4', '设备注册标识', '');
INSERT OR IGNORE INTO Sys_Configure (C_ID, C_Name, C_Value) VALUES ('C5', '桌台订单超时报警时间', '');
INSERT OR IGNORE INTO Sys_Configure (C_ID, C_Name, C_Value) VALUES ('IP', '点餐系统地址', '');
INSERT OR IGNORE INTO Sys_Configure (C_ID, C_Name, C_Value) VALUES ('IsKichen', '厨房打印机0/自动出单机1', '0');
";

        /// <summary>
        /// 打开连接, 数据库不存在时按Schema创建
        /// </summary>
        private static SQLiteConnection Open()
        {
            lock (_lock)
            {
                // Checked before opening because opening a connection to a missing file creates an
                // empty one, after which the check could no longer tell that the schema is needed.
                bool create = !File.Exists(DbPath);
                SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", DbPath));
                conn.Open();
                if (create)
                {
                    // The whole script runs as one command. Its IF NOT EXISTS and INSERT OR IGNORE
                    // clauses keep it harmless on existing tables, but it runs only for a new
                    // file, so tables or rows added to Schema reach only newly created databases.
                    using (SQLiteCommand cmd = new SQLiteCommand(Schema, conn))
                        cmd.ExecuteNonQuery();
                }
                return conn;
            }
        }

        private static SQLiteCommand CreateCommand(SQLiteConnection conn, string sql, SQLiteParameter[] parameters)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            // A null array means no parameters. The params signature passes an empty array when
            // the caller gives none, so both cases add nothing.
            if (parameters != null)
                cmd.Parameters.AddRange(parameters);
            return cmd;
        }

        /// <summary>
        /// 执行SQL, 返回受影响行数
        /// </summary>
        public static int ExecuteNonQuery(string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection conn = Open())
            using (SQLiteCommand cmd = CreateCommand(conn, sql, parameters))
            {
                // The connection closes right after this returns, so no transaction or temporary
                // state carries over from one call to the next.
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 返回首行首列, 无数据返回null
        /// </summary>
        public static object ExecuteScalar(string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection conn = Open())
            using (SQLiteCommand cmd = CreateCommand(conn, sql, parameters))
            {
                // Null comes back only when there is no row; a row whose first column is NULL
                // yields DBNull.Value, so callers must check for both.
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// 返回数据集
        /// </summary>
        public static DataSet ExecuteDataset(string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection conn = Open())
            using (SQLiteCommand cmd = CreateCommand(conn, sql, parameters))
            using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
            {
                DataSet ds = new DataSet();
                // Fill adds one DataTable per result set, so a batch of several SELECT statements
                // gives several tables; the rows stay usable after the connection closes.
                da.Fill(ds);
                return ds;
            }
        }

        /// <summary>
        /// 返回首行, 无数据返回null
        /// </summary>
        public static DataRow ExecuteDataRow(string sql, params SQLiteParameter[] parameters)
        {
            DataSet ds = ExecuteDataset(sql, parameters);
            // Covers both a statement that returns no result set, which leaves zero tables, and a
            // query whose first set has no rows; both give null.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0];
            return null;
        }

        /// <summary>
        /// 返回读取器, 关闭读取器时关闭连接
        /// </summary>
        public static SQLiteDataReader ExecuteReader(string sql, params SQLiteParameter[] parameters)
        {
            SQLiteConnection conn = Open();
            SQLiteCommand cmd = CreateCommand(conn, sql, parameters);
            // CloseConnection ties the connection to the reader, so the caller must close or
            // dispose the reader to release it.
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }
    }
}
