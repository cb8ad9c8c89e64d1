/*
 * Reads, marks and clears system messages stored in c_system_msg. Marking a message read updates
 * the local row first. Then, on a background task, it reports the reply to the cloud and records
 * the exchange through OperationLogService.AddCLog. Every method catches its own errors, logs
 * them, and returns null, -1 or nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LorveZo.Tool.Config;
using MySql.Data.MySqlClient;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Service.Core.Helpers;
using LorveZo.Tool.Common;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport.ClientService;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    /// <summary>
    /// 系统消息
    /// </summary>
    public class SystemMessageService
    {
        #region
        /// <summary>
        /// 根据Id获得消息内容
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static SystemMessageBody GetMessageById(int id)
        {
            // Ids below 1 are rejected before any query runs.
            if (id < 1) return null;
            try
            {
                string sql = "SELECT * FROM c_system_msg where id=@id limit 1;";

                MySqlParameter[] commandParams ={
                                                  new MySqlParameter("@id", MySqlDbType.Int32,50){Value=id}
                                              };

                var dt = MySqlHelper.ExecuteDataSet(sql, commandParams);
                if (dt != null && dt.Tables != null && dt.Tables.Count > 0 && dt.Tables[0].Rows != null && dt.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is converted to a SystemMessageBody.
                    return DataConvert<SystemMessageBody>.ToEntity(dt.Tables[0].Rows[0]);
                }
                return null;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "", "");
                return null;
            }
        }
        /// <summary>
        /// 获得消息列表
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sDate"></param>
        /// <param name="eDate"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public static List<SystemMessageBody> GetMessageList(string type, DateTime? sDate, DateTime? eDate, int state)
        {
            try
            {
                string sql = "SELECT * FROM c_system_msg";
                var wheres = new List<string>();
                var commandParams = new List<MySqlParameter>();
                // Filters are collected as separate conditions and joined with "and". With no
                // filters, the whole table is returned.
                if (!string.IsNullOrEmpty(type))
                {
                    wheres.Add(" type=@type");
                    commandParams.Add(new MySqlParameter("@type", MySqlDbType.VarChar){Value=type});
                }

                // state 0 selects unreplied messages, 1 selects replied ones, and any other value
                // returns both. The bools print as False and True, which MySQL reads as its
                // boolean constants.
                if (state == 0)
                {
                    wheres.Add(string.Format(" is_reply={0}", false));
                }
                else if (state == 1)
                {
                    wheres.Add(string.Format(" is_reply={0}", true));
                }

                if (sDate.HasValue)
                {
                    // sDate is written with its default ToString text, including the time of day,
                    // and compared as a string literal.
                    wheres.Add(string.Format(" send_time>='{0}'", sDate));
                }
                if (eDate.HasValue)
                {
                    // The end bound is set to 23:59 on eDate's day, so messages sent up to that
                    // minute on the last day are included.
                    wheres.Add(string.Format(" send_time<='{0}'", eDate.Value.ToString("yyyy-MM-dd 23:59")));
                }
                if (wheres != null && wheres.Count > 0)
                {
                    sql = string.Format("{0} where {1}", sql, string.Join(" and ", wheres));
                }
                // With no filters, an empty parameter array is passed.
                var dt = MySqlHelper.ExecuteDataSet(sql, commandParams.ToArray());
                if (dt != null && dt.Tables != null && dt.Tables.Count > 0)
                {
                    return DataConvert<SystemMessageBody>.ToList(dt.Tables[0]);
                }
                // null comes back only when no table is returned or the query fails.
                return null;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "", "");
                return null;
            }
        }
        /// <summary>
        /// 修改已读
        /// </summary>
        /// <param name="msg"></param>
        public static void UpdateSystemMessage(SystemMessageBody msg)
        {
            try
            {
                // A null message is ignored and nothing is sent.
                if (msg == null)
                {
                    return;
                }
                string sql = "update c_system_msg set is_reply=true where id=@id;";

                MySqlParameter[] commandParams ={
                                                  new MySqlParameter("@id", MySqlDbType.Int32,50){Value=msg.Id}
                                              };

                var result = MySqlHelper.ExecuteNonQuery(sql, commandParams);
                // The cloud is notified only when the update touched a row, so an unknown id sends
                // nothing.
                if (result > 0)
                {
                    // The cloud reply runs on a background task, so this method returns before the
                    // request and its log entry finish.
                    Task.Factory.StartNew(() =>
                    {
                        var param = new Dictionary<string, string>();
                        param.Add("token", SystemValue.Token);
                        param.Add("device_sid", ConfigManager.Instance.Config.GUID);
                        // MsgId and RecordId identify the message to the cloud, while the local Id
                        // only labels the log entry.
                        param.Add("msg_id", msg.MsgId.ToString());
                        param.Add("record_id", msg.RecordId.ToString());
                        string url = string.Format("{0}/rest/CMerchants/systemMsgReply",
                            GlobalConfig.Instance.CloudIp);
                        var reval = HttpHelper.GetResponseString(HttpHelper.CreatePostHttpResponse(url, param));

                        // The log key is built from the local id, for example systemMsgReply_7.
                        // The URL is stored as mark and the cloud's reply text as the return
                        // value.
                        OperationLogService.AddCLog(string.Format("systemMsgReply_{0}", msg.Id), "", url, reval);
                    });
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "", "");
            }
        }

        /// <summary>
        /// 全部删除
        /// </summary>
        /// <returns></returns>
        public static int DeleteAllMessage()
        {
            try
            {
                // TRUNCATE removes every row at once, and MySQL reports 0 affected rows for it.
                // The return value is therefore not a message count; only -1 signals failure.
                var sql = "truncate table c_system_msg;";

                return MySqlHelper.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "", "");
            }
            return -1;
        }
        #endregion
    }
}
