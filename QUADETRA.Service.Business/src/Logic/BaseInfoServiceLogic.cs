/*
 * Groups user, role and permission lookups, a mobile verification-code request to a remote HTTP
 * API, and a database start-up routine. Lookups forward to ServiceFactory.Intance services.
 * GetValidCode calls RequestValidCodeServer, which posts form fields to the configured URL and
 * parses the JSON reply. InitEFDB opens a "defaultConnectDB" context, generates Entity Framework
 * mapping views, can rebuild the factory, and then runs one user query. The class has no shared
 * instance, so callers construct it.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Helpers;
using PagedList;
using System;
using System.Linq;
using System.Collections.Generic;
using LorveZo.Service.Core.CloudServiceDto;
using LorveZo.Service.Repository;
using System.Data.Entity;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.Service.Business.Logic
{
    public class BaseInfoServiceLogic
    {
        public UserDto QueryUserByUserName(string userName)
        {
            return ServiceFactory.Intance.UserServiceObj.QueryUserByUserName(userName);
        }

        /// <summary>
        /// 获取用户角色TBADMINERS
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public BaseDto<AdminersDto> GetAdminersDto(int userId)
        {
            return ServiceFactory.Intance.AdminersServiceObj.QueryAdminers(userId);
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <param name="validCodeCondDto"></param>
        /// <returns></returns>
        public BaseDto<int> GetValidCode(BaseCondDto<ValidCodeCondDto> validCodeCondDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            // IsSuccess is set to true up front and never cleared. A null reply, or one whose
            // result flag is false, leaves Result at 0, so 0 means no code came back. Transport or
            // parse errors instead arrive as exceptions from RequestValidCodeServer.
            result.IsSuccess = true;

            BaseCSDto<ValidCodeCSDto> serverResult = RequestValidCodeServer(validCodeCondDto);
            if (serverResult != null && serverResult.result)
            {
                result.Result = serverResult.data.code;
            }
            return result;
        }

        /// <summary>
        /// 请求远程服务器验证码
        /// </summary>
        /// <param name="validCodeCondDto"></param>
        /// <returns></returns>
        private BaseCSDto<ValidCodeCSDto> RequestValidCodeServer(BaseCondDto<ValidCodeCondDto> validCodeCondDto)
        {
            BaseCSDto<ValidCodeCSDto> result = null;
            try
            {
                Dictionary<string, string> p = new Dictionary<string, string>();
                p.Add("token", validCodeCondDto.Token);
                p.Add("device_sid", validCodeCondDto.DeviceId);
                p.Add("moblie", validCodeCondDto.Param.Moblie);
                // Form values are strings, so the member flag is sent as "1" for a member and "0"
                // otherwise.
                p.Add("is_member", validCodeCondDto.Param.IsMember?"1":"0");
                p.Add("from", validCodeCondDto.Param.From);

                // 获得服务器返回的验证码
                string apiUrl = GlobalConfig.Instance.ValidCodeApi;
                // The response body is read as a string and then deserialized into
                // BaseCSDto<ValidCodeCSDto>. Any exception from posting, reading or parsing goes
                // to the catch below.
                string resultCSJson = HttpHelper.GetResponseString(HttpHelper.CreatePostHttpResponse(apiUrl, p, null));
                LogHelper.Instance.LogSysInfo("已从云端获取验证码应答");
                result = JsonHelper.JsonDeserialize<BaseCSDto<ValidCodeCSDto>>(resultCSJson);
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("从云端获取验证码错误", ex);
                // The error is logged and then rethrown. GetValidCode does not catch it, so the
                // exception reaches the caller.
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 获取用户功能权限信息
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="alias">userId User和userName User中的一项不为空即可</param>
        /// <returns></returns>
        public BaseDto<List<UserFeaturesDto>> GetUserFeatureInfo(int userId, string alias = "")
        {
            return ServiceFactory.Intance.UserFeaturesServiceObj.QueryUserFeaturesInfo(userId, alias);
        }

        public void InitEFDB(bool rebuildFactory = false)
        {
            try
            {
                using (DbContext dbContext = DbContextFactory.Instance.CreateContext("defaultConnectDB"))
                {
                    var objectContext = ((System.Data.Entity.Infrastructure.IObjectContextAdapter)dbContext).ObjectContext;
                    // Casting to StorageMappingItemCollection for the CSSpace mapping gives access
                    // to GenerateViews. That call builds the mapping views for all entity sets at
                    // once, instead of Entity Framework producing them on first use.
                    var mappingCollection = (System.Data.Entity.Core.Mapping.StorageMappingItemCollection)objectContext.MetadataWorkspace.GetItemCollection(System.Data.Entity.Core.Metadata.Edm.DataSpace.CSSpace);
                    // The error list is created inline and not kept, so no errors it collects are
                    // examined afterwards.
                    mappingCollection.GenerateViews(new List<System.Data.Entity.Core.Metadata.Edm.EdmSchemaError>());
                }

                if (rebuildFactory)
                {
                    // The rebuild happens after view generation and before the user query, so the
                    // query below goes through the rebuilt factory.
                    ServiceFactory.ReBuildFactory();
                }

                UserService userService = ServiceFactory.Intance.UserServiceObj;
                // The returned user is discarded. This last step runs a real query for ID "1"
                // through the factory's user service.
                userService.QueryUserByUserID("1");
            }
            catch (Exception er)
            {
                throw er;
            }
        }
    }
}
