using System;
using System.Data;
using System.Linq;
using Kitchen.Data;
using Kitchen.ServiceView.Service;
using Xunit;

namespace QUADETRA.Tests.KitchenWin
{
    [Collection("KitchenStore")]
    public class InterfaceServiceTests
    {
        /// <summary>
        /// One room r1; Seats then places seat s5, number 5, in that room.
        /// </summary>
        const string Rooms = "{\"result\":true,\"data\":[{\"CRoom\":{\"id\":\"r1\",\"name\":\"大厅\"}}]}";
        const string Seats = "{\"result\":true,\"data\":[{\"CSeat\":{\"id\":\"s5\",\"no\":\"5\",\"c_room_type_id\":\"r1\"}}]}";
        const string Categories = "{\"result\":true,\"data\":[{\"CGoodsCategory\":{\"id\":\"c1\",\"name\":\"热菜\",\"Category_sort\":2}}]}";
        /// <summary>
        /// Four orders: seat order o1 on s5, takeaway o2, mobile snack o3 with serial 12, and seat
        /// order o4 on a seat that is never stored.
        /// </summary>
        const string Orders = "{\"result\":true,\"data\":[" +
            "{\"COrder_id\":\"o1\",\"COrder_order_type\":\"c_seat_order\",\"CSeat_id\":\"s5\",\"COrder_sn\":\"2024000100\",\"COrder_created\":\"2024-01-01 12:00:00\"}," +
            "{\"COrder_id\":\"o2\",\"COrder_order_type\":\"c_takeaway\",\"COrder_sn\":\"20240001234\",\"COrder_created\":\"2024-01-01 12:00:00\"}," +
            "{\"COrder_id\":\"o3\",\"COrder_order_type\":\"c_snack\",\"COrder_order_from\":\"mobile\",\"CSnack_serial\":\"12\",\"COrder_created\":\"2024-01-01 12:00:00\"}," +
            "{\"COrder_id\":\"o4\",\"COrder_order_type\":\"c_seat_order\",\"CSeat_id\":\"unknown\",\"COrder_sn\":\"2024000101\",\"COrder_created\":\"2024-01-01 12:00:00\"}]}";
        /// <summary>
        /// Dish d1 of o1 is weighed, has spec kind 11 and a hurry reminder, and has is_chuancai 0;
        /// dish d2 has is_chuancai 1.
        /// </summary>
        const string Goods = "{\"result\":true,\"data\":[" +
            "{\"COrderGood_id\":\"d1\",\"COrder_id\":\"o1\",\"CGood_id\":\"g1\",\"CGood_name\":\"鱼\",\"CGood_goods_type\":\"is_weight\",\"COrderGood_weight\":\"1.5\",\"COrderGood_goods_num\":\"1\",\"COrderGood_is_chuancai\":\"0\",\"COrderGood_update_time\":\"1704081600\",\"CGood_category_id\":\"c1\",\"CGoodsKind_attr_name\":\"大份\",\"COrderGood_kinds_id\":\"11\",\"CGood_has_component\":\"0\",\"COrderGood_reminder_status\":\"hurry_dishes\"}," +
            "{\"COrderGood_id\":\"d2\",\"COrder_id\":\"o1\",\"CGood_id\":\"g2\",\"CGood_name\":\"汤\",\"COrderGood_goods_num\":\"2\",\"COrderGood_is_chuancai\":\"1\",\"COrderGood_update_time\":\"1704081600\",\"CGood_category_id\":\"c1\",\"CGood_has_component\":\"0\"}]}";

