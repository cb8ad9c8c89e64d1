/*
 * Serves user records and the login flow over a repository of UserEntity rows, mapping between
 * entities and UserDto with AutoMapper maps that the constructor registers. The query and write
 * methods catch every exception, log it, and report failure through a BaseDto flag and message or
 * through a null result. Login first decides whether the caller is the master or a slave by
 * comparing the remote address of the incoming WCF call with this host's first DNS address. It
 * then either asks the cloud login API or, on a slave with a stored account, compares the stored
 * password. A successful cloud login builds a UserDto from the response, checks that the device's
 * other users belong to the same merchant, inserts or updates the row by email, and marks those
 * other logged-in users as logged out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using AutoMapper;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using PagedList;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core;
using LorveZo.Service.Repository;
using LorveZo.Service.Core.Helpers;
using LorveZo.Service.Core.CloudServiceDto;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// Inherits the Repository that every data method below uses from
    /// BaseService&lt;UserEntity&gt;.
    /// </summary>
    public class UserService : BaseService<UserEntity>
    {
        /// <summary>
        /// The context argument, which may be null, is passed to the base service unchanged.
        /// </summary>
        public UserService(DbContext dbContext = null)
            : base(dbContext)
        {
            // The maps are registered through the static Mapper API on every construction, so the
            // Map calls below can convert in both directions.
            Mapper.CreateMap<UserEntity, UserDto>();
            Mapper.CreateMap<UserDto, UserEntity>();
        }

        #region 对UserEntity操作

        /// <summary>
        /// 按条件查询所有UserEntity
        /// </summary>
        /// <param name="userCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<UserDto>> QueryUser(UserCondDto userCondDto)
        {
            // When the condition is null, this object is returned untouched: it has no Result and
            // IsSuccess keeps its default.
            BaseDto<PageDto<UserDto>> returnVal = new BaseDto<PageDto<UserDto>>();
            try
            {
                if (userCondDto != null)
                {
                    // Filters are composed on this query, and nothing reaches the database until
                    // paging runs.
                    var query = Repository.Query();

                    //组合查询条件
                    if (!string.IsNullOrEmpty(userCondDto.UserName))
                    {
                        // The UserName condition is matched exactly against the Email column, and
                        // an empty name applies no filter.
                        query = query.Where(q => q.Email == userCondDto.UserName);
                    }

                    // Entity Framework needs an ordering before the Skip that paging performs.
                    // PagedList pages are 1-based, so with PageSize 10 and 25 matching rows, page
                    // 2 holds rows 11 to 20 and PageCount is 3.
                    var qrylist = query.OrderBy(o => o.Id).ToPagedList(userCondDto.CurrentPageIndex, userCondDto.PageSize);

                    returnVal.IsSuccess = true;
                    PageDto<UserDto> dto = new PageDto<UserDto>
                    {
                        ToalPage = qrylist.PageCount,
                        CurrentPageIndex = qrylist.PageNumber,
                        PageSize = qrylist.PageSize,
                        TotalItem = qrylist.TotalItemCount,
                        Items = new List<UserDto>()
                    };
                    // Each entity on the current page is mapped one by one into Items, and the
                    // page counts above come from the paged list rather than from Items.
                    qrylist.ToList().ForEach(c => dto.Items.Add(Mapper.Map<UserDto>(c)));
                    returnVal.Result = dto;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and the caller gets IsSuccess false with this message
                // instead of the exception.
                string message = "查询User列表出错";
                LogHelper.Instance.LogError(message, ex);
                returnVal.IsSuccess = false;
                returnVal.Message = message;
            }
            return returnVal;
        }

        /// <summary>
        /// 单条条件查询UserEntity
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public UserDto QueryUserByUserName(string userName)
        {
            UserDto returnVal = null;
            try
            {
                // AsNoTracking returns a detached entity, which is enough because UpdateUser later
                // maps the DTO into a new entity anyway.
                var query = Repository.GetDbSet().AsNoTracking();
                if (!string.IsNullOrEmpty(userName))
                {
                    // The trimmed name is compared with Email, and the first matching row is used.
                    // A null or empty name skips the query and returns null.
                    var entity = query.FirstOrDefault(q => q.Email == userName.Trim());
                    returnVal = Mapper.Map<UserDto>(entity);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("根据帐号查询数据库出错", ex);
            }
            return returnVal;
        }

        /// <summary>
        /// 单条条件查询UserEntity
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public UserDto QueryUserByUserID(string userId)
        {
            UserDto returnVal = null;
            try
            {
                // This lookup uses the set directly, without AsNoTracking.
                var query = Repository.GetDbSet();
                if (!string.IsNullOrEmpty(userId))
                {
                    var entity = query.FirstOrDefault(q => q.User_id == userId);
                    // When no row has this User_id, null is returned before any mapping.
                    if (entity == null)
                        return returnVal;
                    returnVal = Mapper.Map<UserDto>(entity);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("根据帐号查询数据库出错", ex);
            }
            return returnVal;
        }

        /// <summary>
        /// 单条条件查询UserEntity
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<UserDto> QueryUserByExceptUserId(string deviceId, string userId)
        {
            // Callers must check for null: it is returned when either argument is empty, when the
            // device has no other user, or on error, and an empty list is never returned.
            List<UserDto> returnVal = null;
            try
            {
                var query = Repository.Query();
                if (!string.IsNullOrEmpty(deviceId) && !string.IsNullOrEmpty(userId))
                {
                    // Selects users on the same device whose User_id differs. For example, if
                    // device D holds users A and B, asking with A returns [B].
                    var entity = query.Where(q => q.User_id != userId && q.Device_sid == deviceId);
                    // Count runs one database query and ToList runs a second one, and the list is
                    // only created when the count is positive.
                    if (entity.Count() > 0)
                    {
                        returnVal = new List<UserDto>();
                        entity.ToList().ForEach(m => returnVal.Add(Mapper.Map<UserDto>(m)));
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("获取该设备在线且非userId的用户（保证一个只有一个用户登录）出错", ex);
            }

            return returnVal;
        }

        /// <summary>
        /// 更新UserEntity
        /// </summary>
        /// <param name="userDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateUser(UserDto userDto)
        {
            BaseDto<int> returnVal = new BaseDto<int>();
            try
            {
                // The DTO becomes a new entity that the repository updates by Id, so the DTO's Id
                // must name an existing row.
                var entity = Mapper.Map<UserEntity>(userDto);
                Repository.Update(entity, e => e.Id);

                // Success means SaveChanges reported at least one affected row. Zero rows gives
                // IsSuccess false with no message.
                returnVal.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "更新User出错";
                LogHelper.Instance.LogError(message, ex);
                returnVal.IsSuccess = false;
                returnVal.Message = message;
            }
            return returnVal;
        }

        /// <summary>
        /// 更新UserEntity的属性
        /// </summary>
        /// <param name="userDto"></param>
        /// <param name="updateColumns"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateUser(UserDto userDto, string[] updateColumns)
        {
            BaseDto<int> returnVal = new BaseDto<int>();
            try
            {
                var entity = Mapper.Map<UserEntity>(userDto);
                // Only the listed columns are updated, again matched by Id.
                Repository.Update(entity, updateColumns, e => e.Id);

                returnVal.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "更新User出错";
                LogHelper.Instance.LogError(message, ex);
                returnVal.IsSuccess = false;
                returnVal.Message = message;
            }
            return returnVal;
        }

        /// <summary>
        /// 插入UserEntity
        /// </summary>
        /// <param name="userDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertUser(UserDto userDto)
        {
            BaseDto<int> returnVal = new BaseDto<int>();
            try
            {
                var entity = Mapper.Map<UserEntity>(userDto);
                // The insert is only written when SaveChanges runs on the next line.
                Repository.Insert(entity);
                returnVal.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "添加User出错";
                LogHelper.Instance.LogError(message, ex);
                returnVal.IsSuccess = false;
                returnVal.Message = message;
            }
            return returnVal;
        }

        /// <summary>
        /// 根据指定Id删除UserEntity
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteUser(int id)
        {
            BaseDto<int> returnVal = new BaseDto<int>();
            try
            {
                // A stub entity that carries only the Id is passed to Delete, so the row is not
                // read first.
                Repository.Delete(new UserEntity() { Id = id });
                returnVal.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "删除User出错";
                LogHelper.Instance.LogError(message, ex);
                returnVal.IsSuccess = false;
                returnVal.Message = message;
            }
            return returnVal;
        }

        /// <summary>
        /// 根据指定条件删除UserEntity
        /// </summary>
        /// <param name="userCondDto"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteUser(UserCondDto userCondDto)
        {
            BaseDto<int> returnVal = new BaseDto<int>();
            try
            {
                returnVal.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "删除User出错";
                LogHelper.Instance.LogError(message, ex);
                returnVal.IsSuccess = false;
                returnVal.Message = message;
            }
            return returnVal;
        }
        #endregion

        #region 登录专用
        /// <summary>
        /// 检查用户登录信息
        /// </summary>
        /// <param name="userCond">用户登录的信息</param>
        /// <returns>返回根据文档设计的信息</returns>
        public BaseDto<UserDto> Login(UserCondDto userCond)
        {
            BaseDto<UserDto> returnVal = new BaseDto<UserDto>();
            //方法中共分为三步处理：
            /*
             * 连接本地数据库
             * 请求云平台端
             * 将信息保存到本地数据库*/
            try
            {
                string masterIp;
                string internalIp;
                // Working out master or slave also produces the two IP addresses, which are stored
                // in the condition before either login path reads them for the cloud request.
                bool isMaster = CheckMasterOrSlave(out masterIp, out internalIp);
                userCond.MasterIp = masterIp;
                userCond.IntranetIp = internalIp;

                //判断是否为主机
                if (isMaster)
                {
                    // The master always authenticates against the cloud service, even when a local
                    // row exists.
                    LoginServer(userCond, returnVal, isMaster);
                }
                else
                {
                    // The slave looks up its local copy by email, and UserName holds the email.
                    var d = QueryUserByUserName(userCond.UserName);
                    //从本地数据查询如果存在
                    if (d != null)
                    {
                        // This is a plain string comparison. On a mismatch returnVal gets no
                        // Result and no message, and the cloud is not asked.
                        if (d.Pwd == userCond.Password)
                        {
                            returnVal.IsSuccess = true;
                            returnVal.Result = d;
                        }
                    }

                    //如果不存在则查询云端服务，如果云端服务存在则写入到本地数据库中。                        
                    else
                    {
                        // A slave falls back to the cloud only when no local row exists, and the
                        // cloud path then stores the new row.
                        LoginServer(userCond, returnVal, isMaster);
                    }

                }
            }
            catch (Exception ex)
            {
                returnVal.IsSuccess = false;
                // Exceptions that escape LoginServer end here with an empty message.
                returnVal.Message = "";
                LogHelper.Instance.LogError("登录本地服务错误", ex);
            }

            return returnVal;
        }

        /// <summary>
        /// 登录服务器
        /// </summary>
        /// <param name="userCond"></param>
        /// <param name="returnVal"></param>
        /// <param name="isMaster"></param>
        private void LoginServer(UserCondDto userCond, BaseDto<UserDto> returnVal, bool isMaster)
        {
            //第二步、连接云端
            BaseCSDto<UserJson> csResult = LoginCloudServer(userCond);
            // LoginCloudServer returns null when the HTTP call or the JSON parsing failed, because
            // it logs and swallows those errors.
            if (csResult == null)
            {
                returnVal.IsSuccess = false;
                returnVal.Message = "登录云服务错误";
            }
            else
            {
                //如果有返回信息，则
                if (!csResult.result)
                {
                    returnVal.IsSuccess = false;
                    // When the cloud rejects the login, its own message is passed to the caller.
                    returnVal.Message = csResult.msg;
                }
                else
                {
                    LogHelper.Instance.LogSysInfo(string.Format("请求deviceId:{0}", userCond.DeviceId));
                    //把返回的值信到Result.
                    returnVal.Result = new UserDto();
                    returnVal.Result.User_id = csResult.data.User.id;
                    returnVal.Result.Name = csResult.data.User.name;
                    // int.Parse throws on a null or non-numeric field. The exception leaves
                    // LoginServer and reaches Login's catch, which reports failure with an empty
                    // message.
                    returnVal.Result.Main_user_id = int.Parse(csResult.data.User.main_user_id);
                    returnVal.Result.Engine_id = int.Parse(csResult.data.User.engine_id);
                    returnVal.Result.Master_id = csResult.data.User.master_id;
                    returnVal.Result.Cmerchant_name = csResult.data.merchant_name;
                    returnVal.Result.Cmerchant_tel = csResult.data.cmerchant_tel;
                    returnVal.Result.Is_merchant_free = int.Parse(csResult.data.is_merchant_free);
                    returnVal.Result.Industry_id = csResult.data.industry_id;
                    // These flags are reset to 0, and Is_login becomes 1 only after the
                    // basic-information check below passes.
                    returnVal.Result.Is_logout = 0;
                    returnVal.Result.Is_login = 0;
                    returnVal.Result.Is_seat_active_change = 0;
                    returnVal.Result.Is_remember = 0;
                    returnVal.Result.Is_autologin = 0;
                    // The helper's time value is stored as a long in Update_time.
                    returnVal.Result.Update_time = (long)Util.ConvertDateTimeInt(DateTime.Now);
                    returnVal.Result.Shop = csResult.data.shop;//店铺特征，就是通过特征识别身份
                    returnVal.Result.Pwd = userCond.Password;
                    returnVal.Result.Device_sid = userCond.DeviceId;
                    returnVal.Result.Email = userCond.UserName;
                    returnVal.Result.Version = userCond.Version;
                    returnVal.Result.Kernel = userCond.Kernal;
                    // The token is stored URL-encoded, so later readers get the encoded form.
                    returnVal.Result.Token = Util.UrlEncode(csResult.data.token);
                    returnVal.Result.Merchant_name = csResult.data.merchant_name;
                    returnVal.Result.Domain = csResult.data.domain;
                    returnVal.Result.Support_tel = csResult.data.support_tel;

                    //查询此台设备正在登录的用户
                    var onlineUser = QueryUserByExceptUserId(returnVal.Result.Device_sid, returnVal.Result.User_id);
                    // Only a slave checks that the device's other users share this Master_id, and
                    // only the first of them is compared. For example, a stored user with
                    // Master_id m1 and a new login with m2 is rejected before any database write.
                    if (!isMaster && onlineUser != null && onlineUser.Count > 0)
                    {
                        //如果不是主机，则取出在线用户判断是否是该商户下的
                        var firstOnlineUser = onlineUser.FirstOrDefault();
                        if (firstOnlineUser != null && firstOnlineUser.Master_id != returnVal.Result.Master_id)
                        {
                            returnVal.IsSuccess = false;
                            returnVal.Message = "请登录同个商户下的用户！";
                            return;
                        }
                    }

                    // An empty Master_id, User_id or Device_sid fails the login and is logged, and
                    // nothing is written.
                    if (string.IsNullOrEmpty(returnVal.Result.Master_id) || string.IsNullOrEmpty(returnVal.Result.User_id) || string.IsNullOrEmpty(returnVal.Result.Device_sid))
                    {
                        returnVal.IsSuccess = false;
                        returnVal.Message = "用的基础信息不正确！";
                        LogHelper.Instance.LogError(string.Format("用户的基础信息错误：Master_id：{0} User_id：{1} Device_sid：{2}", returnVal.Result.Master_id, returnVal.Result.User_id, returnVal.Result.Device_sid));
                    }
                    else
                    {
                        returnVal.IsSuccess = true;
                        returnVal.Result.Last_login_time = DateTime.Now;
                        returnVal.Result.Is_login = 1;
                        //设置好数据后写入数据库
                        var user = QueryUserByUserName(userCond.UserName);
                        if (user != null)
                        {
                            if (csResult.result)
                            {
                                // The stored row's Id is set aside and restored after Result's
                                // values are copied in, so the update stays keyed on the existing
                                // row whatever the copy does to Id.
                                int tId = user.Id;
                                Util.TransSourceToDes(returnVal.Result, user);
                                user.Id = tId;
                                user.Update_time = (long)Util.ConvertDateTimeInt(DateTime.Now);
                                user.Ip = userCond.IntranetIp;
                                UpdateUser(user);
                                returnVal.IsSuccess = true;
                                // The caller gets the stored row, which carries its database Id
                                // and the intranet IP.
                                returnVal.Result = user;
                            }
                            else
                            {
                                returnVal.IsSuccess = false;
                                returnVal.Message = "密码不正确！！";
                            }
                        }
                        else
                        {
                            // A first login for this email inserts Result as a new row, and Result
                            // is returned as it was built.
                            InsertUser(returnVal.Result);
                        }

                        //修改当前设备中正在登录的用户，把状态改为未登录
                        if (onlineUser != null)
                        {
                            // Other users still flagged Is_login 1 are switched to 0 and fully
                            // updated by Id. For example, if B is logged in on device D and A logs
                            // in there, B is set to 0. This runs for the master as well as a
                            // slave.
                            var loginedUser = onlineUser.Where(l => l.Is_login == 1);
                            foreach (UserDto u in loginedUser)
                            {
                                u.Is_login = 0;
                                UpdateUser(u);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 增量的方式获取数据
        /// </summary>
        private void DownloadData()
        {

        }
        /// <summary>
        /// 登录云服务器
        /// </summary>
        /// <param name="userCond"></param>
        private BaseCSDto<UserJson> LoginCloudServer(UserCondDto userCond)
        {
            BaseCSDto<UserJson> returnVal = null;

            try
            {
                // The posted form fields come from the condition, including the IPs that Login
                // set, plus one constant field.
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("email", userCond.UserName);
                dic.Add("password", userCond.Password);
                dic.Add("device_sid", userCond.DeviceId);
                dic.Add("version", userCond.Version);
                dic.Add("kernel", userCond.Kernal);
                dic.Add("from", "csharpphp");
                dic.Add("domain", userCond.Domain);
                dic.Add("master_ip", userCond.MasterIp);
                dic.Add("intranet_ip", userCond.IntranetIp);

                // The endpoint comes from the global configuration.
                string apiUrl = GlobalConfig.Instance.LoginApi;
                // A failure in the post, in reading the response or in deserializing is caught
                // below and leaves the result null.
                string postUrlResult = HttpHelper.GetResponseString(HttpHelper.CreatePostHttpResponse(apiUrl, dic, null));
                returnVal = JsonHelper.JsonDeserialize<BaseCSDto<UserJson>>(postUrlResult);

            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("登录云服务错误", ex);
            }

            return returnVal;
        }

        /// <summary>
        /// 返回主机Ip,返回值判断是否为主机
        /// </summary>
        /// <param name="masterIp"></param>
        /// <param name="internalIp"></param>
        /// <returns></returns>
        private bool CheckMasterOrSlave(out string masterIp, out string internalIp)
        {
            bool isMaster = false;
            // The remote address of the current WCF call is compared with this host's first DNS
            // address.
            string requestIP = GetClientIp();
            string localIp = GetLocalIp();
            LogHelper.Instance.LogSysInfo(string.Format("requstIP:{0} localIp:{1}", requestIP, localIp));

            if (localIp == "::1" || localIp == "0.0.0.0")
                localIp = "127.0.0.1";
            // A loopback caller runs on this machine, so it is the master, and both output IPs
            // become the local address.
            if (requestIP == "::1" || requestIP == "0.0.0.0" || requestIP == "127.0.0.1")
            {
                requestIP = "127.0.0.1";
                isMaster = true;
                masterIp = internalIp = localIp;
                return isMaster;
            }


            if (requestIP == localIp)
            {
                isMaster = true;
                masterIp = internalIp = requestIP;
            }
            else
            {
                masterIp = localIp;
                internalIp = requestIP;
            }

            return isMaster;
        }

        /// <summary>
        /// 获取当前请求的IP
        /// </summary>
        /// <returns></returns>
        private string GetClientIp()
        {
            // OperationContext.Current is set only while a WCF operation is running, so this
            // method works only inside a service call.
            OperationContext context = OperationContext.Current;
            MessageProperties properties = context.IncomingMessageProperties;
            // The as cast yields null when the property is missing or of another type.
            RemoteEndpointMessageProperty endpoint = properties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
            return endpoint.Address;
        }

        ///   <summary>
        ///   取本机内网IP地址
        ///   </summary>
        ///   <returns>本机IP地址</returns>
        private string GetLocalIp()
        {
            string hostName = Dns.GetHostName();
            IPHostEntry ipHostEntry = Dns.GetHostByName(hostName);
            // Only the first resolved address is used, so on a host with several addresses this
            // choice decides the master comparison.
            IPAddress ip = ipHostEntry.AddressList[0];
            return ip.ToString();
        }

        #endregion

        /// <summary>
        /// Returns the first user flagged as logged in on the device, or null when there is none.
        /// The untracked projection fills only the listed fields, and the rest, such as Pwd and
        /// Email, keep their defaults.
        /// </summary>
        public UserDto GetCurrentUser(string device_sid)
        {
            var Query =
                Repository.GetDbSet().AsNoTracking().Where(p => p.Is_login == 1 && p.Device_sid == device_sid).Select(
                    p =>
                    new UserDto()
                    {
                        Id = p.Id,
                        User_id = p.User_id,
                        Master_id = p.Master_id,
                        Token = p.Token,
                        Device_sid = p.Device_sid,
                        Name = p.Name,
                        Domain = p.Domain,
                        Cmerchant_name = p.Cmerchant_name,
                        Cmerchant_tel = p.Cmerchant_tel,
                        Version = p.Version,
                        Kernel = p.Kernel,
                        Main_user_id = p.Main_user_id
                    }).FirstOrDefault();
            return Query;
        }
    }
}
