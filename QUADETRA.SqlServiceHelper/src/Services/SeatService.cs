/*
 * Looks up seat, room and order-to-seat data in MySQL and clears a seat after checkout. Most
 * lookups run a scalar query and return its text, or null when no row matches or the input id is
 * empty or not positive. AutoCleanDesk is the only path to the write: when the config flag is set
 * it reads the seat state through the order's seat_order link with GetOrderSeatActive and calls
 * CleanDesk only for state 3, otherwise logging why not. GetCombineId and GetCombineOrderIdsStr
 * lead from an order to its combine id and from that id to the unsettled orders of the combined
 * seats.
 */
using System;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using LorveZo.Tool.Common;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.Config;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    /// <summary>
    /// 桌位服务类
    /// </summary>
    public class SeatService
    {

        /// <summary>
        /// 获取桌位名称
        /// </summary>
        /// <param name="seatId">桌位ID</param>
        /// <returns></returns>
        public static string GetSeatName(string seatId)
        {
            // Returns the seat's no column as a string, or null when no seat has that id.
            string sql = "SELECT no FROM c_seat where id=@Id limit 1;";
            MySqlParameter[] parms = new MySqlParameter[] 
            {
                new MySqlParameter("@Id",MySqlDbType.String,50)
                {
                    Value = seatId
                }
            };
            object obj = MySqlHelper.ExecuteScalar(sql.ToString(),parms);
            if (obj != null)
            {
                return obj.ToString();
            }
            return null;
        }

        /// <summary>
        /// 通过订单ID查询桌位名称
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static string GetSeatNameByOrderId(string orderId)
        {
            if (!string.IsNullOrEmpty(orderId))
            {
                // Goes from the order to its first seat_order seat, then to that seat's no; null
                // for an empty order id or no match.
                string sql = "select no from c_seat where id=(SELECT seat_id FROM seat_order where order_id=@OrderId limit 1) limit 1;";
                MySqlParameter[] parms = new MySqlParameter[] 
            {
                new MySqlParameter("@OrderId",MySqlDbType.String,50)
                {
                    Value = orderId
                }
            };
                object obj = MySqlHelper.ExecuteScalar(sql, parms);
                if (obj != null)
                {
                    return obj.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// 获取房间和餐桌信息
        /// </summary>
        /// <param name="seatId"></param>
        /// <returns></returns>
        public static Tuple<string, string> GetRoomAndSeat(string seatId)
        {
            // The seat id filter sits in the join condition, so only the room and seat pair for
            // that seat is returned.
            string sql = @"select cr.`name`,cs.`no` from c_room cr INNER JOIN c_seat cs on cr.id=cs.c_room_type_id and cs.id=@SeatId;";
            MySqlParameter[] parms = new MySqlParameter[] 
            {
                new MySqlParameter("@SeatId",MySqlDbType.String,50)
                {
                    Value = seatId
                }
            };
            DataSet ds = MySqlHelper.ExecuteDataSet(sql.ToString(), parms);
            if(ds != null && ds.Tables.Count > 0)
            {
                // Only the first row is used, giving room name then seat no; with no row the
                // result is a pair of empty strings, not null.
                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    return new Tuple<string, string>(item[0].ToString(),item[1].ToString());
                }
            }
            return new Tuple<string, string>("","");
        }

        /// <summary>
        /// 通过桌位Id查询所在包厢的名称
        /// </summary>
        /// <returns></returns>
        public static string GetRoomNameBySeatId(int seatId)
        {
            // Ids of 0 or less skip the query and return null.
            if (seatId > 0)
            {
                // Reads the seat's c_room_type_id and returns the name of the room with that id.
                string sql = "select `name` from c_room where id = (select c_room_type_id from c_seat where id=@SeatId limit 1) limit 1;";
                MySqlParameter[] parms = new MySqlParameter[] 
            {
                new MySqlParameter("@SeatId",MySqlDbType.Int32)
                {
                    Value =seatId
                }
            };
                object obj = MySqlHelper.ExecuteScalar(sql, parms);
                if (obj != null)
                {
                    return obj.ToString();
                }
            }
            
            return null;
        }
        /// <summary>
        /// 查询订单桌位状态
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        static int GetOrderSeatActive(int orderId)
        {
            try
            {
                // Returns the active value of the order's seat; 0 comes back both when no row
                // matches and when the query fails, since the catch only logs.
                string sql = "select active from c_seat where id = (select seat_id from seat_order where order_id = @OrderId) limit 1;";
                MySqlParameter[] parms = new MySqlParameter[]
                {
                    new MySqlParameter("@OrderId",MySqlDbType.Int32)
                    {
                        Value = orderId
                    }
                };
                object obj = MySqlHelper.ExecuteScalar(sql, parms);
                if (obj != null)
                {
                    return int.Parse(obj.ToString());
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(ex, "GetOrderSeatActive");
            }
           
            return 0;
        }
        /// <summary>
        /// 清台
        /// </summary>
        /// <param name="seatId"></param>
        /// <returns></returns>
        static bool CleanDesk(int seatId)
        {
            try
            {
                // Resets both active and combine_id to 0, so the seat also leaves any combine;
                // true only if a row was updated.
                string sql = "update c_seat set active=0, combine_id=0 where id=@SeatId;";
                MySqlParameter[] parms = new MySqlParameter[]
                {
                    new MySqlParameter("@SeatId",MySqlDbType.Int32)
                    {
                        Value = seatId
                    }
                };
                int result = MySqlHelper.ExecuteNonQuery(sql, parms);
                return result > 0;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(ex, "CleanDesk");
            }
            return false;
        }

        /// <summary>
        /// 结算成功后自动清台
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="seatId"></param>
        public static void AutoCleanDesk(int orderId,int seatId)
        {
            // Value is read directly, so the flag must be set in the loaded config.
            if (ConfigManager.Instance.Config.IsAutoCleanDesk.Value)//如果配置了自动清台
            {
                // The state is read from the seat linked to the order in seat_order, while the
                // update goes to the seatId passed in.
                int orderState = GetOrderSeatActive(orderId);
                if (orderState == 3)//只有状态为3（脏台）才执行清台
                {
                    CleanDesk(seatId);
                }
                else if (orderState == 0)
                {
                    // 0 is logged on its own because GetOrderSeatActive also returns 0 for a
                    // missing row or a failed query.
                    SysLogsManager.Instance.AddLogs(string.Format("订单{0}自动清台失败，因为查询active返回0", orderId));
                }
                else
                {
                    SysLogsManager.Instance.AddLogs(string.Format("订单{0}自动清台失败，因为查询active返回{1}，非脏台桌位不能清台",orderId,orderState));
                }
            }
        }

        /// <summary>
        /// 获取散客桌位ID
        /// </summary>
        /// <param name="orderId">订单ID</param>
        /// <returns></returns>
        public static string GetSnackSeatId(string orderId)
        {
            if (!string.IsNullOrEmpty(orderId))
            {
                // Returns the no column of the virtual seat tied to the order in c_snacks; null
                // for an empty order id or no match.
                string sql = "select no from c_virtual_seat where id = (select seat_id from c_snacks where order_id=@OrderId limit 1);";
                MySqlParameter[] parms = new MySqlParameter[] 
            {
                new MySqlParameter("@OrderId",MySqlDbType.String,50)
                {
                    Value = orderId
                }
            };
                object obj = MySqlHelper.ExecuteScalar(sql, parms);
                if (obj != null)
                {
                    return obj.ToString();
                }
            }
            
            return null;
        }

        /// <summary>
        /// 通过订单id获取并台id
        /// </summary>
        /// <param name="orderId"></param>
        public static int? GetCombineId(int orderId)
        {
            if (orderId > 0)
            {
                // orderId is an int placed into the SQL text; the result is null when it is not
                // positive or no seat row matches, and the parsed combine_id otherwise.
                string sql = string.Format(@"select combine_id from c_seat where id=(select seat_id from seat_order where order_id={0} limit 1);", orderId);
                object obj = MySqlHelper.ExecuteScalar(sql);
                if (obj != null)
                {
                    return int.Parse(obj.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// 通过并台id获取所有没有结算的订单id
        /// </summary>
        /// <param name="combineId"></param>
        public static string GetCombineOrderIdsStr(int combineId)
        {
            // Selects orders that are neither done nor cancelled on any seat listed in
            // c_combine_seat for this combine id.
            string sql = string.Format(@"select so.order_id from seat_order so
                inner join c_seat cs on cs.id=so.seat_id
                inner join c_order co on co.id=so.order_id
                where co.is_done=0 and co.is_cancel=0 and cs.id in (select seat_id from c_combine_seat where combine_id={0})",combineId);
            DataSet ds= MySqlHelper.ExecuteDataSet(sql.ToString());
            string res = string.Empty;
            if (ds != null && ds.Tables.Count > 0)
            {
                // Each order id is appended followed by a comma; with no rows the result is an
                // empty string.
                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    res += item[0].ToString()+",";
                }
                res.TrimEnd(',');
            }
            return res;
        }
    }
}
