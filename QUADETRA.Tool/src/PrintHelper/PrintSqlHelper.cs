/*
 * Reads print-related data from the local MySQL database through MySqlHelper: templates, front and
 * kitchen printers with their settings and ranges, whether an order or seat lies in given areas,
 * virtual seat numbers, the merchant sn type and user info. Every method catches its exceptions
 * and reports failure through its return value (null, false, an empty string or an empty list)
 * instead of throwing. Only GetFrontPrinter and GetFrontPrintRange pass the exception to
 * SystemValue.RecordAlertInfoLog, which stays silent unless logging is enabled. Some queries bind
 * parameters, while others format an int id or the area list directly into the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;
using System.Data;
using LorveZo.Tool.Config;
using LorveZo.Tool.Common;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.Tool.PrintHelper
{
    public class PrintSqlHelper
    {
        /// <summary>
        /// Only the first matching row is returned. A result table with no rows makes Rows[0]
        /// throw, and the catch turns that into null, so null covers both a missing alias and a
        /// failed query.
        /// </summary>
        public static DataRow GetPrintTemplateByAlias(string alias)
        {
            try
            {
                string sql = @"SELECT * from print_template where alias=@alias;";
                DataSet ds = MySqlHelper.ExecuteDataSet(sql, new MySqlParameter[] { new MySqlParameter("@alias", alias) });
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    return ds.Tables[0].Rows[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static DataRow GetFrontPrinter(string deviceId)
        {
            try
            {
                string sql = @"SELECT id,unique_identifier,paper_width,name,brand,times from c_reception_print_setting where device_sid=@deviceId;";

                DataSet ds = MySqlHelper.ExecuteDataSet(sql, new MySqlParameter[] { new MySqlParameter("@deviceId", deviceId) });
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    // As above, an empty result throws on Rows[0]; here the exception is also sent
                    // to the alert log before null is returned.
                    return ds.Tables[0].Rows[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Checks whether the seat lies in one of the given room types, or, when seatId is empty,
        /// whether any seat linked to the order through seat_order does; any returned row means
        /// true.
        /// </summary>
        public static bool IsInprintAreas(string orderId, string seatId, Array areas)
        {
            try
            {
                string sql = @"select c_room_type_id from c_seat where id in(select seat_id from seat_order where order_id=@id) &&c_room_type_id in({0})";
                string id = orderId;
                if (string.IsNullOrEmpty(seatId))
                {
                    // The areas are joined into the IN list; for example, {3, 5} gives in(3,5). An
                    // empty array gives in(), which MySQL rejects, and the catch turns that into
                    // false.
                    sql = string.Format(sql, string.Join(",", areas.Cast<object>()));
                }
                else
                {
                    sql = @"select c_room_type_id from c_seat where id=@id &&c_room_type_id in({0})";
                    sql = string.Format(sql, string.Join(",", areas.Cast<object>()));
                    // Both query shapes bind the same @id parameter, which carries the seat id
                    // here and the order id otherwise.
                    id = seatId;
                }

                // ExecuteScalar yields the first column of the first row, so one matching seat is
                // enough.
                object o = MySqlHelper.ExecuteScalar(sql, new MySqlParameter[] { new MySqlParameter("@id", id) });
                if (o != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static List<string> GetListByPrintType(string printType, int printerId)
        {
            try
            {
                List<string> list = new List<string>();
                string sql = string.Empty;
                // Only "goods" and "cate" select a query; any other printType leaves sql empty
                // before the formatting step.
                switch (printType)
                {
                    case "goods":
                        sql = @"select goods_id as id from c_printer_goods where printer_id={0}";
                        break;

                    case "cate":
                        sql = @"select cate_id as id from c_printer_cates where printer_id={0}";
                        break;

                    default:
                        break;
                }
                // The printer id is written into the SQL text; for example, 7 gives printer_id=7.
                sql = string.Format(sql, printerId);
                DataSet ds = MySqlHelper.ExecuteDataSet(sql);
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow item in ds.Tables[0].Rows)
                    {
                        list.Add(item["id"].ToString());
                    }
                }

                // No rows yields an empty list, while null is returned only when an exception
                // occurred.
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static DataSet GetKitchenPrinter()
        {
            try
            {
                string sql = @"SELECT id,ip,type,name,times,brand,paper_width,paper_height,is_print_code,is_print_label from c_printer;";

                DataSet ds = MySqlHelper.ExecuteDataSet(sql);
                // A result table with zero rows still counts as success, so callers get a non-null
                // DataSet whose table may be empty.
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    return ds;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static DataSet GetPrinterSetting(int printerId)
        {
            try
            {
                string sql = string.Format(@"SELECT print_cut_type,print_goods_type,print_range,print_area from c_printer_setting where printer_id={0};", printerId);

                DataSet ds = MySqlHelper.ExecuteDataSet(sql);
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    return ds;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string GetVirtualSeat(int seatId)
        {
            try
            {
                string virtualNo = "";

                string sql = string.Format("select no from c_virtual_seat where id={0}", seatId);
                DataSet ds = MySqlHelper.ExecuteDataSet(sql);
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow item in ds.Tables[0].Rows)
                    {
                        // Each row overwrites the previous value, so the last row's value wins,
                        // and no rows leaves the empty string.
                        virtualNo = item["no"].ToString();
                    }
                }

                return virtualNo;
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static string GetMerchants(int masterId)
        {
            try
            {
                string snType = "";

                string sql = string.Format("select sn_type from c_merchants where user_id={0}", masterId);
                DataSet ds = MySqlHelper.ExecuteDataSet(sql);
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow item in ds.Tables[0].Rows)
                    {
                        // Same pattern: the last row wins, and both "no row" and a failure give an
                        // empty string, so the two cannot be told apart.
                        snType = item["sn_type"].ToString();
                    }
                }

                return snType;
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static DataRow GetUserInfo()
        {
            try
            {
                // limit 1 without an ordering takes whichever row MySQL returns first. An empty
                // table makes Rows[0] throw, and null is returned.
                string sql = @"SELECT merchant_name,support_tel from user limit 1;";

                DataSet ds = MySqlHelper.ExecuteDataSet(sql);
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    return ds.Tables[0].Rows[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static List<string> GetFrontPrintRange(int printerId)
        {
            // The list is created outside the try, so after a failure the caller still gets a
            // list, never null, holding whatever was added before the exception.
            List<string> list = new List<string>();

            try
            {
                string sql = string.Format("SELECT alias from c_reception_print_range where c_reception_print_setting_id={0};", printerId);

                DataSet ds = MySqlHelper.ExecuteDataSet(sql);
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow item in ds.Tables[0].Rows)
                    {
                        list.Add(item["alias"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
            }

            return list;
        }
    }
}
