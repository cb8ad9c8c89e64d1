/*
 * Static helpers read and write the c_order header table and its companion tables (seat_order,
 * c_snacks, takeaway_order), plus ordered goods, price, refund and payment records, kitchen logs
 * and print logs, all in MySQL. Each method builds a SQL string, binds MySqlParameters or formats
 * values into the text, and runs it through MySqlHelper. Methods that call the Trans-suffixed
 * helpers share the static CommonServices.TransConn, so they only work inside whatever connection
 * and transaction the caller has placed there; the other methods use MySqlHelper's own connection.
 * Inserts such as AddKcOrder and AddOrderGoods report new ids and times by writing them back into
 * the DTOs passed in. AddOrderGoods always runs three steps in order: the stock check in
 * UpdateGoodsSaleNum, the multi-row insert, then AddComponentTransactionLog. Most lookups return
 * 0, an empty string or null when nothing matches, and many of them log or swallow errors instead
 * of raising them.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.PassDish;
using LorveZo.DataTransportObject.Print;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;
using SnacksDto = LorveZo.DataTransportObject.OrderManagementModel.SnacksDto;


namespace LorveZo.SqlServiceHelper.Services
{
    /// <summary>
    /// Holds no instance state, since every member is static. The shared values it reads or writes
    /// are CommonServices.TransConn, which many writers reuse and TakeawayOrderCheckout replaces,
    /// and SystemValue.LoginAdminerId and MasterId.
    /// </summary>
    public class OrderService
    {
        /// <summary>
        /// 根据WebService的账单ID获取k_cOrder的ID
        /// </summary>
        public static string GetCOrderId(string cOrderServerId, string orderFrom)
        {
            // Both server_id and order_from must match. limit 1 keeps only the first hit, so
            // duplicates never raise an error here.
            string strSql = @"select id from c_order where server_id=@ServerId and order_from=@OrderFrom limit 1;";
            MySqlParameter[] paramers = new MySqlParameter[]
            {
               new MySqlParameter("@ServerId", MySqlDbType.String){Value=cOrderServerId},
               new MySqlParameter("@OrderFrom", MySqlDbType.String){Value=orderFrom}
            };
            object obj = MySqlHelper.ExecuteScalar(strSql.ToString(), paramers);
            // ExecuteScalar yields null when no row matches. Callers then get the empty string as
            // the not-found value, never null.
            if (obj != null)
            {
                return obj.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 根据WebService的账单ID获取k_cOrder的ID
        /// </summary>
        public static int GetCOrderId(int cOrderServerId, out string order_from, out DateTime createTime)
        {
            // This overload matches on server_id alone, whatever the channel. It returns the local
            // id as an int and passes the row's order_from and created values back through the out
            // parameters.
            string strSql = @"select id,order_from,created from c_order where server_id=@ServerId limit 1;";
            MySqlParameter[] paramers = new MySqlParameter[]
            {
               new MySqlParameter("@ServerId", MySqlDbType.Int32){Value=cOrderServerId}
            };
            // The out values are set before the query so they are defined on every path. With no
            // matching row the caller gets "", the current local time and a return value of 0.
            order_from = "";
            createTime = DateTime.Now;
            DataSet ds = MySqlHelper.ExecuteDataSet(strSql.ToString(), paramers);
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    order_from = dr[1].ToString();
                    // A NULL created column arrives as DBNull, whose ToString is empty, so this
                    // test skips it and createTime keeps the local time. If the text is present
                    // but does not parse, TryParse still overwrites createTime with
                    // DateTime.MinValue.
                    if (dr[2] != null && !string.IsNullOrEmpty(dr[2].ToString()))
                    {
                        DateTime.TryParse(dr[2].ToString(), out createTime);
                    }
                    // Returns inside the loop, so only the first row is read. int.Parse throws if
                    // the id text is not numeric, and that exception is not caught here.
                    return int.Parse(dr[0].ToString());
                }
            }
            return 0;
        }

        public static DateTime? GetCOrderCreated(int orderId)
        {
            try
            {
                // Returns null for three different reasons: no row, a created value that does not
                // parse as a date, or any exception from the query. Callers such as
                // IsOrderExceeds3DaysByOrderId cannot tell these cases apart.
                string strSql = @"select created from c_order where id=@Id limit 1;";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@Id", MySqlDbType.Int32){Value=orderId}
                };
                DateTime time;
                object obj = MySqlHelper.ExecuteScalar(strSql.ToString(), paramers);
                if (obj != null)
                {
                    if (!DateTime.TryParse(obj.ToString(), out time))
                    {
                        return null;
                    }
                    else
                    {
                        return time;
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Tuple<int, string> GetOrderInfoById(int cOrderServerId)
        {
            // Looks up by server_id and returns the local id with the order's sn. The pair (0, "")
            // is returned when no row matches. A non-numeric id makes int.Parse throw to the
            // caller.
            string strSql = @"select id,sn from c_order where server_id=@ServerId limit 1;";
            MySqlParameter[] paramers = new MySqlParameter[]
            {
               new MySqlParameter("@ServerId", MySqlDbType.Int32){Value=cOrderServerId}
            };
            DataSet ds = MySqlHelper.ExecuteDataSet(strSql.ToString(), paramers);
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    return new Tuple<int, string>(int.Parse(dr[0].ToString()), dr[1].ToString());
                }
            }
            return new Tuple<int, string>(0, "");
        }

        public static Tuple<string, string, decimal> GetOrderInvoiceInfo(string orderId)
        {
            try
            {
                // Returns (sn, url, amount) when an invoice url is stored and (sn, null, 0) when
                // it is not. It returns null when the order is missing or any step throws.
                string strSql = @"select sn,invoice_url,invoice_amount from c_order where id=@OrderId limit 1;";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@OrderId", MySqlDbType.String){Value=orderId}
                };
                DataSet ds = MySqlHelper.ExecuteDataSet(strSql.ToString(), paramers);
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        string sn = dr[0].ToString();
                        if (dr[1] != null && !string.IsNullOrEmpty(dr[1].ToString()))
                        {
                            // decimal.Parse throws when invoice_amount is NULL, because the DBNull
                            // text is empty. The outer catch turns that into a null result, so the
                            // sn is lost as well.
                            return new Tuple<string, string, decimal>(sn, dr[1].ToString(), decimal.Parse(dr[2].ToString()));
                        }
                        return new Tuple<string, string, decimal>(sn, null, decimal.Zero);
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void SaveInfoiceInfo(string invoiceUrl, decimal invoiceAmount, string orderId)
        {
            try
            {
                // Overwrites both invoice columns of the order on MySqlHelper's own connection.
                // The catch only rethrows, so any database error reaches the caller unchanged.
                string strSql = @"update c_order set invoice_url=@InvoiceUrl, invoice_amount=@InvoiceAmount where id=@OrderId ";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@InvoiceUrl", MySqlDbType.String){Value=invoiceUrl}, 
                   new MySqlParameter("@InvoiceAmount", MySqlDbType.Decimal,11){Value=invoiceAmount},
                   new MySqlParameter("@OrderId", MySqlDbType.String){Value=orderId}
                };
                MySqlHelper.ExecuteNonQuery(strSql.ToString(), paramers);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static Tuple<string, string> GetOrderSnSerial(int orderId)
        {
            // Because of the inner join, an order with no c_snacks row gives no result and falls
            // through to ("", ""), even when the c_order row exists. If several snack rows exist,
            // limit 1 picks one with no defined order.
            string strSql = @"select co.sn,cs.serial from c_order co inner join c_snacks cs on co.id=cs.order_id where co.id=@OrderId limit 1;";
            MySqlParameter[] paramers = new MySqlParameter[]
            {
               new MySqlParameter("@OrderId", MySqlDbType.Int32){Value=orderId}
            };
            DataSet ds = MySqlHelper.ExecuteDataSet(strSql.ToString(), paramers);
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    return new Tuple<string, string>(dr[0].ToString(), dr[1].ToString());
                }
            }
            return new Tuple<string, string>("", "");
        }


        public static string GetOrderSnById(string orderId)
        {
            // The query has no limit clause, but only the first row is read. The method returns ""
            // when the id matches nothing.
            string strSql = @"select sn from c_order where id=@OrderId;";
            MySqlParameter[] paramers = new MySqlParameter[]
            {
               new MySqlParameter("@OrderId", MySqlDbType.Int32){Value=orderId}
            };
            DataSet ds = MySqlHelper.ExecuteDataSet(strSql.ToString(), paramers);
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    return dr[0].ToString();
                }
            }
            return "";
        }

        public static Tuple<string, string> GetOrderSnSerial(string orderId)
        {
            // int.Parse throws FormatException for non-numeric text and nothing catches it, so
            // callers must pass a numeric id.
            return GetOrderSnSerial(int.Parse(orderId));
        }

        public static string GetTakeawayOrderPayType(int cOrderId)
        {
            // Reads pay_type from the takeaway row of a c_order id. An order with no takeaway row,
            // including any non-takeaway order, gives "".
            string strSql = @"select pay_type from takeaway_order where order_id=@OrderId limit 1;";
            MySqlParameter[] paramers = new MySqlParameter[]
            {
               new MySqlParameter("@OrderId", MySqlDbType.Int32){Value=cOrderId}
            };
            object obj = MySqlHelper.ExecuteScalar(strSql.ToString(), paramers);
            if (obj != null)
            {
                return obj.ToString();
            }
            else
            {
                return "";
            }
        }

        public static Tuple<string, decimal> GetTakeawayOrderInfo(int cOrderId)
        {
            // Returns come_from and earnest from the first takeaway row for the order, or ("", 0)
            // when there is no row.
            string strSql = @"select come_from,earnest from takeaway_order where order_id=@OrderId limit 1;";
            MySqlParameter[] paramers = new MySqlParameter[]
            {
               new MySqlParameter("@OrderId", MySqlDbType.Int32){Value=cOrderId}
            };
            DataSet ds = MySqlHelper.ExecuteDataSet(strSql.ToString(), paramers);
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // earnest goes through decimal.Parse, so a NULL earnest throws and the
                    // exception leaves this method uncaught.
                    return new Tuple<string, decimal>(dr[0].ToString(), decimal.Parse(dr[1].ToString()));
                }
            }
            return new Tuple<string, decimal>("", decimal.Zero);
        }


        /// <summary>
        /// 获取订单从何而来
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static string GetCOrderType(int orderId)
        {
            // Returns the stored order_type text, such as the "c_seat_order" value that
            // AddSeatOrder writes, or "" when the id is unknown.
            string strSql = @"select order_type from c_order where id=@OrderId limit 1;";
            MySqlParameter[] paramers = new MySqlParameter[]
            {
               new MySqlParameter("@OrderId", MySqlDbType.Int32){Value=orderId}
            };
            object obj = MySqlHelper.ExecuteScalar(strSql.ToString(), paramers);
            if (obj != null)
            {
                return obj.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 根据账单ID返回本地账单ID和本地账单价格
        /// </summary>
        /// <param name="cOrderServerId"></param>
        /// <returns></returns>
        public static OrderInfoWithPrice GetCOrderIdAndPrice(string cOrderServerId)
        {
            try
            {
                DataSet ds = null;
                // Pulls the id, both prices and the done and cancel flags for a server id. The
                // prices stay as text in OrderInfoWithPrice.
                string strSql = @"SELECT id,total_price,real_price,is_done,is_cancel FROM c_order where server_id=@ServerId limit 1";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@ServerId",MySqlDbType.String,30){Value=cOrderServerId}
                };
                ds = MySqlHelper.ExecuteDataSet(strSql, paramers);
                // There is no null check on ds here, so a null DataSet throws and lands in the
                // catch, which logs it and returns null, the same as a missing row.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        OrderInfoWithPrice item = new OrderInfoWithPrice();
                        item.Id = (row["id"]).ToString();
                        item.TotalPrice = (row["total_price"].ToString());
                        item.RealPrice = (row["real_price"].ToString());
                        // bool.Parse accepts only the text "True" or "False", so this relies on
                        // the provider returning these columns as booleans. Any other text throws,
                        // and the method logs it and returns null.
                        item.IsDone = bool.Parse(row["is_done"].ToString());
                        item.IsCancel = bool.Parse(row["is_cancel"].ToString());
                        return item;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                return null;
            }
        }

        public static bool IsCOrderCheckedOut(int orderId)
        {
            // select 1 returns a row only when the order exists and is_done is 1. A null from
            // ExecuteScalar therefore means either not found or not done, and both give false.
            string strSql = @"select 1 from c_order where id=@OrderId and is_done=1;";
            MySqlParameter[] paramers = new MySqlParameter[]
            {
               new MySqlParameter("@OrderId", MySqlDbType.Int64){Value=orderId}
            };
            object obj = MySqlHelper.ExecuteScalar(strSql.ToString(), paramers);
            if (obj != null)
            {
                return obj.ToString().Equals("1");
            }
            else
            {
                return false;
            }
        }

        public static bool IsTakeAwayOrderCheckedOut(int orderId)
        {
            try
            {
                // Checks for active_arr 2, the value TakeawayOrderCheckout writes. Every exception
                // is swallowed and reported as false, so a database error looks the same as not
                // checked out.
                string strSql = @"select 1 from takeaway_order where order_id=@OrderId and active_arr=2;";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@OrderId", MySqlDbType.Int64){Value=orderId}
                };
                object obj = MySqlHelper.ExecuteScalar(strSql.ToString(), paramers);
                if (obj != null)
                {
                    return obj.ToString().Equals("1");
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        public static bool TakeawayOrderCheckout(int orderId, decimal totalPrice, decimal realPrice, decimal finalPrice)
        {
            try
            {
                // The TransactionScope wraps both updates. Leaving the using block without calling
                // Complete rolls them back, so a zero result also undoes the takeaway status
                // change.
                using (var scope = new System.Transactions.TransactionScope())
                {
                    // Replaces the shared static CommonServices.TransConn. Any later
                    // Trans-suffixed call in this process then uses the connection obtained here
                    // until something else reassigns it.
                    CommonServices.TransConn = CommonServices.GetTrancConn();
                    // Two statements run in one batch. The takeaway row is set to active_arr 2,
                    // and the c_order row is marked done, with check_time taken from the database
                    // clock and the three prices from the arguments.
                    string strSql = @"update takeaway_order set active_arr=2  where order_id=@OrderId;
                                    update c_order set is_done=1, check_time=now(), total_price=@TotalPrice, real_price=@RealPrice, final_price=@FinalPrice where id=@OrderId;";
                    MySqlParameter[] paramers = new MySqlParameter[]
                    {
                       new MySqlParameter("@OrderId", MySqlDbType.Int64){Value=orderId},
                       new MySqlParameter("@TotalPrice", MySqlDbType.Decimal){Value=totalPrice},
                       new MySqlParameter("@RealPrice", MySqlDbType.Decimal){Value=realPrice},
                       new MySqlParameter("@FinalPrice", MySqlDbType.Decimal){Value=finalPrice}
                    };
                    int result = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString(), paramers);
                    // Commits only when the helper reports a positive count. An order id with no
                    // rows in either table leaves the scope uncompleted, and the method returns
                    // false.
                    if (result > 0)
                    {
                        scope.Complete();
                        return true;
                    }
                    scope.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and turned into false. The using block has already disposed
                // the scope by this point, so nothing from the failed attempt is committed.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
            }
            return false;
        }

        /// <summary>
        /// 获取当前订单是否使用会员价格结刷了
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static bool IsOrderUsedMember(int orderId)
        {
            // True only when the order exists and its member_id is greater than 0. A missing
            // order, or a member_id of zero or less, gives false.
            string strSql = @"select 1 from c_order where id=@OrderId and member_id>0;";
            MySqlParameter[] paramers = new MySqlParameter[]
            {
               new MySqlParameter("@OrderId", MySqlDbType.Int64){Value=orderId}
            };
            object obj = MySqlHelper.ExecuteScalar(strSql.ToString(), paramers);
            if (obj != null)
            {
                return obj.ToString().Equals("1");
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 根据cOrderId查询出seatID
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static int GetSeatIdByOrderId(int orderId)
        {
            // Takes the seat_id from the first seat_order row for the order, and 0 when there is
            // none. int.Parse throws on a non-numeric value.
            string strSql = @"select seat_id from seat_order where order_id=@OrderId ;";
            MySqlParameter[] paramers = new MySqlParameter[]
            {
               new MySqlParameter("@OrderId", MySqlDbType.Int64){Value=orderId}
            };
            object obj = MySqlHelper.ExecuteScalar(strSql.ToString(), paramers);
            if (obj != null)
            {
                return int.Parse(obj.ToString());
            }
            else
            {
                return 0;
            }
        }

        public static void ChangeTakeawayDeliverType(string cOrderId, string toOrderType)
        {
            try
            {
                // Sets deliver_type on the takeaway row of a c_order id, binding both values as
                // strings of size 30. The catch only rethrows.
                string strSql = @"update takeaway_order set deliver_type=@DeliverType where order_id=@OrderId ";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@OrderId", MySqlDbType.String,30){Value=cOrderId }, 
                   new MySqlParameter("@DeliverType", MySqlDbType.String,30){Value=toOrderType} 
                };
                MySqlHelper.ExecuteNonQuery(strSql.ToString(), paramers);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void AddKcOrder(KcCOrderInfoDTO kcOrderInfo)
        {
            try
            {
                // A null DTO is ignored silently: nothing is inserted and no id is filled in.
                if (kcOrderInfo != null)
                {
                    // The batch inserts the order header, with created and updated taken from the
                    // database clock, then selects LAST_INSERT_ID() and now() in the same round
                    // trip. The returned id therefore belongs to this connection's insert.
                    string strSql = @"insert into c_order(";
                    strSql += "created,updated,total_price,vcode,sn,staff_id,cashier_id,order_type,order_from,give_discount)";
                    strSql += " values (";
                    strSql += "now(),now(),@TotalPrice,@Vcode,@Sn,@StaffId,@CashierId,@OrderType,@OrderFrom,@GiveDiscount);";
                    strSql += "select LAST_INSERT_ID(),now();";
                    MySqlParameter[] paramers = new MySqlParameter[]
                    {
                       new MySqlParameter("@TotalPrice", MySqlDbType.String,30){Value=kcOrderInfo.TotalPrice }, 
                       new MySqlParameter("@Vcode", MySqlDbType.String,20){Value=kcOrderInfo.Vcode}, 
                       new MySqlParameter("@Sn", MySqlDbType.String,20){Value=kcOrderInfo.SN}, 
                       new MySqlParameter("@StaffId", MySqlDbType.Int32){Value=kcOrderInfo.StaffId}, 
                       new MySqlParameter("@CashierId", MySqlDbType.Int32){Value=kcOrderInfo.CashierId}, 
                       new MySqlParameter("@OrderType", MySqlDbType.String,30){Value=kcOrderInfo.OrderType},
                       new MySqlParameter("@OrderFrom", MySqlDbType.String,20){Value=kcOrderInfo.Order_From},
                       new MySqlParameter("@GiveDiscount", MySqlDbType.Decimal){Value=kcOrderInfo.GiveDiscount}
                    };
                    // Runs on the shared transaction connection, so CommonServices.TransConn must
                    // already be set. The select is the only statement that returns rows, so its
                    // result becomes the first table.
                    DataSet ds = MySqlHelper.ExecuteDataSetTrans(CommonServices.TransConn, strSql.ToString(), paramers);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            // Writes the new id and the creation time back into the DTO, which is
                            // how callers learn them. The loop stops after the first row.
                            kcOrderInfo.OrderId = dr[0].ToString();
                            // Every '/' in the DataRow text for now() becomes '-', so a culture
                            // format that uses slashes comes back dash-separated. The rest of the
                            // format still follows the current culture.
                            kcOrderInfo.Created = dr[1].ToString().Replace('/', '-');
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddKcOrder: " + ex.Message);
                throw ex;
            }
        }

        public static int AddSeatOrder(int persons, int staff_id, string mark, string cashier_id, int reservation_id, int queue_item_id, string memberId, string search_member_keyword, string orderFrom)
        {
            try
            {
                // Creates a seat order header with total_price "0", a fresh vcode and sn,
                // order_type "c_seat_order" and a give_discount of 0. It returns the new id read
                // back through LAST_INSERT_ID().
                string strSql = @"insert into c_order(";
                strSql += "created,updated,total_price,vcode,sn,cashier_id,order_type,order_from,give_discount ,persons, staff_id, mark, reservation_id, queue_item_id, member_id, search_member_keyword)";
                strSql += " values (";
                strSql += "now(),now(),@TotalPrice,@Vcode,@Sn,@CashierId,@OrderType,@OrderFrom,@GiveDiscount, @Persons, @StaffId, @Mark, @ReservationId, @queueItemId, @MemberId, @SearchMemberKeyword);";
                strSql += "select LAST_INSERT_ID();";
                // GenerateVcode and GenerateSn each query the database through MySqlHelper's own
                // connection, outside the shared transaction, before this insert runs. If
                // GenerateSn fails, the order is stored with an empty sn. An empty orderFrom is
                // stored as "pc".
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@TotalPrice", MySqlDbType.String,30){Value="0" }, 
                   new MySqlParameter("@Vcode", MySqlDbType.String,20){Value=GenerateVcode()}, 
                   new MySqlParameter("@Sn", MySqlDbType.String,20){Value=GenerateSn()}, 
                   new MySqlParameter("@CashierId", MySqlDbType.String){Value=cashier_id}, 
                   new MySqlParameter("@OrderType", MySqlDbType.String){Value="c_seat_order"},
                   new MySqlParameter("@OrderFrom", MySqlDbType.String,20){Value=string.IsNullOrEmpty(orderFrom)?"pc":orderFrom},
                   new MySqlParameter("@GiveDiscount", MySqlDbType.Decimal){Value=0}, 
                   new MySqlParameter("@persons", MySqlDbType.Int32){Value=persons},
                   new MySqlParameter("@StaffId", MySqlDbType.Int32){Value=staff_id},
                   new MySqlParameter("@Mark", MySqlDbType.String){Value=mark},
                   new MySqlParameter("@ReservationId", MySqlDbType.Int32){Value=reservation_id},
                   new MySqlParameter("@QueueItemId", MySqlDbType.String){Value=queue_item_id},
                   new MySqlParameter("@MemberId", MySqlDbType.String){Value=memberId},
                   new MySqlParameter("@SearchMemberKeyword", MySqlDbType.String){Value=search_member_keyword}
                };
                // Returns the new id, or 0 when the scalar is empty. Errors are logged and
                // rethrown.
                object obj = MySqlHelper.ExecuteScalarTrans(CommonServices.TransConn, strSql.ToString(), paramers);
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    return int.Parse(obj.ToString());
                }
                return 0;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddSeatOrder: " + ex.Message);
                throw ex;
            }
        }

        public static int UpdateCOrderFromReserve(int orderId, int memberId, string memberSid, string orderFrom)
        {
            try
            {
                // Attaches a member id and its search keyword to an existing order and overwrites
                // order_from. The method returns whatever row count MySqlHelper reports.
                string strSql = @"update c_order set ";
                strSql += "member_id=@MemberId, ";
                strSql += "search_member_keyword=@SearchMemberKeyword, ";
                strSql += "order_from=@OrderFrom ";
                strSql += " where id=@OrderId ;";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@OrderId", MySqlDbType.Int32){Value=orderId }, 
                   new MySqlParameter("@MemberId", MySqlDbType.Int32){Value=memberId}, 
                   new MySqlParameter("@SearchMemberKeyword", MySqlDbType.String){Value=memberSid }, 
                   new MySqlParameter("@OrderFrom", MySqlDbType.String){Value=orderFrom}
                };
                // Runs outside the shared transaction, so it commits on its own even when called
                // between other Trans-suffixed writes.
                return MySqlHelper.ExecuteNonQuery(strSql.ToString(), paramers);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateCOrderFromReserve: " + ex.Message);
                throw ex;
            }
        }

        public static void UpdateKcOrder(KcCOrderInfoDTO kcOrderInfo)
        {
            try
            {
                if (kcOrderInfo != null)
                {
                    // Writes the full settlement state of an order in one statement, then selects
                    // now() so the caller receives the database's check time. staff_id and
                    // cashier_id both come from SystemValue.LoginAdminerId, not from the DTO.
                    string strSql = @"update c_order set ";
                    strSql += "total_price=@TotalPrice, ";
                    strSql += "real_price=@RealPrice, ";
                    strSql += "final_price=@FinalPrice, ";
                    strSql += "is_done=@IsDone, ";
                    strSql += "check_time=now(), ";
                    strSql += "updated=now(), ";
                    strSql += "is_syn=@IsSyn, ";
                    strSql += "cash_coupon=@CashCoupon, ";
                    strSql += "member_discount=@MemberDiscount, ";
                    strSql += "give_discount=@GiveDiscount, ";
                    strSql += "check_type=@CheckType, ";
                    strSql += "feature_discount=@FeatureDiscount, ";
                    strSql += "invoice=@Invoice, ";
                    strSql += "point_discount=@PointDiscount, ";
                    strSql += "use_point_num=@UsePointNum, ";
                    strSql += "discount=@Discount, ";
                    strSql += "round_price=@RoundPrice, ";
                    strSql += "staff_id=@StaffId, ";
                    strSql += "cashier_id=@CashierId, ";
                    strSql += "server_change_times=@ServerChangeTimes, ";
                    strSql += "fuck_price=@FuckPrice, ";
                    strSql += "change_price=@ChangePrice, ";
                    strSql += "receivable_price=@ReceivablePrice, ";
                    strSql += "service_charge=@ServiceCharge ";
                    strSql += " where id=@OrderId ; select now();";
                    // OrderId, TotalPrice, RealPrice and FinalPrice are text in the DTO and pass
                    // through int.Parse or decimal.Parse here. Any empty or non-numeric value
                    // among them throws before the query runs; the other values are passed as
                    // stored.
                    MySqlParameter[] paramers = new MySqlParameter[]
                    {
                       new MySqlParameter("@OrderId", MySqlDbType.Int32){Value=int.Parse(kcOrderInfo.OrderId) }, 
                       new MySqlParameter("@TotalPrice", MySqlDbType.Decimal){Value=decimal.Parse(kcOrderInfo.TotalPrice)}, 
                       new MySqlParameter("@RealPrice", MySqlDbType.Decimal){Value=decimal.Parse(kcOrderInfo.RealPrice)}, 
                       new MySqlParameter("@FinalPrice", MySqlDbType.Decimal){Value=decimal.Parse(kcOrderInfo.FinalPrice)}, 
                       new MySqlParameter("@IsDone", MySqlDbType.Byte){Value=kcOrderInfo.IsDone},
                       new MySqlParameter("@IsSyn", MySqlDbType.Byte){Value=kcOrderInfo.IsSyn},
                       new MySqlParameter("@CashCoupon", MySqlDbType.Decimal){Value=kcOrderInfo.CashCoupon},
                       new MySqlParameter("@MemberDiscount", MySqlDbType.Decimal){Value=kcOrderInfo.MemberDiscount},
                       new MySqlParameter("@GiveDiscount", MySqlDbType.Decimal){Value=kcOrderInfo.GiveDiscount},
                       new MySqlParameter("@CheckType", MySqlDbType.String){Value=kcOrderInfo.CheckType},
                       new MySqlParameter("@FeatureDiscount", MySqlDbType.Decimal){Value=kcOrderInfo.FeatureDiscount},
                       new MySqlParameter("@Invoice", MySqlDbType.Decimal){Value=kcOrderInfo.Invoice},
                       new MySqlParameter("@PointDiscount", MySqlDbType.Decimal){Value=kcOrderInfo.PointDiscount},
                       new MySqlParameter("@UsePointNum", MySqlDbType.Int32){Value=kcOrderInfo.UsePointNum},
                       new MySqlParameter("@Discount", MySqlDbType.Decimal){Value=kcOrderInfo.DiscountPrice},
                       new MySqlParameter("@RoundPrice", MySqlDbType.Decimal){Value=kcOrderInfo.RoundPrice},
                       new MySqlParameter("@StaffId", MySqlDbType.Int32){Value=SystemValue.LoginAdminerId},
                       new MySqlParameter("@CashierId", MySqlDbType.Int32){Value=SystemValue.LoginAdminerId},
                       new MySqlParameter("@ServerChangeTimes", MySqlDbType.Int32){Value=kcOrderInfo.ServerChangeTimes},
                       new MySqlParameter("@FuckPrice", MySqlDbType.Decimal){Value=kcOrderInfo.FuckPrice},
                       new MySqlParameter("@ChangePrice", MySqlDbType.Decimal){Value=kcOrderInfo.ChangePrice},
                       new MySqlParameter("@ReceivablePrice", MySqlDbType.Decimal){Value=kcOrderInfo.ReceivablePrice},
                       new MySqlParameter("@ServiceCharge", MySqlDbType.Decimal){Value=kcOrderInfo.ServiceCharge}
                    };

                    // The scalar is the result of select now(), the only statement that returns
                    // rows, and it becomes CheckTime. When it is empty, the local clock formatted
                    // as yyyy-MM-dd HH:mm:ss is used instead, while the check_time column was
                    // already set by now() in the same batch.
                    object obj = MySqlHelper.ExecuteScalarTrans(CommonServices.TransConn, strSql.ToString(), paramers);
                    if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                    {
                        kcOrderInfo.CheckTime = obj.ToString();
                    }
                    else
                    {
                        kcOrderInfo.CheckTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateKcOrder: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 获取一个时间，用于返回到WebService预订座位时间上,加30分钟
        /// </summary>
        /// <returns></returns>
        public static string GetDatabaseOnTime()
        {
            try
            {
                // Asks MySQL for its own time plus 30 minutes, so the value follows the database
                // clock. For example, a database time of 12:00:00 yields 12:30:00.
                string strSql = "select DATE_ADD(now(), interval 30 MINUTE);";
                object obj = MySqlHelper.ExecuteScalar(strSql);
                // The database result is returned as its ToString text, whose format depends on
                // the current culture. Both fallback paths use the fixed yyyy-MM-dd HH:mm:ss
                // format instead.
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    return obj.ToString();
                }
                else
                {
                    // Fallback used when the query returns nothing: the local time plus 30
                    // minutes.
                    DateTime time = DateTime.Now;
                    time = time.AddMinutes(30);
                    return time.ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetDatabaseOnTime: " + ex.Message);
                DateTime time = DateTime.Now;
                time = time.AddMinutes(30);
                return time.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        /// <summary>
        /// 获取数据库时间
        /// </summary>
        /// <returns></returns>
        public static DateTime GetDatabaseTime()
        {
            try
            {
                // Reads now() from MySQL. GenerateVcode and GenerateSn rely on this method, so
                // their numbers follow the database clock rather than the local one.
                string strSql = "select now();";
                object obj = MySqlHelper.ExecuteScalar(strSql);
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    // A DateTime.Parse failure lands in the catch and yields the local time, just
                    // as an empty result does.
                    return DateTime.Parse(obj.ToString());
                }
                else
                {
                    return DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetDatabaseTime: " + ex.Message);
                return DateTime.Now;
            }
        }

        /// <summary>
        /// 更新第三方的C_order
        /// </summary>
        /// <param name="kcOrderInfo"></param>
        /// <returns></returns>
        public static int UpdateThirdPartyOrder(KcCOrderInfoDTO kcOrderInfo)
        {
            try
            {
                if (kcOrderInfo != null)
                {
                    // Updates only the done flag, check time and check type, leaving prices alone.
                    // It runs on the shared transaction and returns the affected count, or 0 for a
                    // null DTO.
                    string strSql = @"update c_order set ";
                    strSql += "is_done=@IsDone, ";
                    strSql += "check_time=now(), ";
                    strSql += "check_type=@CheckType ";
                    strSql += " where id=@OrderId ;";
                    // int.Parse throws on an empty OrderId, and the exception is logged and
                    // rethrown.
                    MySqlParameter[] paramers = new MySqlParameter[]
                    {
                       new MySqlParameter("@OrderId", MySqlDbType.Int32){Value=int.Parse(kcOrderInfo.OrderId) }, 
                       new MySqlParameter("@IsDone", MySqlDbType.Byte){Value=kcOrderInfo.IsDone},
                       new MySqlParameter("@CheckType", MySqlDbType.String){Value=kcOrderInfo.CheckType}
                    };
                    return MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString(), paramers);
                }
                return 0;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateThirdPartyOrder: " + ex.Message);
                throw ex;
            }
        }

        public static void AddSnack(SnacksDto snackInfo)
        {
            try
            {
                if (snackInfo != null)
                {
                    // Inserts the snack companion row for an order, with created taken from the
                    // database clock. The column `from` is quoted in backticks because FROM is a
                    // reserved word in MySQL.
                    string strSql = @"insert into c_snacks(";
                    strSql += "order_id,created,is_pay,serial,`from`,serial_code)";
                    strSql += " values (";
                    strSql += "@OrderId,now(),@IsPay,@Serial,@From,@SerialCode);";
                    MySqlParameter[] paramers = new MySqlParameter[]
                    {
                       new MySqlParameter("@OrderId", MySqlDbType.Int32){Value=snackInfo.Order_id }, 
                       new MySqlParameter("@IsPay", MySqlDbType.Byte){Value=snackInfo.Is_pay}, 
                       new MySqlParameter("@Serial", MySqlDbType.Int32){Value=snackInfo.Serial}, 
                       new MySqlParameter("@From", MySqlDbType.String,20){Value=snackInfo.From},
                       new MySqlParameter("@SerialCode", MySqlDbType.String,20){Value=snackInfo.Serial_code}
                    };
                    // Runs on the shared transaction connection, so the row commits or rolls back
                    // with the caller's other writes.
                    object obj = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString(), paramers);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddSnack: " + ex.Message);
                throw ex;
            }
        }

        public static void AddTakeaway(TakeAwayOrderDTO takeawayInfo)
        {
            try
            {
                if (takeawayInfo != null)
                {
                    // Inserts the takeaway companion row, with created taken from the database
                    // clock. PackagePrice fills takeaway_price, Name fills contect_name, and a
                    // null ThirdpartSerial is stored as an empty string.
                    string strSql = @"insert into takeaway_order(";
                    strSql += "user_id,order_id,ontime,created,is_pay,come_from,takeaway_price,active_arr,deliver_price,deliver_type,address,mark,contect_name,contect_phone,earnest,thirdpart_serial)";
                    strSql += " values (";
                    strSql += "@UserId,@OrderId,@OnTime,now(),@IsPay,@ComeFrom,@TakeawayPrice,@ActiveArr,@DeliverPrice,@DeliverType,@Address,@Mark,@ContactName,@ContactPhone,@Earnest,@ThirdpartSerial);";
                    MySqlParameter[] paramers = new MySqlParameter[]
                    {
                       new MySqlParameter("@UserId", MySqlDbType.Int32){Value=takeawayInfo.UserId }, 
                       new MySqlParameter("@OrderId", MySqlDbType.String){Value=takeawayInfo.Order_Id }, 
                       new MySqlParameter("@OnTime", MySqlDbType.String){Value=takeawayInfo.OnTime }, 
                       new MySqlParameter("@IsPay", MySqlDbType.Byte){Value=takeawayInfo.IsPay}, 
                       new MySqlParameter("@ComeFrom", MySqlDbType.String,20){Value=takeawayInfo.ComeFrom},
                       new MySqlParameter("@TakeawayPrice", MySqlDbType.Decimal){Value=takeawayInfo.PackagePrice},
                       new MySqlParameter("@ActiveArr", MySqlDbType.String){Value=takeawayInfo.ActiveArr},
                       new MySqlParameter("@DeliverPrice", MySqlDbType.Decimal){Value=takeawayInfo.DeliverPrice},
                       new MySqlParameter("@DeliverType", MySqlDbType.String){Value=takeawayInfo.DeliverType},
                       new MySqlParameter("@Address", MySqlDbType.String){Value=takeawayInfo.Address},
                       new MySqlParameter("@Mark", MySqlDbType.String){Value=takeawayInfo.Mark},
                       new MySqlParameter("@ContactName", MySqlDbType.String){Value=takeawayInfo.Name},
                       new MySqlParameter("@ContactPhone", MySqlDbType.String){Value=takeawayInfo.ContectPhone},
                       new MySqlParameter("@Earnest", MySqlDbType.Decimal){Value=takeawayInfo.Earnest},
                       new MySqlParameter("@ThirdpartSerial", MySqlDbType.String){Value=takeawayInfo.ThirdpartSerial??""}
                    };
                    object obj = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString(), paramers);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddSnack: " + ex.Message);
                throw ex;
            }
        }

        public static void AddThirdpartyTakeaway(TakeAwayOrderDTO takeawayInfo)
        {
            try
            {
                if (takeawayInfo != null)
                {
                    // Same columns as AddTakeaway except created, which takes the DTO's Created
                    // text. The stored creation time is therefore whatever the caller supplies,
                    // and MySQL must be able to read that text as a date-time.
                    string strSql = @"insert into takeaway_order(";
                    strSql += "user_id,order_id,ontime,created,is_pay,come_from,takeaway_price,active_arr,deliver_price,deliver_type,address,mark,contect_name,contect_phone,earnest,thirdpart_serial)";
                    strSql += " values (";
                    strSql += "@UserId,@OrderId,@OnTime,@Created,@IsPay,@ComeFrom,@TakeawayPrice,@ActiveArr,@DeliverPrice,@DeliverType,@Address,@Mark,@ContactName,@ContactPhone,@Earnest,@ThirdpartSerial);";
                    MySqlParameter[] paramers = new MySqlParameter[]
                    {
                       new MySqlParameter("@UserId", MySqlDbType.Int32){Value=takeawayInfo.UserId }, 
                       new MySqlParameter("@OrderId", MySqlDbType.String){Value=takeawayInfo.Order_Id }, 
                       new MySqlParameter("@OnTime", MySqlDbType.String){Value=takeawayInfo.OnTime }, 
                       new MySqlParameter("@Created", MySqlDbType.String){Value=takeawayInfo.Created }, 
                       new MySqlParameter("@IsPay", MySqlDbType.Byte){Value=takeawayInfo.IsPay}, 
                       new MySqlParameter("@ComeFrom", MySqlDbType.String,20){Value=takeawayInfo.ComeFrom},
                       new MySqlParameter("@TakeawayPrice", MySqlDbType.Decimal){Value=takeawayInfo.PackagePrice},
                       new MySqlParameter("@ActiveArr", MySqlDbType.String){Value=takeawayInfo.ActiveArr},
                       new MySqlParameter("@DeliverPrice", MySqlDbType.Decimal){Value=takeawayInfo.DeliverPrice},
                       new MySqlParameter("@DeliverType", MySqlDbType.String){Value=takeawayInfo.DeliverType},
                       new MySqlParameter("@Address", MySqlDbType.String){Value=takeawayInfo.Address},
                       new MySqlParameter("@Mark", MySqlDbType.String){Value=takeawayInfo.Mark},
                       new MySqlParameter("@ContactName", MySqlDbType.String){Value=takeawayInfo.Name},
                       new MySqlParameter("@ContactPhone", MySqlDbType.String){Value=takeawayInfo.ContectPhone},
                       new MySqlParameter("@Earnest", MySqlDbType.Decimal){Value=takeawayInfo.Earnest},
                       new MySqlParameter("@ThirdpartSerial", MySqlDbType.String){Value=takeawayInfo.ThirdpartSerial??""}
                    };
                    object obj = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString(), paramers);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddSnack: " + ex.Message);
                throw ex;
            }
        }


        /// <summary>
        /// 新增一条金额记录
        /// </summary>
        /// <param name="priceRecord"></param>
        public static void AddOrderPriceRecord(OrderPriceRecord priceRecord)
        {
            try
            {
                if (priceRecord != null)
                {
                    // Appends one row to c_order_price_record. created comes from unix_timestamp()
                    // in the database, so the record's Created property is not written.
                    string strSql = @"insert into c_order_price_record(";
                    strSql += "order_id, server_id, pay_type, payment_id, is_syn, `value`, action, created, `table`, primary_id, log, cashier_id, is_delete, refund_num)";
                    strSql += " values (";
                    strSql += "@order_id, @server_id, @pay_type, @payment_id, @is_syn, @Val, @action, unix_timestamp(), @table, @primary_id, @log, @cashier_id, @is_delete, @refund_num);";
                    MySqlParameter[] parameters = new MySqlParameter[]
                    {
                       new MySqlParameter("@order_id", MySqlDbType.Int32){Value=priceRecord.OrderId},
                       new MySqlParameter("@server_id", MySqlDbType.Int32){Value=priceRecord.ServerId},
                       new MySqlParameter("@pay_type", MySqlDbType.String,200){Value=priceRecord.PayType},
                       new MySqlParameter("@payment_id", MySqlDbType.Int32){Value=priceRecord.PaymentId},
                       new MySqlParameter("@is_syn", MySqlDbType.Byte){Value=priceRecord.IsSyn},
                       new MySqlParameter("@Val", MySqlDbType.Decimal){Value=priceRecord.Value}, 
                       new MySqlParameter("@action", MySqlDbType.String,20){Value=priceRecord.Action}, 
                       new MySqlParameter("@table", MySqlDbType.String,255){Value=priceRecord.Table}, 
                       new MySqlParameter("@primary_id", MySqlDbType.Int32){Value=priceRecord.PrimaryId}, 
                       new MySqlParameter("@log", MySqlDbType.String,255){Value=priceRecord.Log}, 
                       new MySqlParameter("@cashier_id", MySqlDbType.Int32){Value=priceRecord.CashierId},
                       new MySqlParameter("@is_delete", MySqlDbType.Byte){Value=priceRecord.IsDelete},
                       new MySqlParameter("@refund_num", MySqlDbType.Int32){Value=priceRecord.RefundNum}
                    };
                    // Runs on the shared transaction, so the record commits or rolls back together
                    // with the caller's other writes.
                    object obj = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString(), parameters);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddOrderPriceRecord: " + ex.Message);
                throw ex;
            }
        }

        public static void AddOrderEarnestPriceRecord(OrderPriceRecord priceRecord)
        {
            try
            {
                if (priceRecord != null)
                {
                    string strSql = @"insert into c_order_price_record(";
                    strSql += "order_id, server_id, pay_type, payment_id, is_syn, `value`, action, created, `table`, primary_id, log, cashier_id, is_delete, refund_num)";
                    strSql += " values (";
                    // ON DUPLICATE KEY turns a repeated insert into an addition. If the new row
                    // collides with an existing unique key, that row's value grows by @Val and no
                    // second row is added; for example, 50 followed by 30 on a colliding key
                    // leaves one row holding 80.
                    strSql += "@order_id, @server_id, @pay_type, @payment_id, @is_syn, @Val, @action, unix_timestamp(), @table, @primary_id, @log, @cashier_id, @is_delete, @refund_num) ON DUPLICATE KEY update `value`=`value`+@Val;";
                    MySqlParameter[] parameters = new MySqlParameter[]
                    {
                       new MySqlParameter("@order_id", MySqlDbType.Int32){Value=priceRecord.OrderId},
                       new MySqlParameter("@server_id", MySqlDbType.Int32){Value=priceRecord.ServerId},
                       new MySqlParameter("@pay_type", MySqlDbType.String,200){Value=priceRecord.PayType},
                       new MySqlParameter("@payment_id", MySqlDbType.Int32){Value=priceRecord.PaymentId},
                       new MySqlParameter("@is_syn", MySqlDbType.Byte){Value=priceRecord.IsSyn},
                       new MySqlParameter("@Val", MySqlDbType.Decimal){Value=priceRecord.Value}, 
                       new MySqlParameter("@action", MySqlDbType.String,20){Value=priceRecord.Action}, 
                       new MySqlParameter("@table", MySqlDbType.String,255){Value=priceRecord.Table}, 
                       new MySqlParameter("@primary_id", MySqlDbType.Int32){Value=priceRecord.PrimaryId}, 
                       new MySqlParameter("@log", MySqlDbType.String,255){Value=priceRecord.Log}, 
                       new MySqlParameter("@cashier_id", MySqlDbType.Int32){Value=priceRecord.CashierId},
                       new MySqlParameter("@is_delete", MySqlDbType.Byte){Value=priceRecord.IsDelete},
                       new MySqlParameter("@refund_num", MySqlDbType.Int32){Value=priceRecord.RefundNum}
                    };
                    // Unlike AddOrderPriceRecord, this uses ExecuteNonQuery outside the shared
                    // transaction, so the row is committed independently.
                    object obj = MySqlHelper.ExecuteNonQuery(strSql.ToString(), parameters);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddOrderEarnestPriceRecord: " + ex.Message);
                throw ex;
            }
        }


        public static string GetOrderTotalEarnest(string _orderId)
        {
            try
            {
                // Sums every non-deleted record for the order, whatever its action. SUM over no
                // rows is NULL, whose text is empty, so the method then returns "0"; errors also
                // give "0".
                string strSql = @"select sum(`value`) from c_order_price_record where order_id=@OrderId and is_delete=0;";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@OrderId", MySqlDbType.String){Value=_orderId}
                };
                object obj = MySqlHelper.ExecuteScalar(strSql, paramers);
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    return obj.ToString();
                }
                return "0";
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetSnackEarnest: " + ex.Message);
                return "0";
            }
        }

        public static void AddEarnestPriceRecord(string _orderId, decimal earnest, string payType, int paymentId, string log)
        {
            // Builds a deposit record with action "reservation" and table "seat_order", with the
            // cashier set to the logged-in user, and passes it to AddOrderEarnestPriceRecord.
            // Deposits therefore add up on a key collision and are written outside the shared
            // transaction.
            OrderPriceRecord record = new OrderPriceRecord();
            // int.Parse throws on a non-numeric order id before anything is written.
            record.OrderId = int.Parse(_orderId);
            record.PayType = payType;
            record.PaymentId = paymentId;
            record.IsSyn = 0;
            record.Value = earnest;
            record.Action = "reservation";
            // Setting Created has no effect on the stored row, because the insert writes
            // unix_timestamp() instead.
            record.Created = 0;
            record.Table = "seat_order";
            record.PrimaryId = 0;
            record.Log = log;
            record.CashierId = SystemValue.LoginAdminerId;
            record.IsDelete = 0;
            record.RefundNum = 0;
            AddOrderEarnestPriceRecord(record);
        }


        /// <summary>
        /// 新增一条退单金额记录
        /// </summary>
        /// <param name="refundRecord"></param>
        public static void AddRefundRecord(RefundRecord refundRecord)
        {
            try
            {
                if (refundRecord != null)
                {
                    // Inserts a refund row with created and updated both set from
                    // unix_timestamp(). Every null string is replaced by "", so those columns
                    // never receive NULL from this method.
                    string strSql = @"insert into c_refund_records(";
                    strSql += "user_id, platform, platform_id, payment_type, money, cancel_person_id, refund_person_id, active, account_mark,";
                    strSql += "refund_reason, processing_type, refund_proportion, operation_type, order_type, created, updated, account_number, account_name, account_mobile )";
                    strSql += " values (";
                    strSql += "@UserId, @Platform, @PlatformId, @PaymentType, @Money, @CancelPersonId, @RefundPersonId, @Active, @AccountMark,";
                    strSql += "@RefundReason, @ProcessingType, @RefundProportion, @OperationType, @OrderType, unix_timestamp(), unix_timestamp(), @AccountNumber, @AccountName, @AccountMobile);";
                    MySqlParameter[] parameters = new MySqlParameter[]
                    {
                       new MySqlParameter("@UserId", MySqlDbType.Int32){Value=refundRecord.User_id},
                       new MySqlParameter("@Platform", MySqlDbType.String,50){Value=refundRecord.Platform??""},
                       new MySqlParameter("@PlatformId", MySqlDbType.Int32){Value=refundRecord.Platform_id},
                       new MySqlParameter("@PaymentType", MySqlDbType.String,25){Value=refundRecord.Payment_type??""},
                       new MySqlParameter("@Money", MySqlDbType.Decimal){Value=refundRecord.Money}, 
                       new MySqlParameter("@CancelPersonId", MySqlDbType.Int32){Value=refundRecord.Cancel_person_id}, 
                       new MySqlParameter("@RefundPersonId", MySqlDbType.Int32){Value=refundRecord.Refund_person_id}, 
                       new MySqlParameter("@Active", MySqlDbType.Int32){Value=refundRecord.Active}, 
                       new MySqlParameter("@AccountMark", MySqlDbType.String,255){Value=refundRecord.Account_mark??""}, 
                       new MySqlParameter("@RefundReason", MySqlDbType.String,255){Value=refundRecord.Refund_reason??""},
                       new MySqlParameter("@ProcessingType", MySqlDbType.String,25){Value=refundRecord.Processing_type??""},
                       new MySqlParameter("@RefundProportion", MySqlDbType.Decimal){Value=refundRecord.Refund_proportion},
                       new MySqlParameter("@OperationType", MySqlDbType.String,25){Value=refundRecord.Operation_type??""},
                       new MySqlParameter("@OrderType", MySqlDbType.String,25){Value=refundRecord.Order_type??""},
                       new MySqlParameter("@AccountNumber", MySqlDbType.String){Value=refundRecord.Account_number??""},
                       new MySqlParameter("@AccountName", MySqlDbType.String){Value=refundRecord.Account_name??""}, 
                       new MySqlParameter("@AccountMobile", MySqlDbType.String){Value=refundRecord.Account_mobile??""}
                    };
                    // Runs on the shared transaction. Errors are logged and rethrown, so the
                    // caller can roll back.
                    object obj = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString(), parameters);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddOrderPriceRecord: " + ex.Message);
                throw ex;
            }
        }

        public static void UpdateSnackIsPay(SnacksDto snackInfo)
        {
            try
            {
                if (snackInfo != null)
                {
                    // Sets is_pay to 1 whatever snackInfo.Is_pay holds, with the order id
                    // formatted into the SQL text. It runs on the shared transaction, unlike
                    // UpdateSnack, which does the same update on its own connection and swallows
                    // errors.
                    string strSql = string.Format(@"update c_snacks set is_pay=1 where order_id={0};", snackInfo.Order_id);
                    object obj = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString());
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddSnack: " + ex.Message);
                throw ex;
            }
        }

        public static void UpdateTakeawayIsPay(TakeAwayOrderDTO snackInfo)
        {
            try
            {
                if (snackInfo != null)
                {
                    // Copies IsPay and ActiveArr from the DTO onto the takeaway row, matching
                    // order_id against Order_Id, inside the shared transaction.
                    string strSql = @"update takeaway_order set is_pay=@IsPay, active_arr=@ActiveArr where order_id=@OrderId;";
                    MySqlParameter[] paramers = new MySqlParameter[]
                    {
                       new MySqlParameter("@IsPay", MySqlDbType.Byte){Value=snackInfo.IsPay},
                       new MySqlParameter("@ActiveArr", MySqlDbType.String){Value=snackInfo.ActiveArr},
                       new MySqlParameter("@OrderId", MySqlDbType.String){Value=snackInfo.Order_Id}
                    };
                    object obj = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString(), paramers);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateTakeawayIsPay: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 把优惠券使用记录状态置为无效
        /// </summary>
        /// <param name="orderId"></param>
        public static void UpdateCouponRecordActive(int orderId)
        {
            try
            {
                // Only rows with active=1 change, so a second call for the same order updates no
                // rows.
                string strSql = string.Format(@"update c_merchant_event_cash_coupon_record set active=0 where order_id={0} and active=1;", orderId);
                MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString());
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateCouponRecordActive: " + ex.Message);
                throw ex;
            }
        }

        public static void UpdateTakeawayActive(string serverOrderId, string activeArr)
        {
            try
            {
                // The takeaway row is found through its c_order row by server id. When activeArr
                // is "1", a second statement in the same batch also marks the c_order as not done
                // and cancelled; any other value touches only takeaway_order.
                string strSql = @"update takeaway_order set active_arr=@ActiveArr where order_id=(select id from c_order where server_id=@ServerId);";
                if (activeArr == "1")
                {
                    strSql += @" update c_order set is_done=0, is_cancel=1 where server_id=@ServerId; ";
                }
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@ActiveArr", MySqlDbType.String){Value=activeArr},
                   new MySqlParameter("@ServerId", MySqlDbType.String){Value=serverOrderId}
                };
                // Runs on MySqlHelper's own connection, not the shared transaction, and rethrows
                // after logging.
                object obj = MySqlHelper.ExecuteNonQuery(strSql.ToString(), paramers);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateTakeawayActive: " + ex.Message);
                throw ex;
            }
        }

        public static void UpdateTakeawayActive(string orderId)
        {
            try
            {
                // Forces active_arr to 5 whatever its current value. Errors are logged and not
                // rethrown, so callers never see a failure.
                string strSql = @"update takeaway_order set active_arr=5 where order_id = @OrderId;";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@OrderId", MySqlDbType.String){Value=orderId}
                };
                object obj = MySqlHelper.ExecuteNonQuery(strSql, paramers);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateTakeawayActive: " + ex.Message);
            }
        }

        public static void CleanOpenPlatformCheckout(string orderId)
        {
            try
            {
                // Clears is_done on the c_order row, so IsCOrderCheckedOut reports false
                // afterwards. Other settlement columns such as check_time and the prices keep
                // their values, and errors are only logged.
                string strSql = @"update c_order set is_done=0 where id = @OrderId;";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@OrderId", MySqlDbType.String){Value=orderId}
                };
                object obj = MySqlHelper.ExecuteNonQuery(strSql, paramers);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("CleanOpenPlatformCheckout: " + ex.Message);
            }
        }

        public static void UpdateTakeawayActive_Deliver(string orderId)
        {
            try
            {
                // Moves the state to 4 only from 2 or 3. Rows in any other state, and unknown ids,
                // are left unchanged without an error; for example, a row already at 5 stays at 5.
                string strSql = @"update takeaway_order set active_arr=4 where order_id = @OrderId and (active_arr=3 or active_arr=2);";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@OrderId", MySqlDbType.String){Value=orderId}
                };
                object obj = MySqlHelper.ExecuteNonQuery(strSql, paramers);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateTakeawayActive_Deliver: " + ex.Message);
            }
        }

        public static void UpdateTakeawayPackageFee(string orderId, decimal pacakgeFee)
        {
            try
            {
                // Overwrites takeaway_price, the column that AddTakeaway fills from PackagePrice.
                // Failures are only logged.
                string strSql = @"update takeaway_order set takeaway_price=@PackageFee where order_id = @OrderId;";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@PackageFee", MySqlDbType.Decimal){Value=pacakgeFee},
                   new MySqlParameter("@OrderId", MySqlDbType.String){Value=orderId}
                };
                object obj = MySqlHelper.ExecuteNonQuery(strSql, paramers);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateTakeawayPackageFee: " + ex.Message);
            }
        }
        /// <summary>
        /// 修复数据库中isDone 和 激活状态 异常问题
        /// </summary>
        public static void FixTakeawayActive()
        {
            try
            {
                // Bulk update across all orders: every takeaway row in state 2, 3 or 4 whose
                // c_order is done and comes from one of the listed channels is set to 5. Rows from
                // other channels, or with is_done 0, are not touched.
                string strSql = @"update takeaway_order set active_arr=5 where active_arr in (2,3,4) ";
                strSql += " and order_id  in (select id from c_order where is_done=1 and order_from in ('meituan','ele','baidu','eleme') );";
                object obj = MySqlHelper.ExecuteNonQuery(strSql);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("FixTakeawayActive: " + ex.Message);
                throw ex;
            }
        }

        public static void TestTransaction()
        {
            try
            {
                // Inserts a row made entirely of literal values into request_tasks through the
                // shared transaction, so every call writes the same content.
                string strSql = @"insert into request_tasks(id,task_id,is_done) VALUES (20,255620,1);";
                object obj = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString());
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddSnack: " + ex.Message);
                throw ex;
            }
        }

        public static void UpdateSnack(int orderId)
        {
            try
            {
                // Same is_pay=1 update as UpdateSnackIsPay, but with a bound parameter on
                // MySqlHelper's own connection. Errors are logged and not rethrown.
                string strSql = @"update c_snacks set ";
                strSql += "is_pay=1 ";
                strSql += " where order_id=@OrderId ;";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@OrderId", MySqlDbType.Int32){Value=orderId }
                };
                object obj = MySqlHelper.ExecuteNonQuery(strSql.ToString(), paramers);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateSnack: " + ex.Message);
            }
        }

        public static decimal GetSnackEarnest(string orderId)
        {
            try
            {
                // Reads c_snacks.earnest, the column that UpdateSnackEarnest overwrites. A missing
                // row, a NULL value or any error gives 0.
                string strSql = @"SELECT earnest FROM c_snacks where order_id=@OrderId;";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@OrderId", MySqlDbType.String){Value=orderId}
                };
                object obj = MySqlHelper.ExecuteScalar(strSql, paramers);
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    return decimal.Parse(obj.ToString());
                }
                return 0;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetSnackEarnest: " + ex.Message);
                return 0;
            }
        }

        public static decimal GetOrderTotalPrice(string orderId)
        {
            try
            {
                // Returns the order's stored total_price, or 0 when the row is missing, the value
                // is NULL or parsing fails.
                string strSql = @"SELECT total_price FROM c_order where id=@OrderId;";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@OrderId", MySqlDbType.String){Value=orderId}
                };
                object obj = MySqlHelper.ExecuteScalar(strSql, paramers);
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    return decimal.Parse(obj.ToString());
                }
                return 0;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetOrderTotalPrice: " + ex.Message);
                return 0;
            }
        }

        public static decimal GetTakeawayEarnest(int orderId)
        {
            try
            {
                // The integer id is formatted into the SQL text. The method returns
                // takeaway_order.earnest, with 0 for no row, NULL or an error.
                string strSql = string.Format(@"SELECT earnest FROM takeaway_order where order_id={0};", orderId);
                object obj = MySqlHelper.ExecuteScalar(strSql);
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    return decimal.Parse(obj.ToString());
                }
                return 0;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetTakeawayEarnest: " + ex.Message);
                return 0;
            }
        }

        public static string GetSnackEarnestPaytype(string orderId)
        {
            try
            {
                // Takes the pay_type of the newest price record (highest id) for the order,
                // whatever its action, so a later payment record wins over an earlier deposit.
                // GetEarnestPaytype limits the same lookup to action 'reservation'.
                string strSql = @"SELECT pay_type FROM c_order_price_record where order_id=@OrderId order by id desc limit 1;";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@OrderId", MySqlDbType.String){Value=orderId}
                };
                object obj = MySqlHelper.ExecuteScalar(strSql, paramers);
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    string earnestType;
                    // Maps the stored pay_type code to a display label. A code not listed gives
                    // the unknown label, while an order with no record at all gives "".
                    switch (obj.ToString())
                    {
                        case "wxpay":
                            earnestType = "微信支付";
                            break;
                        case "alipay":
                            earnestType = "支付宝支付";
                            break;
                        case "cash":
                            earnestType = "现金";
                            break;
                        case "bank":
                            earnestType = "银行卡";
                            break;
                        case "card":
                            earnestType = "卡内余额";
                            break;
                        case "ious":
                            earnestType = "挂账";
                            break;
                        case "mobile_bank":
                            earnestType = "手机网银";
                            break;
                        case "unite":
                            earnestType = "联合结账";
                            break;
                        case "custom":
                            earnestType = "自定义结账";
                            break;
                        case "online":
                            earnestType = "在线支付";
                            break;
                        default:
                            earnestType = "未知";
                            break;
                    }
                    return earnestType;
                }
                return "";
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetSnackEarnest: " + ex.Message);
                return "";
            }
        }

        public static string GetEarnestPaytype(string orderId)
        {
            try
            {
                // Only reservation records count here, which are the records AddEarnestPriceRecord
                // writes. The switch below repeats the mapping in GetSnackEarnestPaytype, so a new
                // pay type has to be added in both places.
                string strSql = @"SELECT pay_type FROM c_order_price_record where order_id=@OrderId and action='reservation' order by id desc limit 1;";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@OrderId", MySqlDbType.String){Value=orderId}
                };
                object obj = MySqlHelper.ExecuteScalar(strSql, paramers);
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    string earnestType;
                    switch (obj.ToString())
                    {
                        case "wxpay":
                            earnestType = "微信支付";
                            break;
                        case "alipay":
                            earnestType = "支付宝支付";
                            break;
                        case "cash":
                            earnestType = "现金";
                            break;
                        case "bank":
                            earnestType = "银行卡";
                            break;
                        case "card":
                            earnestType = "卡内余额";
                            break;
                        case "ious":
                            earnestType = "挂账";
                            break;
                        case "mobile_bank":
                            earnestType = "手机网银";
                            break;
                        case "unite":
                            earnestType = "联合结账";
                            break;
                        case "custom":
                            earnestType = "自定义结账";
                            break;
                        case "online":
                            earnestType = "在线支付";
                            break;
                        default:
                            earnestType = "未知";
                            break;
                    }
                    return earnestType;
                }
                return "";
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetSnackEarnest: " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// 获取c_order_goods的最大ID
        /// </summary>
        /// <returns></returns>
        public static int GetMaxCOrderGoodsId()
        {
            try
            {
                // Reads max(id) through the shared transaction connection, so it sees rows already
                // inserted in the current transaction. An empty table gives NULL and thus 0, and
                // -1 marks a failure that makes AddOrderGoods stop.
                string strSql = @"SELECT max(id) FROM c_order_goods";
                object obj = MySqlHelper.ExecuteScalarTrans(CommonServices.TransConn, strSql);
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    return int.Parse(obj.ToString());
                }
                return 0;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetMaxCOrderGoodsId: " + ex.Message);
                return -1;
            }
        }

        public static int GetMaxCOrderGoodsId_Audit()
        {
            try
            {
                // Same contract as GetMaxCOrderGoodsId but for c_order_goods_audit, and
                // AddOrderGoods_Audit stops on -1.
                string strSql = @"SELECT max(id) FROM c_order_goods_audit";
                object obj = MySqlHelper.ExecuteScalarTrans(CommonServices.TransConn, strSql);
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    return int.Parse(obj.ToString());
                }
                return 0;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetMaxCOrderGoodsId_Audit: " + ex.Message);
                return -1;
            }
        }

        public static List<int> AddOrderGoods(List<OrderGoodDTO> orderGoods, bool ignoreSaleException = false)
        {
            try
            {
                // Returns null for a null or empty list, before any stock change or insert
                // happens.
                if (orderGoods == null || !orderGoods.Any())
                    return null;
                // Ids are assigned here instead of by auto-increment and continue from the current
                // max(id). For example, with a max of 100 and three goods, the rows get 101, 102
                // and 103.
                int id = GetMaxCOrderGoodsId();
                if (id < 0)
                    return null;
                List<int> goodsIds = null;
                try
                {
                    // Stock is checked and deducted first. UpdateGoodsSaleNum throws when the
                    // demand for a goods exceeds remain_number; with ignoreSaleException false
                    // this stops the whole call before any c_order_goods row is written, and with
                    // it true the goods are inserted anyway and goodsIds stays null.
                    goodsIds = UpdateGoodsSaleNum(orderGoods);
                }
                catch (Exception ex)
                {
                    if (!ignoreSaleException)
                    {
                        throw ex;
                    }
                }
                string strSql = @"insert into c_order_goods(";
                strSql += "id,order_id,goods_id,goods_num,price,update_time,retail_number,reminder_status,update_number,goods_type,is_print_kitchen,kinds_id,remark,weight,is_give, is_temp_change_price)";
                strSql += " values ";
                List<MySqlParameter> paramers = new List<MySqlParameter>();
                int index = 0;
                foreach (OrderGoodDTO item in orderGoods)
                {
                    // Writes the new id back into each DTO. AddComponentTransactionLog reads it as
                    // c_order_goods_id, so it must run after this loop.
                    item.Id = (++id).ToString();
                    // Each row's parameters carry its index as a suffix, so the first item binds
                    // @Id0, @OrderId0 and so on, and the second binds @Id1. is_print_kitchen is
                    // written as the literal 0, and update_time comes from unix_timestamp().
                    strSql += string.Format("(@Id{0},@OrderId{0},@GoodsId{0},@GoodsNum{0},@Price{0},unix_timestamp(),@RetailNumber{0},@ReminderStatus{0},@UpdateNumber{0},@GoodsType{0},0,@KindsId{0},@Remark{0},@Weight{0},@IsGive{0}, @TempChangePrice{0}),", index);
                    paramers.Add(new MySqlParameter("@Id" + index, item.Id));
                    paramers.Add(new MySqlParameter("@OrderId" + index, item.OrderId));
                    paramers.Add(new MySqlParameter("@GoodsId" + index, item.GoodsId));
                    paramers.Add(new MySqlParameter("@GoodsNum" + index, item.Number));
                    paramers.Add(new MySqlParameter("@Price" + index, item.Price));
                    // An empty RetailNumber, KindsId or AlertPrice becomes "0", and null text
                    // fields become "", so these parameters never bind NULL.
                    paramers.Add(new MySqlParameter("@RetailNumber" + index, string.IsNullOrEmpty(item.RetailNumber) ? "0" : item.RetailNumber));
                    paramers.Add(new MySqlParameter("@ReminderStatus" + index, item.Reminder_Status ?? ""));
                    paramers.Add(new MySqlParameter("@UpdateNumber" + index, item.Number));
                    paramers.Add(new MySqlParameter("@GoodsType" + index, item.GoodsType ?? ""));
                    paramers.Add(new MySqlParameter("@KindsId" + index, string.IsNullOrEmpty(item.KindsId) ? "0" : item.KindsId));
                    paramers.Add(new MySqlParameter("@Remark" + index, item.Mark ?? ""));
                    // Only goods of type "is_weight" store a weight, converted by GetWeight using
                    // the item's Unit. All other goods store "0".
                    paramers.Add(new MySqlParameter("@Weight" + index, (item.GoodsType == "is_weight") ? GetWeight(item.Unit, item.Weight) : "0"));
                    paramers.Add(new MySqlParameter("@IsGive" + index, item.IsGive));
                    paramers.Add(new MySqlParameter("@TempChangePrice" + index, string.IsNullOrEmpty(item.AlertPrice) ? "0" : item.AlertPrice));
                    index++;
                }
                // Removes the comma after the last tuple so the VALUES list is valid SQL.
                strSql = strSql.TrimEnd(new char[] { ',' });
                strSql += ";";
                int intResult = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString(), paramers.ToArray());
                // An insert count below the number of goods is only logged. The method still
                // writes the component log and returns normally.
                if (intResult < orderGoods.Count)
                {
                    SysLogsManager.Instance.AddLogs(string.Format("新增c_order_goods成功的记录数不对, 成功记录数{0}< 总数{1}", intResult, orderGoods.Count));
                }
                AddComponentTransactionLog(orderGoods);
                // Returns the goods ids that had a row in f_c_goods_sale, as collected by
                // UpdateGoodsSaleNum.
                return goodsIds;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddOrderGoods: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 添加厨显IP发送消息记录
        /// </summary>
        /// <param name="kitchenSendMsg"></param>
        public static void AddKitchenOutMsg(KitchenOutSendMsgDto kitchenSendMsg)
        {
            try
            {
                // Writes a send log into the table qualified with the members schema, so the row
                // lands in that schema whatever the connection's default database is. created
                // comes from unix_timestamp().
                string strSql = @"INSERT INTO `members`.`c_kitchen_out_send_msg_log` ";
                strSql += "(`created`, `ip`, `port`, `msgs`, `error_info`, `device_sid`, `is_suc`, `soft_type`)";
                strSql += " values";
                strSql += " (unix_timestamp(), @Ip, @Port, @Msgs, @ErrorInfo, @DeviceSid, @IsSuc, @SoftType);";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                    new MySqlParameter("@Ip", MySqlDbType.String){Value=kitchenSendMsg.Ip},
                    new MySqlParameter("@Port", MySqlDbType.String){Value=kitchenSendMsg.Port},
                    new MySqlParameter("@Msgs", MySqlDbType.String){Value=kitchenSendMsg.Msgs},
                    new MySqlParameter("@ErrorInfo", MySqlDbType.String){Value=kitchenSendMsg.ErrorInfo},
                    new MySqlParameter("@DeviceSid", MySqlDbType.String){Value=kitchenSendMsg.DeviceSid},
                    new MySqlParameter("@IsSuc", MySqlDbType.Int32){Value=kitchenSendMsg.IsSuc},
                    new MySqlParameter("@SoftType", MySqlDbType.Int32){Value=kitchenSendMsg.SoftType}
                };
                // Errors are logged and not rethrown, and a positive count is only written to the
                // console.
                int result = MySqlHelper.ExecuteNonQuery(strSql, paramers);
                if (result > 0)
                {
                    Console.WriteLine(result);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddKitchenOutMsg: " + ex.Message);
            }
        }

        /// <summary>
        /// 添加厨显
        /// </summary>
        /// <param name="kitchenSendMsg"></param>
        public static void AddKitchenPackage(KitchenPkgDto kitchenSendMsg)
        {
            try
            {
                // Inserts one kitchen package row with every column taken from the DTO, then
                // selects LAST_INSERT_ID() in the same batch.
                string strSql = @"INSERT INTO `members`.`c_kitchen_package` ";
                strSql += "(`CGood_id`, `CGoodsComponent_goods_id`, `COrderGood_dish_kitchen_status`, `COrderGood_id`, `created`, `COrderGood_weight`, `COrderGood_update_time`, `COrderGood_remark`, `COrderGood_goods_num`, `CGood_goods_type`, `CGood_good_sn`, `CGood_name`, `CGood_unit`, `CGood_category_id`, `COrderGood_reminder_status`, `CGood_has_component`, `CGoodsKind_attr_name`, `is_delete`, `COrder_id`, `num`, `is_chuancai`, `pynumber`)";
                strSql += " values";
                strSql += " (@CGood_id, @CGoodsComponent_goods_id, @COrderGood_dish_kitchen_status, @COrderGood_id, @created, @COrderGood_weight, @COrderGood_update_time, @COrderGood_remark, @COrderGood_goods_num, @CGood_goods_type, @CGood_good_sn, @CGood_name, @CGood_unit, @CGood_category_id, @COrderGood_reminder_status, @CGood_has_component, @CGoodsKind_attr_name, @is_delete, @COrder_id, @num, @is_chuancai, @pynumber);";
                strSql += " select LAST_INSERT_ID();";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                    new MySqlParameter("@CGood_id", MySqlDbType.Int32){Value=kitchenSendMsg.CGood_id},
                    new MySqlParameter("@CGoodsComponent_goods_id", MySqlDbType.Int32){Value=kitchenSendMsg.CGoodsComponent_goods_id},
                    new MySqlParameter("@COrderGood_dish_kitchen_status", MySqlDbType.Int32){Value=kitchenSendMsg.COrderGood_dish_kitchen_status},
                    new MySqlParameter("@COrderGood_id", MySqlDbType.Int32){Value=kitchenSendMsg.COrderGood_id},
                    new MySqlParameter("@created", MySqlDbType.String){Value=kitchenSendMsg.created},
                    new MySqlParameter("@COrderGood_weight", MySqlDbType.Int32){Value=kitchenSendMsg.COrderGood_weight},
                    new MySqlParameter("@COrderGood_update_time", MySqlDbType.Int32){Value=kitchenSendMsg.COrderGood_update_time},
                    new MySqlParameter("@COrderGood_remark", MySqlDbType.String){Value=kitchenSendMsg.COrderGood_remark},
                    new MySqlParameter("@COrderGood_goods_num", MySqlDbType.Decimal){Value=kitchenSendMsg.COrderGood_goods_num},
                    new MySqlParameter("@CGood_goods_type", MySqlDbType.String){Value=kitchenSendMsg.CGood_goods_type},
                    new MySqlParameter("@CGood_good_sn", MySqlDbType.String){Value=kitchenSendMsg.CGood_good_sn},
                    new MySqlParameter("@CGood_name", MySqlDbType.String){Value=kitchenSendMsg.CGood_name},
                    new MySqlParameter("@CGood_unit", MySqlDbType.String){Value=kitchenSendMsg.CGood_unit},
                    new MySqlParameter("@CGood_category_id", MySqlDbType.Int32){Value=kitchenSendMsg.CGood_category_id},
                    new MySqlParameter("@COrderGood_reminder_status", MySqlDbType.String){Value=kitchenSendMsg.COrderGood_reminder_status},
                    new MySqlParameter("@CGood_has_component", MySqlDbType.Int32){Value=kitchenSendMsg.CGood_has_component},
                    new MySqlParameter("@CGoodsKind_attr_name", MySqlDbType.String){Value=kitchenSendMsg.CGoodsKind_attr_name},
                    new MySqlParameter("@is_delete", MySqlDbType.Int32){Value=kitchenSendMsg.is_delete},
                    new MySqlParameter("@COrder_id", MySqlDbType.Int32){Value=kitchenSendMsg.COrder_id},
                    new MySqlParameter("@num", MySqlDbType.Int32){Value=kitchenSendMsg.num},
                    new MySqlParameter("@is_chuancai", MySqlDbType.Int32){Value=kitchenSendMsg.is_chuancai},
                    new MySqlParameter("@pynumber", MySqlDbType.String){Value=kitchenSendMsg.pynumber}
                };
                // The new id is stored in the DTO's Id. The empty catch means a failed insert
                // leaves Id unchanged and writes no log entry.
                object obj = MySqlHelper.ExecuteScalar(strSql, paramers);
                if (obj != null)
                {
                    kitchenSendMsg.Id = int.Parse(obj.ToString());
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 获取过菜链接信息
        /// </summary>
        /// <returns></returns>
        public static List<Tuple<string, string, string, int>> GetPassDishClientInfos()
        {
            try
            {
                // Reads every client row as (ip, port, device_sid, soft_type). An empty table
                // gives an empty list, while a missing result set or any error, such as a
                // non-numeric soft_type, gives null.
                string strSql = @"select ip, port, device_sid, soft_type from c_kitchen_out_soft; ";
                DataSet ds = MySqlHelper.ExecuteDataSet(strSql);
                if (ds != null && ds.Tables.Count > 0)
                {
                    var list = new List<Tuple<string, string, string, int>>();
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        string ip = dr["ip"].ToString();
                        string port = dr["port"].ToString();
                        string device_sid = dr["device_sid"].ToString();
                        int soft_type = int.Parse(dr["soft_type"].ToString());
                        var tuple = new Tuple<string, string, string, int>(ip, port, device_sid, soft_type);
                        list.Add(tuple);
                    }
                    return list;
                }
                return null;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetPassDishClientInfos: " + ex.Message);
                return null;
            }
        }

        public static void AddOrderGoods_Audit(List<OrderGoodsAuditDto> orderGoods)
        {
            try
            {
                if (orderGoods == null || !orderGoods.Any())
                    return;
                // Same pattern as AddOrderGoods but for the audit table, with no stock deduction
                // and no component log. A null or empty list, or a failed max lookup, returns
                // without writing anything.
                int id = GetMaxCOrderGoodsId_Audit();
                if (id < 0)
                    return;
                string strSql = @"insert into c_order_goods_audit(";
                strSql += "id,order_id,goods_id,goods_num,price,update_time,retail_number,reminder_status,update_number,goods_type,is_print_kitchen,kinds_id,remark,weight,is_give, is_temp_change_price)";
                strSql += " values ";
                List<MySqlParameter> paramers = new List<MySqlParameter>();
                int index = 0;
                foreach (OrderGoodsAuditDto item in orderGoods)
                {
                    item.Id = ++id;
                    // The computed id is formatted straight into the SQL as a number.
                    // reminder_status is fixed to 'ji_qi' for every row and is_temp_change_price
                    // to 0.
                    strSql += string.Format("({0},@OrderId{1},@GoodsId{1},@GoodsNum{1},@Price{1},unix_timestamp(),@RetailNumber{1},'ji_qi',@UpdateNumber{1},@GoodsType{1},0,@KindsId{1},@Remark{1},@Weight{1},@IsGive{1},0),", item.Id, index);
                    paramers.Add(new MySqlParameter("@OrderId" + index, item.Order_id));
                    paramers.Add(new MySqlParameter("@GoodsId" + index, item.Goods_id));
                    paramers.Add(new MySqlParameter("@GoodsNum" + index, item.Goods_num));
                    paramers.Add(new MySqlParameter("@Price" + index, item.Price));
                    paramers.Add(new MySqlParameter("@RetailNumber" + index, item.Retail_number));
                    paramers.Add(new MySqlParameter("@UpdateNumber" + index, item.Goods_num));
                    paramers.Add(new MySqlParameter("@GoodsType" + index, item.Goods_type ?? ""));
                    paramers.Add(new MySqlParameter("@KindsId" + index, item.Kinds_id));
                    paramers.Add(new MySqlParameter("@Remark" + index, item.Remark ?? ""));
                    // The weight is stored only for "is_weight" goods and taken as given, without
                    // the unit conversion that AddOrderGoods applies.
                    paramers.Add(new MySqlParameter("@Weight" + index, (item.Goods_type == "is_weight") ? item.Weight : 0));
                    paramers.Add(new MySqlParameter("@IsGive" + index, item.Is_give));
                    index++;
                }
                strSql = strSql.TrimEnd(new char[] { ',' });
                strSql += ";";
                int intResult = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString(), paramers.ToArray());
                if (intResult < orderGoods.Count)
                {
                    SysLogsManager.Instance.AddLogs(string.Format("新增c_order_goods成功的记录数不对, 成功记录数{0}< 总数{1}", intResult, orderGoods.Count));
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddOrderGoods_Audit: " + ex.Message);
                throw ex;
            }
        }

        public static void AcceptAuditGoods(string orderId)
        {
            try
            {
                string strSql = @"insert into c_order_goods(";
                strSql += "order_id,goods_id,goods_num,price,update_time,retail_number,reminder_status,update_number,goods_type,is_print_kitchen,kinds_id,remark,weight,is_give )";
                strSql += " select ";
                strSql += "order_id,goods_id,goods_num,price,update_time,retail_number,reminder_status,update_number,goods_type,is_print_kitchen,kinds_id,remark,weight,is_give ";
                // pasting is only a table alias. All three statements share @OrderId and run as
                // one batch.
                strSql += " from c_order_goods_audit pasting where order_id= @OrderId;";
                strSql += " update c_order set order_audit= 2 where id= @OrderId ;";
                strSql += " update takeaway_order set active_arr=2 where order_id= @OrderId;";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@OrderId", MySqlDbType.String){Value=orderId}
                };
                // Runs on the shared transaction, so the copy and both status changes commit or
                // roll back together. is_temp_change_price is not in the copied column list, so
                // the copied rows get that column's default.
                MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString(), paramers);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AcceptAuditGoods: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 将传入的重量按单位换算后取整
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="weight"></param>
        /// <returns></returns>
        public static string GetWeight(string unit, string weight)
        {
            double w = 0;
            // A weight that does not parse leaves w at 0, so the result is "0".
            double.TryParse(weight, out w);
            // Scales the weight by a factor chosen from the unit text: 1000 for 克, 50000 for 两,
            // 500000 for 斤 and 1000000 for 公斤. Any other unit keeps the parsed number. For
            // example, "1.5" with 两 gives 75000.
            switch (unit)
            {
                case "克":
                    w = w * 1000;
                    break;
                case "两":
                    w = w * 1000 * 50;
                    break;
                case "斤":
                    w = w * 1000 * 500;
                    break;
                case "公斤":
                    w = w * 1000 * 1000;
                    break;
            }
            // The "0" format drops the fraction by rounding to a whole number, so "2.6" with an
            // unlisted unit becomes "3".
            return w.ToString("0");
        }


        /// <summary>
        /// 增加c_goods_component_transaction_log数据 商品组件行为表
        /// </summary>
        /// <param name="orderGoods"></param>
        public static void AddComponentTransactionLog(List<OrderGoodDTO> orderGoods)
        {
            try
            {
                // Returns at once when no item has component details, which also avoids an insert
                // with an empty VALUES list. A null list throws inside Any, and that exception is
                // logged and rethrown.
                if (!orderGoods.Any(it => it.ChooseGoodsDetail != null && it.ChooseGoodsDetail.Any()))
                {
                    return;
                }
                string strSql = @"insert into c_goods_component_transaction_log(";
                strSql += "c_order_goods_id,order_id,goods_id,goods_num,update_time,kinds_id)";
                strSql += " values ";
                List<MySqlParameter> paramers = new List<MySqlParameter>();
                int index = 0;
                orderGoods.ForEach(componentGood =>
                {
                    if (componentGood.ChooseGoodsDetail != null && componentGood.ChooseGoodsDetail.Any())
                    {
                        foreach (OrderGoodDetailInfoDTO item in componentGood.ChooseGoodsDetail)
                        {
                            // Writes one row per component detail. c_order_goods_id is the
                            // parent's Id set by AddOrderGoods, or 0 if empty; the count and kinds
                            // id are formatted in as numbers, and only the order id and goods id
                            // are bound. For example, parents with two details and one detail give
                            // three rows, with indexes 0 to 2.
                            strSql += string.Format("({0},@OrderId{1},@GoodsId{1},{2},unix_timestamp(),{3}),",
                                string.IsNullOrEmpty(componentGood.Id) ? 0 : int.Parse(componentGood.Id), index,
                                item.Count,
                                string.IsNullOrEmpty(item.KindsId) ? 0 : int.Parse(item.KindsId));
                            paramers.Add(new MySqlParameter("@OrderId" + index, componentGood.OrderId));
                            paramers.Add(new MySqlParameter("@GoodsId" + index, item.Id));
                            index++;
                        }
                    }
                });
                strSql = strSql.TrimEnd(new char[] { ',' });
                strSql += ";";
                // Runs on the shared transaction, so the component rows commit together with the
                // goods rows that AddOrderGoods inserted.
                MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString(), paramers.ToArray());
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddComponentTransactionLog: " + ex.Message);
                throw ex;
            }
        }


        /// <summary>
        /// 修改商品估清信息
        /// </summary>
        /// <param name="orderGoods"></param>
        /// <returns></returns>
        public static List<int> UpdateGoodsSaleNum(List<OrderGoodDTO> orderGoods)
        {
            // A null list returns null at once, before any query.
            if (orderGoods == null)
            {
                return null;
            }
            try { 
                List<int> goodsIds = new List<int>();
                // Collects demand per goods id. A plain item counts its own Number under GoodsId,
                // while an item with component details counts each component under the component's
                // Id as Count times the parent's Number; for example, a parent ordered twice with
                // a component of count 3 adds 6 to that component.
                Dictionary<string, List<TempGoodsInfo>> goodsList = new Dictionary<string, List<TempGoodsInfo>>();
                orderGoods.ForEach((OrderGoodDTO p) =>
                {
                    if (p.ChooseGoodsDetail == null || !p.ChooseGoodsDetail.Any())
                    {
                        if (goodsList.ContainsKey(p.GoodsId))
                        {
                            // int.Parse on Number means a fractional or empty quantity throws
                            // here, and the catch below rethrows it to the caller.
                            goodsList[p.GoodsId].Add(new TempGoodsInfo() { Name = p.GoodsName, Number = int.Parse(p.Number) });
                        }
                        else
                        {
                            goodsList.Add(p.GoodsId, new List<TempGoodsInfo>() { new TempGoodsInfo(){Name=p.GoodsName, Number=int.Parse(p.Number)}});
                        }
                    }
                    else if (p.ChooseGoodsDetail != null && p.ChooseGoodsDetail.Any())
                    {
                        p.ChooseGoodsDetail.ToList().ForEach(c =>
                        {
                            if (goodsList.ContainsKey(c.Id))
                            {
                                goodsList[c.Id].Add(new TempGoodsInfo() { Name = c.Name, Number = c.Count * int.Parse(p.Number) });
                            }
                            else
                            {
                                goodsList.Add(c.Id, new List<TempGoodsInfo>() { new TempGoodsInfo() { Name = c.Name, Number = c.Count * int.Parse(p.Number) } });
                            }
                        }
                        );
                    }
                }
                );
                if (goodsList != null)
                {
                    string[] keys = goodsList.Select(p => p.Key).ToArray();
                    string[] keyNames = new string[keys.Length];
                    MySqlParameter[] keyParamers = new MySqlParameter[keys.Length];
                    for (int i = 0; i < keys.Length; i++)
                    {
                        keyNames[i] = "@GoodsId" + i;
                        keyParamers[i] = new MySqlParameter(keyNames[i], MySqlDbType.String) { Value = keys[i] };
                    }
                    // Fetches remain_number only for the collected ids, with one bound parameter
                    // per id. Goods with no f_c_goods_sale row are not limited and never appear in
                    // goodsIds.
                    string strSql = string.Format(@"select goods_id,remain_number from f_c_goods_sale where goods_id in ({0})", string.Join(",", keyNames));
                    DataSet ds = MySqlHelper.ExecuteDataSetTrans(CommonServices.TransConn, strSql, keyParamers);
                    StringBuilder sb = new StringBuilder();
                    if (ds != null && ds.Tables != null && ds.Tables.Count == 1)
                    {

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            int goods_id = int.Parse(dr["goods_id"].ToString());
                            goodsIds.Add(goods_id);
                            // The lookup uses the plain text of the integer read back from the
                            // database, so the ids in the DTOs must be in that same form to be
                            // found.
                            List<TempGoodsInfo> goodsInfo = goodsList[goods_id.ToString()];
                            int remainNumber= int.Parse(dr["remain_number"].ToString());
                            int msgNum = goodsInfo.Sum(p=>p.Number);
                            // Throws on the first goods whose total demand exceeds remain_number,
                            // before any update runs, so a shortage leaves every stock value
                            // unchanged. For example, a remain of 5 with a demand of 6 fails with
                            // that goods' name.
                            if (msgNum > remainNumber)
                            {
                                throw new Exception(string.Format("下单失败，{0}数量不足！", goodsInfo.FirstOrDefault().Name));
                            }
                            // Both remain_number and back_num drop by the demand. The statements
                            // are collected here and run together after the loop.
                            sb.AppendFormat("update f_c_goods_sale as fc set fc.remain_number=fc.remain_number-{0},fc.back_num=fc.back_num-{0} where fc.goods_id ={1};", msgNum, goods_id);
                        }
                        if (sb.Length > 0)
                        {
                            MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, sb.ToString());
                        }
                    }
                }
                return goodsIds;
            }
            catch (Exception ex)
            {
                throw ex;  
            }
        }


        /// <summary>
        /// 生成餐厅验证码
        /// 规则：6位时间戳 + 3位毫秒 + 7位餐厅id = 16位数字
        /// </summary>
        /// <returns></returns>
        public static string GenerateVcode()
        {

            // Uses the database time, so every client that shares the database uses the same clock
            // for the first part of the code.
            DateTime currentTime = GetDatabaseTime();
            long timeStamp = DatetimeHelper.GetTimeStamp(currentTime);
            // Substring(4, 6) takes six characters starting from the fifth and needs at least ten
            // digits, otherwise it throws. For example, a stamp of 1000123456 gives 123456.
            string t = timeStamp.ToString().Substring(4, 6);
            // The milliseconds come from the local clock and are padded to three digits, so 7
            // becomes 007.
            string m = DateTime.Now.Millisecond.ToString().PadLeft(3, '0');
            // MasterId is left-padded with zeros to seven characters. PadLeft never truncates, so
            // a longer id makes the code longer than 16. With "42", the example above gives
            // 1234560070000042.
            string s = SystemValue.MasterId.PadLeft(7, '0');
            return t + m + s;
        }

        public static string GenerateSn()
        {
            try
            {
                // The base is the database day written as eight digits followed by 0000, so for a
                // day written as 12345678 the base is 123456780000.
                long timeStamp = long.Parse(GetDatabaseTime().ToString("yyyyMMdd") + "0000");
                // Takes the largest sn above the base, so only numbers from the current day count,
                // and adds 1. With no such sn, the first number of the day is base+1, which ends
                // in 0001.
                string strSql = @"SELECT max(sn) FROM c_order where sn>" + timeStamp.ToString();
                object obj = MySqlHelper.ExecuteScalar(strSql);
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    long max = long.Parse(obj.ToString());
                    return (max + 1).ToString();
                }
                else
                {
                    return (timeStamp + 1).ToString();
                }
            }
            catch
            {
                // Any failure yields "", which AddSeatOrder then stores as the sn.
                return "";
            }
        }

        public static int GenerateSnackSerial()
        {
            try
            {
                // Serials restart with each database day. The result is the largest serial among
                // rows created today plus 1, or 1 when there are none; for example, a current
                // maximum of 41 gives 42.
                string strSql = @"SELECT max(serial) FROM c_snacks where date(created)=curdate();";
                object obj = MySqlHelper.ExecuteScalar(strSql);
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    string maxSerial = obj.ToString();
                    int currentMaxSerial = int.Parse(maxSerial);
                    return currentMaxSerial + 1;
                }
                else
                {
                    return 1;
                }
            }
            catch
            {
                // Failures give -1, which GetASnackSerial passes on unchanged.
                return -1;
            }
        }

        /// <summary>
        /// 若没有返回自动生成的流水号
        /// </summary>
        /// <param name="Lsh"></param>
        /// <returns></returns>
        public static int GetASnackSerial(string Lsh)
        {
            // Starts at 0, so an empty Lsh always leads to a generated serial.
            int serial = 0;
            if (!string.IsNullOrEmpty(Lsh))
            {
                // int.Parse throws for non-numeric text, and nothing here catches it.
                serial = int.Parse(Lsh);
            }
            // A given serial of zero or less falls back to GenerateSnackSerial, which can itself
            // return -1 on failure.
            if (serial <= 0)
            {
                serial = GenerateSnackSerial();
            }
            return serial;
        }

        /// <summary>
        /// 通过验证码获取订单id
        /// </summary>
        /// <param name="vcode"></param>
        /// <returns></returns>
        public static string GetOrderIdByVcode(string vcode)
        {
            try
            {
                // Returns the matching order id as text, or "0" when none matches or the query
                // fails. With several matches, ExecuteScalar takes the first row.
                string strSql = @"select id from c_order where vcode=@vcode ;";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@vcode", MySqlDbType.String){Value=vcode }
                };
                object obj = MySqlHelper.ExecuteScalar(strSql, paramers);
                if (obj != null)
                {
                    return obj.ToString();
                }
                return "0";
            }
            catch (Exception)
            {
                return "0";
            }
        }

        /// <summary>
        /// 新增一条支付记录
        /// </summary>
        /// <param name="paymentRecord"></param>
        public static void AddPaymentRecord(PaymentRecordDto paymentRecord)
        {
            try
            {
                if (paymentRecord != null)
                {
                    // Records a payment request and response with created and updated from
                    // unix_timestamp(). It runs on the shared transaction and rethrows after
                    // logging.
                    string strSql = @"insert into c_payment_record(";
                    strSql += "cashier_id,device_sid, platform, platform_id, vcode, status, total_fee, created, updated, payment, request, response, action)";
                    strSql += " values (";
                    strSql += "@cashier_id, @device_sid, @platform, @platform_id, @vcode, @status, @total_fee, unix_timestamp(), unix_timestamp(), @payment, @request, @response, @action);";
                    MySqlParameter[] parameters = new MySqlParameter[]
                    {
                        new MySqlParameter("@cashier_id", MySqlDbType.Int32){Value=paymentRecord.Cashier_id},
                        new MySqlParameter("@device_sid", MySqlDbType.String){Value=paymentRecord.Device_sid},
                        new MySqlParameter("@platform", MySqlDbType.String,200){Value=paymentRecord.Platform},
                        new MySqlParameter("@platform_id", MySqlDbType.Int32){Value=paymentRecord.Platform_id},
                        new MySqlParameter("@vcode", MySqlDbType.String){Value=paymentRecord.Vcode},
                        new MySqlParameter("@status", MySqlDbType.String){Value=paymentRecord.Status},
                        new MySqlParameter("@total_fee", MySqlDbType.String,20){Value=paymentRecord.Total_fee}, 
                        new MySqlParameter("@payment", MySqlDbType.String){Value=paymentRecord.Payment}, 
                        new MySqlParameter("@request", MySqlDbType.String){Value=paymentRecord.Request}, 
                        new MySqlParameter("@response", MySqlDbType.String){Value=paymentRecord.Response}, 
                        new MySqlParameter("@action", MySqlDbType.Int32){Value=paymentRecord.Action}
                    };
                    object obj = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString(), parameters);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddOrderPriceRecord: " + ex.Message);
                throw ex;
            }
        }
        public static int UpdatePaymentRecordStatus(string vcode, string status)
        {
            try
            {
                // Updates every record with this vcode and returns the affected count. When the
                // query throws, it logs and returns -1, unlike the UpdatePaymentRecordData
                // overloads, which rethrow.
                string strSql = @"update c_payment_record set status=@Status where vcode=@Vcode";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@Status", MySqlDbType.String){Value=status},
                   new MySqlParameter("@Vcode", MySqlDbType.String){Value=vcode}
                };
                return MySqlHelper.ExecuteNonQuery(strSql, paramers);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdatePaymentRecordStatus: " + ex.Message);
                return -1;
            }
        }

        public static int UpdatePaymentRecordData(string vcode, string response)
        {
            try
            {
                // Replaces only the stored response for every record with this vcode, outside the
                // shared transaction.
                string strSql = @"update c_payment_record set response=@Response where vcode=@Vcode";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@Response", MySqlDbType.String){Value=response},
                   new MySqlParameter("@Vcode", MySqlDbType.String){Value=vcode}
                };
                return MySqlHelper.ExecuteNonQuery(strSql, paramers);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdatePaymentRecordData: " + ex.Message);
                throw ex;
            }
        }

        public static int UpdatePaymentRecordData(string vcode, string response, string status)
        {
            try
            {
                // Sets the response and status together in one statement, so the two values cannot
                // be left out of step by a failure between them.
                string strSql = @"update c_payment_record set response=@Response, status=@Status where vcode=@Vcode";
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@Response", MySqlDbType.String){Value=response},
                   new MySqlParameter("@Status", MySqlDbType.String){Value=status},
                   new MySqlParameter("@Vcode", MySqlDbType.String){Value=vcode}
                };
                return MySqlHelper.ExecuteNonQuery(strSql, paramers);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdatePaymentRecordData: " + ex.Message);
                throw ex;
            }
        }


        public static bool IsOrderExceeds3Days(string created)
        {
            // Parses with invariant culture, so the text must be in a culture-neutral form. A
            // parse failure throws to the caller.
            DateTime time = DateTime.Parse(created, System.Globalization.DateTimeFormatInfo.InvariantInfo);
            var span = DateTime.Now.Subtract(time);
            // TimeSpan.Days counts whole days only: 2 days and 23 hours gives 2 and thus false,
            // while exactly 72 hours gives true.
            return span.Days >= 3;
        }

        public static bool IsOrderExceeds3DaysByOrderId(int orderId)
        {
            // A missing, unparsable or unreadable created value comes back as null, and the method
            // then gives false.
            DateTime? time = GetCOrderCreated(orderId);
            if (time.HasValue)
            {
                var span = DateTime.Now.Subtract(time.Value);
                return span.Days >= 3;
            }
            return false;
        }

        #region 已修改逻辑

        /// <summary>
        /// 写入订单已付金额
        /// </summary>
        /// <param name="industryType"></param>
        /// <param name="orderId"></param>
        /// <param name="earnest"></param>
        public static void WriteOrderEarnest(IndustryType industryType, int orderId, decimal earnest)
        {
            // Routes by industry type. Hall orders add to seat_order.earnest outside the shared
            // transaction and swallow errors, while snack and takeout orders overwrite their
            // earnest column on the shared transaction and rethrow. Any other IndustryType value
            // writes nothing.
            switch (industryType)
            {
                case IndustryType.Hall:
                    UpdateSeatOrderEarnest(orderId, earnest, "在线支付成功结账失败");
                    break;
                case IndustryType.Snack:
                    UpdateSnackEarnest(orderId, earnest, "在线支付成功结账失败");
                    break;
                case IndustryType.Takeout:
                    UpdateTakeawayEarnest(orderId, earnest);
                    break;
            }
        }


        /// <summary>
        /// 修改c_snacks表的订单已付定金
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="earnest"></param>
        public static void UpdateSnackEarnest(int orderId, decimal earnest, string reason)
        {
            try
            {
                // Overwrites earnest rather than adding to it. The amount and id are formatted
                // into the text, and only the reason is bound as a parameter.
                string strSql = string.Format(@"update c_snacks set earnest={0}, earnest_reason=@Reason where order_id={1};", earnest, orderId);
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@Reason", MySqlDbType.String){Value=reason}
                };
                object obj = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString(), paramers);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateSnackEarnest: " + ex.Message);
                throw ex;
            }
        }


        public static void UpdateTakeawayEarnest(int orderId, decimal earnest)
        {
            try
            {
                // Overwrites takeaway_order.earnest on the shared transaction, so a second call
                // replaces the first amount.
                string strSql = string.Format(@"update takeaway_order set earnest={0} where order_id={1};", earnest, orderId);
                object obj = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, strSql.ToString());
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateTakeawayEarnest: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 写入订单已付定金
        /// </summary>
        public static void UpdateSeatOrderEarnest(int orderId, decimal earnest, string reason)
        {
            try
            {
                // Adds to the stored earnest, so two calls with 20 raise it by 40. It runs outside
                // the shared transaction and errors are only logged.
                string strSql = string.Format(@"update seat_order set earnest=earnest+{0} where order_id={1};", earnest, orderId);
                object obj = MySqlHelper.ExecuteNonQuery(strSql.ToString());
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateSeatOrderEarnest: " + ex.Message);
            }
        }

        public static bool HallOrderWipe(int orderId, decimal wipeVal, out string error, string from = "pc")
        {
            try
            {
                error = "";
                // Requests from "hxe" skip the permission check. Any other source needs the
                // logged-in user to hold cut_price for this amount; otherwise error is set and
                // false is returned without writing.
                if (from != "hxe")
                {
                    if (!UserService.AuthCheck(SystemValue.LoginAdminerId, "cut_price", wipeVal))
                    {
                        error = "没有权限";
                        return false;
                    }
                }
                string orderIds = orderId.ToString();
                // When the order belongs to a combine, the discount is written to every order id
                // that SeatService returns for that combine, not just this one. For example, the
                // ids "12,13" become the list (12,13).
                int? combineId = SeatService.GetCombineId(orderId);
                if (combineId != null)
                {
                    orderIds = SeatService.GetCombineOrderIdsStr(combineId.Value);
                }
                orderIds = string.Format("({0})", orderIds);
                // Replaces other_discount rather than adding to it, for each listed order, outside
                // the shared transaction.
                string strSql = string.Format("update c_order set other_discount={0} where id in {1};", wipeVal, orderIds);
                MySqlHelper.ExecuteNonQuery(strSql.ToString());
                return true;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("HallOrderWipe: " + ex.Message);
                throw ex;
            }
        }

        public static bool SnackOrderWipe(int orderId, decimal wipeVal, out string error, string from = "pc")
        {
            try
            {
                error = "";
                if (from != "hxe")
                {
                    if (!UserService.AuthCheck(SystemValue.LoginAdminerId, "cut_price", wipeVal))
                    {
                        error = "没有权限";
                        return false;
                    }
                }

                // Same permission rule as HallOrderWipe, but it writes only this single order and
                // ignores any combine.
                string strSql = string.Format("update c_order set other_discount={0} where id = {1};", wipeVal, orderId);
                MySqlHelper.ExecuteNonQuery(strSql.ToString());
                return true;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("HallOrderWipe: " + ex.Message);
                throw ex;
            }
        }

        public static bool TakeawayOrderWipe(int orderId, decimal wipeVal, out string error, string from = "pc")
        {
            try
            {
                error = "";
                if (from != "hxe")
                {
                    if (!UserService.AuthCheck(SystemValue.LoginAdminerId, "cut_price", wipeVal))
                    {
                        error = "没有权限";
                        return false;
                    }
                }
                // Same single-order write as SnackOrderWipe. A failure is logged and rethrown.
                string strSql = string.Format("update c_order set other_discount={0} where id = {1};", wipeVal, orderId);
                MySqlHelper.ExecuteNonQuery(strSql.ToString());
                return true;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("HallOrderWipe: " + ex.Message);
                throw ex;
            }
        }

        #endregion

        public static void UpdateCOrderCoupon(int orderId, string couponNumber)
        {
            try
            {
                // The order id is formatted into the text and the coupon number is bound. This
                // runs outside the shared transaction.
                string strSql = string.Format("update c_order set coupon=@Coupon where id = {0};", orderId);
                MySqlParameter[] paramers = new MySqlParameter[]
                {
                   new MySqlParameter("@Coupon", MySqlDbType.String){Value=couponNumber}
                };
                MySqlHelper.ExecuteNonQuery(strSql.ToString(), paramers);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateCOrderCoupon: " + ex.Message);
                throw ex;
            }

        }

        /// <summary>
        /// 获取c_snacks表的id
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static int GetCSnackId(int orderId)
        {
            try
            {
                // Returns 0 when no snack row exists or anything fails, including a non-numeric id
                // value.
                string strSql = string.Format(@"select id from c_snacks where order_id = {0} ;", orderId);
                object obj = MySqlHelper.ExecuteScalar(strSql.ToString());
                if (obj != null)
                {
                    return int.Parse(obj.ToString());
                }
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取takeaway_order表的id
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static int GetTakeawayId(int orderId)
        {
            try
            {
                // Same contract as GetCSnackId, except that failures are reported through
                // SystemValue.RecordAlertInfoLog.
                string strSql = string.Format(@"select id from takeaway_order where order_id = {0} ;", orderId);
                object obj = MySqlHelper.ExecuteScalar(strSql);
                if (obj != null)
                {
                    return int.Parse(obj.ToString());
                }
                return 0;
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                return 0;
            }
        }

        /// <summary>
        /// 新增拷贝订单（慎用）
        /// </summary>
        /// <param name="kcOrderInfo"></param>
        public static void AddTakeawayCOrder(KcCOrderInfoDTO kcOrderInfo)
        {
            try
            {
                if (kcOrderInfo != null)
                {
                    // Inserts a full c_order row with created set to the local DateTime.Now, not
                    // the database clock, and updated taken from the DTO. An empty ServerId
                    // becomes 0 and an empty RealPrice becomes 0.
                    string strSql = @"insert into c_order(";
                    strSql += "created,updated,total_price,vcode,sn,cashier_id,order_type,order_from,give_discount, server_id,action_discount,discount,real_price,staff_id)";
                    strSql += " values (";
                    strSql += "@Created,@Updated,@TotalPrice,@Vcode,@Sn,@CashierId,@OrderType,@OrderFrom,@GiveDiscount,@ServerId,@ActionDiscount,@Discount,@RealPrice,@StaffId);";
                    strSql += "select LAST_INSERT_ID();";

                    MySqlParameter[] paramers = new MySqlParameter[]
                    {
                       new MySqlParameter("@Created", MySqlDbType.DateTime){Value=DateTime.Now}, 
                       new MySqlParameter("@Updated", MySqlDbType.DateTime){Value=kcOrderInfo.Updated}, 
                       new MySqlParameter("@TotalPrice", MySqlDbType.String,30){Value=kcOrderInfo.TotalPrice }, 
                       new MySqlParameter("@Vcode", MySqlDbType.String,20){Value=kcOrderInfo.Vcode}, 
                       new MySqlParameter("@Sn", MySqlDbType.String,20){Value=kcOrderInfo.SN}, 
                       new MySqlParameter("@CashierId", MySqlDbType.Int32){Value=kcOrderInfo.CashierId}, 
                       new MySqlParameter("@OrderType", MySqlDbType.String,30){Value=kcOrderInfo.OrderType},
                       new MySqlParameter("@OrderFrom", MySqlDbType.String,20){Value=kcOrderInfo.Order_From},
                       new MySqlParameter("@GiveDiscount", MySqlDbType.Decimal){Value=kcOrderInfo.GiveDiscount},
                       new MySqlParameter("@ServerId", MySqlDbType.Int32){Value=string.IsNullOrEmpty(kcOrderInfo.ServerId)?0:int.Parse(kcOrderInfo.ServerId)},
                       new MySqlParameter("@ActionDiscount", MySqlDbType.Decimal){Value=kcOrderInfo.ActionDiscount},
                       new MySqlParameter("@Discount", MySqlDbType.Decimal){Value=kcOrderInfo.DiscountPrice},
                       new MySqlParameter("@RealPrice", MySqlDbType.Decimal){Value=string.IsNullOrEmpty(kcOrderInfo.RealPrice)?0:decimal.Parse(kcOrderInfo.RealPrice)},
                       new MySqlParameter("@StaffId", MySqlDbType.Int32){Value=kcOrderInfo.StaffId}
                    };
                    // Only LAST_INSERT_ID() returns a value, and it is written to OrderId. A null
                    // DTO does nothing.
                    object obj = MySqlHelper.ExecuteScalarTrans(CommonServices.TransConn, strSql, paramers);

                    if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                    {
                        kcOrderInfo.OrderId = obj.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddTakeawayCOrder: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 新增第三方订单
        /// </summary>
        /// <param name="kcOrderInfo"></param>
        public static void AddThirdpartyCOrder(KcCOrderInfoDTO kcOrderInfo)
        {
            try
            {
                if (kcOrderInfo != null)
                {
                    // Like AddTakeawayCOrder, but created and updated both come from the DTO text,
                    // and final_price is also set, with empty text stored as 0.
                    string strSql = @"insert into c_order(";
                    strSql += "created,updated,total_price,vcode,sn,cashier_id,order_type,order_from,give_discount, server_id,action_discount,discount,real_price,final_price,staff_id)";
                    strSql += " values (";
                    strSql += "@Created,@Updated,@TotalPrice,@Vcode,@Sn,@CashierId,@OrderType,@OrderFrom,@GiveDiscount,@ServerId,@ActionDiscount,@Discount,@RealPrice,@FinalPrice,@StaffId);";
                    strSql += "select LAST_INSERT_ID();";

                    MySqlParameter[] paramers = new MySqlParameter[]
                    {
                       new MySqlParameter("@Created", MySqlDbType.String){Value=kcOrderInfo.Created}, 
                       new MySqlParameter("@Updated", MySqlDbType.String){Value=kcOrderInfo.Updated}, 
                       new MySqlParameter("@TotalPrice", MySqlDbType.String,30){Value=kcOrderInfo.TotalPrice }, 
                       new MySqlParameter("@Vcode", MySqlDbType.String,20){Value=kcOrderInfo.Vcode}, 
                       new MySqlParameter("@Sn", MySqlDbType.String,20){Value=kcOrderInfo.SN}, 
                       new MySqlParameter("@CashierId", MySqlDbType.Int32){Value=kcOrderInfo.CashierId}, 
                       new MySqlParameter("@OrderType", MySqlDbType.String,30){Value=kcOrderInfo.OrderType},
                       new MySqlParameter("@OrderFrom", MySqlDbType.String,20){Value=kcOrderInfo.Order_From},
                       new MySqlParameter("@GiveDiscount", MySqlDbType.Decimal){Value=kcOrderInfo.GiveDiscount},
                       new MySqlParameter("@ServerId", MySqlDbType.Int32){Value=string.IsNullOrEmpty(kcOrderInfo.ServerId)?0:int.Parse(kcOrderInfo.ServerId)},
                       new MySqlParameter("@ActionDiscount", MySqlDbType.Decimal){Value=kcOrderInfo.ActionDiscount},
                       new MySqlParameter("@Discount", MySqlDbType.Decimal){Value=kcOrderInfo.DiscountPrice},
                       new MySqlParameter("@RealPrice", MySqlDbType.Decimal){Value=string.IsNullOrEmpty(kcOrderInfo.RealPrice)?0:decimal.Parse(kcOrderInfo.RealPrice)},
                       new MySqlParameter("@FinalPrice", MySqlDbType.Decimal){Value=string.IsNullOrEmpty(kcOrderInfo.FinalPrice)?0:decimal.Parse(kcOrderInfo.FinalPrice)},
                       new MySqlParameter("@StaffId", MySqlDbType.Int32){Value=kcOrderInfo.StaffId}
                    };
                    object obj = MySqlHelper.ExecuteScalarTrans(CommonServices.TransConn, strSql, paramers);

                    if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                    {
                        kcOrderInfo.OrderId = obj.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddThirdpartyCOrder: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 是否存在第三方订单
        /// </summary>
        /// <returns></returns>
        public static bool ExistThirdpartOrder(string from)
        {
            // True when any takeaway row has this come_from value, across all orders and states.
            string strSql = @"select 1 from takeaway_order where come_from=@From;";
            MySqlParameter[] paramers = new MySqlParameter[]
            {
               new MySqlParameter("@From", MySqlDbType.String){Value=from}
            };
            object obj = MySqlHelper.ExecuteScalar(strSql.ToString(), paramers);
            if (obj != null)
            {
                return obj.ToString().Equals("1");
            }
            return false;
        }

        /// <summary>
        /// 是否已存在该美团订单号的待审核外卖订单（active_arr 为 0）
        /// </summary>
        public static bool ExistUncheckMeidaOrder(long thirdpartId)
        {
            // thirdpart_id is compared as text built from the long. The channel is fixed to
            // "meituan" and the state to "0".
            string strSql = @"select 1 from takeaway_order where thirdpart_id=@ThirdpartId and come_from=@From and active_arr=@ActiveArr limit 1;";
            MySqlParameter[] paramers = new MySqlParameter[]
            {
               new MySqlParameter("@ThirdpartId", MySqlDbType.String){Value=thirdpartId.ToString()},
               new MySqlParameter("@From", MySqlDbType.String){Value="meituan"},
               new MySqlParameter("@ActiveArr", MySqlDbType.String){Value="0"}
            };
            object obj = MySqlHelper.ExecuteScalar(strSql, paramers);
            return obj != null && obj.ToString().Equals("1");
        }

        /// <summary>
        /// 根据第三方订单号获取关联的外卖订单号（c_order的ID），没有时返回""
        /// </summary>
        public static string GetTakeawayOrderId(long thirdpartId)
        {
            // Matches regardless of state and channel, and returns "" when there is no row.
            string strSql = @"select order_id from takeaway_order where thirdpart_id=@ThirdpartId limit 1;";
            MySqlParameter[] paramers = new MySqlParameter[]
            {
               new MySqlParameter("@ThirdpartId", MySqlDbType.String){Value=thirdpartId.ToString()}
            };
            object obj = MySqlHelper.ExecuteScalar(strSql, paramers);
            return obj != null ? obj.ToString() : "";
        }

        public static bool ExistOrderByVcode(string vcode)
        {
            // True when any order already carries this vcode.
            string strSql = @"select 1 from c_order where vcode=@VCode;";
            MySqlParameter[] paramers = new MySqlParameter[]
            {
               new MySqlParameter("@VCode", MySqlDbType.String){Value=vcode}
            };
            object obj = MySqlHelper.ExecuteScalar(strSql.ToString(), paramers);
            if (obj != null)
            {
                return obj.ToString().Equals("1");
            }
            return false;
        }
        #region 打印菜品相关

        public static OrderGoodDTO GetOrderGoodsInfoById(int orderGoodsId)
        {
            try
            {
                // Fills only five fields of OrderGoodDTO from the first row. Any exception, such
                // as a missing column, returns null without a log entry.
                DataSet ds = MySqlHelper.ExecuteDataSet(string.Format(@"select * from c_order_goods where id={0}", orderGoodsId));
                if (ds != null && ds.Tables != null
                    && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        return new OrderGoodDTO()
                        {
                            Id = orderGoodsId.ToString(),
                            GoodsId = row["goods_id"].ToString(),
                            Number = row["goods_num"].ToString(),
                            Price = row["price"].ToString(),
                            GoodsType = row["goods_type"].ToString()
                        };
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// 打印菜品添加中间表
        /// </summary>
        /// <param name="task"></param>
        public static void AddPrintOrderGoods(PrintTask task)
        {
            // Does nothing unless the task has a positive Id and at least one goods id.
            if (task != null && task.Id > 0 && task.OrderGoodsIds != null && task.OrderGoodsIds.Any())
            {
                try
                {
                    /*
                     *  CPrinterTask_device_sid:打印任务服务器设备ID;
                        CPrinterTask_ip: 对应设备IP
                        COrderGood_id：订单菜品ID；
                        COrderGood_goods_num：订单菜品数量；
                        COrderGood_price：订单菜品价格；
                        COrderGood_goods_type：订单菜品类型；
                        CPrinterTask_order_id：打印任务的订单ID；
                        CPrinterTask_id：打印任务ID；
                        COrderGood_goods_id：订单菜品对应的菜品ID；
                        actions:任务动作
                     */
                    string strSql = @"insert into c_print_order_goods(CPrinterTask_device_sid,CPrinterTask_ip,COrderGood_id,COrderGood_goods_num,COrderGood_price,COrderGood_goods_type,CPrinterTask_order_id,CPrinterTask_id,COrderGood_goods_id,actions,created) values {0}";
                    List<string> list = new List<string>();
                    List<MySqlParameter> paramers = new List<MySqlParameter>();
                    // Each positive id costs one extra query through GetOrderGoodsInfoById. Ids
                    // that are not positive, or whose goods row is not found, are skipped.
                    foreach (int id in task.OrderGoodsIds)
                    {
                        if (id > 0)
                        {
                            var gs = GetOrderGoodsInfoById(id);
                            if (gs != null)
                            {
                                // The suffix is the current list size, so skipped ids leave no
                                // gaps: the first kept row uses suffix 0 even if earlier ids were
                                // skipped. The goods row id and the task id are formatted in as
                                // numbers.
                                int index = list.Count;
                                list.Add(string.Format("(@DeviceSid{0},@Ip{0},{1},@GoodsNum{0},@Price{0},@GoodsType{0},@OrderId{0},{2},@GoodsId{0},@Action{0},unix_timestamp())", index, id, task.Id));
                                // The device sid comes from the configured GUID, and is empty when
                                // that is null.
                                paramers.Add(new MySqlParameter("@DeviceSid" + index, ConfigManager.Instance.Config.GUID ?? ""));
                                paramers.Add(new MySqlParameter("@Ip" + index, task.Ip ?? ""));
                                paramers.Add(new MySqlParameter("@GoodsNum" + index, gs.Number));
                                paramers.Add(new MySqlParameter("@Price" + index, gs.Price));
                                paramers.Add(new MySqlParameter("@GoodsType" + index, gs.GoodsType ?? ""));
                                paramers.Add(new MySqlParameter("@OrderId" + index, task.OrderId));
                                paramers.Add(new MySqlParameter("@GoodsId" + index, gs.GoodsId));
                                paramers.Add(new MySqlParameter("@Action" + index, task.action ?? ""));
                            }
                        }
                    }
                    // Joins the tuples with commas into the VALUES slot. Any failure from here on
                    // is swallowed by the empty catch.
                    strSql = string.Format(strSql, string.Join(",", list));
                    object obj = MySqlHelper.ExecuteNonQuery(strSql, paramers.ToArray());
                }
                catch (Exception )
                {
                }
            }
        }
        #endregion 打印菜品相关
    }
}
