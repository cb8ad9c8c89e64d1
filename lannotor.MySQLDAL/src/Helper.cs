/*
 * Gives the MySQL data access classes one static connection string and a Query call. Each Query
 * opens its own connection, binds the given parameters and fills a DataTable.
 */
using System.Data;
using MySql.Data.MySqlClient;

namespace lannotor.MySQLDAL
{
    /// <summary>
    /// 数据库访问帮助类：连接串由程序启动时设置（见 Kitchen.Win.Start.App.GetMerchantInfo）
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// 连接字符串
        /// </summary>
        public static string ConnString { get; set; }

        /// <summary>
        /// 执行查询，返回数据表
        /// </summary>
        public static DataTable Query(string sql, params MySqlParameter[] parameters)
        {
            using (var conn = new MySqlConnection(ConnString))
            using (var cmd = new MySqlCommand(sql, conn))
            {
                // The caller's parameters are added to the command; with none passed, params
                // supplies an empty array.
                cmd.Parameters.AddRange(parameters);
                var table = new DataTable();
                // Fill opens and closes the connection itself, so no explicit Open is needed; the
                // using blocks then dispose the command and connection.
                new MySqlDataAdapter(cmd).Fill(table);
                return table;
            }
        }
    }
}
