/*
 * Static data-access helpers over the local MySQL database cover an upgrade check for sub
 * machines, seat reservation lookup, print task write-back, order lookups by seat or VCode, and
 * periodic clean-up of old log and queue rows. Each method sends one query or statement batch
 * through MySqlHelper and catches every exception. On failure it returns a neutral value (true, an
 * empty list, false or an empty string) or nothing instead of throwing. ReservationRecordModel is
 * the row type that DataConvert fills from the reservation query, and its DataField attributes
 * name the query columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using MySql.Data.MySqlClient;
using System.Linq;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    public class ArtmainService
    {
        #region 新设备升级

        /// <summary>
        /// 判断是否子机可进行升级（子机的版本低于主机版本，且 主机不为最新版本才能）
        /// </summary>
        /// <returns></returns>
        public static bool CanSubMachineUpgrade()
        {
            // Returns true for a main host and for any failure. A sub machine gets true only when
            // its own version is strictly lower than the version stored for 127.0.0.1. A missing
            // row counts as version "0", so app version 1.2.0 compared against "0" gives false.
            try {
                //主机，不进行子机升级
                if (SystemValue.IsMainHost) return true;
                //子机需要知道主机版本
                object obj = MySqlHelper.ExecuteScalar("SELECT version FROM `user` WHERE ip='127.0.0.1' LIMIT 1;");
                string version = obj == null ? "0" : obj.ToString();
                // Versions are compared part by part as integers, e.g. "1.2.10" is lower than
                // "1.3.1"; missing parts count as 0.
                return SysUpgrade.CompareVersion(SystemValue.AppVersion, version) < 0;
            }
            catch {
                return true;
            }
        }
        #endregion

        #region 首页模块

        /// <summary>
        /// 根据座位编号查询当前座位预订记录
        /// </summary>
        /// <param name="seatId"></param>
        /// <returns></returns>
        public static List<ReservationRecordModel> GetReservationList(string seatId)
        {
            try
            {
                // Returns only reservations with active = 3 that are linked to the given seat,
                // earliest ontime first, at most 1000 rows.
                string sql = @"
SELECT
	cr.id,
	cr.`name`,
	cr.ontime,
	cr.mobile,
	cr.number,
	cr.seat_name,
	crs.seat_id
FROM
	c_reservation cr
INNER JOIN c_reservation_seat crs ON cr.id = crs.reservation_id
WHERE
	cr.active = 3
AND crs.seat_id = @seatId ORDER BY cr.ontime LIMIT 1000;";
                MySqlParameter param_seatid = new MySqlParameter("@seatId", MySqlDbType.VarChar)
                {
                    Value = seatId
                };
                DataSet ds = MySqlHelper.ExecuteDataSet(sql, param_seatid);
                // Any failure, including a result with no table, yields an empty list rather than
                // null.
                return DataConvert<ReservationRecordModel>.ToList(ds.Tables[0]);
            }
            catch
            {
                return new List<ReservationRecordModel>();
            }
        }
        #endregion

        #region 打印任务

        /// <summary>
        /// 打印任务更新结果
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isSucc"></param>
        /// <param name="failureMsg"></param>
        public static void UpdatePrintStatus(int id, int isSucc, string failureMsg = "")
        {
            try
            {
                // Writes the result, the failure text and the current time for one task; LIMIT 1
                // restricts the update to a single row even if ids repeat.
                string sql = @"UPDATE c_printer_task SET is_succ=@is_succ,failure_msg=@failure_msg,print_time=@print_time WHERE id=@id LIMIT 1;";
                MySqlParameter[] param = new[]{
                    new MySqlParameter("@is_succ", MySqlDbType.Int32)
                    {
                        Value =isSucc
                    },
                    new MySqlParameter("@failure_msg", MySqlDbType.String)
                    {
                        Value =failureMsg
                    }, new MySqlParameter("@print_time", MySqlDbType.Int32)
                    {
                        Value =DatetimeHelper.GetTimeStamp(DateTime.Now)
                    },new MySqlParameter("@id", MySqlDbType.Int32)
                    {
                        Value =id
                    }
                };
                MySqlHelper.ExecuteNonQuery(sql, param);
            }
            catch (Exception ex)
            {
                // Failures are logged with the task id and not rethrown, so callers get no signal
                // that the write-back failed.
                SysLogsManager.Instance.AddError(string.Format("打印回写失败：id={0},错误信息：{1}", id, ex.Message), "");
            }
        }


        /// <summary>
        /// 获取订单是否要审核
        /// </summary>
        /// <param name="seatId"></param>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static bool GetOrderIsReview(string seatId, out string orderId)
        {
            // orderId is assigned first so it is defined on every return path, and it stays empty
            // when no open order exists.
            orderId = "";
            try
            {
                DataSet ds = MySqlHelper.ExecuteDataSet(@"SELECT co.id,co.order_audit
                FROM `c_order` as co INNER JOIN seat_order as so on  co.id=so.order_id 
                WHERE so.seat_id=@seatId and co.is_done=0 and co.is_cancel=0 LIMIT 1;", new MySqlParameter("@seatId", seatId));
                if (ds != null && ds.Tables.Count > 0)
                {
                    string orderAudit = "";
                    // The loop keeps the last row's values; with LIMIT 1 there is at most one row,
                    // an order that is neither done nor cancelled.
                    foreach (System.Data.DataRow item in ds.Tables[0].Rows)
                    {
                        orderId = item[0].ToString();
                        orderAudit = item[1].ToString();
                    }
                    // Only the text "1" counts as requiring review; a NULL column or any other
                    // value gives false.
                    return orderAudit == "1" ? true : false;
                }
                return false;
            }
            catch { return false; }
        }

        /// <summary>
        /// 获取订单Id根据VCode
        /// </summary>
        /// <param name="vcode"></param>
        /// <returns></returns>
        public static string GetOrderIdByVCode(string vcode)
        {
            try
            {
                object obj = MySqlHelper.ExecuteScalar(@"SELECT co.id FROM `c_order` as co WHERE co.vcode=@vcode LIMIT 1;", new MySqlParameter("@vcode", vcode));
                // An unmatched VCode (null), a NULL id (DBNull, whose text is empty) and any
                // failure all return an empty string.
                return obj != null ? obj.ToString() : "";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 获取会员ID根据VCode
        /// </summary>
        /// <param name="vcode"></param>
        /// <returns></returns>
        public static string GetMemberIdByVCode(string vcode)
        {
            try
            {
                object obj = MySqlHelper.ExecuteScalar(@"SELECT co.member_id FROM `c_order` as co WHERE co.vcode=@vcode LIMIT 1;", new MySqlParameter("@vcode", vcode));
                return obj != null ? obj.ToString() : "";
            }
            catch
            {
                return "";
            }
        }
        #endregion

        #region 系统维护

        /// <summary>
        /// 系统清理日志
        /// </summary>
        public static void ClearLogs()
        {
            try
            {
                //保留7天的打印任务日志
                int print_key = DatetimeHelper.ConvertDateTimeInt(DateTime.Now.Date.AddDays(-7));
                //保留1个月的打印任务日志
                int log_key = DatetimeHelper.ConvertDateTimeInt(DateTime.Now.Date.AddDays(-30));
                // The {0} placeholder, the 7-day cut-off, applies to the first three tables, and
                // {1}, the 30-day cut-off, applies to the last four. All seven deletes run as one
                // batch, and the returned row count is not used.
                string sql = string.Format(@"DELETE FROM c_print_order_goods where created<{0};
                                DELETE FROM c_log where created<{0};
                                DELETE FROM c_order_goods_audit where update_time < {0};
                                DELETE FROM c_goods_component_transaction_log where update_time < {1};
                                DELETE FROM c_goods_component_transaction_audit_log where update_time < {1};
                                DELETE FROM c_order_goods_back where update_time < {1};
                                DELETE FROM c_printer_task_back where print_time < {1}; ", print_key, log_key);
                int num = MySqlHelper.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 清理过期叫号数据（下一天运行就将上一天的数据清掉）
        /// </summary>
        public static void ClearQueues()
        {
            try
            {
                //获取当日的日期
                int key_int = DatetimeHelper.ConvertDateTimeInt(DateTime.Now.Date);
                // Removes queue items created before today's midnight that are neither deleted nor
                // passed, so a run on any day clears every earlier day's open items.
                string sql = string.Format("DELETE FROM c_queue_items where created < {0} && is_delete = 0 && is_pass = 0;", key_int);
                int num = MySqlHelper.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {

            }
        }
        #endregion
    }

    /// <summary>
    /// 预订记录
    /// </summary>
    public class ReservationRecordModel
    {
        /// <summary>
        /// 预订Id
        /// </summary>
        [DataField("id")]
        public string ReservationId { get; set; }

        /// <summary>
        /// 包厢编号
        /// </summary>
        [DataField("seat_id")]
        public string SeatId { get; set; }

        /// <summary>
        /// 预订人
        /// </summary>
        [DataField("name")]
        public string ReservationName { get; set; }

        /// <summary>
        /// 预订时间
        /// </summary>
        private string _onTime;
        [DataField("ontime")]
        public string Ontime
        {
            get
            {
                // Reparses the stored text on every read and drops seconds, giving year-month-day
                // hour:minute. Text that cannot be parsed as a date makes the getter throw.
                return Convert.ToDateTime(this._onTime).ToString("yyyy-MM-dd HH:mm");
            }
            set { this._onTime = value; }
        }

        /// <summary>
        /// 手机号
        /// </summary>
        [DataField("mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 预订人数
        /// </summary>
        [DataField("number")]
        public string PersonNumber { get; set; }

        /// <summary>
        /// 包厢名称
        /// </summary>
        [DataField("seat_name")]
        public string SeatName { get; set; }
    }
}
