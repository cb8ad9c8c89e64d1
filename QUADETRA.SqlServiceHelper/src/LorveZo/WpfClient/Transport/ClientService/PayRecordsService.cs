/*
 * Reads and changes payment records in c_payment_record and the related recharge and order price
 * tables through the static MySqlHelper, and returns bindable ObservableCollection pages of
 * payments left in status 'error'. The count, list and clear methods share one filter (status
 * 'error', action 0, created above a fixed cutoff) plus an optional OR chain of platform
 * parameters built from the caller's list, so pass the same list to each to cover the same
 * platforms. Member recharge problems are tracked in c_payment_aliwx_recharge, keyed by vcode and
 * platform_id, and its charge_ok flag decides whether UpdateChargeInfoByVcode reverts a payment to
 * 'error'. The last region reads, soft-deletes and backs up an order's price records. Most methods
 * catch exceptions, log them and fall back to 0, an empty string, null, an empty collection or no
 * effect instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using System.Linq;
using System.Collections.ObjectModel;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.WpfClient.Transport.ClientService
{
    /// <summary>
    /// 支付订单服务
    /// </summary>
    public class PayRecordsService
    {
        /// <summary>
        /// 修改订单状态
        /// </summary>
        /// <param name="platform">支付平台</param>
        /// <param name="platformId">平台id</param>
        /// <param name="status">改变目标状态</param>
        public static void UpdatePayRecordStatus(string platform, int platformId, string status)
        {
            // Only rows still in 'error' are changed, so once a record has moved to another status
            // a repeat call matches nothing. Platform plus platform_id selects every attempt tied
            // to one source record, and all of them change together.
            string sql = "update c_payment_record set status=@Status where platform=@Platform and platform_id=@PlatformId and status='error'; ";
            MySqlParameter[] p = new MySqlParameter[] 
            {
                new MySqlParameter("@Platform",MySqlDbType.String,50){Value=platform},
                new MySqlParameter("@PlatformId",MySqlDbType.Int32){Value=platformId},
                new MySqlParameter("@Status",MySqlDbType.String,50){Value=status}
            };
            // The affected-row count is discarded and there is no try/catch, so a database error
            // reaches the caller instead of being logged as in most methods below.
            MySqlHelper.ExecuteNonQuery(sql, p);
        }

        /// <summary>
        /// 更新订单记录状态
        /// </summary>
        /// <param name="platform"></param>
        /// <param name="vcode"></param>
        /// <param name="status"></param>
        public static void UpdatePayRecordByVcode(string platform, string vcode, string status)
        {
            // Same 'error'-only guard as UpdatePayRecordStatus, but keyed on vcode, so it reaches
            // the attempts carrying that code rather than all attempts for one platform_id.
            string sql = "update c_payment_record set status=@Status where platform=@Platform and vcode=@Vcode and status='error'; ";
            MySqlParameter[] p = new MySqlParameter[] 
            {
                new MySqlParameter("@Platform",MySqlDbType.String,50){Value=platform},
                new MySqlParameter("@Vcode",MySqlDbType.String,50){Value=vcode},
                new MySqlParameter("@Status",MySqlDbType.String,50){Value=status}
            };
            MySqlHelper.ExecuteNonQuery(sql, p);
        }

        /// <summary>
        /// 获取问题处理记录异常订单数量
        /// </summary>
        /// <returns></returns>
        public static int GetProblemDealsCount(List<string> platformsTypeList)
        {
            try
            {
                // Counts c_payment_record alone, without the c_order join that GetProblemDealList
                // adds, so a record whose platform_id matches no order is counted here but never
                // listed.
                string sql = "select count(*) from c_payment_record cpr ";
                // These filters (status 'error', action 0, created above the fixed cutoff
                // 1500047999) repeat in GetProblemDealList, GetProblemRechargeList and
                // CleanProblemPayRecords. Change them together, or the count, the pages and the
                // clear-out cover different rows.
                sql += " where cpr.status='error' and cpr.action=0 and cpr.created > 1500047999  ";
                List<MySqlParameter> platformParams = new List<MySqlParameter>();
                // An empty list adds no platform condition, so every platform is counted. A null
                // list makes Any throw, and the catch turns that into 0.
                if (platformsTypeList.Any())
                {
                    sql += " and (";
                    string tmpCond = "";
                    platformsTypeList.ForEach(it =>
                    {
                        // Naming each parameter from the current parameter count gives @Platform0,
                        // @Platform1 and so on, so names never collide even when the list repeats
                        // a platform.
                        string name = "@Platform" + platformParams.Count;
                        tmpCond += string.Format(" cpr.platform={0} ||", name);
                        platformParams.Add(new MySqlParameter(name, MySqlDbType.String) { Value = it });
                    });
                    // Strips the trailing "||". For ["a", "b"] the loop yields "
                    // cpr.platform=@Platform0 || cpr.platform=@Platform1 ||", and removing the
                    // last two characters leaves an OR chain that the surrounding parentheses keep
                    // apart from the AND filters. This runs only inside the Any() branch; on an
                    // empty string Remove would throw.
                    tmpCond = tmpCond.Remove(tmpCond.Length - 2, 2);
                    sql += tmpCond;
                    sql += ")";
                }
                // Only the generated platform parameters are bound; with an empty list the array
                // is empty and the query has no placeholders.
                object obj = MySqlHelper.ExecuteScalar(sql, platformParams.ToArray());
                if (obj != null)
                {
                    // The scalar is parsed through its string form, so the numeric type returned
                    // for count(*) does not matter; a null result maps to 0.
                    return int.Parse(obj.ToString());
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetProblemDealsCount: " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// 获取异常问题处理单记录集合
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<RespondProblemDealItem> GetProblemDealList(List<string> platformsTypeList, int startIndex, int count)
        {
            try
            {
                // The inner join with c_order keeps only payment records whose platform_id is an
                // order id, and it supplies the order sn that becomes OrderSn.
                string sql = "select c_order.sn, cp.id,cp.platform,cp.platform_id, cp.vcode, cp.total_fee,cp.created,cp.payment,cp.query_times from c_payment_record cp inner JOIN c_order on cp.platform_id=c_order.id ";
                sql += " where cp.`status`='error' and action=0 and cp.created > 1500047999 ";
                List<MySqlParameter> platformParams = new List<MySqlParameter>();
                if (platformsTypeList.Any())
                {
                    sql += " and (";
                    string tmpCond = "";
                    platformsTypeList.ForEach(it =>
                    {
                        string name = "@Platform" + platformParams.Count;
                        tmpCond += string.Format(" cp.platform={0} ||", name);
                        platformParams.Add(new MySqlParameter(name, MySqlDbType.String) { Value = it });
                    });
                    tmpCond = tmpCond.Remove(tmpCond.Length - 2, 2);
                    sql += tmpCond;
                    sql += ")";
                }
                // Newest records come first. startIndex is a row offset and count is the page
                // size, so startIndex 20 with count 10 returns the 21st to 30th newest matching
                // rows.
                sql += " order by cp.id desc limit @StartIndex,@QueryCount; ";

                MySqlParameter[] p = new MySqlParameter[] {
                    new MySqlParameter("@StartIndex",MySqlDbType.Int32){Value = startIndex},
                    new MySqlParameter("@QueryCount",MySqlDbType.Int32){Value = count}
                };

                // The paging and platform parameters are merged into one array; all of them are
                // named, so their order in it does not matter.
                var ds = MySqlHelper.ExecuteDataSet(sql, p.Concat(platformParams).ToArray());
                var itemList = new ObservableCollection<RespondProblemDealItem>();
                // With no rows, the result is an empty collection rather than null, so callers can
                // bind it directly.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        var item = new RespondProblemDealItem();
                        // Each column is parsed from its string form. A NULL column becomes an
                        // empty string, int.Parse or decimal.Parse then throws, and the catch
                        // discards the whole page and returns an empty collection.
                        item.ID = int.Parse(row["id"].ToString());
                        item.Platform = row["platform"].ToString();
                        item.PlatformId = int.Parse(row["platform_id"].ToString());
                        item.Vcode = row["vcode"].ToString();
                        item.QueryTimes = int.Parse(row["query_times"].ToString());
                        item.TotalFee = decimal.Parse(row["total_fee"].ToString());
                        // created is read as a long timestamp, converted by
                        // DatetimeHelper.TimestampToDateTime and stored as text in yyyy/MM/dd
                        // HH:mm:ss form, not as a DateTime.
                        item.CreatedTime = DatetimeHelper.TimestampToDateTime(long.Parse(row["created"].ToString())).ToString("yyyy/MM/dd HH:mm:ss");
                        item.Payment = row["payment"].ToString();
                        item.OrderSn = row["sn"].ToString();
                        itemList.Add(item);
                    }
                }
                return itemList;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetProblemDealList: " + ex.Message);
                // On failure the caller gets a fresh empty collection, never null.
                return new ObservableCollection<RespondProblemDealItem>();
            }
        }

        /// <summary>
        /// 清除问题处理单记录
        /// </summary>
        public static void CleanProblemPayRecords(List<string> platformsTypeList)
        {
            try
            {
                // Marks matching problem records 'cancel' instead of deleting them. With the same
                // platform list, GetProblemDealsCount and GetProblemDealList then no longer see
                // them, because both require 'error'. Like the count, it has no join, so it also
                // cancels records the list could not show.
                string sql = "update c_payment_record set `status`='cancel' where `status`='error' and action=0 and created > 1500047999 ";
                List<MySqlParameter> platformParams = new List<MySqlParameter>();
                if (platformsTypeList.Any())
                {
                    sql += " and (";
                    string tmpCond = "";
                    platformsTypeList.ForEach(it =>
                    {
                        string name = "@Platform" + platformParams.Count;
                        tmpCond += string.Format(" platform={0} ||", name);
                        platformParams.Add(new MySqlParameter(name, MySqlDbType.String) { Value = it });
                    });
                    tmpCond = tmpCond.Remove(tmpCond.Length - 2, 2);
                    sql += tmpCond;
                    sql += ")";
                }
                // Errors are logged and swallowed, and the caller gets no row count to tell
                // whether anything changed.
                MySqlHelper.ExecuteNonQuery(sql, platformParams.ToArray());
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("CleanProblemPayRecords: " + ex.Message);
            }
        }


        #region 问题处理单会员充值相关

        /// <summary>
        /// 获取异常问题充值处理单记录集合
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<RespondProblemDealItem> GetProblemRechargeList(List<string> platformsTypeList, int startIndex, int count)
        {
            try
            {
                // Joins c_member_recharge_record instead of c_order, so only payments whose
                // platform_id is a recharge record id appear; no vcode or sn is selected.
                string sql = "select cp.id,cp.platform,cp.platform_id,cp.total_fee,cp.created,cp.payment,cp.query_times from c_payment_record cp inner JOIN c_member_recharge_record on cp.platform_id=c_member_recharge_record.id ";
                sql += " where cp.`status`='error' and action=0 and cp.created > 1500047999 ";
                List<MySqlParameter> platformParams = new List<MySqlParameter>();
                if (platformsTypeList.Any())
                {
                    sql += " and (";
                    string tmpCond = "";
                    platformsTypeList.ForEach(it =>
                    {
                        string name = "@Platform" + platformParams.Count;
                        tmpCond += string.Format(" cp.platform={0} ||", name);
                        platformParams.Add(new MySqlParameter(name, MySqlDbType.String) { Value = it });
                    });
                    tmpCond = tmpCond.Remove(tmpCond.Length - 2, 2);
                    sql += tmpCond;
                    sql += ")";
                }
                // Paging works as in GetProblemDealList: offset startIndex, at most count rows,
                // highest id first.
                sql += " order by cp.id desc limit @StartIndex,@QueryCount; ";

                MySqlParameter[] p = new MySqlParameter[] {
                    new MySqlParameter("@StartIndex",MySqlDbType.Int32){Value = startIndex},
                    new MySqlParameter("@QueryCount",MySqlDbType.Int32){Value = count}
                };

                var ds = MySqlHelper.ExecuteDataSet(sql, p.Concat(platformParams).ToArray());
                var itemList = new ObservableCollection<RespondProblemDealItem>();
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        var item = new RespondProblemDealItem();
                        item.ID = int.Parse(row["id"].ToString());
                        item.Platform = row["platform"].ToString();
                        item.PlatformId = int.Parse(row["platform_id"].ToString());
                        item.QueryTimes = int.Parse(row["query_times"].ToString());
                        item.TotalFee = decimal.Parse(row["total_fee"].ToString());
                        item.CreatedTime = DatetimeHelper.TimestampToDateTime(long.Parse(row["created"].ToString())).ToString("yyyy/MM/dd HH:mm:ss");
                        item.Payment = row["payment"].ToString();
                        // MemberSid is set blank because the query does not fetch it, and Vcode
                        // and OrderSn are left unset for the same reason.
                        item.MemberSid = "";
                        itemList.Add(item);
                    }
                }
                return itemList;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetProblemRechargeList: " + ex.Message);
                return new ObservableCollection<RespondProblemDealItem>();
            }
        }

        /// <summary>
        /// 根据支付平台对应id获取最近一次支付订单
        /// </summary>
        /// <param name="platform">支付平台，订单类型</param>
        /// <param name="platformId">支付平台对应id</param>
        /// <returns></returns>
        public static string GetLastPayRecordVcode(string platform, string platformId, string status = "error")
        {
            try
            {
                // With the default status 'error', this returns the vcode of the newest failed
                // attempt for the platform id; order by id desc with limit 0,1 picks the highest
                // id.
                string sql = "select vcode from c_payment_record where platform=@Platform and platform_id=@PlatformId and status=@Status ";
                sql += " order by id desc limit 0,1 ";
                MySqlParameter[] p = new MySqlParameter[] {
                    new MySqlParameter("@Platform",MySqlDbType.String){Value = platform},
                    new MySqlParameter("@PlatformId",MySqlDbType.String){Value = platformId},
                    new MySqlParameter("@Status",MySqlDbType.String){Value = status}
                };
                object obj = MySqlHelper.ExecuteScalar(sql, p);
                // A null scalar and any exception both yield "", so the empty string cannot tell a
                // missing vcode from a failed query.
                if (obj != null)
                {
                    return obj.ToString();
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetLastPayRecordVcode: " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// 根据vcode获取关联订单或充值单Id
        /// </summary>
        /// <param name="vcode"></param>
        /// <returns></returns>
        public static string GetOrderIdByVcode(string vcode)
        {
            try
            {
                // There is limit 1 but no order by, so if several records share the vcode, MySQL
                // decides which platform_id comes back. The id is returned as text, or "" when it
                // is null or on error.
                string sql = "select platform_id from c_payment_record where vcode=@VCode limit 1;";
                MySqlParameter[] p = new MySqlParameter[] {
                    new MySqlParameter("@VCode",MySqlDbType.String){Value = vcode},
                };
                object obj = MySqlHelper.ExecuteScalar(sql, p);
                if (obj != null)
                {
                    return obj.ToString();
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetOrderIdByVcode: " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// 添加微信支付宝会员充值记录
        /// </summary>
        /// <param name="model"></param>
        public static void AddWxAliMemChargeRecord(ProblemMemModel model)
        {
            try
            {
                // A null model is skipped silently: nothing is inserted and nothing is logged.
                if (model != null)
                {
                    // The column list and the VALUES placeholders run in the same order, so add or
                    // remove a column in both places.
                    string sql = "insert into c_payment_aliwx_recharge(";
                    sql += "member_id,member_sid,exception_time,recharge_amount,cashier_id,vcode,charge_ok,is_replace_charge,replace_type,replace_time,platform_id)";
                    sql += " values (";
                    sql += "@MemberId,@MemberSid,@ExceptionTime,@RechargeAmount,@CashierId,@Vcode,@ChargeOk,@IsReplaceCharge,@ReplaceType,@ReplaceTime,@PlatformId);";
                    MySqlParameter[] p = new MySqlParameter[] {
                    new MySqlParameter("@MemberId",MySqlDbType.Int32){Value = model.MemberId},
                    new MySqlParameter("@MemberSid",MySqlDbType.String,30){Value = model.MemberSid},
                    new MySqlParameter("@ExceptionTime",MySqlDbType.String,30){Value = model.ExceptionTime},
                    new MySqlParameter("@RechargeAmount",MySqlDbType.String,50){Value = model.RechargeAmount},
                    new MySqlParameter("@CashierId",MySqlDbType.Decimal,10){Value = model.CashierId},
                    new MySqlParameter("@Vcode",MySqlDbType.String,50){Value = model.Vcode},
                    new MySqlParameter("@ChargeOk",MySqlDbType.Decimal,10){Value = model.ChargeOk},
                    new MySqlParameter("@IsReplaceCharge",MySqlDbType.Int32,4){Value = model.IsReplaceCharge},
                    new MySqlParameter("@ReplaceType",MySqlDbType.String,50){Value = model.ReplaceType},
                    new MySqlParameter("@ReplaceTime",MySqlDbType.String,30){Value = model.ReplaceTime},
                    new MySqlParameter("@PlatformId",MySqlDbType.Int32,11){Value = model.PlatformId}
                    };
                    MySqlHelper.ExecuteNonQuery(sql.ToString(), p);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("AddWxAliMemChargeRecord: " + ex.Message);
            }
        }

        /// <summary>
        /// 根据平台id获取问题单明细
        /// </summary>
        /// <param name="platformId"></param>
        /// <returns></returns>
        public static ProblemMemModel GetMemChargeModel(int platformId)
        {
            try
            {
                // Picks the newest recharge row for the platform id; older rows with the same
                // platform_id are ignored.
                string sql = "select * from c_payment_aliwx_recharge where platform_id=@PlatformId order by id desc limit 1";
                MySqlParameter[] p = new MySqlParameter[] {
                    new MySqlParameter("@PlatformId",MySqlDbType.Int32,11){Value = platformId}
                };
                var ds = MySqlHelper.ExecuteDataSet(sql, p);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // The loop returns on its first row, so at most one model is built. With no
                    // rows, or if anything inside throws, the method returns null.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        var m = new ProblemMemModel();
                        m.Id = int.Parse(row["id"].ToString());
                        m.MemberId = int.Parse(row["member_id"].ToString());
                        m.MemberSid = row["member_sid"].ToString();
                        m.PlatformId = int.Parse(row["platform_id"].ToString());
                        m.CashierId = int.Parse(row["cashier_id"].ToString());
                        // The cashier name costs a second lookup through
                        // UserService.GetNameByCashierId for each model built.
                        m.CashierName = UserService.GetNameByCashierId(row["cashier_id"].ToString());
                        m.ChargeOk = int.Parse(row["charge_ok"].ToString());
                        m.ExceptionTime = row["exception_time"].ToString();
                        m.IsReplaceCharge = int.Parse(row["is_replace_charge"].ToString());
                        m.ReplaceType = row["replace_type"].ToString();
                        m.ReplaceTime = row["replace_time"].ToString();
                        m.RechargeAmount = row["recharge_amount"].ToString();
                        m.Vcode = row["vcode"].ToString();
                        return m;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetMemChargeModel: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 根据 vcode 获取未完成的充值 
        /// </summary>
        /// <param name="platformId"></param>
        /// <param name="vcode"></param>
        /// <returns></returns>
        public static ProblemMemModel GetUndoneRechargeRecord(int platformId, string vcode)
        {
            try
            {
                // Same mapping as GetMemChargeModel, narrowed to a row matching both platform id
                // and vcode. The newest such row is returned whatever its charge_ok value.
                string sql = "select * from c_payment_aliwx_recharge where platform_id=@PlatformId and vcode=@Vcode order by id desc limit 1";
                MySqlParameter[] p = new MySqlParameter[] {
                    new MySqlParameter("@PlatformId",MySqlDbType.Int32,11){Value = platformId},
                    new MySqlParameter("@Vcode", MySqlDbType.String,50){Value = vcode}
                };
                var ds = MySqlHelper.ExecuteDataSet(sql, p);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        var m = new ProblemMemModel();
                        m.Id = int.Parse(row["id"].ToString());
                        m.MemberId = int.Parse(row["member_id"].ToString());
                        m.MemberSid = row["member_sid"].ToString();
                        m.PlatformId = int.Parse(row["platform_id"].ToString());
                        m.CashierId = int.Parse(row["cashier_id"].ToString());
                        m.CashierName = UserService.GetNameByCashierId(row["cashier_id"].ToString());
                        m.ChargeOk = int.Parse(row["charge_ok"].ToString());
                        m.ExceptionTime = row["exception_time"].ToString();
                        m.IsReplaceCharge = int.Parse(row["is_replace_charge"].ToString());
                        m.ReplaceType = row["replace_type"].ToString();
                        m.ReplaceTime = row["replace_time"].ToString();
                        m.RechargeAmount = row["recharge_amount"].ToString();
                        m.Vcode = row["vcode"].ToString();
                        return m;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetMemChargeModel: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 根据vcode获取雅座微信支付宝会员充值会员id
        /// </summary>
        /// <param name="vcode"></param>
        /// <returns></returns>
        public static string GetMemIdByVcode(string vcode)
        {
            // There is no try/catch here, so database errors reach the caller; a null scalar gives
            // "".
            string sql = "select member_id from c_payment_aliwx_recharge where vcode=@Vcode limit 1";
            MySqlParameter[] p = new MySqlParameter[] {
                    new MySqlParameter("@Vcode",MySqlDbType.String,30){Value = vcode}
                };
            object obj = MySqlHelper.ExecuteScalar(sql, p);
            return obj != null ? obj.ToString() : "";
        }

        /// <summary>
        /// 更改问题单处理信息
        /// </summary>
        /// <param name="updModel"></param>
        public static void UpdateChargeModel(ProblemMemModel updModel)
        {
            try
            {
                // Every row carrying the vcode is updated, not only the newest. The vcode is the
                // only key, so the model's Id and PlatformId play no part.
                string sql = "update c_payment_aliwx_recharge set charge_ok=@ChargeOk, is_replace_charge=@IsReplaceRecharge, replace_type=@ReplaceType, replace_time=@ReplaceTime where vcode=@Vcode; ";
                MySqlParameter[] p = new MySqlParameter[] {
                    new MySqlParameter("@ChargeOk", MySqlDbType.Int32,11){Value = updModel.ChargeOk},
                    new MySqlParameter("@IsReplaceRecharge",MySqlDbType.Int32){Value= updModel.IsReplaceCharge},
                    new MySqlParameter("@ReplaceType",MySqlDbType.String,50){Value = updModel.ReplaceType},
                    new MySqlParameter("@ReplaceTime",MySqlDbType.String,50){Value = updModel.ReplaceTime},
                    new MySqlParameter("@Vcode",MySqlDbType.String,50){Value = updModel.Vcode}
                };
                MySqlHelper.ExecuteNonQuery(sql, p);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateChargeModel: " + ex.Message);
            }
        }



        public static int UpdateChargeInfoByVcode(string vcode)
        {
            try
            {
                // Turns a 'success' payment back into 'error' only while the matching
                // c_payment_aliwx_recharge row still has charge_ok=0, so the payment can show up
                // again among problem records. @Vcode appears twice, which one named binding
                // covers.
                string sql = "update c_payment_record as cpr set cpr.`status`='error' where cpr.`status`='success' and cpr.vcode=@Vcode and exists (select 1 from c_payment_aliwx_recharge where charge_ok=0 and vcode=@Vcode )";
                MySqlParameter[] p = new MySqlParameter[] {
                    new MySqlParameter("@Vcode",MySqlDbType.String,50){Value = vcode}
                };
                // Returns the affected row count. It is 0 when the payment was not 'success' or
                // the recharge no longer has charge_ok=0, and also 0 after a logged error.
                return MySqlHelper.ExecuteNonQuery(sql, p);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("UpdateChargeInfoByVcode: " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// 清理充值问题处理单
        /// </summary>
        public static int ClearRechargeErrorRecord()
        {
            try
            {
                // Sets 'delete' on every 'error' record of platform client_scan_recharge. It uses
                // none of the action or created filters of CleanProblemPayRecords, which writes
                // 'cancel' instead.
                string sql = "update c_payment_record as cpr set cpr.status='delete' where cpr.platform='client_scan_recharge' and cpr.status='error'";
                return MySqlHelper.ExecuteNonQuery(sql, new MySqlParameter[0]);
            }
            catch (Exception e)
            {
                // Failures go to SystemValue.RecordAlertInfoLog with the stack trace rather than
                // to SysLogsManager, and 0 is returned.
                SystemValue.RecordAlertInfoLog(e.StackTrace, e.Message, false);
                return 0;
            }
        }
        #endregion
        #region Token反结账


        public static List<OrderPriceRecordInfo> GetPriceRecordInfo(int orderId)
        {
            string sql = "select copr.payment_id, copr.value, co.member_id, cm.`name`, cm.mobile from c_order_price_record copr  ";
            sql += " inner join c_order co on co.id=copr.order_id ";
            sql += " left join c_member cm on cm.id=co.member_id ";
            sql += " where co.id={0} and copr.action='reservation' and copr.is_delete=0 order by copr.id desc limit 0,1; ";
            // orderId is an int formatted straight into the text, so no parameters are passed.
            // limit 0,1 keeps at most one record: the newest non-deleted reservation price record
            // for the order.
            sql = string.Format(sql, orderId);
            List<OrderPriceRecordInfo> list = new List<OrderPriceRecordInfo>();
            try
            {
                DataSet ds = MySqlHelper.ExecuteDataSet(sql.ToString(), new MySqlParameter[0]);
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        list.Add(new OrderPriceRecordInfo()
                        {
                            Earnest = decimal.Parse(row["value"].ToString()),
                            MemberId = row["member_id"] != null && !string.IsNullOrEmpty(row["member_id"].ToString()) ? int.Parse(row["member_id"].ToString()) : 0,
                            PaymentId = int.Parse(row["payment_id"].ToString()),
                            MemberName = row["name"] == null ? "" : row["name"].ToString(),
                            MemberMobile = row["mobile"] == null ? "" : row["mobile"].ToString()
                        });
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetPriceRecordInfo: " + ex.Message);
                // The list is returned even after an error, holding whatever rows were added
                // before the failure.
                return list;
            }
        }

        public static int GetPriceRecordId(int reservationId)
        {
            // Finds a non-deleted reservation price record whose primary_id is the reservation id
            // in table c_reservation. Returns its id, or 0 when none matches or the query fails.
            string sql = "select id from c_order_price_record where `table`='c_reservation' and action='reservation' and primary_id={0} and is_delete=0 limit 1";
            sql = string.Format(sql, reservationId);
            try
            {
                var obj = MySqlHelper.ExecuteScalar(sql.ToString(), new MySqlParameter[0]);
                if (obj != null)
                {
                    return int.Parse(obj.ToString());
                }
                return 0;
            }
            catch (Exception e)
            {
                SystemValue.RecordAlertInfoLog(e.StackTrace, e.Message, false);
                return 0;
            }
        }

        /// <summary>
        /// 解绑预订预付金订单
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static int UpdateOrderPriceRecord(int orderId)
        {
            try
            {
                // Soft-deletes the order's price records by setting is_delete=1, but only those
                // with refund_num above 0; records never refunded stay attached.
                string sql = string.Format("update c_order_price_record set is_delete=1 where order_id={0} and refund_num>0", orderId);
                // Unlike most methods here, it executes on the shared CommonServices.TransConn
                // through ExecuteNonQueryTrans, as UpdateOrderSync does, so it belongs with the
                // work running on that connection. It returns the affected row count, or 0 on
                // error.
                return MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, sql, new MySqlParameter[0]);
            }
            catch (Exception e)
            {
                SystemValue.RecordAlertInfoLog(e.StackTrace, e.Message, false);
                return 0;
            }
        }

        /// <summary>
        /// 预约订单标识为未同步
        /// </summary>
        /// <param name="orderId"></param>
        public static void UpdateOrderSync(int orderId)
        {
            try
            {
                // Clears is_syn so the order is flagged as not synchronised. This also runs on
                // CommonServices.TransConn, and failures are only logged.
                string sql = string.Format("update c_order set is_syn=0 where id={0}", orderId);
                int resInt = MySqlHelper.ExecuteNonQueryTrans(CommonServices.TransConn, sql, new MySqlParameter[0]);
            }
            catch (Exception e)
            {
                SystemValue.RecordAlertInfoLog(e.StackTrace, e.Message, false);
            }
        }

        /// <summary>
        /// 清空预约订单支付记录 - 备份到备份表
        /// </summary>
        /// <param name="orderId"></param>
        public static void CleanOpenPriceRecord(string orderId)
        {
            try
            {
                // Copies every price record of the order, deleted ones included, into
                // c_order_price_record_back and then deletes them from c_order_price_record. The
                // insert must come first, because the delete removes the rows it reads.
                string sql = "insert into c_order_price_record_back(";
                sql += " order_id, server_id, pay_type, payment_id, is_syn, `value`, action, created, `table`, primary_id, log, cashier_id, is_delete, refund_num)";
                sql += " select ";
                sql += " order_id, server_id, pay_type, payment_id, is_syn, `value`, action, created, `table`, primary_id, log, cashier_id, is_delete, refund_num ";
                // The id column is in neither list, so the backup does not copy the original ids.
                sql += " from c_order_price_record where order_id=@OrderId; ";
                sql += " delete from c_order_price_record where order_id=@OrderId; ";
                MySqlParameter[] p = new MySqlParameter[] { 
                    new MySqlParameter("@OrderId",MySqlDbType.String){ Value = orderId}
                };
                // Both statements go out in one command text with a single @OrderId binding.
                // orderId is a string here, unlike the int ids used by the other methods in this
                // region.
                MySqlHelper.ExecuteNonQuery(sql, p);
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
            }
        }
        #endregion
    }
}
