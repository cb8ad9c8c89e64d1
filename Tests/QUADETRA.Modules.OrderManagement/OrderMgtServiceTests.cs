/*
 * Tests the order-management service's direct MySQL reads against the shared test database. The
 * constructor points MySqlHelper at TestDb, creates any missing tables with only the columns these
 * reads touch, and then empties them. Each test then inserts just the rows it asserts on. xUnit
 * builds a new instance for every fact, so this setup runs before each one. The collection keeps
 * these facts from running at the same time as other collections, because they share these tables.
 */
using QUADETRA.Tests.Common;
using WpfClient.Moudlues.OrderManagement.Service;
using Xunit;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace QUADETRA.Tests.OrderManagement
{
    /// <summary>
    /// The order screens' direct reads of the local MySQL database, on the few columns they use.
    /// </summary>
    [Collection("OrderMgtTables")]
    public class OrderMgtServiceTests
    {
        public OrderMgtServiceTests()
        {
            // MySqlHelper's connection string is set through the type, so it is static and must be
            // set before the first ExecuteNonQuery; it stays set for every later test in the
            // process.
            MySqlHelper.ConnectionString = TestDb.ConnectionString;
            // Order matters here. The view needs c_order to exist first. The ALTER adds
            // deliver_type and earnest to a takeaway_order that may already exist without them.
            // The DELETEs come last, so no rows from earlier runs reach the assertions.
            foreach (var sql in new[]
            {
                "CREATE TABLE IF NOT EXISTS c_order (id INT PRIMARY KEY, sn VARCHAR(30), order_type VARCHAR(20), check_type VARCHAR(20), anti_action TINYINT DEFAULT 0, is_syn TINYINT DEFAULT 0, is_done TINYINT DEFAULT 0, is_cancel TINYINT DEFAULT 0)",
                // the Windows server reads table names case-blind; CanCheckout names C_ORDER
                "CREATE OR REPLACE VIEW C_ORDER AS SELECT * FROM c_order",
                "CREATE TABLE IF NOT EXISTS c_order_goods_audit (id INT AUTO_INCREMENT PRIMARY KEY, order_id INT, is_delete TINYINT DEFAULT 0, active TINYINT DEFAULT 0)",
                "CREATE TABLE IF NOT EXISTS takeaway_order (id INT AUTO_INCREMENT PRIMARY KEY, order_id INT, come_from VARCHAR(20), deliver_type VARCHAR(20), active_arr INT, earnest DECIMAL(10,2) DEFAULT 0)",
                "ALTER TABLE takeaway_order ADD COLUMN IF NOT EXISTS deliver_type VARCHAR(20), ADD COLUMN IF NOT EXISTS earnest DECIMAL(10,2) DEFAULT 0",
                "CREATE TABLE IF NOT EXISTS c_payment_record (id INT AUTO_INCREMENT PRIMARY KEY, platform_id INT, status VARCHAR(20), payment VARCHAR(20), created INT, action TINYINT DEFAULT 0)",
                "DELETE FROM c_order", "DELETE FROM c_order_goods_audit", "DELETE FROM takeaway_order", "DELETE FROM c_payment_record"
            })
            {
                MySqlHelper.ExecuteNonQuery(sql);
            }
        }

        /// <summary>
        /// An anti-settled card order may be checked out again only after it has been synchronised.
        /// </summary>
        [Fact]
        public void CanCheckout_RefusesAnAntiSettledCardOrderUntilItIsSynchronised()
        {
            // Orders 1 and 2 are both anti-settled card orders, but only 2 is synchronised; order
            // 3 is anti-settled but paid by cash. Only order 1 is expected to be refused.
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_order (id, sn, order_type, check_type, anti_action, is_syn) VALUES " +
                "(1, 'S1', 'c_snack', 'card', 1, 0), (2, 'S2', 'c_snack', 'card', 1, 1), (3, 'S3', 'c_snack', 'cash', 1, 0)");
            var service = new OrderMgtService();
            string msg;

            Assert.False(service.CanCheckout("1", out msg));
            Assert.Equal("反结账的订单，请先同步，再结账", msg);
            Assert.True(service.CanCheckout("2", out msg));
            // When checkout is allowed, the out message comes back empty, not null.
            Assert.Equal("", msg);
            Assert.True(service.CanCheckout("3", out msg));
        }

        /// <summary>
        /// The order screen's badges: hall orders with dishes awaiting audit (counted once per
        /// order), open platform and own take-away orders, open snack orders and failed payments.
        /// </summary>
        [Fact]
        public void GetAuditOrderCount_CountsWhatAwaitsEachScreen()
        {
            // Order 11 is a hall order but is cancelled, and order 13 is a snack order but is
            // done. That leaves 10 as the only open hall order and 12 as the only open snack
            // order. Order 14 is the take-away order the payment rows point at.
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_order (id, sn, order_type, is_done, is_cancel) VALUES " +
                "(10, 'H1', 'c_seat_order', 0, 0), (11, 'H2', 'c_seat_order', 0, 1), (12, 'K1', 'c_snack', 0, 0), (13, 'K2', 'c_snack', 1, 0), (14, 'W1', 'c_takeaway', 0, 0)");
            // Order 10 has two audit rows but is still expected once in HallOrder. Order 11's row
            // sits on a cancelled order and order 12's row is deleted, so neither adds to the hall
            // count.
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_order_goods_audit (order_id, is_delete, active) VALUES (10, 0, 0), (10, 0, 0), (11, 0, 0), (12, 1, 0)");
            // Six take-away rows over four sources. Expected: one eleme, one meituan (counted as
            // MeidaOrder), none for Baidu, and two of the three mobile and pc rows as
            // TakeawayOrder. Which rows count depends on their active_arr.
            MySqlHelper.ExecuteNonQuery("INSERT INTO takeaway_order (order_id, come_from, active_arr) VALUES " +
                "(20, 'eleme', 0), (21, 'eleme', 1), (22, 'meituan', 2), (23, 'mobile', 0), (24, 'pc', 3), (25, 'pc', 0)");
            // All three payment rows belong to order 14: two errors that differ only in payment
            // type, and one success. ErrorDeal is expected to be 1.
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_payment_record (platform_id, status, payment, created, action) VALUES " +
                "(14, 'error', 'wx_pay', 1600000000, 0), (14, 'error', 'card_pay', 1600000000, 0), (14, 'succ', 'wx_pay', 1600000000, 0)");

            // GetAuditOrderCount is static, unlike CanCheckout, so no service instance is needed.
            var count = OrderMgtService.GetAuditOrderCount();

            Assert.Equal(1, count.HallOrder);
            Assert.Equal(1, count.ElemeOrder);
            Assert.Equal(1, count.MeidaOrder);
            Assert.Equal(0, count.BaiduOrder);
            Assert.Equal(2, count.TakeawayOrder);
            Assert.Equal(1, count.SnackOrder);
            Assert.Equal(1, count.ErrorDeal);
        }

        /// <summary>
        /// The lookup goes by order_id, not by the row's own id. An order with no take-away row
        /// gives blanks: an empty source and zero for active_arr.
        /// </summary>
        [Fact]
        public void GetOrderDeliverType_ReadsTheTakeAwayRowOrGivesBlanks()
        {
            // earnest is DECIMAL(10,2), so 5.50 comes back as the decimal 5.50m that Item4 is
            // compared with.
            MySqlHelper.ExecuteNonQuery("INSERT INTO takeaway_order (order_id, come_from, deliver_type, active_arr, earnest) VALUES (30, 'eleme', 'fengniao', 2, 5.50)");
            var service = new OrderMgtService();

            var found = service.GetOrderDeliverType(30);
            var missing = service.GetOrderDeliverType(31);

            Assert.Equal("eleme", found.Item1);
            Assert.Equal("fengniao", found.Item2);
            Assert.Equal(2, found.Item3);
            Assert.Equal(5.50m, found.Item4);
            Assert.Equal("", missing.Item1);
            Assert.Equal(0, missing.Item3);
        }
    }

    /// <summary>
    /// DisableParallelization stops this collection from running alongside other collections,
    /// because the constructor's DELETEs would wipe rows that another test is reading.
    /// </summary>
    [CollectionDefinition("OrderMgtTables", DisableParallelization = true)]
    public class OrderMgtTablesCollection
    {
    }
}
