using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;

namespace LorveZo.Tool.Common
{
    public class MsgDataService
    {
        /// <summary>
        /// 获取未处理数
        /// </summary>
        public static List<int> GetTotalNoReadMessageCount()
        {
            try
            {
            List<int> rows = new List<int>();

            string sql = @"
SELECT ((SELECT COUNT(1) FROM c_wchat_messages WHERE is_new=1) +
      (SELECT COUNT(1)  FROM c_seat_call_records WHERE is_done=0) +
      (SELECT COUNT(1)  FROM c_call_records WHERE is_answer=0) +
      (SELECT COUNT(1)  FROM c_system_msg WHERE is_reply=false)) AS msg_num
UNION ALL
 SELECT COUNT(1)  FROM c_reservation WHERE active=0 
UNION ALL
/* SELECT (SELECT COUNT(1)  FROM takeaway_order WHERE active_arr in(0,2,3)) +
(select COUNT(1) from c_order c where c.is_cancel=0 and c.is_done=0 AND (c.order_type='c_seat_order' or c.order_type='c_combine'))*/
SELECT (SELECT COUNT(1)  FROM takeaway_order WHERE active_arr in(0,2,3)) +
(SELECT COUNT(DISTINCT c.id) FROM c_order c INNER JOIN c_order_goods_audit a ON c.id=a.order_id 
WHERE c.is_cancel=0 AND a.is_delete=0 AND a.active=0 AND c.order_type='c_seat_order')
UNION ALL
SELECT COUNT(1) FROM c_order WHERE is_done=0 AND is_cancel=0 AND order_type='c_snack'
UNION ALL 
SELECT COUNT(1) FROM c_payment_record cpr
inner join c_order co on cpr.platform_id=co.id
WHERE cpr.status='error' and cpr.payment<>'card_pay' and cpr.created > 1500047999 and cpr.action=0; ";
            if (LorveZo.Tool.Config.SystemValue.IsSnackUser)
            {
                sql = @"
SELECT ((SELECT COUNT(1) FROM c_wchat_messages WHERE is_new=1) +
      (SELECT COUNT(1)  FROM c_seat_call_records WHERE is_done=0) +
      (SELECT COUNT(1)  FROM c_call_records WHERE is_answer=0) +
      (SELECT COUNT(1)  FROM c_system_msg WHERE is_reply=false)) AS msg_num
UNION ALL
 SELECT COUNT(1)  FROM c_reservation WHERE active=0 
UNION ALL
 SELECT (SELECT COUNT(1)  FROM takeaway_order WHERE active_arr in(0,2,3))
UNION ALL
SELECT COUNT(1) FROM c_order WHERE is_done=0 AND is_cancel=0 AND order_type='c_snack'
UNION ALL
SELECT COUNT(1) FROM c_payment_record cpr
inner join c_order co on cpr.platform_id=co.id
WHERE cpr.status='error' and cpr.payment<>'card_pay' and cpr.created > 1500047999 and cpr.action=0; ";
            }

            MySql.Data.MySqlClient.MySqlDataReader dr = MySqlHelper.ExecuteReader(sql, new MySql.Data.MySqlClient.MySqlParameter[] { });

            if (dr == null)
                return new List<int>();
            while (dr.Read())
            {
                rows.Add(Convert.ToInt32(dr["msg_num"]));
            }
            dr.Close();
            return rows;
            }
            catch
            {
                return new List<int>();
            }
        }

        public static int GetReservateMessageCount()
        {
            try
            {
                string sql = @"SELECT COUNT(1)  FROM c_reservation WHERE active=0;";
                object num = MySqlHelper.ExecuteScalar(sql, new MySql.Data.MySqlClient.MySqlParameter[] { });
                return Convert.ToInt32(num);
            }
            catch
            {
                return 0;
            }
        }
    }
}
