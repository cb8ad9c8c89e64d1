/*
 * Stores and reads delivery tracking data in two tables. takeaway_distribute_log keeps a history
 * of status events, each tied to both a local and a server order id. takeaway_fn_distribute keeps
 * per-order delivery rows with active flag, time, rider name, phone and distance. Inserts and
 * updates take their values as bound parameters. The update builds its SET clause from only the
 * fields the caller supplies. Readers parse numeric columns with int.Parse, so stored values must
 * be numeric text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;
using LorveZo.DataTransportObject;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    public class FengNiaoService
    {
        /// <summary>
        /// Adds one status event. LocalOrderId goes to order_id and ServerCOrderId to
        /// server_order_id. On failure the stack trace and message are recorded, then the exception
        /// is rethrown to the caller.
        /// </summary>
        public static void AddDistributeLog(FengNiaoPushMsg fnLog)
        {
           
            try
            {
                string sql = "insert into takeaway_distribute_log(";
                sql += "order_id,server_order_id,content,created,status)";
                sql += " values (";
                sql += "@OrderId,@ServerOrderId,@Content,@Created,@Status);";
                MySqlParameter[] parameters ={
                                                 new MySqlParameter("@OrderId", MySqlDbType.Int32){Value=fnLog.LocalOrderId},
                                                 new MySqlParameter("@ServerOrderId", MySqlDbType.Int32){Value=fnLog.ServerCOrderId},
                                                 new MySqlParameter("@Content", MySqlDbType.String,255){Value=fnLog.Content},
                                                 new MySqlParameter("@Created", MySqlDbType.Int32){Value=fnLog.Created},
                                                 new MySqlParameter("@Status", MySqlDbType.String,30){Value=fnLog.Status}
                                             };
                MySqlHelper.ExecuteNonQuery(sql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                throw;
            }
        }

        /// <summary>
        /// 查询（配送流程）日志
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static List<FengNiaoPushMsg> GetDistributeLogs(int orderId)
        {
            // Ordering by id ascending returns the events in insertion order, oldest first.
            string sql = "select * from takeaway_distribute_log where order_id=@OrderId order by id asc";
            MySqlParameter[] parameters ={
                                             new MySqlParameter("@OrderId",MySqlDbType.Int32,11){Value=orderId}
                                         };
            DataSet ds = MySqlHelper.ExecuteDataSet(sql, parameters);
            List<FengNiaoPushMsg> list = new List<FengNiaoPushMsg>();
            // No table or no rows gives an empty list, never null.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    FengNiaoPushMsg fnLog = new FengNiaoPushMsg();
                    fnLog.LocalOrderId = int.Parse(dr["order_id"].ToString());
                    fnLog.ServerCOrderId = int.Parse(dr["server_order_id"].ToString());
                    fnLog.Content = dr["content"].ToString();
                    fnLog.Created = int.Parse(dr["created"].ToString());
                    // The created column is kept twice: as the raw integer, and converted by
                    // DatetimeHelper.TimestampToDateTime into a yyyy/MM/dd HH:mm:ss display
                    // string.
                    fnLog.NewCreated = DatetimeHelper.TimestampToDateTime(long.Parse(dr["created"].ToString())).ToString("yyyy/MM/dd HH:mm:ss");
                    // Status is parsed to an int here and in GetDistributeLogStatus, so a
                    // non-numeric stored value makes int.Parse throw and aborts the whole read.
                    fnLog.Status = int.Parse(dr["status"].ToString());

                    list.Add(fnLog);
                }
            }
            return list;
        }

        /// <summary>
        /// 查询（配送流程）当前是什么状态
        /// </summary>
        /// <param name="serverOrderId"></param>
        /// <returns></returns>
        public static int GetDistributeLogStatus(int serverOrderId)
        {
            // Lookup uses the server order id, not the local one. The highest id is the most
            // recently inserted event, so its status is taken as current, and -1 means no events
            // exist.
            string sql = "select status from takeaway_distribute_log where server_order_id=@ServerOrderId order by id desc limit 1;";
            MySqlParameter[] parameters ={
                                             new MySqlParameter("@ServerOrderId", MySqlDbType.Int32, 11){Value=serverOrderId}
                                         };
            object status = MySqlHelper.ExecuteScalar(sql.ToString(), parameters);
            if (status != null)
            {
                return int.Parse(status.ToString());
            }
            return -1;
        }

        /// <summary>
        /// 添加配送记录
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="created"></param>
        /// <param name="active"></param>
        public static void AddFengNiaoDistribute(int orderId, int created, int active)
        {
            try
            {
                // Inserts unconditionally without checking for an existing row for the order;
                // IsDistributeExist is the query that answers that.
                string sql = "insert into takeaway_fn_distribute(";
                sql += "order_id,created,active)";
                sql += " values (";
                sql += "@OrderId,@Created,@Active);";
                MySqlParameter[] parameters ={
                                                 new MySqlParameter("@OrderId", MySqlDbType.Int32){Value=orderId},
                                                 new MySqlParameter("@Created", MySqlDbType.Int32){Value=created},
                                                 new MySqlParameter("@Active", MySqlDbType.Int32, 11){Value=active}
                                             };
                MySqlHelper.ExecuteNonQuery(sql.ToString(), parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 更新骑手信息
        /// </summary>
        /// <param name="driverName"></param>
        /// <param name="driverPhone"></param>
        public static void UpdateDistribute(int orderId, string driverName, string driverPhone, int ridingDistance, int active,int created)
        {
            try
            {
                StringBuilder sql =new StringBuilder();
                sql.Append("update takeaway_fn_distribute set ");
                // Active and created are set on every call. The extra format arguments are not
                // referenced by the text, so the parameter names pass through unchanged.
                sql.AppendFormat(" active=@Active, created=@Created ",active,created);
                // Name and phone are written together. Supplying only a name also writes the phone
                // argument as passed into driver_mobile, and the reverse.
                if (!string.IsNullOrEmpty(driverName) || !string.IsNullOrEmpty(driverPhone))
                {
                    sql.AppendFormat(" ,driver_name = @DriverName, driver_mobile=@Mobile ", driverName, driverPhone);
                }
                // A negative distance leaves riding_distance unchanged. For example, -1 skips the
                // column while 0 writes 0.
                if (!(ridingDistance<0))
                {
                    sql.AppendFormat(" ,riding_distance=@RidingDistance ", ridingDistance);
                }
                // Every row with this order_id is updated.
                sql.AppendFormat(" where order_id=@OrderId; ", orderId);
                // All six parameters are bound even when the optional clauses were left out of the
                // SQL.
                MySqlParameter[] parameters ={
                                                 new MySqlParameter("@DriverName", MySqlDbType.String,100){Value=driverName},
                                                 new MySqlParameter("@Mobile", MySqlDbType.String,30){Value=driverPhone},
                                                 new MySqlParameter("@Active", MySqlDbType.Int32, 11){Value=active},
                                                 new MySqlParameter("@Created", MySqlDbType.Int32, 11){Value=created},
                                                 new MySqlParameter("@OrderId", MySqlDbType.Int32, 11){Value=orderId},
                                                 new MySqlParameter("@RidingDistance", MySqlDbType.Int32, 11){Value=ridingDistance},
                                             };
                MySqlHelper.ExecuteNonQuery(sql.ToString(), parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 是否存在配送流程
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static bool IsDistributeExist(int orderId)
        {
            try
            {
                // The query has no LIMIT, so several rows for one order still give a first value
                // of 1 and the method returns true.
                string sql = "select 1 from takeaway_fn_distribute where order_id=@OrderId;";
                MySqlParameter[] parameters ={
                                                 new MySqlParameter("@OrderId", MySqlDbType.Int32){Value=orderId}
                                             };
                object obj = MySqlHelper.ExecuteScalar(sql.ToString(), parameters);
                if (obj != null)
                {
                    return obj.ToString().Equals("1");
                }
                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
