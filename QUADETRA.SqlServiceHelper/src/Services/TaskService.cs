/*
 * Keeps each task's completion state in the request_tasks table and reports task handling back to
 * remote servers. A task row is inserted with a state, overwritten later by UpdateTaskRequest, and
 * read through the existence checks and the two state getters; the states used are 1 done, 0
 * pending and -1 failed. ResponseTaskToServer links the two sides: when the direct response is
 * rejected, it pushes a fallback response and stores the push outcome through UpdateTaskRequest.
 * The insert and the readers log database errors and return a fallback value, while
 * UpdateTaskRequest logs and rethrows, so its callers see the failure.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using MySql.Data.MySqlClient;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    public class TaskService
    {
        #region 根据任务ID表（request_tasks）

        /// <summary>
        /// Inserts a task row with the given state, 0 (not done) by default, and returns whatever
        /// MySqlHelper.ExecuteNonQuery returns. Any failure is logged and reported as 0, so 0 means
        /// nothing was stored. No existence check is made before inserting.
        /// </summary>
        public static int AddTaskRequest(string taskId,int isDone = 0)
        {
            try
            {
                string strSql = "insert into request_tasks(";
                strSql += "task_id,is_done)";
                strSql += " values (";
                strSql += "@TaskId,@IsDone);";
                
                var paramList = new List<MySqlParameter>
                {
                    new MySqlParameter("@TaskId", MySqlDbType.String){Value = taskId},
                    new MySqlParameter("@IsDone",MySqlDbType.Int32){Value = isDone}
                };
                return MySqlHelper.ExecuteNonQuery(strSql, paramList.ToArray());
            }
            catch(Exception er)
            {
                SysLogsManager.Instance.AddError(er.Message, "AddTaskRequest");
                return 0;
            }
        }

        /// <summary>
        /// 更新请求任务表
        /// 更新时间:2018-1-16
        /// 1--表示任务已完成/0-未完成/-1-执行失败
        /// </summary>
        /// <param name="taskId">任务ID</param>
        /// <param name="isDone">任务状态</param>
        /// <returns></returns>
        public static int UpdateTaskRequest(string taskId,int isDone)
        {
            try
            {
                // Overwrites the state of every row with this task id; a task id with no row is
                // not created by this update.
                string strSql = "update request_tasks set is_done=@IsDone where task_id=@TaskId ";
                var paramList = new List<MySqlParameter>
                {
                    new MySqlParameter("@TaskId", MySqlDbType.String,100){Value = taskId},
                    new MySqlParameter("@IsDone",MySqlDbType.Int32,50){Value = isDone}
                };
                return MySqlHelper.ExecuteNonQuery(strSql, paramList.ToArray());
            }
            catch (Exception er)
            {
                SysLogsManager.Instance.AddError(er.Message, "UpdatedTaskRequest");
                // Unlike the other table methods, the exception is rethrown after logging, so
                // ResponseTaskToServer and any other caller receives it.
                throw;
            }
        }

        public static bool IsTaskExist(string taskId,int isDone)
        {
            try
            {
                // True only when a row has both this task id and exactly this state. A database
                // error is logged and also yields false, so false cannot tell a missing task from
                // a failed query.
                var strSql = "select 1 from request_tasks where task_id=@TaskId and is_done=@IsDone;";
                var paramList = new List<MySqlParameter>
                {
                    new MySqlParameter("@TaskId",MySqlDbType.String){Value = taskId},
                    new MySqlParameter("@IsDone",MySqlDbType.Int32){Value = isDone}
                };
                var result = MySqlHelper.ExecuteScalar(strSql, paramList.ToArray());
                if (result != null)
                    return result.ToString().Equals("1");
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "IsTaskExist:检查任务是否存在");
            }
            return false;
        }

        /// <summary>
        /// 获取任务状态
        /// 1-表示已完成
        /// 0-未完成/任务不存在/任务失效
        /// -1-执行失败
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        public static string GetTaskState(string taskId)
        {
            try
            {
                var strSql = "select is_done from request_tasks where task_id=@TaskId ;";
                var paramList = new List<MySqlParameter>
                {
                    new MySqlParameter("@TaskId",MySqlDbType.String){Value = taskId} 
                };
                // The raw is_done value comes back as text, and an empty string marks a missing
                // row or a failed query. This keeps those cases apart from a stored "0".
                var result = MySqlHelper.ExecuteScalar(strSql, paramList.ToArray());
                if (result != null)
                    return result.ToString();
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "GetTaskState:获取任务状态");
            }
            return "";
        }

        public static int GetTaskStateInt(string taskId)
        {
            try
            {
                // Numeric form of the task state: -1 when no row is found or the query fails,
                // otherwise the stored value with negatives folded to 0.
                var strSql = "select is_done from request_tasks where task_id=@TaskId ;";
                var paramList = new List<MySqlParameter>
                {
                    new MySqlParameter("@TaskId",MySqlDbType.String){Value = taskId} 
                };
                var result = MySqlHelper.ExecuteScalar(strSql, paramList.ToArray());
                if (result != null)
                {
                    // A failed task (-1) is reported as 0: callers read -1 as "no row yet".
                    int state;
                    // Worked cases: a stored 1 gives 1 and a stored -1 gives 0. A non-numeric
                    // value such as "True" gives 1, and any other text gives 0.
                    if (int.TryParse(result.ToString(), out state))
                        return state < 0 ? 0 : state;
                    return result.ToString().ToLower() == "true" ? 1 : 0;
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "GetTaskStateInt:获取任务状态");
            }
            return -1;
        }

        /// <summary>
        /// 检查任务是否存在
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns>true存在/false不存在</returns>
        public static bool IsTaskExist(string taskId)
        {
            try
            {
                // Any state counts here; the query returns 1 as soon as a row with the task id
                // exists.
                var strSql = "select 1 from request_tasks where task_id=@TaskId;";
                var paramList = new List<MySqlParameter>
                {
                    new MySqlParameter("@TaskId",MySqlDbType.String){Value = taskId}
                };
                var result = MySqlHelper.ExecuteScalar(strSql, paramList.ToArray());
                if (result != null)
                    return result.ToString().Equals("1");
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "IsTaskExist:检查任务是否存在");
            }
            return false;
        }

        /// <summary>
        /// 响应XmppService的任务（Client响应Nodejs）
        /// </summary>
        public static void ResponseTaskToServer(string taskId)
        {
            // The direct response sends the task id, this device's configured GUID and the current
            // token to the XMPP response URL and waits for the reply.
            var url = DataTransportObject.UrlPath.UrlPathInfo.Instance.XmppResponseServerUrl;
            var parameter = string.Format("task_id={0}&device_sid={1}&token={2}", taskId, ConfigManager.Instance.Config.GUID, SystemValue.Token);
            var requestJo = HttpBaseHelper.Instance.GetRequestJObjectSync(url, parameter);
            
            // The reply must carry a boolean result field. A missing field or a null reply makes
            // the cast throw, and with no catch here the exception leaves this method. A true
            // result needs no further work.
            if ((bool)requestJo["result"])
            {
                
            }
            else
            {
                SysLogsManager.Instance.AddLogs(string.Format("响应XMPP消息失败：{0}", requestJo));
                
                // Fallback path: the same task is pushed through CheckoutRemoteService with a
                // fixed SUCCESS payload. Its outcome becomes the stored state: 1 for PushOk and -1
                // for any other status, so a rejected push marks the task failed.
                var pushTaskModel = new Model.PushTaskModel
                {
                    DeviceSid = ConfigManager.Instance.Config.GUID,
                    Token = SystemValue.Token,
                    TaskId = taskId,
                    ResponseData = "SUCCESS",
                    DebugTest = 0
                };

                var responseData = Tool.JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToString(pushTaskModel);
                
                DataTransportObject.Member.PushTaskStatuses status;
                string msg;
                CheckoutRemoteService.RemotePushResponse(responseData, out status, out msg);
                // UpdateTaskRequest rethrows database errors, so a failed state update also
                // propagates to the caller.
                var upResult = UpdateTaskRequest(taskId, status == DataTransportObject.Member.PushTaskStatuses.PushOk ? 1 : -1);
            }
        }

        /// <summary>
        /// 响应服务器
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="responseData"></param>
        bool ResponseTaskToServerCsharp(string taskId, string responseData)
        {
            // The token, device GUID, task id and responseData go into one query string, and
            // responseData is inserted exactly as given.
            var parameter = string.Format("token={0}&device_sid={1}&task_id={2}&response_data={3}", SystemValue.Token,
                ConfigManager.Instance.Config.GUID, taskId, responseData);
            // An empty CloudIp setting falls back to a fixed base address. The push-response path
            // is then appended after a slash.
            var url = string.IsNullOrEmpty(Service.Core.Helpers.GlobalConfig.Instance.CloudIp) ? "https://cloud-api.example" : Service.Core.Helpers.GlobalConfig.Instance.CloudIp;
            var urlPath = string.Format("{0}/{1}", url,DataTransportObject.UrlPath.UrlPathInfo.Instance.PushResponseServer);
            var requestJo = HttpBaseHelper.Instance.GetRequestJObjectSync(urlPath, parameter);
            string msg;
            // A reply rejected by CheckJsonResult has its message shown through ShowMessage and is
            // reported as false; every other reply gives true.
            if (!Tool.JsonConvertTool.SingleJsonConvertHelper.Instance.CheckJsonResult(requestJo, out msg))
            {
                HttpBaseHelper.Instance.ShowMessage(msg);

                return false;
            }
            return true;
        }
        #endregion
        
    }
}
