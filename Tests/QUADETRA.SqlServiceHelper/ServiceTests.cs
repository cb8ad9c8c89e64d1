/*
 * Tests static SqlServiceHelper services in two ways: over HTTP against a LocalHttpServer, and
 * over MySqlHelper against the test database. Most MySQL tests first run sql/schema.sql, then
 * delete only the rows they rely on, so they work on a database earlier tests have used. The
 * checkout test builds its own minimal tables instead. Both classes share the LocalConfig
 * collection because UrlPathInfo and MySqlHelper's connection string are process-wide.
 */
using QUADETRA.Tests.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Service.Core.Dto;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using MySql.Data.MySqlClient;
using QUADETRA.Tests.Tool;
using Xunit;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace QUADETRA.Tests.SqlServiceHelper
{
    [Collection("LocalConfig")]
    public class ServiceOverHttpTests
    {
        [Fact]
        public void DcbService_AsksTheLocalServiceToCheckTheCode()
        {
            // A result of true with an empty data array means the code is known. The second server
            // answers false, which must give false.
            using (var server = new LocalHttpServer("{\"result\":true,\"data\":[],\"msg\":\"\"}"))
            {
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);

                Assert.True(DcbService.IsDcbFactoryNumberExist("DCB-0042"));
                // The code is sent in the form body after other fields, which is why only the
                // body's ending is checked.
                Assert.Equal("/dcb/DcbSeat/checkedCode", server.LastPath);
                Assert.EndsWith("&code=DCB-0042", server.LastBody);
            }
            using (var server = new LocalHttpServer("{\"result\":false,\"data\":[],\"msg\":\"无效\"}"))
            {
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                Assert.False(DcbService.IsDcbFactoryNumberExist("DCB-0043"));
            }
        }
    }

    [Collection("LocalConfig")]
    public class ServiceOverMySqlTests
    {
        [Fact]
        public void OrderDebtsService_ListsDistinctDebtorsFilteredByName()
        {
            LoadSchema();
            MySqlHelper.ExecuteNonQuery("DELETE FROM c_order_debts");
            // Two identical rows for one debtor and one row for another; the listing must fold the
            // duplicates into a single debtor.
            foreach (var row in new[] { new[] { "张三", "13800000001" }, new[] { "张三", "13800000001" }, new[] { "李四", "13900000002" } })
            {
                MySqlHelper.ExecuteNonQuery("INSERT INTO c_order_debts (name, mobile, price) VALUES (@Name, @Mobile, 10)",
                    new MySqlParameter("@Name", row[0]), new MySqlParameter("@Mobile", row[1]));
            }

            // Passing null applies no name filter and gives 2 debtors. The one-character filter
            // matches only the duplicated debtor's name, so Single finds exactly one.
            var all = OrderDebtsService.GetExistDebts(null);
            var some = OrderDebtsService.GetExistDebts("三");

            Assert.Equal(2, all.Count);
            Assert.Equal("13800000001", some.Single().Mobile);
        }

        /// <summary>
        /// The whole schema script runs in one ExecuteNonQuery. The test treats -1 as a failed run
        /// and stops there.
        /// </summary>
        private static void LoadSchema()
        {
            MySqlHelper.ConnectionString = TestDb.ConnectionString;
            // The script is read from the sql folder under the test assembly's base directory, so
            // it must be copied to the output.
            var schema = File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "sql", "schema.sql"));
            Assert.NotEqual(-1, MySqlHelper.ExecuteNonQuery(schema));
        }

        [Fact]
        public void ActivityService_IgnoresARechargeActivityNotYetStarted()
        {
            LoadSchema();
            MySqlHelper.ExecuteNonQuery("DELETE FROM c_activity");
            // NOW() is the database server's clock. Starting a week from it means the activity has
            // not begun, so it must neither count as working nor be returned.
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_activity (name, start_time, end_time, active_type) VALUES ('下周充值', NOW() + INTERVAL 7 DAY, NOW() + INTERVAL 14 DAY, 'recharge_discount')");

            Assert.False(ActivityService.ExistWorkingRechargeActivity());
            Assert.Null(ActivityService.GetRechargeActivity());
        }

        [Fact]
        public void CheckoutService_RecomputedTotalLeavesOutDeletedLines()
        {
            // Only the columns the recompute touches are created. The ALTERs add them to tables
            // that may already exist with fewer columns. Rows use id 92301 and are deleted first,
            // so reruns start clean.
            MySqlHelper.ConnectionString = TestDb.ConnectionString;
            // Other parts' tests create c_order and c_order_goods with fewer columns.
            foreach (var sql in new[]
            {
                "CREATE TABLE IF NOT EXISTS c_order (id INT PRIMARY KEY, sn VARCHAR(30), order_type VARCHAR(20), check_type VARCHAR(20), anti_action TINYINT DEFAULT 0, is_syn TINYINT DEFAULT 0, is_done TINYINT DEFAULT 0, is_cancel TINYINT DEFAULT 0)",
                "ALTER TABLE c_order ADD COLUMN IF NOT EXISTS total_price DECIMAL(10,2) DEFAULT 0",
                "CREATE TABLE IF NOT EXISTS c_order_goods (id INT AUTO_INCREMENT PRIMARY KEY, order_id INT, is_delete TINYINT DEFAULT 0)",
                "ALTER TABLE c_order_goods ADD COLUMN IF NOT EXISTS goods_id INT, ADD COLUMN IF NOT EXISTS goods_type VARCHAR(20), ADD COLUMN IF NOT EXISTS weight INT DEFAULT 0, ADD COLUMN IF NOT EXISTS price DECIMAL(10,2), ADD COLUMN IF NOT EXISTS goods_num DECIMAL(10,2)",
                "CREATE TABLE IF NOT EXISTS c_goods (id INT PRIMARY KEY)",
                "ALTER TABLE c_goods ADD COLUMN IF NOT EXISTS unit VARCHAR(10)",
                "DELETE FROM c_order WHERE id=92301", "DELETE FROM c_order_goods WHERE order_id=92301", "DELETE FROM c_goods WHERE id=92301",
                "INSERT INTO c_order (id, total_price) VALUES (92301, 0)",
                "INSERT INTO c_goods (id, unit) VALUES (92301, '份')",
                "INSERT INTO c_order_goods (order_id, goods_id, goods_type, price, goods_num, is_delete) VALUES (92301, 92301, 'normal', 10, 2, 0), (92301, 92301, 'normal', 50, 1, 1)"
            })
            {
                Assert.NotEqual(-1, MySqlHelper.ExecuteNonQuery(sql));
            }

            // With an empty weight list, the total is still recomputed. The live line gives 10 × 2
            // = 20 and the deleted 50 × 1 line is left out, so total_price becomes 20.
            Assert.True(CheckoutService.UpdateGoodsWeight("92301", new List<WeightModel>()));
            Assert.Equal(20m, Convert.ToDecimal(MySqlHelper.ExecuteScalar("SELECT total_price FROM c_order WHERE id=92301")));
        }

        [Fact]
        public void VoucherService_StoresTheVoucherCount()
        {
            LoadSchema();
            MySqlHelper.ExecuteNonQuery("DELETE FROM c_vouchers WHERE id=92301");

            // No row with this id exists after the DELETE, so UpdateVoucher must create it with
            // Count 3.
            VoucherService.UpdateVoucher(new VouchersDto { Id = 92301, Name = "满百减十", Start_time = DateTime.Today, End_time = DateTime.Today.AddDays(30), Coupon_cash_value = 10m, Count = 3 });

            Assert.Equal(3, Convert.ToInt32(MySqlHelper.ExecuteScalar("SELECT count FROM c_vouchers WHERE id=92301")));
        }

        [Fact]
        public void TaskService_ReportsACompletedTaskAsDone()
        {
            LoadSchema();
            MySqlHelper.ExecuteNonQuery("DELETE FROM request_tasks WHERE task_id='task-92301'");
            // The task is added with state 1, and GetTaskStateInt must report that same 1.
            TaskService.AddTaskRequest("task-92301", 1);

            Assert.Equal(1, TaskService.GetTaskStateInt("task-92301"));
        }
    }
}
