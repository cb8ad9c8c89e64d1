/*
 * Static data access for the MySQL store behind the hall and print features. Each method builds a
 * SQL statement, runs it through MySqlHelper and turns the first result table into a plain value,
 * a tuple or a transfer object. The methods keep no state of their own. Staff identity and the
 * device GUID are read from global configuration at call time. Failures are handled per method:
 * some return null, 0, -1 or empty tuples, some log through SysLogsManager or SystemValue, and
 * GetOrderInfoById lets them reach the caller. IsMysqlAvailable uses the private
 * GetExistCheckMysql probe of a marker row in the settings table.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Print;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
namespace LorveZo.Tool.Common
{
    public class DataServiceHelper
    {
        /// <summary>
        /// Returns the component goods of one product, joined with the goods and category tables.
        /// chooseParam and fixedParam are raw SQL fragments pasted into the WHERE clause; with both
        /// empty, every component row for good_id is returned.
        /// </summary>
        public static DataSet GetComponentGoods(int good_id, string chooseParam="",string fixedParam="")
        {
            try
            {
                // Example: good_id=5, chooseParam "cg.group_id=2", fixedParam "7,8" gives "where
                // cg.goods_id=5 and (cg.group_id=2) or (cg.goods_id=5 and cg.group_id=0 And
                // good.id in (7,8))". SQL binds AND before OR, so rows matching either branch come
                // back; with chooseParam empty the fixed branch is joined with and instead.
                string sql = string.Format(@"SELECT good.id,good.name,good.unit,good.category_id,cates.name as cate_name,cg.num,cg.kinds_id FROM `c_goods_component` AS cg
LEFT JOIN `c_goods` as good ON cg.component_goods_id=good.id
LEFT JOIN `c_goods_category` as cates ON good.category_id=cates.id 
where cg.goods_id={0}{1}{2};", good_id,string.IsNullOrEmpty(chooseParam)?"":" and ("+chooseParam+")", string.IsNullOrEmpty(fixedParam) ? "" : (string.IsNullOrEmpty(chooseParam)? " and (cg.goods_id="+good_id+" and cg.group_id=0 And good.id in (" + fixedParam + "))": " or (cg.goods_id=" + good_id + " and cg.group_id=0 And good.id in (" + fixedParam + "))"));
                return MySqlHelper.ExecuteDataSet(sql, new MySqlParameter[] { });
            }
            catch (Exception)
            {
                // Any failure, in building or running the query, becomes null, so callers must
                // check for null before reading tables.
                return null;
            }
        }

        /// <summary>
        /// Inserts a customer call record for a seat and returns its new id. Staff id and name come
        /// from SystemValue, and the role and from columns are fixed values.
        /// </summary>
        public static long AddCallMsg(CallRecords callRecords, int is_done=0)
        {
            try
            {
                // -1 signals a missing record or empty content, kept apart from the 0 returned on
                // a database error.
                if (callRecords == null || string.IsNullOrEmpty(callRecords.Content)) return -1;
                // from is an SQL keyword, so the column is qualified with the table name to be
                // usable here; the @type parameter fills the operate column.
                string sql =
                       @"insert into c_seat_call_records(role,staff_id,staff_name,action,content,seat_id,created,updated,c_seat_call_records.from,is_done,operate,order_id) values(@role,@staff_id,@staff_name,@action,@content,@seat_id,@created,@updated,@from,@is_done,@type,@order_id);";
                // created and updated share one timestamp, so a new record starts with both equal.
                long time = DatetimeHelper.GetTimeStamp(DateTime.Now);
                int orderid = 0;
                // A null or non-numeric OrderId fails TryParse and leaves orderid at 0.
                int.TryParse(callRecords.OrderId, out orderid);
                var parameters = new MySqlParameter[]{
                    new MySqlParameter("@role",MySqlDbType.String,25){Value ="customer"},
                    new MySqlParameter("@staff_id",MySqlDbType.Int32,50){Value =LorveZo.Tool.Config.SystemValue.MasterId},
                    new MySqlParameter("@staff_name",MySqlDbType.String,50){Value =LorveZo.Tool.Config.SystemValue.RealName},
                    new MySqlParameter("@action",MySqlDbType.String,25){Value=callRecords.Action},
                    new MySqlParameter("@content",MySqlDbType.String,225){Value=callRecords.Content},
                    new MySqlParameter("@seat_id",MySqlDbType.Int32,11){Value=callRecords.SeatId},
                    new MySqlParameter("@is_done",MySqlDbType.Int16,1){Value=is_done},
                    new MySqlParameter("@from",MySqlDbType.String,50){Value="small_program"},
                    new MySqlParameter("@created",MySqlDbType.Int64,11){Value=time},
                    new MySqlParameter("@updated",MySqlDbType.Int64,11){Value=time},
                    new MySqlParameter("@type",MySqlDbType.String,100){Value=callRecords.Type},
                    new MySqlParameter("@order_id",MySqlDbType.Int32,11){Value=orderid}
                };
                // The statement and the identity lookup run together so the id of this row is
                // returned.
                return MySqlHelper.ExecuteSqlWithLastInsertedId(sql, parameters);
            }
            catch (Exception ex)
            {
                LorveZo.Tool.Config.SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                // The exception is logged with its stack trace and 0 is returned instead of
                // rethrowing.
                return 0;
            }
        }

        /// <summary>
        /// Looks up an order's sn and created values by id. There is no try block here, so any
        /// exception from the query reaches the caller.
        /// </summary>
        public static Tuple<string,string> GetOrderInfoById(string orderId)
        {
            string sql = "select sn,created from c_order where id=@orderId limit 1;";
            MySqlParameter[] mysqlparam = new MySqlParameter[]
            {
                new MySqlParameter("@orderId",MySqlDbType.String){Value=orderId}
            };
            DataSet ds = MySqlHelper.ExecuteDataSet(sql.ToString(), mysqlparam);

            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Only the first row is used; returning inside the loop ends it after one
                    // pass.
                    return new Tuple<string, string>(dr[0].ToString(), dr[1].ToString());
                }
            }

            // No dataset, no table or no matching row all give a pair of empty strings.
            return new Tuple<string, string>("","");
        }

        public static Tuple<string,string> GetOrderInfoBySeatId(string seatid)
        {
            try
            {
                // Two statements in one batch yield two tables: table 0 holds the id of an order
                // for this seat that is neither done nor cancelled, and table 1 holds the seat
                // number.
                string sql = @"SELECT co.id
FROM `c_order` as co INNER JOIN seat_order as so on co.id = so.order_id
WHERE so.seat_id = @seatid and co.is_done = 0 and co.is_cancel = 0 /*and co.order_audit = 1*/ LIMIT 1;
            SELECT no from c_seat where id = @seatid LIMIT 1; ";
                MySqlParameter[] mysqlparam = new MySqlParameter[]
                {
                    new MySqlParameter("@seatid",MySqlDbType.String){Value=seatid}
                };
                DataSet ds = MySqlHelper.ExecuteDataSet(sql.ToString(), mysqlparam);

                if (ds != null && ds.Tables.Count > 0)
                {
                    string orderid = "";
                    string seatno = "";
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        orderid = dr[0].ToString();
                    }
                    // If the batch produced fewer than two tables, indexing Tables[1] throws, and
                    // the empty catch turns that into the ("", "") result.
                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        seatno = dr[0].ToString();
                    }

                    // "0" means the seat has no open order, while "" (returned further down) means
                    // the lookup failed. Example: a seat with no open order gives ("0", its seat
                    // number).
                    return new Tuple<string, string>(string.IsNullOrEmpty(orderid) ? "0"
                        : orderid, seatno);
                }
            }
            catch (Exception)
            {
            }
            return new Tuple<string, string>("", "");
        }

        /// <summary>
        /// Writes the print outcome and the current time as print_time onto one task row. Failures
        /// are logged and not rethrown, so callers cannot tell whether the write-back succeeded.
        /// </summary>
        public static void UpdatePrintStatus(int id, int isDone, int isSucc, string failureMsg = "")
        {
            try
            {
                string sql = @"UPDATE c_printer_task SET is_done=@is_done,is_succ=@is_succ,failure_msg=@failure_msg,print_time=@print_time WHERE id=@id LIMIT 1;";
                MySqlParameter[] mysqlparam = new MySqlParameter[]
                {
                    new MySqlParameter("@is_done",MySqlDbType.Int32){Value=isDone},
                    new MySqlParameter("@is_succ",MySqlDbType.Int32){Value=isSucc},
                    new MySqlParameter("@failure_msg",MySqlDbType.String){Value=failureMsg},
                    new MySqlParameter("@print_time",MySqlDbType.Int32){Value=DatetimeHelper.GetTimeStamp(DateTime.Now)},
                    new MySqlParameter("@id",MySqlDbType.Int32){Value=id}
                };
                MySqlHelper.ExecuteNonQuery(sql, mysqlparam);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(string.Format("打印回写失败：id={0},错误信息：{1}",id,ex.Message), "");
            }
        }

        /// <summary>
        /// Reads the kernel column of the user row whose device_sid matches this device's
        /// configured GUID. Returns "" when no row matches or the query fails.
        /// </summary>
        public static string GetPhpVersion()
        {
            try
            {
                string sql = "SELECT kernel from user where device_sid=@device_sid limit 1;";
                MySqlParameter[] mysqlparam = new MySqlParameter[]
                {
                    new MySqlParameter("@device_sid",MySqlDbType.String){Value=Convert.ToString(Config.ConfigManager.Instance.Config.GUID)}
                };
                DataSet ds = MySqlHelper.ExecuteDataSet(sql.ToString(), mysqlparam);

                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        return dr[0].ToString();
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(string.Format("GetPhpVersion 异常：{0}",ex.Message));
                return "";
            }
        }

        /// <summary>
        /// Reports whether the database accepts work, using a checkMysql marker row in settings. If
        /// the row is missing it is inserted, and a successful insert counts as available.
        /// </summary>
        public static bool IsMysqlAvailable()
        {
            try
            {
                if (GetExistCheckMysql())
                    return true;
                string sql_insert = "insert into settings(`name`,`value`) values('checkMysql',1);";
                MySqlHelper.ExecuteNonQuery(sql_insert, new MySqlParameter[] { });
                return true;
            }
            catch 
            {
                // If the insert throws, the database still counts as available when the marker row
                // exists.
                return GetExistCheckMysql();
            }
        }

        private static bool GetExistCheckMysql()
        {
            try
            {
                string sql_select = "select 1 from settings where `name`='checkMysql';";
                var result = MySqlHelper.ExecuteScalar(sql_select, new MySqlParameter[] { });
                // true only when the scalar's text is "1". A null result makes ToString throw, and
                // that exception, like any other, is caught and gives false.
                return result.ToString() == "1";
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Persists a print task and returns its new id, or 0 after logging the printer IP and
        /// content on failure.
        /// </summary>
        public static long InsertPrintTask(PrintTask task)
        {
            try
            {
                string sql = @"insert into c_printer_task(is_done,ip,content,created,print_time,is_succ,failure_msg,print_type,order_id,print_repeat,print_repeat_times,times,name,device_sid,payment_id) values(@is_done,@ip,@content,@created,@print_time,@is_succ,@failure_msg,@print_type,@order_id,@print_repeat,@print_repeat_times,@times,@name,@device_sid,@payment_id)";
                // Booleans map to 1 or 0. print_time is set to now even for tasks not yet done.
                // print_repeat, print_repeat_times and name are always written as 0, 0 and "".
                var parameters = new MySqlParameter[]{
                    new MySqlParameter("@is_done", MySqlDbType.Int32){Value = task.IsDone?1:0},
                    new MySqlParameter("@ip", MySqlDbType.String){Value = task.Ip},
                    new MySqlParameter("@content", MySqlDbType.String) { Value = task.Content },
                    new MySqlParameter("@created", MySqlDbType.Int32) { Value = DatetimeHelper.GetTimeStamp(task.Create) },
                    new MySqlParameter("@print_time", MySqlDbType.Int32) { Value = DatetimeHelper.GetTimeStamp(DateTime.Now) },
                    new MySqlParameter("@is_succ", MySqlDbType.Int32) { Value = task.IsSuccess?1:0 },
                    new MySqlParameter("@failure_msg", MySqlDbType.String) { Value = task.FailureMsg },
                    new MySqlParameter("@print_type", MySqlDbType.Int16) { Value = task.PrintType },
                    new MySqlParameter("@order_id", MySqlDbType.Int32) { Value =task.OrderId },
                    new MySqlParameter("@print_repeat", MySqlDbType.Int32) { Value =0 },
                    new MySqlParameter("@print_repeat_times", MySqlDbType.Int32) { Value =0 },
                    new MySqlParameter("@times", MySqlDbType.Int32) { Value =task.Times },
                    new MySqlParameter("@name", MySqlDbType.String) {Value=""},
                    new MySqlParameter("@device_sid",MySqlDbType.String){Value=task.DeviceId},
                    new MySqlParameter("@payment_id",MySqlDbType.Int32){Value=task.PaymentId}
                };
                return MySqlHelper.ExecuteSqlWithLastInsertedId(sql, parameters);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "InsertPrintTask", string.Format("添加打印任务错误:{0},打印内容：{1}", task.Ip, task.Content));
            }
            return 0;
        }

        /// <summary>
        /// Loads a task with its printer's brand, paper size and QR flag. The join matches the
        /// printer id against the task's payment_id column, so a task without a matching printer
        /// returns no row.
        /// </summary>
        public static PrintTask GetPrintTaskById(int id)
        {
            try
            {
                PrintTask task = new PrintTask();
                string sql = @"select t.id,t.ip,t.content,t.print_type,t.order_id,p.brand,p.paper_width,p.paper_height,p.is_print_code,p.is_print_label
                                from c_printer_task as t,c_printer as p
                                where t.id = @id and p.id = t.payment_id";
                var parameters = new MySqlParameter[]{
                    new MySqlParameter("@id", MySqlDbType.Int32){Value = id}
                };
                DataSet ds = MySqlHelper.ExecuteDataSet(sql.ToString(), parameters);

                // When the query returns no row, the task keeps its default field values and is
                // still returned, not null.
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        task.Content = dr["content"].ToString();
                        task.Id = id;
                        task.Ip = dr["ip"].ToString();
                        task.PrinterBrand = dr["brand"].ToString();
                        // int.Parse throws on a NULL or non-numeric column; the catch then logs
                        // and the method returns null.
                        task.PrintType = int.Parse(dr["print_type"].ToString());
                        task.Width = int.Parse(dr["paper_width"].ToString());
                        task.Height = int.Parse(dr["paper_height"].ToString());
                        task.IsQR = dr["is_print_code"].ToString()=="1";
                        // Times is reset to 1 whatever the stored value, and only the first row is
                        // read.
                        task.Times = 1;
                        break;
                    }

                    return task;
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "获取打印任务信息", "");
            }
            // Reached on an exception or a null dataset.
            return null;
        }

    }
}
