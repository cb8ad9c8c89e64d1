/*
 * Recreates MariaDB tables shaped after the EF entities and seeds rows through raw SQL. It then
 * calls the service layer and reads the outcome back as CONCAT_WS or GROUP_CONCAT strings. Every
 * case drops and recreates the tables it uses, so no rows carry over between cases. The
 * goods-change cases finish their log and print marks on a background task, so they poll c_log
 * before they assert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LorveZo.DataTransportObject.Print;
using LorveZo.Service.Business;
using LorveZo.Service.Business.Logic;
using LorveZo.Service.Core.Entity;
using QUADETRA.Tests.Common;
using Xunit;

namespace QUADETRA.Tests.ServiceBusiness
{
    /// <summary>
    /// Order money through the EF6 service layer on MariaDB (defaultConnectDB): the payment map of an
    /// order, the flat takeaway fee, a partial price change of an order row, the log of a fast-food goods change,
    /// the print marks of a takeaway goods change and the cancel of a gift whose variant price does not parse.
    /// </summary>
    public class OrderGoodsEfTests
    {
        /// <summary>Recreates the table with one column per property of the entity EF maps to it.</summary>
        private static void CreateTable(string table, Type entity)
        {
            // Each writable property except Id becomes a column named exactly as the property. The
            // id column is added separately as the auto-increment key.
            var columns = entity.GetProperties().Where(p => p.CanWrite && p.Name != "Id").Select(p =>
            {
                var type = Nullable.GetUnderlyingType(p.PropertyType);
                // The indexer throws KeyNotFoundException for any property type outside these six,
                // such as an enum or double.
                var sqlType = new Dictionary<Type, string>
                {
                    { typeof(int), "INT" }, { typeof(long), "BIGINT" }, { typeof(decimal), "DECIMAL(18,4)" },
                    { typeof(bool), "TINYINT(1)" }, { typeof(DateTime), "DATETIME" }, { typeof(string), "VARCHAR(200)" }
                }[type ?? p.PropertyType];
                // Nullable types and strings may be NULL. Other columns are NOT NULL with a
                // default, so an INSERT that names only some columns still succeeds.
                return "`" + p.Name + "` " + sqlType + (type != null || p.PropertyType == typeof(string) ? " NULL" :
                    p.PropertyType == typeof(DateTime) ? " NOT NULL DEFAULT '2020-01-01'" : " NOT NULL DEFAULT 0");
            });
            TestDb.Scalar("DROP TABLE IF EXISTS " + table);
            TestDb.Scalar("CREATE TABLE " + table + " (id INT AUTO_INCREMENT PRIMARY KEY, " + string.Join(", ", columns) + ")");
        }

        [Fact]
        public void PaymentsOfOneCustomPayTypeAreSummed()
        {
            CreateTable("c_order_price_record", typeof(OrderPriceRecordEntity));
            // The deleted custom row of 7 is left out, so custom payment 3 sums 10 + 5.5 = 15.5.
            TestDb.Scalar("INSERT INTO c_order_price_record (order_id, pay_type, payment_id, value, is_delete) VALUES" +
                " (5, 'custom', 3, 10, 0), (5, 'custom', 3, 5.5, 0), (5, 'cash', 0, 20, 0), (5, 'custom', 3, 7, 1)");

            var record = new OrderPriceRecordService().GetOrderRecordInfo(5);

            // Custom payments are keyed by their payment id and the others by pay type, giving two
            // entries here.
            Assert.Equal(2, record.Count);
            Assert.Equal(15.5m, record[3]);
            Assert.Equal(20m, record["cash"]);
        }

        [Fact]
        public void OwnTakeawayOrderPaysTheFlatTakeawayPriceWhenNoBoxFeeIsSet()
        {
            CreateTable("c_merchants", typeof(MerchantsEntity));
            CreateTable("takeaway_order", typeof(TakeawayOrderEntity));
            // With no box-fee type set and no free-takeaway threshold, order 77, which is listed
            // in takeaway_order, is charged the flat 8 whatever its 50 total.
            TestDb.Scalar("INSERT INTO c_merchants (name, takeaway_price, free_takeaway_price, lunchbox_fee_type) VALUES ('店', 8, 0, 0)");
            TestDb.Scalar("INSERT INTO takeaway_order (order_id) VALUES (77)");

            Assert.Equal(8m, new MerchantsService().TakeawayPrice(50m, 77));
        }

        [Fact]
        public void RepricingPartOfARowKeepsTheOldRetailPriceAndGivesTheNewRowTheNewOne()
        {
            CreateTable("c_goods", typeof(GoodsEntity));
            CreateTable("c_order_goods", typeof(OrderGoodsEntity));
            TestDb.Scalar("INSERT INTO c_goods (id, name, is_retail, retail_total) VALUES (9, '蟹', 1, 6)");
            // Row 1 holds 5 of goods 9 at 30, with 2 sold by retail at 5 each.
            TestDb.Scalar("INSERT INTO c_order_goods (order_id, goods_id, goods_num, price, retail_number, retail_price, goods_type)" +
                " VALUES (4, 9, 5, 30, 2, 5, 'normal')");

            // Moving 2 of the 5 to price 36 splits the row in two.
            new OrderGoodsService().AlterPrice(new List<OrderGoods>
            {
                new OrderGoods { Id = "1", GoodsId = "9", OrderId = "4", Number = 2, Price = 36 }
            }, true);

            // The old row keeps 5 - 2 = 3 at its old price and its retail fields. The columns are
            // DECIMAL(18,4), hence the four decimals.
            Assert.Equal("3.0000|30.0000|2|5.0000", TestDb.Scalar("SELECT CONCAT_WS('|', goods_num, price, retail_number, retail_price) FROM c_order_goods WHERE id = 1"));
            // The new row is id 2. Its retail price of 6 comes from the goods' retail_total, and
            // its retail number is 0.
            Assert.Equal("2.0000|36.0000|0|6.0000", TestDb.Scalar("SELECT CONCAT_WS('|', goods_num, price, retail_number, retail_price) FROM c_order_goods WHERE id = 2"));
        }

        /// <summary>
        /// Recreates the tables of a goods change with one dish on order <paramref name="orderId"/>, and
        /// returns the change that returns that dish and adds another.
        /// </summary>
        private static Order ReturnOneDishAndAddAnother(string orderId)
        {
            CreateTable("c_goods", typeof(GoodsEntity));
            CreateTable("f_c_goods_sale", typeof(GoodsSaleEntity));
            CreateTable("c_order_goods", typeof(OrderGoodsEntity));
            CreateTable("c_log", typeof(LogEntity));
            // Widens content from VARCHAR(200) so a longer logged goods list still fits.
            TestDb.Scalar("ALTER TABLE c_log MODIFY content TEXT");
            // This is row id 1, the row that the SUB line names by Id "1".
            TestDb.Scalar("INSERT INTO c_order_goods (order_id, goods_id, goods_num, price, goods_type) VALUES (" + orderId + ", 1, 1, 10, 'normal')");
            return new Order
            {
                OrderId = orderId,
                Goods = new List<OrderGoods>
                {
                    new OrderGoods { Id = "1", Action = "SUB", GoodsId = "1", OrderId = orderId, Number = 1, GoodsName = "面" },
                    new OrderGoods { Action = "ADD", GoodsId = "2", OrderId = orderId, Number = 1, Price = 8, RetailNumber = "0", GoodsName = "饭" }
                }
            };
        }

        /// <summary>The logged goods of the change of order <paramref name="orderId"/>, written on a background task; null after ten seconds.</summary>
        private static string WaitForLog(string orderId)
        {
            object content = null;
            // It polls up to 100 times at 100 ms, about ten seconds. Scalar returns null until the
            // log row exists.
            for (var i = 0; i < 100 && content == null; i++)
            {
                Thread.Sleep(100);
                content = TestDb.Scalar("SELECT content FROM c_log WHERE `key` = 'change_order_goods_" + orderId + "'");
            }
            return (string)content;
        }

        [Fact]
        public void ReturningOneDishAndAddingAnotherLogsBothLines()
        {
            // A fast-food change; the log holds both the returned 面 and the added 饭.
            Assert.True(KCOrderServiceLogic.Instance.KcChangeOrderGoods(ReturnOneDishAndAddAnother("6")).IsSuccess);

            var content = WaitForLog("6");
            Assert.Contains("面", content);
            Assert.Contains("饭", content);
        }

        [Fact]
        public void ReturningOneTakeawayDishAndAddingAnotherMarksBothPrinted()
        {
            var order = ReturnOneDishAndAddAnother("8");
            order.OrderType = OrderTypeEnum.Takeaway;
            order.TakeawayInfo = new LorveZo.DataTransportObject.OrderManagementModel.TakeAwayOrderDTO();

            // A takeaway order goes through GeneralChangeOrderGoods, which needs the takeaway info
            // set.
            Assert.True(KCOrderServiceLogic.Instance.GeneralChangeOrderGoods(order).IsSuccess);

            // The print marks are written on the same background task as the log, before it.
            WaitForLog("8");
            // Rows 1 and 2 are the returned dish and the added dish, ordered by id.
            Assert.Equal("1,1", TestDb.Scalar("SELECT GROUP_CONCAT(is_print_kitchen ORDER BY id) FROM c_order_goods"));
        }

        [Fact]
        public void CancellingAGiftWhoseKindPriceDoesNotParseFailsInsteadOfChargingZero()
        {
            CreateTable("c_goods", typeof(GoodsEntity));
            CreateTable("c_goods_kinds", typeof(GoodsKindsEntity));
            CreateTable("c_order_goods", typeof(OrderGoodsEntity));
            // The empty price on the variant is what fails to parse.
            TestDb.Scalar("INSERT INTO c_goods_kinds (id, goods_id, price) VALUES (3, 9, '')");
            TestDb.Scalar("INSERT INTO c_order_goods (order_id, goods_id, kinds_id, goods_num, price, retail_number, is_give, goods_type)" +
                " VALUES (4, 9, 3, 1, 20, 0, 1, 'normal')");

            // ThrowsAny also accepts a subtype of FormatException.
            Assert.ThrowsAny<FormatException>(() => new OrderGoodsService().CancelGiveGoods(new List<OrderGoods>
            {
                new OrderGoods { Id = "1", GoodsId = "9", KindsId = "3", OrderId = "4", Number = 1 }
            }, true));

            // The row still reads as given at its old price of 20, so nothing was written before
            // the failure.
            Assert.Equal("1|20.0000", TestDb.Scalar("SELECT CONCAT_WS('|', is_give, price) FROM c_order_goods WHERE id = 1"));
        }
    }
}
