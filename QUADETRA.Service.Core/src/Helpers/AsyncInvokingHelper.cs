/*
 * Runs work on background threads through BackgroundWorker: one overload runs an action with no
 * result, the other fetches a value and hands it to a callback once done. The class is a singleton
 * reached through Instance, and each call creates its own worker, so calls are independent and can
 * overlap. Exceptions thrown while setting up or starting a worker are logged through LogHelper
 * instead of reaching the caller.
 */
using System;
using System.ComponentModel;

namespace LorveZo.Service.Core.Helpers
{
    /// <summary>
    /// 异步执行方法
    /// </summary>
    public class AsyncInvokingHelper
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        private AsyncInvokingHelper()
        {
        }

        /// <summary>
        /// Created by the static field initializer; the private constructor leaves Instance as the
        /// only way to reach an object.
        /// </summary>
        private static AsyncInvokingHelper _instance = new AsyncInvokingHelper();
        
        /// <summary>
        /// 单例
        /// </summary>
        public static AsyncInvokingHelper Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// 异步任务
        /// </summary>
        /// <param name="handler"></param>
        public void AsyncTaskCall(Action handler)
        {
            // The try only guards creating and starting the worker; handler runs later on another
            // thread, so its exceptions are not caught here but are captured by BackgroundWorker
            // for the completed event, which this overload does not subscribe to.
            try
            {
                var bw = new BackgroundWorker();
                bw.DoWork += (sender, e) =>
                {
                    if (handler != null)
                    {
                        handler();
                    }
                };
                bw.RunWorkerAsync();
            }
            catch(Exception ex)
            {
                LogHelper.Instance.LogError("AsyncInvokingHelper->AsyncTaskCall:发生异常:",ex);
            }
        }

        /// <summary>
        /// 异步获取数据，完成后回调completionHandler方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="getDataMethod"></param>
        /// <param name="completionHandler"></param>
        public void AsyncTaskCall<T>(Func<T> getDataMethod, Action<T> completionHandler)
        {
           
            try
            {
                var bw = new BackgroundWorker();
                bw.DoWork += (sender, e) =>
                {
                    // The value reaches RunWorkerCompleted through e.Result as an object and is
                    // cast back to T there.
                    e.Result = getDataMethod();
                };
                bw.RunWorkerCompleted += (sender, e) =>
                {
                    // If getDataMethod threw, the error is logged and completionHandler is
                    // not called. The callback runs on the context captured by RunWorkerAsync.
                    if (e.Error != null)
                    {
                        LogHelper.Instance.LogError("AsyncInvokingHelper->AsyncTaskCall:发生异常:", e.Error);
                    }
                    else
                    {
                        completionHandler((T)e.Result);
                    }
                    // The worker is disposed from inside its own completion handler, after
                    // completionHandler has returned.
                    bw.Dispose();
                    bw = null;
                };
                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("AsyncInvokingHelper->AsyncTaskCall:发生异常:", ex);
            }
        }
    }
}
