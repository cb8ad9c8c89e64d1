/*
 * Builds a display snapshot of each configured queue by reading MySQL tables through MySqlHelper.
 * GetQueueItems first makes sure the queue definitions from c_queues are cached in the static
 * QueueSpaces list. For each queue it then runs three queries on c_queue_items: the latest called
 * ticket, the count of tickets still open, and the latest issued ticket. Ticket numbers get the
 * queue's alias prefix and are returned with the queue's name, id and number range, one QueueItem
 * per queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.SqlServiceHelper.Model;
using MySql.Data.MySqlClient;
using System.Data;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    public class QueueService
    {
        /// <summary>
        /// Cache shared by all callers. PrepareQueueSpaces fills it on first use and never
        /// refreshes it while it holds at least one entry.
        /// </summary>
        public static List<QueueSpace> QueueSpaces;
        public static List<QueueItem> GetQueueItems()
        {
            PrepareQueueSpaces();
            List<QueueItem> list = new List<QueueItem>();
            if (QueueSpaces != null && QueueSpaces.Any())
            {
                foreach (QueueSpace space in QueueSpaces)
                {
                    QueueItem queueItem=new QueueItem();
                    // Ticket rows are matched on the queue's ServerId, while QueueId below reports
                    // its Id.
                    PrepareCallingItem(space.ServerId,ref queueItem);
                    // The count does not exclude tickets already called, as long as they are
                    // neither passed nor deleted.
                    queueItem.WaitingPersons = GetWaitingCount(space.ServerId);
                    // The prefix is added only when a number was found. Prefix "A" with index "12"
                    // gives "A12", while no called ticket gives "" rather than the bare prefix.
                    queueItem.CallingNumber = string.IsNullOrEmpty(queueItem.CallingNumber)?"":(space.AliasPrefix + queueItem.CallingNumber);
                    PrepareGettingItem(space.ServerId, ref queueItem);
                    queueItem.GettingNumber =string.IsNullOrEmpty(queueItem.GettingNumber) ? "" : (space.AliasPrefix + queueItem.GettingNumber);
                    queueItem.MaxPersons = space.NumberEnd;
                    queueItem.MinPersons = space.NumberStart;
                    queueItem.QueueName = space.Name;
                    queueItem.QueueId = space.Id.ToString();
                    list.Add(queueItem);
                }
            }
            return list;
        }

        /// <summary>
        /// Takes the most recently created ticket that is neither passed nor deleted. The loop
        /// returns after the first row, and with no row queueItem is left unchanged.
        /// </summary>
        private static void PrepareGettingItem(int queue_id, ref QueueItem queueItem)
        {
            string sql = "select id,`index` from c_queue_items where queue_id=@QueueId and is_pass=0 and is_delete=0 order by created desc limit 0,1;";
            MySqlParameter[] parameters = { new MySqlParameter("@QueueId", MySqlDbType.Int32) { Value = queue_id } };
            DataSet ds = null;
            ds = MySqlHelper.ExecuteDataSet(sql, parameters);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    queueItem.GettingItemId = row["id"].ToString();
                    queueItem.GettingNumber = row["index"].ToString();
                    return;
                }
            }
        }

        /// <summary>
        /// Same shape as PrepareGettingItem, but limited to tickets with call_number above zero and
        /// ordered by the updated column instead of created.
        /// </summary>
        private static void PrepareCallingItem(int queue_id, ref QueueItem queueItem)
        {
            string sql = "select id,`index` from c_queue_items where queue_id=@QueueId and call_number>0 and is_pass=0 and is_delete=0 order by updated desc limit 0,1;";
            MySqlParameter[] parameters = { new MySqlParameter("@QueueId", MySqlDbType.Int32) { Value = queue_id } };
            DataSet ds = null;
            ds = MySqlHelper.ExecuteDataSet(sql, parameters);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    queueItem.CallingItemId = row["id"].ToString();
                    queueItem.CallingNumber = row["index"].ToString();
                    return;
                }
            }
        }

        private static int GetWaitingCount(int queue_id)
        {
            string sql = "select count(*) from c_queue_items where queue_id=@QueueId and is_pass=0 and is_delete=0;";
            MySqlParameter[] parameters = { new MySqlParameter("@QueueId", MySqlDbType.Int32) { Value = queue_id } };
            object value = MySqlHelper.ExecuteScalar(sql.ToString(), parameters);
            // A null or empty scalar yields 0 instead of a parse error; DBNull prints as empty.
            if (value != null && !string.IsNullOrEmpty(value.ToString()))
            {
                return int.Parse(value.ToString());
            }
            return 0;
        }

        private static void PrepareQueueSpaces()
        {
            // Only a null or empty list triggers a load, so a load that finds no queues or fails
            // is retried on the next call.
            if (QueueSpaces == null || !QueueSpaces.Any())
            {
                try
                {
                    string sql = "SELECT id,server_id,`name`,number_start,number_end,alias_prefix FROM c_queues ";
                    DataSet ds = MySqlHelper.ExecuteDataSet(sql, new MySqlParameter[0]);
                    QueueSpaces =DataConvert<QueueSpace>.ToList(ds.Tables[0]);
                }
                catch(Exception ex)
                {
                    // On failure the error is logged and an empty list is stored, so GetQueueItems
                    // returns an empty list instead of throwing.
                    SystemValue.RecordAlertInfoLog(ex.StackTrace,ex.Message,false);
                    QueueSpaces = new List<QueueSpace>();
                }
            }
        }
    }
}
