/*
 * Reads and deletes fast-food order records in the local MySQL database through a static helper,
 * passing the order id as a parameter rather than inside the SQL text.
 */
using System;
using MySql.Data.MySqlClient;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace WpfClient.Modules.FastFood.DataService
{
    /// <summary>
    /// 快餐本地数据（本地 MySQL）
    /// </summary>
    public class FastFoodService
    {
        /// <summary>
        /// 订单的快餐流水号，订单没有流水号时为 "0"
        /// </summary>
        public string GetSerialNumByOrderId(string orderId)
        {
            // Several rows may match one order; ordering by id descending with LIMIT 1 takes the
            // newest serial.
            var serial = MySqlHelper.ExecuteScalar("SELECT serial FROM c_snacks WHERE order_id=@OrderId ORDER BY id DESC LIMIT 1;",
                new MySqlParameter("@OrderId", orderId));
            return serial == null || serial == DBNull.Value ? "0" : serial.ToString();
        }

        /// <summary>
        /// 删除订单的优惠记录
        /// </summary>
        public static void DeleteOrderDiscountRecord(string orderId)
        {
            MySqlHelper.ExecuteNonQuery("DELETE FROM c_order_discount_record WHERE order_id=@OrderId;", new MySqlParameter("@OrderId", orderId));
        }
    }
}
