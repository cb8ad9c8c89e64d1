/*
 * Checks the kitchen Recom, SysUI and DishesService queries against rows written straight into the
 * SQLite store. Each test opens a KitchenStore scope, inserts orders, tables and dishes with plain
 * SQL, then checks the counts, groups or text that the services return. The Dish helper builds
 * most dish rows, giving each the spec k1 and an order time set a number of minutes before now.
 */
using System.Collections.Generic;
using System.Linq;
using Kitchen.Data;
using Kitchen.Model;
using Kitchen.Model.Table;
using Kitchen.ServiceView.DishesGrouping;
using Kitchen.ServiceView.DishesSelect;
using Kitchen.ServiceView.Public;
using Xunit;

namespace QUADETRA.Tests.KitchenWin
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so these tests never write to the
    /// shared store at the same moment.
    /// </summary>
    [Collection("KitchenStore")]
    public class RecomTests
    {
        /// <summary>
        /// The dish name is "菜" plus the dish id, so dish g1 is named 菜g1. The spec is always k1,
        /// which is the spec the queries below ask for.
        /// </summary>
        private static void Dish(string id, string order, string dish, string remarks, int passed, int minutesAgo)
        {
            // SQLite's datetime('now','localtime','-N minutes') stores the local time N minutes
            // ago. With 40, the dish counts as ordered 40 minutes before the test runs.
            SqliteDB.ExecuteNonQuery(string.Format(
                "INSERT INTO Kit_OrderDishes (OD_ID, Order_ID, OD_DishesID, OD_DishesName, OD_SpecsID, OD_DishesRemarks, OD_IsPassDish, OD_OrderDate) " +
                "VALUES ('{0}','{1}','{2}','菜{2}','k1','{3}',{4},datetime('now','localtime','-{5} minutes'))", id, order, dish, remarks, passed, minutesAgo));
        }

        [Fact]
        public void RecomList_GroupsWaitingDishesByDishSpecAndRemarks()
        {
            using (new KitchenStore())
            {
                new SysUI().UserKitchenSys();
                SqliteDB.ExecuteNonQuery("INSERT INTO Kit_Order (Order_ID, Table_ID, Order_Name, Order_Type) VALUES ('o1','t1','堂食',1)");
                SqliteDB.ExecuteNonQuery("INSERT INTO Kit_Order (Order_ID, Table_ID, Order_Name, Order_Type) VALUES ('o2','t2','堂食',1)");
                SqliteDB.ExecuteNonQuery("INSERT INTO Kit_Table (Table_ID, Table_Name) VALUES ('t1','大厅1号'), ('t2','大厅2号')");
                Dish("d1", "o1", "g1", "少辣", 0, 40);
                Dish("d2", "o2", "g1", "少辣", 0, 40);
                Dish("d3", "o1", "g1", "", 0, 40);
                Dish("d4", "o2", "g2", "", 1, 40);
                // A 30-minute limit against dishes ordered 40 minutes ago puts every waiting dish
                // past its limit.
                GlobalConfig.TotalTime = 30;

                new SysUI().ArrangementOvertimeData();
                Recom recom = new Recom();
                // Sorting by Remarks puts "" before "少辣", so the checks below don't depend on the
                // order the query returns.
                var list = recom.SelectRecomList("0", "10").OrderBy(r => r.Remarks).ToList();

                // the served dish g2 is left out; the same dish with other remarks is its own group
                Assert.Equal(new[] { "", "少辣" }, list.Select(r => r.Remarks));
                // The "" group holds only d3, so its count is 1. The "少辣" group holds d1 and d2
                // from two different orders, so its count is 2.
                Assert.Equal(new[] { 1, 2 }, list.Select(r => r.Count));
                Assert.All(list, r => Assert.Equal("g1", r.OD_DishesID));
                // a dine-in dish ordered 40 minutes ago with a 30 minute limit is 10 minutes overdue
                Assert.InRange(list[1].LeftTime, -660, -540);
                // Both counts are expected to be 2, even though three unserved rows exist.
                Assert.Equal(2, recom.GetCount(Recom.CountType.CookCount, 0, "0"));
                Assert.Equal(2, recom.GetCount(Recom.CountType.StewCount, 0, "0"));
            }
        }

        [Fact]
        public void DishWithoutOrderTime_IsStillListed()
        {
            using (new KitchenStore())
            {
                SqliteDB.ExecuteNonQuery("INSERT INTO Kit_Order (Order_ID, Table_ID, Order_Name, Order_Type) VALUES ('o1','t1','堂食',1)");
                // OD_OrderDate is left out of the insert, so this dish has no order time set.
                SqliteDB.ExecuteNonQuery("INSERT INTO Kit_OrderDishes (OD_ID, Order_ID, OD_DishesID, OD_DishesName, OD_SpecsID, OD_DishesRemarks, OD_IsPassDish) VALUES ('d1','o1','g1','菜g1','k1','',0)");

                Assert.Single(new DishesService().SelectDishes("g1", "0", "10", "", "", "k1", ""));
                Assert.Single(new Recom().SelectIsCookingList("0", "10", "1", "", "0"));
            }
        }

        [Fact]
        public void UncookedCount_CountsOnlyTheGroupsDishAndRemarks()
        {
            using (new KitchenStore())
            {
                // Dishes d1 to d3 point at orders o1 and o2, which have no Kit_Order rows here.
                // The only order-type row is for o9.
                SqliteDB.ExecuteNonQuery("INSERT INTO Sys_TemporarySortTable (Order_ID, Order_Type) VALUES ('o9',2)");
                Dish("d1", "o1", "g1", "少辣", 0, 5);
                Dish("d2", "o2", "g1", "", 0, 5);
                Dish("d3", "o1", "g2", "少辣", 0, 5);
                SqliteDB.ExecuteNonQuery("UPDATE Kit_OrderDishes SET OD_DishesMeasure='1'");

                Recom recom = new Recom();
                // Two g1 rows exist, but only d1 has the remarks 少辣, so the count is 1 whether the
                // third argument is "1" or "2".
                Assert.Equal(1, recom.GetUnCookDishesCountB("g1", 0, "1", "o1", "k1", "少辣"));
                Assert.Equal(1, recom.GetUnCookDishesCountB("g1", 0, "2", "o1", "k1", "少辣"));
            }
        }

        [Fact]
        public void FastFoodDishDetail_CountsTheRowsItLists()
        {
            using (new KitchenStore())
            {
                SqliteDB.ExecuteNonQuery("INSERT INTO Kit_Order (Order_ID, Order_Name, Order_Type) VALUES ('o3','快餐12',3)");
                Dish("d1", "o3", "g1", "", 0, 5);

                // the fast-food detail page is paged by this count
                Assert.Single(new DishesService().SelectDishes("g1", "0", "10", "", "", "k1", ""));
                // The count matches the single row the detail query lists, and that page is paged
                // by this count.
                Assert.Equal(1, new Recom().GetCount(Recom.CountType.FastFoodDishesID, 0, "g1", "0", "", ""));
            }
        }

        [Fact]
        public void WaitingCount_KeepsToTheKitchenFilter()
        {
            using (new KitchenStore())
            {
                Dish("d1", "o1", "g1", "", 0, 5);
                Dish("d2", "o1", "g2", "", 0, 5);
                // The CASE puts d1 in the hot group and d2 in the cold group.
                SqliteDB.ExecuteNonQuery("UPDATE Kit_OrderDishes SET DT_ID = CASE OD_ID WHEN 'd1' THEN 'hot' ELSE 'cold' END");

                // The filter text is passed in as written, and only d1 matches it.
                Assert.Equal(1, new SysUI().GetOrederDishesCount("AND od.DT_ID='hot'").WaitDish);
            }
        }

        [Fact]
        public void RefinedDishes_TypeWithoutRow_GivesZero()
        {
            using (new KitchenStore())
            {
                SqliteDB.ExecuteNonQuery("INSERT INTO Kit_RefinedDishes (DT_ID, RD_IsRefinedDishes) VALUES ('t1','0')");

                Assert.Equal(1, new SysUI().InspectRefinedDishes(new List<MDishesType> { new MDishesType { id = "t1" } }));
                // t2 has no Kit_RefinedDishes row, so the result drops from 1 to 0 once t2 is
                // added.
                Assert.Equal(0, new SysUI().InspectRefinedDishes(new List<MDishesType> { new MDishesType { id = "t1" }, new MDishesType { id = "t2" } }));
            }
        }

        [Fact]
        public void KeyText_OfADeletedDish_IsNull()
        {
            using (new KitchenStore())
            {
                SqliteDB.ExecuteNonQuery("INSERT INTO Kit_Order (Order_ID, Table_ID, Order_Name, Order_Type) VALUES ('o1','t1','堂食',1)");
                SqliteDB.ExecuteNonQuery("INSERT INTO Kit_Table (Table_ID, Table_Name) VALUES ('t1','大厅1号')");
                Dish("d1", "o1", "g1", "", 0, 5);

                Assert.Equal("大厅1号", new SysUI().GetKeyStr("d1"));
                // An id with no dish row gives null rather than an empty string.
                Assert.Null(new SysUI().GetKeyStr("d9"));
            }
        }
    }
}
