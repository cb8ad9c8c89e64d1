/*
 * Fetches takeaway order data from two sources: cloud HTTP endpoints, called through
 * HttpBaseHelper and parsed with Newtonsoft.Json, and the local MySQL tables takeaway_order,
 * c_order and user. It also builds the checkout request used to settle third-party platform
 * orders. GetTakeawayList shapes rows into DTOs with paging info and calls GetPrivilegeName per
 * row for the coupon name. CheckoutParameters caches each platform's pay-type id in SystemValue
 * the first time it is found. Most public methods catch errors and return null, "" or false.
 * GetTakeawayStatus and GetPrivilegeName let database exceptions propagate.
 */
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.PagingModel;
using LorveZo.DataTransportObject.PayModel;
using LorveZo.DataTransportObject.Print;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Service.Core.Helpers;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    public class TakeawayService
    {
        /// <summary>
        /// Passed as the timeout argument only by GetTakeawayNeworder; the platform status queries
        /// pass 0 instead.
        /// </summary>
        private static int _timeOut = 5 * 1000;
        #region  获取云端外卖订单信息                            
        /// <summary>
        /// 云端获取外卖订单详情            
        /// </summary>
        /// <param name="params">根据订单id查状态的字符串。Type&OrderId为必传参数</param>
        /// <returns></returns>
        public static TakeawayDetail GetTakeawayNeworder(string @params, out bool isSuccess, out string error)
        {
            try
            {
                string url = $"{GlobalConfig.Instance.CloudIp}/rest/CTakeaways/getPayInfo";
                // The caller's params string goes to the request as given; it must carry the Type
                // and OrderId values the endpoint expects.
                JObject jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, @params, _timeOut);
                var obj = JsonConvert.DeserializeObject<ResponseResult<object>>(jobj.ToString());
                if (obj != null)
                {
                    // Data re-serialized as "{}" or "[]" is two characters long, so an empty
                    // object or array is treated as no order rather than deserialized.
                    if (obj.Data != null && obj.Data.ToString().Length > 2)
                    {
                        var takeaway = JsonConvert.DeserializeObject<TakeawayDetail>(obj.Data.ToString());
                        isSuccess = true;
                        error = "";
                        return takeaway;
                    }

                    // The cloud's message becomes the error. Execution then falls through to log
                    // the raw response and report failure.
                    error = obj.Msg;
                }
                else
                {
                    error = "数据解析失败";
                }

                // Both the "no data" and "unparseable envelope" cases reach this log with
                // isSuccess false and a null result.
                SysLogsManager.Instance.AddLogs("GetTakeawayNeworder，云端返回内容："+ $"{jobj.ToString()}, 参数字符串: {@params}");
                isSuccess = false;
                return null;
            }
            catch (Exception ex)
            {
                isSuccess = false;
                error= ex.Message;
                return null;
            }
        }
        #endregion



        /// <summary>
        /// 查询外卖订单表获取基本信息
        /// </summary>
        /// <param name="takeawayOrderId"></param>
        /// <returns></returns>
        public static SqlTakeawayOrderDto GetTakeawayInfo(int takeawayOrderId)
        {
            // Only the first row is used. A missing row returns null. An unparseable price,
            // earnest or ontime (including a NULL column, which stringifies to "") throws a
            // FormatException, is logged here and also returns null.
            try
            {
                StringBuilder stb = new StringBuilder();
                stb.AppendFormat(@"select takeaway_price, deliver_price, contect_name, contect_phone, ontime, address, mark, earnest,pay_type
                from takeaway_order where order_id={0} limit 0,1;", takeawayOrderId);
                DataSet ds = MySqlHelper.ExecuteDataSet(stb.ToString());
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        SqlTakeawayOrderDto tak = new SqlTakeawayOrderDto();
                        tak.Takeaway_price = decimal.Parse(dr["takeaway_price"].ToString());
                        tak.Deliver_Price = decimal.Parse(dr["deliver_price"].ToString());
                        tak.Contact_name = dr["contect_name"].ToString();
                        tak.Contact_phone = dr["contect_phone"].ToString();
                        tak.Ontime = DateTime.Parse(dr["ontime"].ToString());
                        tak.Address = dr["address"].ToString();
                        tak.Mark = dr["mark"].ToString();
                        tak.Earnest = decimal.Parse(dr["earnest"].ToString());
                        tak.Pay_type = dr["pay_type"].ToString();
                        return tak;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs($"GetTakeawayInfo：{ex.Message.ToString()}");
                return null;
            }
        }

        /// <summary>
        /// 获取外卖列表
        /// </summary>
        /// <param name="activeArr"></param>
        /// <param name="orderFrom"></param>
        /// <param name="page"></param>
        /// <param name="pageSize"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        public static RespondTakeAwayOrderDTO GetTakeawayList(string activeArr, string orderFrom, int page, int pageSize, string startTime = null, string endTime = null, string keyWord = null)
        {
            // Created before the branches so that the optional @OrderFrom parameter can join the
            // activeArr, time and keyword parameters added later.
            var paras = new List<MySqlParameter>();
            if (string.IsNullOrEmpty(activeArr))
            {
                // An empty activeArr means no status filter can be built, so null is returned
                // without querying. Callers see the same null as on failure.
                return null;
            }
            else
            {
                if (String.IsNullOrEmpty(orderFrom))
                {
                    // With no source given, the four default sources are written into the SQL as
                    // literals. Otherwise the whole orderFrom string binds as one @OrderFrom
                    // value, so "pc,mobile" matches only a source literally equal to that text.
                    orderFrom = "'pc','mobile','weixin','small_program'";
                }
                else
                {
                    paras.Add(new MySqlParameter("@OrderFrom", MySqlDbType.VarChar) { Value = orderFrom });
                    orderFrom = "@OrderFrom";
                }
            }
            // Page is 1-based. For example, page 3 with pageSize 20 gives offset 40, so rows 41–60
            // are returned.
            int limit = (page - 1) * pageSize;
            try
            {
                StringBuilder stb = new StringBuilder();
                // SQL_CALC_FOUND_ROWS plus the trailing SELECT FOUND_ROWS() make the second result
                // table hold the total match count ignoring LIMIT. This is why exactly two tables
                // are required below.
                stb.Append(@"select SQL_CALC_FOUND_ROWS co.id, co.server_id, co.sn, co.total_price, co.real_price, co.check_time, ");
                stb.Append(" co.updated, co.order_from, co.exchange_id, co.privilege_beans, co.is_done, co.privilege_beans, ");
                stb.Append(" ad.`name`,");
                stb.Append(@"tt.id as ttid, tt.id_server, tt.contect_phone,tt.contect_name, tt.address, tt.address, tt.created, ");
                stb.Append(" tt.thirdpart_id, tt.ontime, tt.active_arr, tt.come_from, tt.thirdpart_serial, tt.thirdpart_price, ");
                stb.Append(" tt.deliver_type, tt.order_id ");
                stb.Append(@"from c_order co ");
                stb.Append(@"inner join `user` ad on co.cashier_id=ad.user_id ");
                stb.Append(@"inner join takeaway_order tt on tt.order_id=co.id ");
                var activeNames = new List<string>();
                // Each comma-separated status becomes its own parameter, trimmed of spaces and
                // single or double quotes. For example, "'1', \"3\"" binds 1 and 3 as @ActiveArr0
                // and @ActiveArr1 inside the IN list.
                var activeValues = activeArr.Split(',');
                for (int i = 0; i < activeValues.Length; i++)
                {
                    string name = "@ActiveArr" + i;
                    paras.Add(new MySqlParameter(name, MySqlDbType.VarChar) { Value = activeValues[i].Trim().Trim('\'', '"') });
                    activeNames.Add(name);
                }
                stb.AppendFormat("where tt.active_arr in ({0}) and co.order_from in ({1}) ", string.Join(",", activeNames), orderFrom);

                if (!string.IsNullOrEmpty(startTime))
                {
                    stb.Append(" and co.created >= @StartTime ");
                    paras.Add(new MySqlParameter("@StartTime", MySqlDbType.VarChar) { Value = startTime });
                }
                if (!string.IsNullOrEmpty(endTime))
                {
                    stb.Append(" and co.created <= @EndTime ");
                    paras.Add(new MySqlParameter("@EndTime", MySqlDbType.VarChar) { Value = endTime });
                }
                if (!string.IsNullOrEmpty(keyWord))
                {
                    // One value serves both tests, and no wildcards are added. LIKE therefore
                    // matches the whole phone unless the caller supplies % or _.
                    stb.Append(" and (co.sn = @KeyWord or tt.contect_phone like @KeyWord)");
                    paras.Add(new MySqlParameter("@KeyWord", MySqlDbType.VarChar) { Value = keyWord });
                }
                // Offset and page size are written in as integers after the optional filters, so
                // the newest orders by id come first.
                stb.AppendFormat(" order by co.id desc limit {0},{1};", limit, pageSize);
                stb.Append("SELECT FOUND_ROWS();");

                DataSet ds = MySqlHelper.ExecuteDataSet(stb.ToString(), paras.ToArray());
                if (ds != null && ds.Tables.Count > 0 && ds.Tables.Count == 2)
                {
                    var result = new RespondTakeAwayOrderDTO();
                    result.OrderDatas = new ObservableCollection<TakeAwayOrdersDTO>();
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        TakeAwayOrdersDTO one = new TakeAwayOrdersDTO();
                        one.COrder = new TakeAwayCOrderDTO
                        {
                            ID = dr["id"].ToString(),
                            CheckTime = dr["check_time"].ToString(),
                            PrivilegeName = "",
                            RealPrice = dr["real_price"].ToString(),
                            RealState = "",
                            ServerCOrderId = dr["server_id"].ToString(),
                            SN = dr["sn"].ToString(),
                            TotalPrice = dr["total_price"].ToString(),
                            UpdateTime = dr["updated"].ToString()
                        };

                        // exchange_id must parse as an int, or the whole list call fails and
                        // returns null. Any positive id marks the order as handed over ("是"); zero
                        // or negative gives "否".
                        int eID = int.Parse(dr["exchange_id"].ToString());
                        one.COrder.IsHandOver = eID > 0 ? "是" : "否";

                        // Only the first privilege bean's ID is looked up. Each row carrying beans
                        // costs one extra query through GetPrivilegeName.
                        if (!string.IsNullOrEmpty(dr["privilege_beans"].ToString()))
                        {
                            var beans = JsonConvert.DeserializeObject<List<PrivilegeBeansDTO>>(dr["privilege_beans"].ToString());
                            if (beans != null && beans.Any())
                            {
                                var bean = beans.First();
                                one.COrder.PrivilegeName = bean != null ? GetPrivilegeName(bean.ID) : "";
                            }
                        }

                        // Columns not read by this query (deliver price, earnest, mark and others)
                        // are set to zero or empty defaults. ComeFrom is converted through
                        // SystemValue.OrderFrom.
                        one.TakeAwayOrder = new TakeAwayOrderDTO
                        {
                            ID = dr["ttid"].ToString(),
                            ActiveArr = dr["active_arr"].ToString(),
                            Address = dr["address"].ToString(),
                            ComeFrom = SystemValue.OrderFrom(dr["come_from"].ToString()),
                            ContectPhone = dr["contect_phone"].ToString(),
                            Created = dr["created"].ToString(),
                            DeliverPrice = 0,
                            DeliverType = dr["deliver_type"].ToString(),
                            Earnest = 0,
                            FengniaoStatus = 0,
                            IsPay = 0,
                            Mark = "",
                            Name = dr["contect_name"].ToString(),
                            OnTime = dr["ontime"].ToString(),
                            Order_Id = one.COrder.ID,
                            PackagePrice = 0,
                            ServerTakeawayOrderId = dr["id_server"].ToString(),
                            ThirdpartId = "",
                            ThirdpartSerial = dr["thirdpart_serial"].ToString(),
                            UserId = 0
                        };
                        one.User = new TakeAwayOrderUserDTO
                        {
                            Name = dr["name"].ToString()
                        };

                        result.OrderDatas.Add(one);
                    }

                    // Worked example: 41 matches with pageSize 20 gives ceil(2.05) = 3 pages. With
                    // 0 matches the result is forced to 1 page. A pageSize of 0 throws a
                    // divide-by-zero here, and the method returns null.
                    int totalCount = int.Parse(ds.Tables[1].Rows[0][0].ToString());
                    int countPage = (int)Math.Ceiling((decimal)totalCount / pageSize);
                    countPage = countPage > 0 ? countPage : 1;//界面计算容易出错，强制为1

                    // PrevPage needs page > 1 and more than one page. NextPage is false on the
                    // last page, for example page 3 of 3. Current is the number of rows on this
                    // page, not the page index.
                    result.PagingData = new PagingDTO
                    {
                        Page = page,
                        Current = result.OrderDatas.Count,
                        Count = totalCount,
                        PrevPage = page > 1 && countPage > 1,
                        NextPage = page < countPage,
                        PageCount = countPage,
                        Order = "COrder.id desc",
                        Limit = pageSize
                    };
                    return result;
                }
                return null;
            }
            catch (Exception ex)
            {
                // An exception yields null, the same as an empty activeArr or an unexpected table
                // count.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, true);
                return null;
            }

        }
        /// <summary>
        /// 查询优惠券方式
        /// </summary>
        /// <param name="privilegeId"></param>
        /// <returns></returns>
        private static string GetPrivilegeName(string privilegeId)
        {
            string sql = "select name from privilege where id=@PrivilegeId ;";
            MySqlParameter[] paras = new MySqlParameter[] {
                new MySqlParameter("@PrivilegeId", MySqlDbType.VarChar) { Value = privilegeId }
            };
            var obj = MySqlHelper.ExecuteScalar(sql.ToString(), paras);
            if (obj != null)
            {
                return obj.ToString();
            }

            return ""; ;
        }
        /// <summary>
        /// 更改隐私号信息
        /// </summary>
        /// <param name="thirdPartId"></param>
        /// <param name="realPhone"></param>
        /// <returns></returns>
        public static string UpdatePrivatePhone(string thirdPartId, string realPhone)
        {
            try
            {
                string sql = "update takeaway_order set contect_phone=@ContactPhone where thirdpart_id=@ThirdpartId ;";
                sql += "select order_id from takeaway_order where thirdpart_id=@ThirdpartId ;";

                MySqlParameter[] paras = new MySqlParameter[] {
                    new MySqlParameter("@ContactPhone", MySqlDbType.String) { Value = realPhone },
                    new MySqlParameter("@ThirdpartId", MySqlDbType.String) { Value = thirdPartId }
                };
                object obj = MySqlHelper.ExecuteScalar(sql.ToString(), paras);
                if (obj != null)
                {
                    return obj.ToString();
                }

                return "";
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs($"隐私号更改异常，UpdatePrivatePhone: {ex.Message}");
                return "";
            }
        }
        /// <summary>
        /// 生成外卖订单结账参数
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="type"></param>
        /// <param name="requestCheckOutSubmitDTO"></param>
        /// <returns></returns>
        public static bool CheckoutParameters(string orderId, string type, out RequestCheckOutSubmitDTO requestCheckOutSubmitDTO)
        {
            // Maps a platform name to its custom pay-type id, which is looked up through
            // PayTypeService only while the cached id is 0. A lookup that returns 0 is retried on
            // the next call. A negative id stays cached and is treated as missing.
            int paypalId = 0;
            string parentPayType = "";
            string parentPayTypeDesc = "自定义";
            switch (type)
            {
                case "meituan":
                    if (SystemValue.MeituanPayTypeId == 0)
                    {
                        SystemValue.MeituanPayTypeId = PayTypeService.GetThirdpartPayTypeId("美团外卖");
                    }
                    if (!(SystemValue.MeituanPayTypeId > 0))
                    {
                        SysLogsManager.Instance.AddLogs($"后台缺乏美团外卖系统级结账方式，或者尚未同步到本地");
                        // A missing platform pay type downgrades the checkout to cash, and "cash"
                        // is also what OrderFrom carries in the request.
                        type = "cash";
                    }
                    else
                    {
                        paypalId = SystemValue.MeituanPayTypeId;
                        parentPayTypeDesc = "美团外卖";
                    }
                    break;
                case "ele":
                case "eleme":
                    if (SystemValue.ElemePayTypeId == 0)
                    {
                        SystemValue.ElemePayTypeId = PayTypeService.GetThirdpartPayTypeId("饿了么外卖");
                    }
                    if (!(SystemValue.ElemePayTypeId > 0))
                    {
                        SysLogsManager.Instance.AddLogs($"后台缺乏饿了么外卖系统级结账方式，或者尚未同步到本地");
                        type = "cash";
                    }
                    else
                    {
                        paypalId = SystemValue.ElemePayTypeId;
                        parentPayTypeDesc = "饿了么外卖";
                    }
                    break;
                case "baidu":
                    if (SystemValue.BaiduPayTypeId == 0)
                    {
                        SystemValue.BaiduPayTypeId = PayTypeService.GetThirdpartPayTypeId("百度外卖");
                    }
                    if (!(SystemValue.BaiduPayTypeId > 0))
                    {
                        SysLogsManager.Instance.AddLogs($"后台缺乏百度外卖系统级结账方式，或者尚未同步到本地");
                        type = "cash";
                    }
                    else
                    {
                        paypalId = SystemValue.BaiduPayTypeId;
                        parentPayTypeDesc = "百度外卖";
                    }
                    break;
            }
            // Any type other than the three platforms (for example "pc") leaves paypalId at 0.
            // CheckType becomes "cash" and the description stays "自定义", while OrderFrom keeps the
            // caller's type.
            parentPayType = paypalId > 0 ? "custom" : "cash";

            requestCheckOutSubmitDTO = new RequestCheckOutSubmitDTO
            {
                CheckType = parentPayType,
                RealPrice = "0",
                CustomPayId = paypalId.ToString(),
                Invoice = "0",
                WipePrice = "0",
                SeatId = "0",
                OrderId = orderId,
                PrivilegeBeans = "",
                ClearSeat = "0",
                OrderFrom = type,
                OrderFromDesc = parentPayTypeDesc
            };

            if (type == "cash")
            {
                requestCheckOutSubmitDTO.RealPrice = "0";

            }
            requestCheckOutSubmitDTO.UniteCustom = "";
            requestCheckOutSubmitDTO.UniteCash = "0";
            requestCheckOutSubmitDTO.IsUseMember = "F";
            requestCheckOutSubmitDTO.IsUsePrivilegeBeans = "F";
            requestCheckOutSubmitDTO.IsUseVoucher = "F";
            requestCheckOutSubmitDTO.IsUseCashCoupon = "F";
            // The staff id is looked up on every call. The method itself has no failure path and
            // always returns true.
            requestCheckOutSubmitDTO.StaffId = EmployeeService.GetStaffId();
            return true;
        }

        /// <summary>
        /// 获取第三方平台从字段获取订单来源
        /// </summary>
        /// <param name="thirdPartyFrom">数据服务返回值</param>
        /// <returns></returns>
        public static FromEnum GetThirdPartyOrderFrom(string thirdPartyFrom)
        {
            // "eleme" and "ele" both map to ele. Any unrecognized or null value falls back to pc.
            switch (thirdPartyFrom)
            {
                case "meituan":
                    return FromEnum.meituan;
                case "eleme":
                case "ele":
                    return FromEnum.ele;
                case "baidu":
                    return FromEnum.baidu;

            }
            return FromEnum.pc;
        }

        /// <summary>
        /// 根据饿了么serverOrderId获取外卖状态
        /// </summary>
        /// <param name="elemeServerOrderId">饿了么外卖serverOrderId</param>
        /// <returns></returns>
        public static string GetElemeOrderStatus(string elemeServerOrderId)
        {
            try
            {
                string queryStatus = $"token={SystemValue.Token}&device_sid={ConfigManager.Instance.Config.GUID}&order_id={elemeServerOrderId}";
                // Falls back to a fixed default host when CloudIp is unset, and passes 0 as the
                // timeout, unlike GetTakeawayNeworder.
                string cloudIP = string.IsNullOrEmpty(GlobalConfig.Instance.CloudIp) ? "https://api.cloud.example" : GlobalConfig.Instance.CloudIp;
                string url = $"{cloudIP}/{UrlPathInfo.Instance.QueryElemeStatus}";
                JObject jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, queryStatus, 0);
                OpenPlatformStatusQuery result = JsonConvert.DeserializeObject<OpenPlatformStatusQuery>(jobj.ToString());
                // An empty string covers no status, an unparseable reply and exceptions alike.
                // Unlike the Meituan variant, this method does not log the raw reply on a missing
                // status.
                if (result != null && result.Data != null && !string.IsNullOrEmpty(result.Data.Status))
                {
                    return result.Data.Status;
                }

                return "";
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs($"GetElemeOrderStatus状态查询失败：{ex.Message}");
                return "";
            }
        }

        public static string GetMeituanOrderStatus(string meidaServerOrderId)
        {
            try
            {
                string queryStatus = $"token={SystemValue.Token}&device_sid={ConfigManager.Instance.Config.GUID}&order_id={meidaServerOrderId}";
                string cloudIP = string.IsNullOrEmpty(GlobalConfig.Instance.CloudIp) ? "https://api.cloud.example" : GlobalConfig.Instance.CloudIp;
                string url = $"{cloudIP}/{UrlPathInfo.Instance.QueryMeituanStatus}";
                JObject jobj = HttpBaseHelper.Instance.GetRequestJObjectSync(url, queryStatus, 0);
                OpenPlatformStatusQuery result = JsonConvert.DeserializeObject<OpenPlatformStatusQuery>(jobj.ToString());
                if (result != null && result.Data != null && !string.IsNullOrEmpty(result.Data.Status))
                {
                    return result.Data.Status;
                }
                // The raw cloud reply is logged so that a missing status can be examined, and the
                // caller receives "".
                SysLogsManager.Instance.AddLogs($"meituan状态查询失败，返回值：{jobj.ToString()}");
                return "";
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs($"GetMeituanOrderStatus状态查询失败：{ex.Message}");
                return "";
            }
        }
        /// <summary>
        /// 查询外卖状态
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns></returns>
        public static Tuple<string, string> GetTakeawayStatus(string serverId)
        {
            // The subquery resolves the local c_order id from the cloud server id. No try/catch is
            // present, so database errors, including more than one c_order row sharing that
            // server_id, reach the caller.
            var sqlTk = @"select order_id,active_arr from takeaway_order where order_id = (select id from c_order where server_id=@ServerId);";
            MySqlParameter[] paras = new MySqlParameter[] {
                new MySqlParameter("@ServerId", MySqlDbType.VarChar) { Value = serverId }
            };
            DataSet dstk = MySqlHelper.ExecuteDataSet(sqlTk.ToString(), paras);
            if (dstk != null && dstk.Tables.Count > 0)
            {
                foreach (DataRow drres in dstk.Tables[0].Rows)
                {
                    // Returns (order_id, active_arr) from the first row, or two empty strings when
                    // there is no match.
                    return new Tuple<string, string>(drres[0].ToString(), drres[1].ToString());

                }
            }
            return new Tuple<string, string>("", "");

        }
    }
}
