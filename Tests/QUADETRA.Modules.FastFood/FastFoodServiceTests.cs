/*
 * Checks FastFoodService's serial lookup and discount deletion against the c_snacks and
 * c_order_discount_record tables in the test database. The constructor creates both tables if
 * needed and empties them, so every test starts from only the rows it inserts. The OrderMgtTables
 * collection runs the classes that share these tables one after another.
 */
using QUADETRA.Tests.Common;
using WpfClient.Modules.FastFood.DataService;
using Xunit;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace QUADETRA.Tests.FastFood
{
    /// <summary>
    /// The cash checkout's reads and writes of the local snack tables.
    /// </summary>
    [Collection("OrderMgtTables")]
    public class FastFoodServiceTests
    {
        public FastFoodServiceTests()
        {
            MySqlHelper.ConnectionString = TestDb.ConnectionString;
            MySqlHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS c_snacks (id INT AUTO_INCREMENT PRIMARY KEY, order_id INT, serial INT)");
            MySqlHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS c_order_discount_record (id INT AUTO_INCREMENT PRIMARY KEY, order_id INT, discount DECIMAL(10,2))");
            MySqlHelper.ExecuteNonQuery("DELETE FROM c_snacks");
            MySqlHelper.ExecuteNonQuery("DELETE FROM c_order_discount_record");
        }

        /// <summary>
        /// A held snack order shows its own serial number again; an order without one gives "0",
        /// which makes the checkout propose the next number.
        /// </summary>
        [Fact]
        public void GetSerialNumByOrderId_GivesTheOrdersSerialOrZero()
        {
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_snacks (order_id, serial) VALUES (5, 12), (6, 40)");

            // Order 5's serial 12 comes back as the string "12".
            Assert.Equal("12", new FastFoodService().GetSerialNumByOrderId("5"));
            // Order 7 has no row, so the lookup gives "0".
            Assert.Equal("0", new FastFoodService().GetSerialNumByOrderId("7"));
        }

        [Fact]
        public void DeleteOrderDiscountRecord_RemovesOnlyThatOrdersDiscounts()
        {
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_order_discount_record (order_id, discount) VALUES (5, 2), (5, 3), (6, 1)");

            // Order 5 has two discount rows and order 6 has one; both of order 5's rows go and
            // order 6's stays, so the counts below are 0 and 1.
            FastFoodService.DeleteOrderDiscountRecord("5");

            // Convert.ToInt64 makes the comparison with 0L independent of the integer type that
            // COUNT(*) comes back as.
            Assert.Equal(0L, System.Convert.ToInt64(MySqlHelper.ExecuteScalar("SELECT COUNT(*) FROM c_order_discount_record WHERE order_id = 5")));
            Assert.Equal(1L, System.Convert.ToInt64(MySqlHelper.ExecuteScalar("SELECT COUNT(*) FROM c_order_discount_record")));
        }
    }
}
