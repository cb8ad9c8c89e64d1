/*
 * Reads user, adminer and merchant settings from the local MySQL database and answers permission
 * questions for the logged-in adminer. Several methods fill shared SystemValue fields instead of
 * returning data. Several queries are keyed on SystemValue.MasterId or the configured device GUID,
 * which are read at call time. GetLastLoginUser also clears the is_login flag for a device, and
 * GetLoginAdminerInfo depends on that flag. AuthCheck and OperatePermitCheck both rest on
 * PermitCheck, which walks from an adminer through its staff record and employee group to the
 * group's feature settings. Error handling varies: many methods log and return a default, while
 * the adminer lookups without a try let exceptions through.
 */
using System;
using MySql.Data.MySqlClient;
using LorveZo.DataTransportObject.LoginModel;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using LorveZo.Service.Core.Enums;
using System.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    public class UserService
    {
        /// <summary>
        /// 获取当前设备上最后登录的用户信息
        /// </summary>
        /// <returns>LastLoginBindInfo</returns>
        public static LastLoginListElement GetLastLoginUser(string deviceSid)
        {
            try
            {
                // Two statements run in one batch. Every user on the device is first marked logged
                // out, then the most recent login on that device is selected, so calling this
                // changes data even when only the read is wanted.
                var strSql = @"UPDATE `user` SET is_login=0 WHERE device_sid=@DeviceSid;
                                  SELECT email,pwd,is_remember,engine_group_id from User  WHERE device_sid=@DeviceSid ORDER BY last_login_time DESC LIMIT 1;";
                var paramList = new[]
                {
                    new MySqlParameter("@DeviceSid",MySqlDbType.String,50){Value = deviceSid},
                };
                var dataRead = MySqlHelper.ExecuteReader(strSql,paramList);
                // A null reader returns null. A query with no matching row still returns an empty
                // LastLoginListElement, not null.
                if (dataRead == null) return null;
                var mm = new LastLoginListElement();
                while (dataRead.Read())
                {
                    mm.Email = dataRead["email"].ToString();
                    mm.Password = dataRead["pwd"].ToString();
                    // bool.Parse accepts only True/False text in any case; any other value throws,
                    // and the catch turns the whole result into null.
                    mm.IsRemember = bool.Parse(dataRead["is_remember"].ToString());
                    var engineGroupId = 0;
                    // A database NULL arrives as DBNull rather than null, so it passes this test.
                    // Its text is empty, TryParse fails and the id stays 0.
                    if (dataRead["engine_group_id"] != null)
                    {
                        int.TryParse(dataRead["engine_group_id"].ToString(), out engineGroupId);
                    }
                    mm.EngineGroupId = engineGroupId;
                    break;
                }
                dataRead.Close();
                
                return mm;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex.Message, "GetLastLoginUser");
                return null;
            }
        }

        /// <summary>
        /// 获取蜂鸟配送状态
        /// </summary>
        /// <returns></returns>
        public static bool GetFengNiaoStatus()
        {
            try
            {
                // Uses the merchant row of SystemValue.MasterId. The flag counts only when its
                // text is "true" in any case, so a missing row, an empty value, an error or a
                // numeric "1" all give false.
                const string strSql = @"SELECT open_fn_distribution FROM c_merchants  WHERE user_id=@user_id LIMIT 1;";
                var paramList = new[]
                                {
                                    new MySqlParameter("@user_id", MySqlDbType.VarChar) { Value = SystemValue.MasterId },
                                };
                var value = MySqlHelper.ExecuteScalar(strSql, paramList);
                return value != null && value.ToString().ToLower() == "true";
            }
            catch (Exception er)
            {
                SysLogsManager.Instance.AddLogs(er.Message);
                return false;
            }
        }

        /// <summary>
        /// 获取蜂鸟的发餐地址
        /// </summary>
        /// <returns></returns>
        public static string GetMerchantAddress()
        {
            try
            {
                // An empty string stands for a missing merchant row or NULL address, and also for
                // any query error.
                const string strSql = @"SELECT address FROM c_merchants  WHERE user_id=@user_id LIMIT 1;";
                var paramList = new[]
                                {
                                    new MySqlParameter("@user_id", MySqlDbType.VarChar) { Value = SystemValue.MasterId },
                                };
                var value = MySqlHelper.ExecuteScalar(strSql, paramList);
                return value != null ? value.ToString() : "";
            }
            catch (Exception er)
            {
                SysLogsManager.Instance.AddLogs(er.Message);
                return "";
            }
        }

        /// <summary>
        /// 获取配菜计量方式
        /// </summary>
        public static void GetCountSetting()
        {
            try
            {
                // Results go into SystemValue.CountUnit and CountType rather than a return value.
                // With no row, or on an error, both keep their previous values.
                var strSql = "SELECT count_unit,count_type FROM c_merchants  WHERE user_id=@user_id LIMIT 1;";
                var paramList = new[]
                                {
                                    new MySqlParameter("@user_id", MySqlDbType.VarChar) { Value = SystemValue.MasterId },
                                };
                var tempData = MySqlHelper.ExecuteDataSet(strSql.ToString(), paramList);
                if (tempData != null && tempData.Tables.Count > 0)
                {
                    foreach (var o in tempData.Tables[0].Rows)
                    {
                        var dr = (DataRow)o;
                        SystemValue.CountUnit = dr[0].ToString();          //计量的单位
                        SystemValue.CountType = dr[1].ToString();          //计量类型
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(ex.Message);
            }
        }

        public static bool? GetTakeawayAudit()
        {
            try
            {
                // Reads the first merchant by id. null covers three cases: no merchant row, a
                // value bool.Parse rejects, or a failed query.
                const string strSql = @"select takeaway_audit from c_merchants order by id asc limit 1";
                var dataResult = MySqlHelper.ExecuteScalar(strSql.ToString());
                if (dataResult != null)
                {
                    return bool.Parse(dataResult.ToString());
                }
                return null;

            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 获取商家的自定义名称
        /// </summary>
        public static string GetMerchantCustomName()
        {
            try
            {
                // Errors are swallowed without logging and reported as an empty string, the same
                // as a missing row.
                var strSql = @"select custom_name from c_merchants limit 1";
                var dataResult = MySqlHelper.ExecuteScalar(strSql.ToString());
                if (dataResult != null)
                {
                    return dataResult.ToString();
                }
                return "";

            }
            catch (Exception)
            {
                return "";
            }
        }

        public static Tuple<int,string> GetCurrentUserInfo(string device_sid)
        {
            try
            {
                // Returns the device user's numeric id and user_id text, or null when no user is
                // found. An id that int.Parse rejects also ends as null through the catch.
                var strSql = @"select id, user_id from user where device_sid=@DeviceSid limit 1";
                var paramList = new[]
                                {
                                    new MySqlParameter("@DeviceSid",MySqlDbType.String){Value = device_sid},
                                };
                var dataResult = MySqlHelper.ExecuteDataSet(strSql.ToString(), paramList);
                if (dataResult != null && dataResult.Tables.Count > 0)
                {
                    foreach (var o in dataResult.Tables[0].Rows)
                    {
                        var dr = (DataRow)o;
                        return new Tuple<int, string>(int.Parse(dr[0].ToString()),dr[1].ToString());
                    }
                }
                return null;

            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 获取商家的LOGO
        /// </summary>
        public static string GetMerchantsLogo()
        {
            try
            {
                var strSql = @"select logo from c_merchants order by id asc limit 1";
                var dataResult = MySqlHelper.ExecuteScalar(strSql.ToString());
                if (dataResult != null)
                {
                    return dataResult.ToString();
                }
                return "";

            }
            catch (Exception)
            {
                // Errors are dropped without logging, so an empty logo string can mean either no
                // row or a failed query.
                return "";
            }
        }

        /// <summary>
        /// 获取Operator的userId
        /// </summary>
        /// <returns></returns>
        public static string GetOperatorUserId(string account)
        {
            // There is no try here, so database errors reach the caller. A null account is sent as
            // an empty email, and a missing match yields the text "0".
            var dr = MySqlHelper.ExecuteScalar("SELECT id FROM adminers WHERE email=@Email LIMIT 1;",
                new[] { new MySqlParameter("@Email", MySqlDbType.String) { Value = account ?? "" } });
            return dr == null ? "0" : dr.ToString();
        }

        /// <summary>
        /// 获取超级管理员Id
        /// </summary>
        /// <returns></returns>
        public static int GetRootAdminerId()
        {
            // Returns 0 when no root adminer exists; an id that int.Parse rejects throws to the
            // caller.
            var dr = MySqlHelper.ExecuteScalar("SELECT id FROM adminers WHERE is_root=1 LIMIT 1;");
            return dr == null ? 0 : int.Parse(dr.ToString());
        }
        
        /// <summary>
        /// 获取收银员的姓名
        /// </summary>
        /// <param name="cashierId">收银员ID</param>
        /// <returns>收银员姓名</returns>
        public static string GetNameByCashierId(string cashierId)
        {
            // The cashier is matched on main_user_id, not on id. A missing match gives an empty
            // name.
            var dr = MySqlHelper.ExecuteScalar("SELECT name FROM `user` WHERE main_user_id=@CashierId LIMIT 1;",
                new[] { new MySqlParameter("@CashierId", MySqlDbType.String) { Value = cashierId ?? "" } });
            return dr == null ? "" : dr.ToString();
        }

        /// <summary>
        /// 获取登录的管理者Id
        /// </summary>
        public static void GetLoginAdminerInfo()
        {
            try
            {
                // Reads the user flagged as logged in on this device's configured GUID and stores
                // its user_id and merchant phone in SystemValue. GetLastLoginUser resets is_login
                // to 0 for the device, so after that call this finds no row until the flag is set
                // again, and the previous SystemValue values stay in place.
                var strSql = "SELECT user_id,cmerchant_tel FROM user WHERE is_login=1 and device_sid=@DeviceSid LIMIT 1;";
                var paramList = new[]
                                {
                                    new MySqlParameter("@DeviceSid",MySqlDbType.String){Value = ConfigManager.Instance.Config.GUID },
                                };
                var tempData = MySqlHelper.ExecuteDataSet(strSql.ToString(), paramList);
                if (tempData != null && tempData.Tables.Count > 0)
                {
                    foreach (var o in tempData.Tables[0].Rows)
                    {
                        var dr = (DataRow)o;
                        // A user_id that isn't an integer throws here before either field is
                        // written, and the catch only logs it.
                        SystemValue.LoginAdminerId = int.Parse(dr[0].ToString());
                        SystemValue.CMerchantTel = dr[1].ToString();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetLoginAdminerId: " + ex.Message);
            }
        }

        /// <summary>
        /// 获取登录的店员Id
        /// </summary>
        public static int GetLoginStaffId(int adminerId)
        {
            try
            {
                // adminerId is an int, so formatting it into the SQL text yields plain digits.
                // Returns 0 for no adminer, a NULL staff_id (int.Parse of empty text throws into
                // the catch) or any error.
                var dr = MySqlHelper.ExecuteScalar(string.Format("SELECT staff_id FROM adminers WHERE id={0} LIMIT 1;", adminerId));
                return dr == null ? 0 : int.Parse(dr.ToString());
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("GetLoginAdminerId: " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// 功能权限检查
        /// </summary>
        public static bool AuthCheck(int adminerId, string alias, decimal wipeAmount = 0)
        {
            // The master account skips every check, including the wipe-amount range.
            if (SystemValue.MasterId == adminerId.ToString()) return true;
            var data = string.Empty;
            var authResult = PermitCheck(adminerId, alias, out data);
            // A missing permission row (null) is denied in the same way as a closed feature.
            if (!authResult.HasValue || !authResult.Value) return false;
            // A range is enforced only for a positive wipeAmount with non-empty feature data;
            // otherwise an open feature passes. The data must be a JSON object with min_value and
            // max_value, and both bounds are inclusive: with 0 and 10, an amount of 10 passes and
            // 10.5 fails. Missing keys, non-object JSON or bad text are logged and deny.
            if (wipeAmount > 0 && data.Length > 0)
            {
                try
                {
                    var jObj = (JObject)JsonConvert.DeserializeObject(data);
                    if (jObj != null)
                    {
                        var minValue = decimal.Parse(jObj["min_value"].ToString());
                        var maxValue = decimal.Parse(jObj["max_value"].ToString());
                        return wipeAmount >= minValue && wipeAmount <= maxValue;
                    }
                }
                catch (Exception ex)
                {
                    SysLogsManager.Instance.AddLogs("AuthCheck: " + ex.Message);
                    return false;
                }
                // A null parse result also denies.
                return false;
            }
            return true;
        }

        public static bool OperatePermitCheck(MemberFeatureType featureType)
        {
            var data = string.Empty;
            // Checks the logged-in adminer against the feature whose alias equals the enum
            // member's name. A missing row or a failed check denies.
            var authResult = PermitCheck(SystemValue.LoginAdminerId, featureType.ToString(), out data);
            return authResult.HasValue && authResult.Value;
        }

        /// <summary>
        /// 权限验证
        /// </summary>
        /// <returns></returns>
        public static bool? PermitCheck(int adminerId, string alias,out string data)
        {
            // The shortcut compares the logged-in adminer, not the adminerId argument, with the
            // master. So in a master session every alias is granted with empty data, whatever id
            // is passed.
            if(SystemValue.LoginAdminerId.ToString()==SystemValue.MasterId)
            {
                data = "";
                return true;
            }
            data = "";
            try
            {
                var strSql = @"select cgf.open, cgf.data from c_group_features cgf ";
                strSql += @"inner join c_features cf on cf.id=cgf.feature_id and cf.alias=@Alias ";
                // The nested selects follow adminer id to staff_id, staff_id to employee group,
                // and group to its feature rows. The alias is bound as a parameter, while the
                // integer id is formatted into the text. If any link is missing, the group filter
                // compares with NULL and no row comes back.
                strSql += @"where cgf.group_id=(select group_id from employee ep where ep.id=(select ad.staff_id from adminers ad where id={0}));";
                strSql = string.Format(strSql, adminerId);
                var tempData = MySqlHelper.ExecuteDataSet(strSql.ToString(),
                    new[] { new MySqlParameter("@Alias", MySqlDbType.String) { Value = alias ?? "" } });
                bool? rResult = null;
                if (tempData != null && tempData.Tables.Count > 0)
                {
                    // Only the first row decides. The feature is open only when the text of open
                    // is "1", and its data string is handed back for the range check in AuthCheck.
                    foreach (DataRow dr in tempData.Tables[0].Rows)
                    {
                        rResult = dr["open"].ToString() == "1";
                        data = dr["data"].ToString();
                        break;
                    }
                }
                // null means the group has no row for this feature, which both callers treat as
                // denied; a query error also returns null.
                return rResult;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex.Message, "PermitCheck");
                return null;
            }
        }

        /// <summary>
        /// 获取Operator的AdminerId
        /// </summary>
        /// <returns></returns>
        public static int GetOperatorUserAdminerId(string account,string md5EncryptedPswd)
        {
            // Email and password are compared exactly as passed, with no transformation here.
            // Returns 0 when nothing matches, and database errors are not caught.
            var dr = MySqlHelper.ExecuteScalar("SELECT id FROM adminers WHERE email=@Email and password=@Password LIMIT 1;",
                new[]
                {
                    new MySqlParameter("@Email", MySqlDbType.String) { Value = account ?? "" },
                    new MySqlParameter("@Password", MySqlDbType.String) { Value = md5EncryptedPswd ?? "" }
                });
            return dr == null ? 0 : int.Parse(dr.ToString());
        }
    }
}
