/*
 * Sends a synchronous request and, based on the reply's result field, calls a success or a failure
 * callback, optionally parsing the data field into T first.
 */
using System;
using Newtonsoft.Json.Linq;
using LorveZo.Tool.Extension;
using LorveZo.Tool.JsonConvertTool;

namespace LorveZo.WpfClient.Transport.ClientService {
    public static class HttpApiHelper {
        public static void Respond<T>(string url, string parameters, Action<T> successAction, Action failAction = null) where T : class {
            RespondOnRequest(url, parameters, jobj => {
                var result = SingleJsonConvertHelper.Instance.ConvertToJson<T>(jobj["data"].ToString());
                // A reply whose data parses to null calls neither callback.
                if (result != null) {
                    successAction(result);
                }
            }, failAction);
        }

        public static void Respond(string url, string parameters, Action successAction, Action failAction) {
            RespondOnRequest(url, parameters, j => successAction(), failAction);
        }

        private static void RespondOnRequest(string url, string parameters, Action<JObject> successAction, Action failAction) {
            var httpResult = HttpBaseHelper.Instance.GetRequestJObjectSync(url, parameters, 0);
            var result = httpResult["result"].ToString();
            // Success needs the result token's text to be exactly True, which is how a JSON
            // boolean prints; any other text, or a null successAction, goes to failAction.
            if (result == "True" && successAction != null) {
                successAction(httpResult);
            }
            else {
                failAction.DoSafely();
            }
        }
    }
}
