/*
 * Checks a code against a remote service. The code is sent as the query string of a GET to the
 * dcb/DcbSeat/checkedCode route under the configured base URL, and the boolean "result" field of
 * the JSON reply is read. No reply, a false result and an exception are each logged and give
 * false.
 */
using System;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.SqlServiceHelper.Services
{
    public class DcbService
    {

        /// <summary>
        /// 验证点餐宝鉴权码
        /// </summary>
        public static bool IsDcbFactoryNumberExist(string factoryNo)
        {
            try
            {
                string routeUrl = string.Format("{0}{1}", UrlPathInfo.Instance.UrlBasePath, "dcb/DcbSeat/checkedCode");
                JObject result = HttpBaseHelper.Instance.GetRequestJObjectSync(routeUrl, "code=" + factoryNo);
                if (result == null)
                {
                    SysLogsManager.Instance.AddError("点餐宝验证失败,jObject==null：" + factoryNo, "点餐宝");
                    return false;
                }
                // A missing "result" key yields a null token, which Convert.ToBoolean turns into
                // false rather than throwing.
                bool isok = Convert.ToBoolean(result["result"]);
                if (!isok)
                {
                    SysLogsManager.Instance.AddError(string.Format("点餐宝验证：{0}，{1}", factoryNo,result), "点餐宝验证");
                }

                return isok;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(string.Format("点餐宝验证({0})：{1}", factoryNo, ex.Message), "点餐宝验证");
                return false;
            }
        }

    }
}
