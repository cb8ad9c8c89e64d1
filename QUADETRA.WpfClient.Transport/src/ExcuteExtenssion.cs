/*
 * Wraps the client's synchronous HTTP helper with typed request and reply handling for view models
 * and DTOs. Each Excute overload either serializes a request or takes a raw parameter string, then
 * calls HttpBaseHelper.Instance.GetRequestJObjectSync and reads the reply's result, msg and data
 * fields. It returns the parsed object, a copy mapped through AutoMapper, or a freshly constructed
 * default. ExecuteRequest subscribes to an observable request, toggles the view model's
 * IsShowWaiting around it on the UI dispatcher, and sends the reply or any exception to callbacks.
 * GetRoomData builds the hall room list from the ScreenMainInit reply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Automation;
using AutoMapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.TraceManager;

namespace LorveZo.WpfClient.Transport.ClientService {
    /// <summary>
    /// 服务调用扩展
    /// </summary>
    public static class ExcuteExtenssion {
        /// <summary>
        /// 服务请求并处理各种异常情况
        /// </summary>
        /// <typeparam name="T">Json String 返回值类型</typeparam>
        /// <param name="viewModel">视图模型</param>
        /// <param name="requestObservable">请求的可观察对象（无法停止请求，仅仅是不响应而已）</param>
        /// <param name="onSuccess">最终处理数据方法</param>
        public static void ExecuteRequest<T>(this ScViewModelBase viewModel, IObservable<T> requestObservable, Action<T> onSuccess) {
            // Any exception from the request or from onSuccess is shown as a message through
            // HttpBaseHelper, with an empty second argument.
            ExecuteRequest(viewModel, requestObservable, onSuccess, exception => {
                HttpBaseHelper.Instance.ShowMessage(exception.Message, "");
            });
        }


        /// <summary>
        /// 窗口显示最小时长
        /// </summary>
        private static readonly TimeSpan WaitingShowWindowTime = TimeSpan.FromSeconds(0.5);
        /// <summary>
        /// 服务请求并处理各种异常情况
        /// </summary>
        /// <typeparam name="T">Json String 返回值类型</typeparam>
        /// <param name="viewModel">视图模型</param>
        /// <param name="requestObservable">请求的可观察对象（无法停止请求，仅仅是不响应而已）</param>
        /// <param name="onSuccess">最终处理数据方法</param>
        /// <param name="onError">处理异常方法</param>
        private static void ExecuteRequest<T>(this ScViewModelBase viewModel,
                                               IObservable<T> requestObservable,
                                               Action<T> onSuccess,
                                               Action<Exception> onError) {
            // Emits false at once and true after WaitingShowWindowTime, so the waiting indicator
            // is only considered after a request has been pending for half a second.
            var timerObservable = Observable.Timer(WaitingShowWindowTime)
                                            .Select(c => new Value<bool>(true))
                                            .StartWith(new Value<bool>(false));

            // Declared before assignment so the subscriber lambda can capture it and dispose its
            // own subscription once a reply or failure arrives; the null checks cover a callback
            // that runs before Subscribe has returned.
            var result = (IDisposable)null;

            result = timerObservable
                .CombineLatest(requestObservable.StartWith(default(T)), (time, request) => {
                    if (request != null) {
                        return new Value<bool, T>(false, request);
                    }
                    return new Value<bool, T>(time.IsShowWaitingForm, request);
                })
                .ObserveOn(Application.Current.Dispatcher) //保证在主UI线程进行数据绑定
                .Subscribe(respondData => {
                    try {
                        //做些处理以后替换数据
                        if (respondData.IsShowWaitingForm && respondData.Result == null) {
                            // Reached at the timer tick while no reply has arrived; the
                            // subscription stays open for the reply.
                            viewModel.IsShowWaiting = true;
                            return;
                        }

                        // A null result with the flag false is the initial combined value, so it
                        // is ignored.
                        if (respondData.Result == null) {
                            return;
                        }

                        // Disposing ends the timer and the combined stream, so onSuccess runs once
                        // and any further values from the request are no longer observed.
                        result?.Dispose();
                        viewModel.IsShowWaiting = false;
                        onSuccess(respondData.Result);
                    }
                    catch (Exception exception) {
                        // An exception thrown by onSuccess lands here; the subscription is
                        // disposed so nothing more reaches the callbacks, and the indicator is
                        // cleared before onError runs.
                        if (result != null) {
                            result.Dispose();
                        }

                        viewModel.IsShowWaiting = false;
                        onError(exception);
                    }
                }, exception => {
                    // Errors raised by the request observable arrive here on the dispatcher,
                    // because ObserveOn also marshals OnError.
                    viewModel.IsShowWaiting = false;
                    onError(exception);
                });
        }

        /// <summary>
        /// c-s client 与 server 交互 
        /// </summary>
        /// <param name="model">API 执行方法</param>
        /// <param name="requestType">请求实体</param>
        /// <param name="respondType">返回实体</param>
        /// <param name="urlPathInfoPath">Api 路径</param>
        /// <param name="issuccess">是否成功</param>
        /// <param name="error">失败原因</param>
        /// <typeparam name="T">请求实体类型</typeparam>
        /// <typeparam name="V">返回实体类型</typeparam>
        /// <typeparam name="S">填充数据类型</typeparam>
        /// <returns></returns>
        public static S Excute<T, V, S>(this T model, T requestType, V respondType, string urlPathInfoPath, out bool issuccess, out string error)
            where T : class, new()
            where V : class, new()
            where S : new() {
            // The request goes through the synchronous helper, so this overload blocks its caller
            // until the call returns.
            var paramString = SingleJsonConvertHelper.Instance.ConvertToString(requestType);

            var respondResult = HttpBaseHelper.Instance.GetRequestJObjectSync(urlPathInfoPath, paramString, 0);
            var filledModel = new S();

            string msg = null;

            // CheckAndReturnJsonResult overwrites respondType with the parsed reply and fills msg;
            // on success the reply's matching properties are copied into filledModel. On failure a
            // separate new S is returned, so callers must check issuccess to tell it apart from an
            // empty reply.
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(respondResult, out respondType, out msg)) {
                issuccess = true;
                error = msg;
                // The map is created on every call before DynamicMap copies matching properties
                // from the reply into filledModel.
                Mapper.CreateMap<S, V>();
                Mapper.DynamicMap(respondType, filledModel);
                return filledModel;
            }
            issuccess = false;
            error = msg;
            return new S();
        }


        /// <summary>
        /// Copies matching properties from data into model, creating model when null. Any mapping
        /// exception is swallowed and default(T) is returned, which is null for the class T, so
        /// callers must handle a null result. Example: Map with a null model and a filled dto
        /// returns a new T holding the dto's values.
        /// </summary>
        public static T Map<T, S>(this T model, S data) where T : class, new() where S : new() {
            try {
                if (model == null) {
                    model = new T();
                }
                //这里存在转换问题
                Mapper.CreateMap<S, T>();
                Mapper.DynamicMap(data, model);
                return model;
            }
            catch (Exception) {
                return default(T);
            }
        }


        /// <summary>
        /// c-s client 与 server 交互 扩展参数
        /// </summary>
        /// <param name="model">API 执行方法</param>
        /// <param name="requestType">请求实体</param>
        /// <param name="respondType">返回实体</param>
        /// <param name="urlPathInfoPath">Api 路径</param>
        /// <param name="issuccess">是否成功</param>
        /// <param name="alias">别名</param>
        /// <param name="error">失败原因</param>
        /// <typeparam name="T">请求实体类型</typeparam>
        /// <typeparam name="V">返回实体类型</typeparam>
        /// <typeparam name="S">填充数据类型</typeparam>
        /// <returns></returns>
        public static S Excute<T, V, S>(this T model, T requestType, V respondType, string urlPathInfoPath, out bool issuccess, out string error, out string alias)
            where T : class, new()
            where V : class, new()
            where S : INotifyPropertyChanged, new() {
            var paramString = SingleJsonConvertHelper.Instance.ConvertToString(requestType);

            var respondResult = HttpBaseHelper.Instance.GetRequestJObjectSync(urlPathInfoPath, paramString, 0);
            alias = string.Empty;
            var filledModel = new S();

            var msg = string.Empty;
            try {
                // A reply whose msg equals the no-permission text skips result checking, and its
                // data field is read as a string-to-string dictionary to fetch alias. A missing
                // msg or data field, or a dictionary without an alias key, throws and is logged
                // below. That leaves alias and error empty.
                if (respondResult["msg"].ToString() != "没有权限") {
                    // Success maps the reply into filledModel as in the overload above; a failed
                    // check falls through to the failure return with the msg set by the helper.
                    if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(respondResult, out respondType, out msg)) {
                        issuccess = true;
                        error = msg;
                        Mapper.CreateMap<S, V>();
                        Mapper.DynamicMap(respondType, filledModel);
                        return filledModel;
                    }
                }
                else {
                    var dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(respondResult["data"].ToString());
                    if (dictionary != null) {
                        alias = dictionary["alias"];
                    }
                    msg = respondResult["msg"].ToString();
                }
            }
            catch (Exception e) {
                // Exceptions are only logged, and the method then reports failure instead of
                // rethrowing.
                SystemValue.RecordAlertInfoLog(e.StackTrace, e.Message, false);
            }

            issuccess = false;
            error = msg;
            return new S();
        }
        /// <summary>
        /// c-s client 与 server 交互 不重新计算
        /// </summary>
        /// <param name="model">API 执行方法</param>
        /// <param name="requestType">请求实体</param>
        /// <param name="urlPathInfoPath">URL</param>
        /// <typeparam name="T">请求实体类型</typeparam>
        /// <typeparam name="TV">返回实体类型</typeparam>
        public static TV Excute<T, TV>(this T model, T requestType, string urlPathInfoPath)
            where T : class, new()
            where TV : class, new() {
            // A null request is sent as an empty parameter string instead of being serialized.
            string paramString = string.Empty;
            if (requestType != null) {
                paramString = SingleJsonConvertHelper.Instance.ConvertToString(requestType);
            }
            var respondResult = HttpBaseHelper.Instance.GetRequestJObjectSync(urlPathInfoPath, paramString, 0);
            TV respondType;
            // Returns the parsed reply when the helper accepts it, otherwise a new TV, so a
            // failure looks the same as an empty reply.
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(respondResult, out respondType)) {
                return respondType;
            }

            return new TV();
        }
        /// <summary>
        /// c-s client 与 server 交互 返回对象
        /// </summary>
        /// <typeparam name="T">返回类型</typeparam>
        /// <param name="model">API 执行方法</param>
        /// <param name="requestType">请求实体</param>
        /// <param name="errormsg">错误</param>
        /// <param name="urlPathInfoPath">LorveZo.DataTransportObject.UrlPath.UrlPathInfo.Instance.ClientRateAnalysisReport</param>
        public static bool Excute<T>(this T model, T requestType, out string errormsg, string urlPathInfoPath)
            where T : class, new() {

            var paramString = SingleJsonConvertHelper.Instance.ConvertToString(requestType);

            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(urlPathInfoPath, paramString, 0);

            // The reply must carry result and msg fields. A missing field throws on ToString, and
            // bool.Parse accepts only true or false text in any case, throwing otherwise. None of
            // these exceptions are caught here.
            var success = result["result"];

            errormsg = result["msg"].ToString();

            var isSuccess = bool.Parse(success.ToString());
            // Failed calls are logged with the sent parameters and the full reply.
            if (!isSuccess) //记录问题
            {
                SysLogsManager.Instance.AddLogs(string.Format("内核返回数据失败，param:{0},result:{1}", paramString, result.ToString()));
            }
            return isSuccess;
        }

        /// <summary>
        /// c-s client 与 server 交互 不重新计算
        /// </summary>
        /// <param name="urlPathInfoPath">API</param>
        /// <param name="urlParams">参数 方式 aaa=1&aaaa=2</param>
        /// <param name="errormsg">错误消息</param>
        /// <returns></returns>
        public static bool Excute(this string urlPathInfoPath, string urlParams, out string errormsg) {
            // Sends the preformatted query text unchanged and, unlike the overload above, logs
            // nothing on failure; the same missing-field and parse exceptions propagate.
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(urlPathInfoPath, urlParams, 0);
            var success = result["result"];

            errormsg = result["msg"].ToString();

            return bool.Parse(success.ToString());
        }
        /// <summary>
        /// Not an extension method. It parses data into T whether or not result is true, so a
        /// failed call still returns an object, and a new T when data parses to null.
        /// </summary>
        public static T Excute<T>(string url, string urlParams, out string errormsg, out bool isSuccess)
            where T : class, new() {
            var result = HttpBaseHelper.Instance.GetRequestJObjectSync(url, urlParams, 0);
            errormsg = result["msg"].ToString();
            isSuccess = bool.Parse(result["result"].ToString());
            var jsonResult = SingleJsonConvertHelper.Instance.ConvertToJson<T>(result["data"].ToString());

            if (jsonResult == null) {
                jsonResult = new T();
            }
            return jsonResult;
        }

        /// <summary>
        /// 设置一个字段的扩展方法
        /// </summary>
        /// <typeparam name="T">请求结果类型</typeparam>
        /// <param name="model">扩展类型</param>
        /// <param name="respondType">请求结果值</param>
        /// <param name="UrlPathInfoPath">API地址</param>
        public static T Excute<T>(this T model, T respondType, string UrlPathInfoPath) where T : class, new() {
            // Sends an empty parameter string and returns the parsed reply, or a new T when the
            // helper rejects it.
            var respondResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfoPath, "", 0);

            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(respondResult, out respondType)) {
                return respondType;
            }

            return new T();
        }


        /// <summary>
        /// 请求大厅数据（更新内存）
        /// </summary>
        public static RespondHallInitDTO GetRoomData(out bool issuccess, out string error) {
            // The explicit bool cast throws if result is missing or not a boolean; this runs
            // before the try block, so the exception reaches the caller.
            var httpResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainInit, "", 0);
            issuccess = (bool)httpResult["result"];
            error = httpResult["msg"].ToString();
            // A failed call returns null with issuccess false; a parse failure below also returns
            // null, but with issuccess true.
            if (!issuccess) return null;
            try {
                var resultModel = new RespondHallInitDTO();
                // data.room is read as an object whose property names become ids and whose values
                // become names. Example: {"room":{"12":"Hall A"}} adds one entry with Id "12" and
                // Name "Hall A". A missing or non-object room throws and is logged with the raw
                // reply.
                foreach (var room in (JObject)httpResult["data"]["room"]) {
                    resultModel.RoomList.Add(new IdAndNameDTO() {
                        Id = room.Key,
                        Name = room.Value.ToString(),
                    });
                }
                return resultModel;
            }
            catch (Exception ex) {
                SysLogsManager.Instance.AddError("JSON 转换错误: " + httpResult + Environment.NewLine + UrlPathInfo.Instance.ScreenMainInit + Environment.NewLine + ex.StackTrace, "");
                return null;
            }

        }
    }
}
