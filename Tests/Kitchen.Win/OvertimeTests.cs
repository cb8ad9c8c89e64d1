/*
 * Checks overtime handling for synced dishes. It serves two orders placed 40 minutes ago, a table
 * order on s5 and a takeaway, each with one dish, and sets the per-dish, table and other-order
 * timeouts. It then asks SysUI which dishes are overdue and when the next alarm falls. Finally it
 * passes the table dish and checks that the table's last pass time is now.
 */
using System;
using System.Linq;
using Kitchen.Data;
using Kitchen.Model;
using Kitchen.ServiceView.Dishes;
using Kitchen.ServiceView.DishesGrouping;
using Kitchen.ServiceView.Public;
using Kitchen.ServiceView.Service;
using Xunit;

namespace QUADETRA.Tests.KitchenWin
{
    [Collection("KitchenStore")]
    public class OvertimeTests
    {
        [Fact]
        public void SyncedDishes_FallDueByOrderTypeAndSettings_AndPassingStampsTheServingTime()
        {
            using (KitchenStore store = new KitchenStore())
            {
                // The same moment 40 minutes ago is written in both formats the replies use: a
                // local time text for orders, Unix seconds for dishes.
                string created = DateTime.Now.AddMinutes(-40).ToString("yyyy-MM-dd HH:mm:ss");
                string stamp = DateTimeOffset.UtcNow.AddMinutes(-40).ToUnixTimeSeconds().ToString();
                store.Replies["orderSearch"] = "{\"result\":true,\"data\":[" +
                    "{\"COrder_id\":\"o1\",\"COrder_order_type\":\"c_seat_order\",\"CSeat_id\":\"s5\",\"COrder_sn\":\"1\",\"COrder_created\":\"" + created + "\"}," +
                    "{\"COrder_id\":\"o2\",\"COrder_order_type\":\"c_takeaway\",\"COrder_sn\":\"20240001234\",\"COrder_created\":\"" + created + "\"}]}";
                store.Replies["orderGoodsSearch"] = "{\"result\":true,\"data\":[" +
                    "{\"COrderGood_id\":\"d1\",\"COrder_id\":\"o1\",\"CGood_id\":\"g1\",\"COrderGood_kinds_id\":\"11\",\"COrderGood_remark\":\"\",\"COrderGood_goods_num\":\"1\",\"COrderGood_is_chuancai\":\"0\",\"COrderGood_update_time\":\"" + stamp + "\"}," +
                    "{\"COrderGood_id\":\"d2\",\"COrder_id\":\"o2\",\"CGood_id\":\"g2\",\"COrderGood_kinds_id\":\"11\",\"COrderGood_remark\":\"\",\"COrderGood_goods_num\":\"1\",\"COrderGood_is_chuancai\":\"0\",\"COrderGood_update_time\":\"" + stamp + "\"}]}";
                // Table s5 and its type are inserted directly so the seat order o1 is kept by the
                // sync.
                SqliteDB.ExecuteNonQuery("INSERT INTO Kit_TableType (TT_ID) VALUES ('r1'); INSERT INTO Kit_Table (Table_ID, TT_ID) VALUES ('s5','r1')");
                GlobalConfig.TotalTime = 60;        // C2: each dish's timeout
                GlobalConfig.HallTimeAlarm = 30;    // C5: a table order's timeout
                GlobalConfig.TakeoutTimeAlarm = 50; // C3: any other order's timeout
                InterfaceService service = new InterfaceService();
                Assert.Equal(1, service.InitiaOrder("127.0.0.1", "orderSearch"));
                Assert.Equal(1, service.InitiaOrderDishes("127.0.0.1", "orderGoodsSearch"));

                // ordered 40 minutes ago: the table dish is overdue, the takeaway dish falls due in 10 minutes
                SysUI sys = new SysUI();
                // Table order: 40 minutes elapsed is more than its 30-minute timeout, so its dish
                // g1 with kind 11 counts as overdue.
                Assert.Equal(1, sys.OvertimeDishesNameCount("g1", 1, "", "11", ""));
                // Takeaway: 40 minutes is still under its 50-minute timeout, so nothing is overdue
                // yet.
                Assert.Equal(0, sys.OvertimeDishesNameCount("o2", 2, "", "", ""));
                // The single alarm is 50 − 40 = 10 minutes away; the range of 9 to 11 allows for
                // time spent in the test.
                Assert.InRange((sys.GetTimeAlarm().Single() - DateTime.Now).TotalMinutes, 9, 11);

                // a passed dish gives its table a last pass time
                Assert.Equal(1, new DatePutDishes().UpdateDishesState("d1", 1));
                // State 1 marks d1 passed; its table's LastDishPassTime must then lie within five
                // seconds of now.
                Assert.InRange((DateTime.Now - DateTime.Parse(new Recom().SelectIsCookingList("0", "10", "1", "", "1").Single().LastDishPassTime)).TotalSeconds, -5, 5);
            }
        }
    }
}
