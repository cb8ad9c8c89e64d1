/*
 * Tests HallService's seat counts, room list and combined-group payment state, the set chooser's
 * component kinds and remarks, and the DTO-to-set conversion, using tables in the test database.
 * HallServiceTests and SetChooserServiceTests share the HallTables collection because they create
 * and rewrite the same tables. FoodSetConveterTests uses no database. Before inserting, most tests
 * delete only their own id range (rooms 901, 902 and 951, orders 95101 and 95102, goods 10 and 20,
 * kinds 71 and 72). The room list test is the exception: it clears c_room whole.
 */
using MySql.Data.MySqlClient;
using System.Collections.ObjectModel;
using LorveZo.DataTransportObject.GoodsModel;
using LorveZo.SqlServiceHelper.Model;
using QUADETRA.Tests.Common;
using WpfClient.Modules.HallModule.DataService;
using WpfClient.Modules.HallModule.ViewModel.SetChooser.Model;
using Xunit;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace QUADETRA.Tests.HallModule
{
    /// <summary>
    /// DisableParallelization keeps this collection from running alongside any other collection,
    /// not only its own members alongside each other.
    /// </summary>
    [CollectionDefinition("HallTables", DisableParallelization = true)]
    public class HallTablesCollection
    {
    }

    [Collection("HallTables")]
    public class HallServiceTests
    {
        /// <summary>
        /// Creates only the two base tables; the combined-group test adds the further columns and
        /// tables it needs.
        /// </summary>
        public HallServiceTests()
        {
            MySqlHelper.ConnectionString = TestDb.ConnectionString;
            MySqlHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS c_room (id INT NOT NULL PRIMARY KEY, name VARCHAR(30))");
            MySqlHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS c_seat (id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, no VARCHAR(20), code INT, active VARCHAR(2), c_room_type_id INT, is_del TINYINT NOT NULL DEFAULT 0)");
        }

        [Fact]
        public void SeatCount_CountsTheFourStatusesOfOneRoomAndSkipsDeletedSeats()
        {
            MySqlHelper.ExecuteNonQuery("DELETE FROM c_seat WHERE c_room_type_id IN (901, 902)");
            // Each entry is room,active,is_del. Room 901 gets active 0 twice, a deleted 0, then 2,
            // 3, 1 and 5. Room 902 gets one more 2 that must not be counted.
            foreach (var seat in new[] { "901,0,0", "901,0,0", "901,0,1", "901,2,0", "901,3,0", "901,1,0", "901,5,0", "902,2,0" })
            {
                var v = seat.Split(',');
                MySqlHelper.ExecuteNonQuery("INSERT INTO c_seat (no, active, c_room_type_id, is_del) VALUES ('A', @active, @room, @del)",
                    new MySqlParameter("@room", v[0]), new MySqlParameter("@active", v[1]), new MySqlParameter("@del", v[2]));
            }

            var count = new HallService().GetSeatCount(901);

            // Active 0 counts as waiting. The result is two, because the deleted third seat is
            // skipped.
            Assert.Equal(2, count.TotalWaiting);
            Assert.Equal(1, count.TotalWaitted);
            Assert.Equal(1, count.TotalEating);
            Assert.Equal(1, count.TotalEatted);
            // TotalAll is 5, not the 6 undeleted seats of room 901: the seat with active 5 is left
            // out, just as the deleted seat and room 902 are.
            Assert.Equal(5, count.TotalAll);
        }

        [Fact]
        public void RoomList_ComesInIdOrder()
        {
            // c_room is cleared whole because the result must be exactly these three rows.
            MySqlHelper.ExecuteNonQuery("DELETE FROM c_room");
            // The rows are inserted out of id order, so the result order can only come from
            // sorting by id.
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_room (id, name) VALUES (3, '包厢'), (1, '大厅'), (2, '二楼')");

            var rooms = new HallService().GetRoomList();

            Assert.Equal(new[] { "大厅", "二楼", "包厢" }, rooms.ConvertAll(r => r.Name).ToArray());
            // The last room, 包厢, keeps its id 3.
            Assert.Equal(3, rooms[2].Id);
        }

        [Fact]
        public void AllSeats_CombinedGroupIsNotPaidWhenTheDepositMissesADiscountedOrder()
        {
            // Builds the tables and columns this test relies on, with IF NOT EXISTS so reruns
            // pass. It then replaces the rows for room 951 and orders 95101 and 95102, leaving two
            // seats in combine group 77. Both seats are active 2 and each is tied to one order,
            // with a deposit of 150 only on seat A.
            foreach (var sql in new[]
            {
                "ALTER TABLE c_seat ADD COLUMN IF NOT EXISTS combine_id INT DEFAULT 0, ADD COLUMN IF NOT EXISTS pre_check_flg TINYINT DEFAULT 0, ADD COLUMN IF NOT EXISTS maximum INT DEFAULT 4",
                "CREATE TABLE IF NOT EXISTS c_order (id INT PRIMARY KEY, sn VARCHAR(30), order_type VARCHAR(20), check_type VARCHAR(20), anti_action TINYINT DEFAULT 0, is_syn TINYINT DEFAULT 0, is_done TINYINT DEFAULT 0, is_cancel TINYINT DEFAULT 0)",
                "ALTER TABLE c_order ADD COLUMN IF NOT EXISTS service_charge DECIMAL(10,2) DEFAULT 0, ADD COLUMN IF NOT EXISTS total_price DECIMAL(10,2) DEFAULT 0, ADD COLUMN IF NOT EXISTS member_discount DECIMAL(10,2) DEFAULT 0, ADD COLUMN IF NOT EXISTS discount DECIMAL(10,2) DEFAULT 0, ADD COLUMN IF NOT EXISTS give_discount DECIMAL(10,2) DEFAULT 0, ADD COLUMN IF NOT EXISTS persons INT DEFAULT 1, ADD COLUMN IF NOT EXISTS created DATETIME",
                "CREATE TABLE IF NOT EXISTS seat_order (id INT AUTO_INCREMENT PRIMARY KEY, seat_id INT, order_id INT, earnest DECIMAL(10,2) DEFAULT 0)",
                "CREATE TABLE IF NOT EXISTS c_room_service_prices (id INT AUTO_INCREMENT PRIMARY KEY, c_room_type_id INT, service_type VARCHAR(20), `value` DECIMAL(10,2))",
                "CREATE TABLE IF NOT EXISTS c_reservation (id INT AUTO_INCREMENT PRIMARY KEY, mobile VARCHAR(20), name VARCHAR(30), number INT, ontime DATETIME, created DATETIME, active VARCHAR(2), earnest DECIMAL(10,2))",
                "CREATE TABLE IF NOT EXISTS c_reservation_seat (id INT AUTO_INCREMENT PRIMARY KEY, reservation_id INT, seat_id INT)",
                "CREATE TABLE IF NOT EXISTS c_order_goods (id INT AUTO_INCREMENT PRIMARY KEY, order_id INT, is_delete TINYINT DEFAULT 0)",
                "DELETE FROM c_seat WHERE c_room_type_id = 951",
                "DELETE FROM seat_order WHERE order_id IN (95101, 95102)",
                "DELETE FROM c_order WHERE id IN (95101, 95102)",
                "INSERT INTO c_order (id, total_price, discount, created) VALUES (95101, 100, 30, NOW()), (95102, 100, 0, NOW())",
                "INSERT INTO c_seat (no, code, active, c_room_type_id, combine_id) VALUES ('A', 1, '2', 951, 77), ('B', 2, '2', 951, 77)",
                "INSERT INTO seat_order (seat_id, order_id, earnest) SELECT id, IF(no = 'A', 95101, 95102), IF(no = 'A', 150, 0) FROM c_seat WHERE c_room_type_id = 951"
            })
            {
                // The statements run one by one and in order, so the deletes happen before the
                // inserts and a rerun starts from the same rows.
                MySqlHelper.ExecuteNonQuery(sql);
            }

            // The group owes 100 - 30 + 100 = 170 against a deposit of 150.
            var seats = new HallService().GetAllSeats(951, 0, 10, "2");

            // Both seats of group 77 come back for room 951.
            Assert.Equal(2, seats.Count);
            // Seat A's deposit of 150 would cover its own order's 100 - 30 = 70. The group is
            // judged as one, though, so neither seat shows as paid.
            Assert.All(seats, s => Assert.Equal(string.Empty, s.HasPaid));
        }
    }

    [Collection("HallTables")]
    public class SetChooserServiceTests
    {
        /// <summary>
        /// Builds set 10 with one choose-one part holding rice (11) and noodles (12); each child's
        /// Parent points back at that part.
        /// </summary>
        private static ChooseableFoodSet NewSet()
        {
            var part = new FoodSetPart { Name = "主食", AvaliableCount = 1, Children = new ObservableCollection<FoodBriefInfo>() };
            part.Children.Add(new FoodBriefInfo { Id = "11", Name = "米饭", Parent = part });
            part.Children.Add(new FoodBriefInfo { Id = "12", Name = "面条", Parent = part });
            return new ChooseableFoodSet { Id = "10", Name = "午市套餐", Children = new ObservableCollection<FoodSetPart> { part } };
        }

        [Fact]
        public void FillKinds_NamesTheVariantOfEachComponentOfThisSet()
        {
            // Sets the connection here because this class has no constructor that does so.
            MySqlHelper.ConnectionString = TestDb.ConnectionString;
            MySqlHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS c_goods_kinds (id INT NOT NULL PRIMARY KEY, attr_name VARCHAR(30))");
            MySqlHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS c_goods_component (id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, goods_id INT, component_goods_id INT, kinds_id INT)");
            MySqlHelper.ExecuteNonQuery("DELETE FROM c_goods_kinds WHERE id IN (71, 72)");
            MySqlHelper.ExecuteNonQuery("DELETE FROM c_goods_component WHERE goods_id IN (10, 20)");
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_goods_kinds (id, attr_name) VALUES (71, '大份'), (72, '小份')");
            // Goods 10 has component 11 with kind 71, and goods 20 has component 12 with kind 72.
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_goods_component (goods_id, component_goods_id, kinds_id) VALUES (10, 11, 71), (20, 12, 72)");
            var set = NewSet();

            set.FillKinds();

            Assert.Equal("大份", set.Children[0].Children[0].KindName);
            // Noodles are a component only of goods 20, so kind 小份 must not attach to them in set
            // 10, and their kind name stays empty.
            Assert.True(string.IsNullOrEmpty(set.Children[0].Children[1].KindName));
        }

        [Fact]
        public void GetRemarks_JoinsTheSelectedRemarksWithATrailingSemicolon()
        {
            var set = NewSet();
            set.Remarks.Add(new GoodsRemarkModel { Name = "少盐", IsSelected = true });
            set.Remarks.Add(new GoodsRemarkModel { Name = "加辣" });
            set.Remarks.Add(new GoodsRemarkModel { Name = "去冰", IsSelected = true });

            // The unselected 加辣 is skipped, and every selected remark is followed by ';',
            // including the last.
            Assert.Equal("少盐;去冰;", set.GetRemarks());
            // With no remarks the result is an empty string, not a lone ';'.
            Assert.Equal(string.Empty, NewSet().GetRemarks());
        }
    }

    public class FoodSetConveterTests
    {
        [Fact]
        public void ToFoodSet_ChecksTheFixedPartsKeepsTheirCountsAndPutsThemLast()
        {
            // A fixed part in which 例汤 has count 2 and 小菜 has no count set.
            var fixedPart = new FoodSetPartDto { Name = "固定", Type = "fixed", AvaliableCount = 2, Children = new ObservableCollection<FoodBriefInfoDto>() };
            fixedPart.Children.Add(new FoodBriefInfoDto { Id = "21", Name = "例汤", Count = 2 });
            fixedPart.Children.Add(new FoodBriefInfoDto { Id = "22", Name = "小菜" });
            var choosePart = new FoodSetPartDto { Name = "主食", Type = "choose", AvaliableCount = 1, Children = new ObservableCollection<FoodBriefInfoDto>() };
            choosePart.Children.Add(new FoodBriefInfoDto { Id = "11", Name = "米饭" });
            var dto = new ChooseableFoodSetDto { Id = "10", Name = "午市套餐", Price = 38, Children = new ObservableCollection<FoodSetPartDto> { fixedPart, choosePart } };

            var set = dto.ToFoodSet();

            // The fixed part moves after the choose part, even though the DTO lists it first.
            Assert.Equal(new[] { "主食", "固定" }, new[] { set.Children[0].Name, set.Children[1].Name });
            Assert.False(set.Children[0].IsFixed);
            Assert.False(set.Children[0].Children[0].IsChecked);
            var fixedChildren = set.Children[1].Children;
            // Children of a fixed part start checked; those of a choose part do not.
            Assert.True(fixedChildren[0].IsChecked && fixedChildren[1].IsChecked);
            Assert.Equal(2, fixedChildren[0].Count);
            // 小菜, whose DTO count was left unset, gets count 1.
            Assert.Equal(1, fixedChildren[1].Count);
            // A child's Parent is the converted part object itself.
            Assert.Same(set.Children[1], fixedChildren[0].Parent);
            // ToFoodSet is an extension method, so calling it on a null DTO runs without throwing
            // and returns null.
            Assert.Null(((ChooseableFoodSetDto)null).ToFoodSet());
        }
    }
}
