/*
 * Looks up vouchers on the cloud service and stores voucher data in local MySQL tables. The two
 * remote methods build a URL from GlobalConfig.Instance.CloudIp and send the caller's params with
 * the shared timeout. They unwrap the ResponseResult envelope and report the outcome through out
 * parameters, catching exceptions instead of letting them escape. The three Update methods each
 * upsert one DTO with INSERT … ON DUPLICATE KEY UPDATE and return the ExecuteNonQuery result, or 0
 * after logging an error. GetVoucherRule reads a rule back from the table UpdateVoucherSetting
 * writes, keyed by voucher order id.
 */
using System;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.DataTransportObject.Coupon;
using LorveZo.Service.Core.Helpers;
using Newtonsoft.Json;
using System.Linq;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using LorveZo.DataTransportObject.PayModel;
using LorveZo.Tool.TraceManager;
using LorveZo.Service.Core.Dto;
using LorveZo.Tool.Common;
using MySql.Data.MySqlClient;
using System.Data;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    public class VoucherService
    {
        /// <summary>
        /// Timeout handed to every remote request in this class; both cloud lookups share it.
        /// </summary>
        static int _timeOut = 5000;

        /// <summary>
        /// 查询线上会员卡信息（提供更多信息、比如返回类型、余额等）
        /// </summary>
        public static VoucherSearchReturn RemoteSearchVoucher(string @params, out bool isSuccess, out string error, out string payResult)
        {
            // Returns the parsed voucher only when the envelope has a non-trivial Data payload and
            // the voucher order has Active == 1; every other outcome returns null with isSuccess
            // false and error set. Exceptions, including a null jobj, are caught and give the same
            // null result.
            try
            {
                string url = string.Format("{0}/rest/CVoucherOrders/view", GlobalConfig.Instance.CloudIp);
                JObject jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, _timeOut);
                // The raw JObject is turned back into text and parsed into a ResponseResult whose
                // Data stays untyped, so its text can be deserialised again below.
                var jsonValue = JsonConvert.DeserializeObject<ResponseResult<Object>>(jobj.ToString());
                // payResult gets the raw response text on every path past this point, including
                // failures; only the catch block resets it to "".
                payResult = jobj.ToString();

                if (jsonValue != null)
                {
                    // The length check treats text of two characters or fewer as no data; for
                    // example an empty object "{}" or empty array "[]" has length 2 and falls
                    // through to the Msg error.
                    if (jsonValue.Data != null && jsonValue.Data.ToString().Length > 2)
                    {
                        VoucherSearchReturn res = JsonConvert.DeserializeObject<VoucherSearchReturn>(jsonValue.Data.ToString());


                        // Active 1 is the only accepted state; 2 and 3 have their own messages,
                        // and any other code is reported with the number appended, e.g. Active 0
                        // yields the generic message ending in 0.
                        if (res.CVoucherOrder.Active != 1)
                        {
                            if (res.CVoucherOrder.Active == 2)
                            {
                                error = "该优惠券已被消费";
                            }
                            else if (res.CVoucherOrder.Active == 3)
                            {
                                error = "该优惠券已被锁定";
                            }
                            else
                            {
                                error = "该优惠券不可用，Active状态码为" + res.CVoucherOrder.Active.ToString();
                            }


                            isSuccess = false;
                            return null;
                        }

                        // Type "coupon" carries no rule, so Rule is set to null; every other type
                        // needs RuleObj, whose text is parsed into an EVoucherRule.
                        if (res.CVoucher.Type == "coupon")
                        {
                            res.Rule = null;
                        }
                        else
                        {
                            res.Rule = JsonConvert.DeserializeObject<EVoucherRule>(res.RuleObj.ToString());
                        }

                        isSuccess = true;
                        error = "";
                        return res;
                    }
                    else
                    {
                        error = jsonValue.Msg;
                    }
                }
                else
                {
                    error = "数据解析失败";
                }

                // Reached both for a null envelope and for empty Data; the full response is
                // written to the system log before failing.
                SysLogsManager.Instance.AddLogs(string.Format("MemberPay失败，云端返回内容：{0}", jobj.ToString()));

                isSuccess = false;

                return null;
            }
            catch (Exception ex)
            {
                isSuccess = false;
                error = ex.Message;
                payResult = "";
                return null;
            }
        }

        /// <summary>
        /// 查询线上会员卡信息（提供更多信息、比如返回类型、余额等）
        /// </summary>
        public static object RemoteCheckVoucher(string @params, out bool isSuccess, out string error, out string payResult)
        {
            // Same envelope handling as RemoteSearchVoucher but against the check endpoint and
            // with no Active or rule inspection; on success the whole ResponseResult is returned
            // as object, not just its Data, so callers cast it back.
            try
            {
                string url = string.Format("{0}/rest/CVoucherOrders/check", GlobalConfig.Instance.CloudIp);
                JObject jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, _timeOut);
                var jsonValue = JsonConvert.DeserializeObject<ResponseResult<Object>>(jobj.ToString());
                payResult = jobj.ToString();

                if (jsonValue != null)
                {
                    if (jsonValue.Data != null && jsonValue.Data.ToString().Length > 2)
                    {
                        isSuccess = true;
                        error = "";
                        return jsonValue;
                    }
                    else
                    {
                        error = jsonValue.Msg;
                    }
                }
                else
                {
                    error = "数据解析失败";
                }

                SysLogsManager.Instance.AddLogs(string.Format("MemberPay失败，云端返回内容：{0}", jobj.ToString()));

                isSuccess = false;

                return null;
            }
            catch (Exception ex)
            {
                isSuccess = false;
                error = ex.Message;
                payResult = "";
                return null;
            }
        }

        /// <summary>
        /// Upserts one voucher row into c_vouchers: a new row is inserted, and on a duplicate key
        /// every listed column is overwritten with the DTO's values. Returns
        /// MySqlHelper.ExecuteNonQuery's result, or 0 after logging when anything throws.
        /// </summary>
        public static int UpdateVoucher(VouchersDto voucher)
        {
            try
            {
                string sql = "INSERT INTO c_vouchers(id, user_id, name, start_time, end_time, consume_times, coupon_rule_type,";
                sql += "coupon_discount_value, coupon_cash_type, coupon_cash_value, count, url) ";
                // VALUE is MySQL's accepted synonym for VALUES.
                sql += "VALUE(@Id, @UserId, @Name, @StartTime, @EndTime, @ConsumeTimes, @CouponRuleType, ";
                sql += " @CouponDiscountValue, @CouponCashType, @CouponCashValue, @Count, @Url) ON DUPLICATE KEY UPDATE ";
                sql += " id=@Id, ";
                sql += " user_id=@UserId, ";
                sql += " name=@Name, ";
                sql += " start_time=@StartTime, ";
                sql += " end_time=@EndTime, ";
                sql += " consume_times=@ConsumeTimes, ";
                sql += " coupon_rule_type=@CouponRuleType, ";
                sql += " coupon_discount_value=@CouponDiscountValue, ";
                sql += " coupon_cash_type=@CouponCashType, ";
                sql += " coupon_cash_value=@CouponCashValue, ";
                sql += " count=@Count, ";
                sql += " url=@Url; ";

                // Parameter names must match the placeholders above exactly; each carries an
                // explicit MySQL type, so Start_time and End_time go as timestamps and the coupon
                // values as decimals.
                MySqlParameter[] spts = new MySqlParameter[]
                {
                   new MySqlParameter("@Id" ,MySqlDbType.Int32) { Value = voucher.Id },
                   new MySqlParameter("@UserId" ,MySqlDbType.Int32) { Value = voucher.User_id },
                   new MySqlParameter("@Name" ,MySqlDbType.VarChar) { Value = voucher.Name },
                   new MySqlParameter("@StartTime" ,MySqlDbType.Timestamp) { Value = voucher.Start_time },
                   new MySqlParameter("@EndTime" ,MySqlDbType.Timestamp) { Value = voucher.End_time },
                   new MySqlParameter("@ConsumeTimes" ,MySqlDbType.Int32) { Value = voucher.Consume_times },
                   new MySqlParameter("@CouponRuleType" ,MySqlDbType.VarChar) { Value = voucher.Coupon_rule_type },
                   new MySqlParameter("@CouponDiscountValue" ,MySqlDbType.Decimal) { Value = voucher.Coupon_discount_value },
                   new MySqlParameter("@CouponCashType" ,MySqlDbType.VarChar) { Value = voucher.Coupon_cash_type },
                   new MySqlParameter("@CouponCashValue" ,MySqlDbType.Decimal) { Value = voucher.Coupon_cash_value },
                   new MySqlParameter("@Count" ,MySqlDbType.Int32) { Value = voucher.Count },
                   new MySqlParameter("@Url" ,MySqlDbType.VarChar) { Value = voucher.Url }
                };

                return MySqlHelper.ExecuteNonQuery(sql.ToString(), spts);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex.Message, "UpdateVoucher");
                return 0;
            }
        }

        /// <summary>
        /// Same upsert pattern for c_voucher_orders; Created is sent as an Int32 rather than a
        /// timestamp, unlike the start and end times.
        /// </summary>
        public static int UpdateVoucherOrder(VoucherOrdersDto voucherOrder)
        {
            try
            {
                string sql = "INSERT INTO c_voucher_orders(id, voucher_id, active, mobile, number, start_time, end_time, created, is_use) ";
                sql += "VALUE(@Id, @VoucherId, @Active, @Mobile, @Number, @StartTime, @EndTime, @Created, @IsUse) ON DUPLICATE KEY UPDATE ";
                sql += " id=@Id, ";
                sql += " voucher_id=@VoucherId, ";
                sql += " active=@Active, ";
                sql += " mobile=@Mobile, ";
                sql += " number=@Number, ";
                sql += " start_time=@StartTime, ";
                sql += " end_time=@EndTime, ";
                sql += " created=@Created, ";
                sql += " is_use=@IsUse; ";

                MySqlParameter[] spts = new MySqlParameter[]
                {
                   new MySqlParameter("@Id" ,MySqlDbType.Int32) { Value = voucherOrder.Id },
                   new MySqlParameter("@VoucherId" ,MySqlDbType.Int32) { Value = voucherOrder.Voucher_id},
                   new MySqlParameter("@Active" ,MySqlDbType.Int32) { Value = voucherOrder.Active },
                   new MySqlParameter("@Mobile" ,MySqlDbType.VarChar) { Value = voucherOrder.Mobile},
                   new MySqlParameter("@Number" ,MySqlDbType.VarChar) { Value = voucherOrder.Number },
                   new MySqlParameter("@StartTime" ,MySqlDbType.Timestamp) { Value = voucherOrder.Start_time },
                   new MySqlParameter("@EndTime" ,MySqlDbType.Timestamp) { Value = voucherOrder.End_time },
                   new MySqlParameter("@Created" ,MySqlDbType.Int32) { Value = voucherOrder.Created },
                   new MySqlParameter("@IsUse" ,MySqlDbType.Int32) { Value = voucherOrder.Is_use }
                };

                return MySqlHelper.ExecuteNonQuery(sql.ToString(), spts);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex.Message, "UpdateVoucherOrder");
                return 0;
            }
        }

        /// <summary>
        /// Upserts an EVoucherRule, the type RemoteSearchVoucher builds from RuleObj, into
        /// c_voucher_ecard_setting, which GetVoucherRule later reads by c_voucher_order_id.
        /// </summary>
        public static int UpdateVoucherSetting(EVoucherRule rule)
        {
            try
            {
                string sql = "INSERT INTO c_voucher_ecard_setting ";
                sql += "(c_voucher_order_id, c_voucher_id, coupon_discount_value, coupon_cash_value, least_cost_check,";
                sql += " least_cost, allow_cate, time_limit_type, allow_day, js_hour_start, js_hour_end, voucher_type, coupon_rule_type) ";
                sql += "VALUE(@CVoucherOrderId, @CVoucherId, @CouponDiscountValue, @CouponCashValue, @LeastCostCheck, @LeastCost, ";
                sql += " @AllowCate, @TimeLimitType, @AllowDay, @JsHourStart, @JsHourEnd, @VoucherType, @CouponRuleType) ON DUPLICATE KEY UPDATE ";
                sql += " c_voucher_order_id=@CVoucherOrderId, ";
                sql += " c_voucher_id=@CVoucherId, ";
                sql += " coupon_discount_value=@CouponDiscountValue, ";
                sql += " coupon_cash_value=@CouponCashValue, ";
                sql += " least_cost_check=@LeastCostCheck, ";
                sql += " least_cost=@LeastCost, ";
                sql += " allow_cate=@AllowCate, ";
                sql += " time_limit_type=@TimeLimitType, ";
                sql += " allow_day=@AllowDay, ";
                sql += " js_hour_start=@JsHourStart, ";
                sql += " js_hour_end=@JsHourEnd, ";
                sql += " voucher_type=@VoucherType, ";
                sql += " coupon_rule_type=@CouponRuleType; ";

                // Six string fields (allow_cate, allow_day, both hour bounds, voucher_type and
                // coupon_rule_type) are replaced by "" when null, so those columns receive empty
                // text rather than null.
                MySqlParameter[] spts = new MySqlParameter[]
                {
                   new MySqlParameter("@CVoucherOrderId" ,MySqlDbType.Int32) { Value = rule.CVoucherOrderId },
                   new MySqlParameter("@CVoucherId" ,MySqlDbType.Int32) { Value = rule.CVoucherId},
                   new MySqlParameter("@CouponDiscountValue" ,MySqlDbType.Decimal) { Value = rule.CouponDiscountVallue },
                   new MySqlParameter("@CouponCashValue" ,MySqlDbType.Decimal) { Value = rule.coupon_cash_value},
                   new MySqlParameter("@LeastCostCheck" ,MySqlDbType.Int32) { Value = rule.least_cost_check },
                   new MySqlParameter("@LeastCost" ,MySqlDbType.Decimal) { Value = rule.least_cost },
                   new MySqlParameter("@AllowCate" ,MySqlDbType.VarChar) { Value = rule.allow_cate == null ? "" : rule.allow_cate },
                   new MySqlParameter("@TimeLimitType" ,MySqlDbType.Int32) { Value = rule.TimeLimitType },
                   new MySqlParameter("@AllowDay" ,MySqlDbType.VarChar) { Value = rule.allow_day == null ? "" : rule.allow_day },
                   new MySqlParameter("@JsHourStart" ,MySqlDbType.VarChar) { Value = rule.js_hour_start == null ? "" : rule.js_hour_start },
                   new MySqlParameter("@JsHourEnd" ,MySqlDbType.VarChar) { Value = rule.js_hour_end == null? "" : rule.js_hour_end },
                   new MySqlParameter("@VoucherType" ,MySqlDbType.VarChar) { Value = rule.voucher_type == null ? "" : rule.voucher_type},
                   new MySqlParameter("@CouponRuleType" ,MySqlDbType.VarChar) { Value = rule.coupon_rule_type == null ? "" : rule.coupon_rule_type }
                };

                return MySqlHelper.ExecuteNonQuery(sql.ToString(), spts);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex.Message, "UpdateVoucherSetting");
                return 0;
            }
        }

        /// <summary>
        /// Returns the rule for one voucher order, or null when no row matches or when reading
        /// fails.
        /// </summary>
        public static EVoucherRule GetVoucherRule(int voucherOrderId)
        {
            try
            {
                string sql = string.Format("select * from c_voucher_ecard_setting where c_voucher_order_id = {0}", voucherOrderId);
                DataSet ds = MySqlHelper.ExecuteDataSet(sql);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // The loop returns on its first row, so if several rows share the order id,
                    // only the first one the query yields is used.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        EVoucherRule rule = new EVoucherRule();
                        // Each numeric column is parsed from its text; a NULL column becomes ""
                        // and makes Parse throw, and least_cost_check must fit a byte (0–255), so
                        // empty or out-of-range values end in the catch and a null result.
                        rule.Id = int.Parse(row["id"].ToString());
                        rule.CVoucherOrderId = int.Parse(row["c_voucher_order_id"].ToString());
                        rule.CVoucherId = int.Parse(row["c_voucher_id"].ToString());
                        rule.CouponDiscountVallue = decimal.Parse(row["coupon_discount_value"].ToString());
                        rule.coupon_cash_value = decimal.Parse(row["coupon_cash_value"].ToString());
                        rule.least_cost_check = byte.Parse(row["least_cost_check"].ToString());
                        rule.least_cost = decimal.Parse(row["least_cost"].ToString());
                        rule.allow_cate = row["allow_cate"].ToString();
                        rule.TimeLimitType = int.Parse(row["time_limit_type"].ToString());
                        rule.allow_day = row["allow_day"].ToString();
                        rule.js_hour_start = row["js_hour_start"].ToString();
                        rule.js_hour_end = row["js_hour_end"].ToString();
                        rule.voucher_type = row["voucher_type"].ToString();
                        rule.coupon_rule_type = row["coupon_rule_type"].ToString();
                        return rule;
                    }
                }
                return null;
            }
            catch(Exception ex)
            {
                // Failures are logged with AddLogs rather than AddError, and null is returned just
                // as for a missing row, so callers cannot tell the two apart.
                SysLogsManager.Instance.AddLogs("GetVoucherRule: " + ex.Message);
                return null;
            }


        }
    }

}
