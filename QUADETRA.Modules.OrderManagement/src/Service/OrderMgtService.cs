/*
 * Reads order-management data from MySQL through MySqlHelper using parameterized SQL. It serves a
 * paged debt list with its total count, a check on whether a card order may be checked out,
 * per-channel pending order counts, and a takeaway order's source, delivery type, state and
 * deposit. Each method builds its SQL, runs it, and maps the rows to models with DataConvert or
 * returns them as tuples. The methods share no state, and GetAuditOrderCount is static.
 */
using System;
using System.Collections.Generic;
using WpfClient.Moudlues.OrderManagement.Model;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using System.Data;
using MySql.Data.MySqlClient;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace WpfClient.Moudlues.OrderManagement.Service
{
    public class OrderMgtService
    {
        /// <summary>
        /// 获取欠账列表
        /// </summary>
        /// <param name="requesModel"></param>
        /// <returns></returns>
        public Tuple<object, List<OrderDebtModel>> GetOrderDebtList(RequestRunUpAnAccountOrderDTO requesModel)
        {
            // The payment-record join matches only when the debt is active=1 and a 'clear_debt'
            // record exists. A 'custom' pay type is replaced by the merchant's configured pay-type
            // name.
            var strSql = @"
SELECT
	od.id,od.order_id,
	FROM_UNIXTIME( od.created, '%Y-%m-%d %H:%i:%s' ) as created,
	co.sn,
	od.`name`,
	price,
	mobile,
    service_charge,
	adm.`name` AS oper_name,
 if(pr.pay_type='custom',mpt.`name`,pr.pay_type) AS pay_type
FROM
	c_order_debts od
INNER JOIN c_order co ON od.order_id = co.id
LEFT JOIN adminers adm ON od.staff_id = adm.id
LEFT JOIN c_order_price_record pr ON (od.active=1 AND pr.order_id=co.id AND pr.action='clear_debt')
LEFT JOIN c_merchant_pay_types mpt ON pr.payment_id = mpt.id 
WHERE od.active = @Status";

            var parameters = new List<MySqlParameter>();
            parameters.Add(new MySqlParameter("@Status", requesModel.Status));

            // whereSql is appended to both the page query and the count query, so both use the
            // same filters and share one parameter list.
            var whereSql = "";
            if (!string.IsNullOrEmpty(requesModel.StartTime))
            {
                whereSql += @" AND od.created >= unix_timestamp(@StartTime)";
                parameters.Add(new MySqlParameter("@StartTime", requesModel.StartTime));
            }
            if (!string.IsNullOrEmpty(requesModel.EndTime))
            {
                // ' 23:59:59' is appended so that a date-only end value includes every row up to
                // the last second of that day.
                whereSql += @" AND od.created <= unix_timestamp(CONCAT(@EndTime, ' 23:59:59'))";
                parameters.Add(new MySqlParameter("@EndTime", requesModel.EndTime));
            }
            if (!string.IsNullOrEmpty(requesModel.KeyWord))
            {
                whereSql += @" AND (od.name LIKE CONCAT('%', @KeyWord, '%') OR od.mobile LIKE CONCAT('%', @KeyWord, '%') OR co.sn LIKE CONCAT('%', @KeyWord, '%'))";
                parameters.Add(new MySqlParameter("@KeyWord", requesModel.KeyWord));
            }

            // Offset is (Page - 1) * Limit; e.g. Page 3, Limit 20 gives LIMIT 40,20, and Page 1
            // gives offset 0. Sorting by id after created keeps the order fixed when timestamps
            // tie.
            var strLimitSql = string.Format(@" order by od.created desc,od.id LIMIT {0},{1};",
                 (requesModel.Page - 1) * requesModel.Limit, requesModel.Limit);

            strSql += whereSql + strLimitSql;

            // A second statement in the same batch counts the rows matching the same join and
            // filters without paging, so the caller gets the total for the pager.
            strSql += string.Format(@"{1}SELECT COUNT(1) FROM c_order_debts od INNER JOIN c_order co ON od.order_id = co.id WHERE od.active = @Status {0};", whereSql, Environment.NewLine);

            var DsResult = MySqlHelper.ExecuteDataSet(strSql, parameters.ToArray());
            // Tables[1] is the count result set; the value is returned as the raw database object.
            var countResult = DsResult.Tables[1].Rows[0][0];
            return new Tuple<object, List<OrderDebtModel>>(countResult, DataConvert<OrderDebtModel>.ToList(DsResult.Tables[0]));
        }

        /// <summary>
        /// 验证订单是否能反审核
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="resultMsg"></param>
        /// <returns></returns>
        public bool CanCheckout(string orderId, out string resultMsg)
        {
            // Only orders with check_type 'card' and anti_action=1 produce a row.
            var sql = @"SELECT is_syn FROM C_ORDER WHERE ID=@OrderId AND check_type='card' AND anti_action=1;";
            var data = MySqlHelper.ExecuteScalar(sql, new MySqlParameter[] { new MySqlParameter("@OrderId", orderId) });
            // No row means the order is not a reversed card order, so it passes. A row passes only
            // when is_syn is "1"; any other value returns the message.
            if (data == null || data.ToString() == "1")
            {
                resultMsg = string.Empty;
                return true;
            }
            else
            {
                resultMsg = @"反结账的订单，请先同步，再结账";
                return false;
            }
        }

        /// <summary>
        /// 异常订单数，未审核订单数量，配送订单数量
        /// </summary>
        /// <returns></returns>
        public static AuditOrderCountModel GetAuditOrderCount()
        {
            try
            {
                // Each subquery yields one column of a single row, and the aliases match the
                // DataField names on AuditOrderCountModel. hall_order counts distinct seat orders
                // that have a live, unapproved goods audit row. The self-run takeaway count
                // includes mobile and mini-program orders in state 0 or 2 plus pc orders in state
                // 3.
                string sql = @"/*SELECT (select COUNT(1) from c_order c where c.is_cancel=0 and c.is_done=0 and (c.order_type='c_seat_order' or c.order_type='c_combine')) AS hall_order,*/
SELECT (SELECT COUNT(DISTINCT c.id) FROM c_order c INNER JOIN c_order_goods_audit a ON c.id=a.order_id WHERE c.is_cancel=0 AND a.is_delete=0 AND a.active=0 AND c.order_type='c_seat_order') AS hall_order,
(SELECT COUNT(1) FROM takeaway_order WHERE active_arr IN(0,2) AND come_from='eleme') AS eleme_order,
(SELECT COUNT(1) FROM takeaway_order WHERE active_arr IN(0,2) AND come_from='meituan') AS meida_order,
(SELECT COUNT(1) FROM takeaway_order WHERE active_arr IN(0,2) AND come_from='baidu') AS baidu_order,
(SELECT COUNT(1) FROM takeaway_order WHERE (active_arr IN(0,2) AND come_from in('mobile','small_program')) OR (active_arr =3 AND come_from='pc')) AS takeaway_order,
(SELECT COUNT(1) FROM c_order WHERE is_done=0 AND is_cancel=0 AND order_type='c_snack') AS snack_order,
(SELECT COUNT(1) FROM c_payment_record cpr 
inner join c_order co on cpr.platform_id=co.id
WHERE cpr.status='error' and cpr.payment<>'card_pay' and cpr.created > 1500047999 and cpr.action=0 ) AS error_deal;";
                var ds = MySqlHelper.ExecuteDataSet(sql, new MySqlParameter[0]);
                return DataConvert<AuditOrderCountModel>.ToEntity(ds.Tables[0].Rows[0]);
            }
            catch (Exception ex)
            {
                // The error is logged and a model with all counts at 0 is returned instead of
                // throwing.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                return new AuditOrderCountModel();
            }
        }

        /// <summary>
        /// 获取外卖订单配送方式/订单状态
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public Tuple<string, string, int,decimal> GetOrderDeliverType(int orderId)
        {
            string sql = "SELECT come_from,deliver_type,active_arr,earnest FROM takeaway_order WHERE order_id=@OrderId; ";
            MySqlParameter[] ps = new MySqlParameter[]{
                 new MySqlParameter("@OrderId",MySqlDbType.Int32){
                    Value=orderId
                }
             
            };
            var ds = MySqlHelper.ExecuteDataSet(sql, ps);
            // Only the first row is used, because the loop returns on its first pass.
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Values come in select order: come_from, deliver_type, active_arr (parsed to
                    // int) and earnest (parsed to decimal).
                    return new Tuple<string, string, int,decimal>(dr[0].ToString(), dr[1].ToString(), int.Parse(dr[2].ToString()),decimal.Parse(dr[3].ToString()));
                }
            }
            // When no row is found, the result is empty strings and zeros.
            return new Tuple<string, string, int,decimal>("", "", 0,0);
        }

    }
}
