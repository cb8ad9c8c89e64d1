using LorveZo.Service.Business;
using QUADETRA.Tests.Common;
using Xunit;

namespace QUADETRA.Tests.ServiceBusiness
{
    /// <summary>
    /// OrderService.UpdateTotalPrice through EF6 on MariaDB: dishes without a retail count (retail_number NULL)
    /// still add their price to the stored total_price, and a complimentary one to give_discount.
    /// </summary>
    public class OrderTotalPriceEfTests
    {
        [Fact]
        public void DishesWithoutRetailCountAreInTotalPriceAndGiveDiscount()
        {
            // Other parts' tests create c_order and c_order_goods with other columns: these tables are this test's
            // own and are dropped again at its end.
            TestDb.Scalar("DROP TABLE IF EXISTS c_order_goods");
            TestDb.Scalar("CREATE TABLE c_order_goods (id INT AUTO_INCREMENT PRIMARY KEY, order_id INT NOT NULL, goods_id INT NOT NULL," +
                " goods_num DECIMAL(18,2) NOT NULL, price DECIMAL(18,2) NOT NULL, is_delete INT NOT NULL, is_give INT NOT NULL," +
                " retail_number INT NULL, retail_price DECIMAL(18,2) NOT NULL, weight INT NOT NULL, goods_type VARCHAR(20))");
            TestDb.Scalar("DROP TABLE IF EXISTS c_order");
            TestDb.Scalar("CREATE TABLE c_order (id INT PRIMARY KEY, total_price DECIMAL(18,2), service_charge DECIMAL(18,2), give_discount DECIMAL(18,2))");
            TestDb.Scalar("INSERT INTO c_order (id, total_price, service_charge, give_discount) VALUES (7, 0, 3, 0)");
            TestDb.Scalar("INSERT INTO c_order_goods (order_id, goods_id, goods_num, price, is_delete, is_give, retail_number, retail_price, weight, goods_type) VALUES" +
                " (7, 1, 2, 10, 0, 0, NULL, 0, 0, 'normal'), (7, 2, 1, 5, 0, 1, NULL, 0, 0, 'normal'), (7, 3, 1, 8, 0, 0, 2, 1.5, 0, 'normal')");

            try
            {
                Assert.Equal(36m, new OrderService().UpdateTotalPrice(7));

                Assert.Equal("39.00|5.00", TestDb.Scalar("SELECT CONCAT_WS('|', total_price, give_discount) FROM c_order WHERE id = 7"));
            }
            finally
            {
                TestDb.Scalar("DROP TABLE c_order_goods");
                TestDb.Scalar("DROP TABLE c_order");
            }
        }
    }
}
