/*
 * Reads and writes a few flags kept in the local MySQL database, in the settings, c_merchants and
 * c_reception_print_range tables. Some readers also copy the result into static SystemValue fields
 * for the rest of the client. Every method catches its own exceptions and returns a default
 * instead of throwing: false, true, -1 or nothing, depending on the method. The serial-code
 * methods filter on SystemValue.MasterId, so that value must be set before they are called.
 */
using System;
using System.Linq;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.TraceManager;
using MySql.Data.MySqlClient;
using LorveZo.Tool.Config;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    public class SettingService
    {
        /// <summary>
        /// Returns true only when a settings row named payType exists and its value is non-empty. A
        /// null or empty payType returns false without querying.
        /// </summary>
        public static bool IsPayApplyPassed(string payType)
        {
            if (string.IsNullOrEmpty(payType))
                return false;
            try
            {
                var sql = @"SELECT value FROM settings  WHERE name=@TypeName LIMIT 1;";
                var param = new[]{
                    new MySqlParameter("@TypeName", MySqlDbType.VarChar) { Value = payType }
                };

                var value = MySqlHelper.ExecuteScalar(sql, param);
                // No row makes ExecuteScalar return null; a DBNull or empty value stringifies to
                // "", so both also count as not passed.
                return value != null && !string.IsNullOrEmpty(value.ToString());
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Defaults to enabled: only a stored "0" gives false, and any other stored value gives
        /// true. When the row is missing, it is inserted with '1' and true is returned. Errors also
        /// give true.
        /// </summary>
        public static bool GetIsPrintCateNumUnit()
        {
            try
            {
                string strSql = "SELECT `value` FROM settings  WHERE `name`='isPrintCateNumUnit' LIMIT 1;";
                object obj = MySqlHelper.ExecuteScalar(strSql);
                if (obj != null)
                {
                    if (obj.ToString() == "0")
                    {
                        return false;
                    }

                    return true;
                }

                string strSql1 = "insert into settings(`name`,`value`) values ('isPrintCateNumUnit', '1')";

                int result = MySqlHelper.ExecuteNonQuery(strSql1);

                return true;
            }
            catch (Exception)
            {
                return true;
            }
        }
        /// <summary>
        /// Only updates an existing row, so nothing changes until GetIsPrintCateNumUnit has created
        /// the setting. Errors are swallowed.
        /// </summary>
        public static void UpdateIsPrintCateNumUnit(bool print)
        {
            try
            {
                string strSql = $"update settings  set `value`= {(print ? "1" : "0")} where `name`='isPrintCateNumUnit' LIMIT 1;";
                int obj = MySqlHelper.ExecuteNonQuery(strSql);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 自动或者手工流水号
        /// </summary>
        public static bool GetSerialCodeType()
        {
            try
            {
                string strSql = $"SELECT sn_type FROM c_merchants WHERE user_id={SystemValue.MasterId}";
                object obj = MySqlHelper.ExecuteScalar(strSql);
                if (obj != null)
                {
                    // Only the exact value "custom" counts as manual; "auto" or any other value
                    // means automatic. When no merchant row exists, the method returns false and
                    // leaves IsAutoSerialCode unchanged.
                    var isManual = obj.ToString().Equals("custom");
                    SystemValue.IsAutoSerialCode = !isManual;
                    return !isManual;
                }
                return false;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("快餐是否自动流水号:" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 更新自动或者手工流水号
        /// </summary>
        /// <param name="isManual"></param>
        public static int UpdateSerialCodeType(bool isManual)
        {
            try
            {
                string strSql = $"update c_merchants set sn_type='{(isManual ? "custom" : "auto")}' WHERE user_id={SystemValue.MasterId}";
                int result = MySqlHelper.ExecuteNonQuery(strSql);
                // The cached SystemValue flag changes only when a row was affected. The caller
                // gets the affected-row count, 0 when no merchant row matched, or -1 on error.
                if (result > 0)
                {
                    SystemValue.IsAutoSerialCode = !isManual;
                }
                return result;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("快餐是否自动流水号:" + ex.Message);
                return -1;
            }
        }

        /// <summary>
        ///  本地读取是否打印桌位预订信息（如果通过服务器给的）
        /// </summary>
        public static void GetPrintPreOrder()
        {
            try
            {
                // Yields 1 when any row with alias 'reservation' exists and null otherwise, so
                // PrintPreOrder becomes true or false. On an exception PrintPreOrder keeps its
                // previous value.
                string strSql = "select 1 from c_reception_print_range where alias='reservation';";
                object obj = MySqlHelper.ExecuteScalar(strSql);
                SystemValue.PrintPreOrder = obj != null && obj.ToString().Equals("1");
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("获取是否打印桌位预订信息:" + ex.Message);
            }
        }
    }
}
