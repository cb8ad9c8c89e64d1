/*
 * Reads recharge-discount activities, and the discount amount recorded on an order, from MySQL
 * through the static helper aliased as MySqlHelper. An activity counts as running when start_time
 * is at or before now() and end_time is after it, using the database server's clock.
 * GetRechargeActivity returns the Id that GetRechargeActivityItems uses as its filter. Each method
 * runs its own query, so results can differ between calls if rows change in between.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using LorveZo.DataTransportObject.PayModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Common;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace LorveZo.SqlServiceHelper.Services
{
    public class ActivityService
    {

        /// <summary>
        /// 是否存在充值优惠活动
        /// </summary>
        /// <returns></returns>
        public static bool ExistWorkingRechargeActivity()
        {
            // Only checks for a recharge_discount activity that has started and whose end_time is
            // still in the future, so an activity that has not begun yet does not count.
            string sql = @"select 1 from c_activity where active_type='recharge_discount' and start_time<=now() and end_time>now();";

            var obj = MySqlHelper.ExecuteScalar(sql.ToString());

            if (obj != null)
            {
                // The scalar is compared as text, so only a value whose string form is exactly "1"
                // gives true.
                return obj.ToString().Equals("1");
            }
            return false;
        }

        /// <summary>
        /// 获取正在进行的充值优惠活动
        /// </summary>
        /// <returns></returns>
        public static RechargeActivity GetRechargeActivity()
        {
            // Several running activities may overlap in time; descending id with limit 1 picks the
            // one with the highest id.
            string sql = @"select * from c_activity where active_type='recharge_discount' and start_time<=now() and end_time>now() order by id desc limit 1;";

            DataSet ds = null;
            ds = MySqlHelper.ExecuteDataSet(sql);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // The loop returns on its first pass, so at most one activity is built; with no
                // rows it falls through to null.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    var t = new RechargeActivity();
                    t.Id = int.Parse(row["id"].ToString());
                    t.Name = row["name"].ToString();
                    // Times are parsed from their string form with DateTime.Parse, which follows
                    // the current culture's date format.
                    t.StartTime = DateTime.Parse(row["start_time"].ToString());
                    t.EndTime = DateTime.Parse(row["end_time"].ToString());
                    t.ActivityType = row["active_type"].ToString();
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取正在进行的充值优惠活动
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<RechargeActivityItem> GetRechargeActivityItems(int activity_id)
        {
            string sql = @"select * from c_activity_recharge where activity_id=@ActivityId;";

            var arrParam = new MySqlParameter[]{
                new MySqlParameter("@ActivityId",MySqlDbType.Int32){ Value=activity_id}
            };
            var ds = MySqlHelper.ExecuteDataSet(sql, arrParam);
            var list = new ObservableCollection<RechargeActivityItem>();
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    var t = new RechargeActivityItem();
                    t.Id = int.Parse(row["id"].ToString());
                    t.ActivityId = int.Parse(row["activity_id"].ToString());
                    t.DiscountId = int.Parse(row["discount_id"].ToString());
                    // The value is formatted with at most two decimals and parsed back, so 1.2345
                    // becomes 1.23 and 2.50 becomes 2.5.
                    t.Multiple = decimal.Parse(string.Format("{0:0.##}", row["multiple"]));
                    t.Rate = decimal.Parse(string.Format("{0:0.##}", row["rate"]));
                    t.Name = row["name"].ToString();
                    list.Add(t);
                }
            }
            // An empty collection, not null, comes back when the activity has no tier rows.
            return list;
        }
        /// <summary>
        /// Gives true only when the order's recharge_discount parses as a number above zero. A null
        /// result, a DBNull column (its string form is empty, so TryParse fails), 0 or a negative
        /// amount all give false.
        /// </summary>
        public static bool OrderUsedRechargeActivity(string orderId)
        {
            string sql = @"select recharge_discount from c_order where id=@OrderId;";
            var arrParam = new MySqlParameter[]{
                new MySqlParameter("@OrderId",MySqlDbType.String){ Value=orderId}
            };
            object obj = MySqlHelper.ExecuteScalar(sql, arrParam);
            if (obj != null)
            {
                decimal rechargeSum;
                if (decimal.TryParse(obj.ToString(), out rechargeSum) && rechargeSum > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