        [Fact]
        public void InitialSync_StoresTablesCategoriesOrdersAndDishesInTheLocalStore()
        {
            using (KitchenStore store = new KitchenStore())
            {
                store.Replies["initRoom"] = Rooms;
                store.Replies["initSeat"] = Seats;
                store.Replies["initGoods"] = Categories;
                store.Replies["orderSearch"] = Orders;
                store.Replies["orderGoodsSearch"] = Goods;
                InterfaceService service = new InterfaceService();
                // Empties the store so the counts and rows below come only from this sync.
                service.ClearData();

                // Rooms are synced before seats, which lets the seat name include the room name,
                // as the next query shows.
                Assert.Equal(1, service.InitialTableType("127.0.0.1", "initRoom"));
                Assert.Equal(1, service.InitialTable("127.0.0.1", "initSeat"));
                Assert.Equal(1, service.InitialDishesType("127.0.0.1", "initGoods"));
                Assert.Equal(1, service.InitiaOrder("127.0.0.1", "orderSearch"));
                Assert.Equal(1, service.InitiaOrderDishes("127.0.0.1", "orderGoodsSearch"));

                // The table name is the room name followed by the seat number and a suffix.
                Assert.Equal("大厅5号", SqliteDB.ExecuteScalar("SELECT Table_Name FROM Kit_Table WHERE Table_ID='s5'"));
                Assert.Equal("2", SqliteDB.ExecuteScalar("SELECT DT_Sort FROM Kit_DishesType WHERE DT_ID='c1'").ToString());
                // a seat order on a table that is not shown is skipped; takeaway and snack orders are named from their numbers
                DataTable orders = SqliteDB.ExecuteDataset("SELECT Order_ID, Order_Name, Order_Type FROM Kit_Order ORDER BY Order_ID").Tables[0];
                // o4 is missing because its seat s5 is not the one it names.
                Assert.Equal(new[] { "o1", "o2", "o3" }, orders.Rows.Cast<DataRow>().Select(r => r["Order_ID"].ToString()));
                // The takeaway name takes the last four digits of its number 20240001234, giving
                // 1234; the mobile snack gets M before its serial 12.
                Assert.Equal(new[] { "堂食", "外卖1234", "快餐M12" }, orders.Rows.Cast<DataRow>().Select(r => r["Order_Name"].ToString()));
                Assert.Equal(new[] { "1", "2", "3" }, orders.Rows.Cast<DataRow>().Select(r => r["Order_Type"].ToString()));
                // only dishes not yet passed are stored; a weighed dish keeps its weight, its spec in brackets
                DataTable dishes = SqliteDB.ExecuteDataset("SELECT * FROM Kit_OrderDishes").Tables[0];
                // Only d1 is stored, because d2 arrives with is_chuancai 1.
                Assert.Single(dishes.Rows);
                Assert.Equal("1.5", dishes.Rows[0]["OD_DishesMeasure"].ToString());
                Assert.Equal("1", dishes.Rows[0]["OD_IsMeasure"].ToString());
                Assert.Equal("(大份)", dishes.Rows[0]["OD_Specs"].ToString());
                // d1 carries reminder status hurry_dishes and is stored with service state 2.
                Assert.Equal("2", dishes.Rows[0]["OD_DishesServiceState"].ToString());
            }
        }

        [Fact]
        public void Sync_ReturnsZeroWhenTheServerRefusesOrIsUnreachable()
        {
            // No replies are set, so every call here gets the listener's result:false body.
            using (KitchenStore store = new KitchenStore())
            {
                InterfaceService service = new InterfaceService();
                // the listener answers result:false for a name it does not know
                Assert.Equal(0, service.InitialTableType("127.0.0.1", "initRoom"));
                Assert.Null(service.GetAllDishesEC("127.0.0.1", "goodsSearch", "", ""));
            }
            // nothing listens on the port any more
            Assert.Equal(0, new InterfaceService().InitiaOrder("127.0.0.1", "orderSearch"));
        }

        [Fact]
        public void Refusal_WithoutData_ReturnsZero()
        {
            // A refusal whose data is null must still map to 0 rather than fail on the missing
            // data.
            using (KitchenStore store = new KitchenStore())
            {
                InterfaceService service = new InterfaceService();
                // the listener answers result:false with data null
                Assert.Equal(0, service.Register("127.0.0.1", "register", "dev1"));
                Assert.Equal(0, service.UpdateDishesMeasure("127.0.0.1", "weight", "d1", "1.5"));
            }
        }

        [Fact]
        public void InitialTable_StoresATableWhoseTypeIsNotStored()
        {
            // Only seats are synced after ClearData, so room r1 is not in the store.
            using (KitchenStore store = new KitchenStore())
            {
                store.Replies["initSeat"] = Seats;
                InterfaceService service = new InterfaceService();
                service.ClearData();

                Assert.Equal(1, service.InitialTable("127.0.0.1", "initSeat"));
                // Without a stored room, the table name is just the seat number and suffix.
                Assert.Equal("5号", SqliteDB.ExecuteScalar("SELECT Table_Name FROM Kit_Table WHERE Table_ID='s5'"));
            }
        }

        [Fact]
        public void UpdateHasCheckedDishes_MarksDishesPassedElsewhereAsPassed()
        {
            using (KitchenStore store = new KitchenStore())
            {
                InterfaceService service = new InterfaceService();
                service.ClearData();
                // Both dishes start as not passed; the server reply below marks only d2 with
                // is_chuancai 1.
                SqliteDB.ExecuteNonQuery("INSERT INTO Kit_OrderDishes (OD_ID, Order_ID, OD_IsPassDish) VALUES ('d2','o1',0)");
                SqliteDB.ExecuteNonQuery("INSERT INTO Kit_OrderDishes (OD_ID, Order_ID, OD_IsPassDish) VALUES ('d1','o1',0)");
                store.Replies["orderGoodsSearch"] = Goods;

                // The only reply set is orderGoodsSearch and the call returns 1, so that is the
                // list it compares with the store.
                Assert.Equal(1, service.UpdateHasCheckedDishes("127.0.0.1"));

                Assert.Equal("1", SqliteDB.ExecuteScalar("SELECT OD_IsPassDish FROM Kit_OrderDishes WHERE OD_ID='d2'").ToString());
                Assert.Equal("0", SqliteDB.ExecuteScalar("SELECT OD_IsPassDish FROM Kit_OrderDishes WHERE OD_ID='d1'").ToString());
            }
        }
    }
}
