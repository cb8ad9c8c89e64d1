/*
 * Holds two xUnit test classes for the hand-over feature. The first class feeds a fixed hand-over
 * detail JSON through SingleJsonConvertHelper into HandOverLogDetailModel and checks its section
 * values and print switches. The second class re-seeds seat and combine tables in the test MySQL
 * database before each test, because xUnit builds a new instance for every test. It then calls
 * HandOverService.ResetCombineSeatsNum twice: first while one seat still carries a combine id,
 * then after that id is cleared. A collection with parallel runs disabled keeps classes that share
 * these tables from running at the same time.
 */
using System;
using LorveZo.Tool.JsonConvertTool;
using QUADETRA.Tests.Common;
using WpfClient.Modules.HandOver.Model;
using Xunit;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace QUADETRA.Tests.HandOver
{
    /// <summary>
    /// A past hand-over's detail: HandOverLogDetailViewModel reads the "data" of the
    /// onHandOverClick reply into HandOverLogDetailModel, whose sections are the hand-over DTOs.
    /// (The view model itself derives from a WPF base that Mono cannot load.)
    /// </summary>
    public class HandOverLogDetailTests
    {
        /// <summary>
        /// The snake_case keys map to model properties: "value" lands in ElementValue, and "custom"
        /// carries a list under "items". There is no "deposit" key, so that section must come back
        /// null.
        /// </summary>
        private const string Data = "{" +
            "\"confluence\":{\"name\":\"营业流水\",\"items\":{\"total\":{\"name\":\"营业合计\",\"value\":\"1280.50\"}," +
            "\"total_cash\":{\"name\":\"现金合计\",\"value\":\"300.00\"},\"custom\":{\"name\":\"其它\",\"items\":[{\"name\":\"挂账\",\"value\":\"20\"}]}}}," +
            "\"front_business\":{\"name\":\"前厅业务\",\"items\":{\"checked_order_sum\":{\"name\":\"结账单数\",\"value\":\"18\"}}}," +
            "\"refund\":{\"name\":\"退单\",\"items\":{\"total\":{\"name\":\"合计\",\"value\":\"-12\"}}}," +
            "\"print_setting\":{\"confluence\":true,\"debt\":false,\"refund\":true}}";

        [Fact]
        public void TheDetailReplyFillsTheSectionTotalsAndPrintSwitches()
        {
            // Despite its name, ConvertToJson parses the string into the typed model here.
            HandOverLogDetailModel data = SingleJsonConvertHelper.Instance.ConvertToJson<HandOverLogDetailModel>(Data);

            Assert.Equal("营业流水", data.Confluence.Name);
            // Amounts stay strings, so "1280.50" keeps its trailing zero rather than becoming a
            // number.
            Assert.Equal("1280.50", data.Confluence.Items.Total.ElementValue);
            Assert.Equal("300.00", data.Confluence.Items.TotalCash.ElementValue);
            Assert.Equal("挂账", data.Confluence.Items.Custom.Items[0].Name);
            Assert.Equal("18", data.FrontBusiness.Items.CheckedOrderSum.ElementValue);
            // The negative refund total is kept as the literal string, sign included.
            Assert.Equal("-12", data.Refund.Items.Total.ElementValue);
            // Sections the reply leaves out stay empty.
            Assert.Null(data.Deposit);
            // print_setting booleans map one to one, so a true and a false switch are both
            // checked.
            Assert.True(data.PrintSetting.Confluence);
            Assert.False(data.PrintSetting.Debt);
            Assert.True(data.PrintSetting.Refund);
        }
    }

    /// <summary>
    /// Handing over resets the combined-table numbering, but only when no seat is still combined.
    /// </summary>
    [Collection("HandOverTables")]
    public class HandOverCombineResetTests
    {
        /// <summary>
        /// Order matters. CREATE only builds a missing table, so the ALTER adds combine_id to a
        /// c_seat that already exists without it. The UPDATE sets every seat to 0 so no stray seat
        /// blocks the reset. TRUNCATE empties the combine tables and restarts their ids, so the
        /// seeded combines get ids 1 and 2.
        /// </summary>
        public HandOverCombineResetTests()
        {
            MySqlHelper.ConnectionString = TestDb.ConnectionString;
            foreach (var sql in new[]
            {
                // c_seat is shared with other screens' tests: the column is added when missing and
                // only this test's seats are removed.
                "CREATE TABLE IF NOT EXISTS c_seat (id INT AUTO_INCREMENT PRIMARY KEY, no VARCHAR(20), code INT, active VARCHAR(2), c_room_type_id INT, is_del TINYINT NOT NULL DEFAULT 0, combine_id INT DEFAULT 0)",
                "ALTER TABLE c_seat ADD COLUMN IF NOT EXISTS combine_id INT DEFAULT 0",
                "UPDATE c_seat SET combine_id = 0",
                "DELETE FROM c_seat WHERE id IN (9001, 9002)",
                "CREATE TABLE IF NOT EXISTS c_combine (id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(20))",
                "CREATE TABLE IF NOT EXISTS c_combine_seat (id INT AUTO_INCREMENT PRIMARY KEY, combine_id INT, seat_id INT)",
                "TRUNCATE TABLE c_combine", "TRUNCATE TABLE c_combine_seat",
                "INSERT INTO c_combine (name) VALUES ('A'), ('B')",
                "INSERT INTO c_combine_seat (combine_id, seat_id) VALUES (2, 1), (2, 2)"
            })
            {
                MySqlHelper.ExecuteNonQuery(sql);
            }
        }

        /// <summary>
        /// The table name is concatenated into the SQL, so only the constant names used below are
        /// passed.
        /// </summary>
        private static int Count(string table)
        {
            return Convert.ToInt32(MySqlHelper.ExecuteScalar("SELECT COUNT(1) FROM " + table));
        }

        [Fact]
        public void CombinedTablesAreClearedOnlyWhenNoSeatIsStillCombined()
        {
            // Seat 9001 still points at combine 2, so the first reset is expected to leave
            // everything in place.
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_seat (id, combine_id) VALUES (9001, 2), (9002, 0)");

            // With one seat still combined, both counts stay at their seeded 2 rows.
            HandOverService.ResetCombineSeatsNum();

            Assert.Equal(2, Count("c_combine"));
            Assert.Equal(2, Count("c_combine_seat"));

            // Clearing the last combine_id is what allows the second call to empty the tables.
            MySqlHelper.ExecuteNonQuery("UPDATE c_seat SET combine_id = 0 WHERE id = 9001");
            HandOverService.ResetCombineSeatsNum();

            Assert.Equal(0, Count("c_combine"));
            Assert.Equal(0, Count("c_combine_seat"));
            // The numbering starts again from 1.
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_combine (name) VALUES ('C')");
            // MAX(id) of 1 after a fresh insert shows the id counter restarted, which a plain
            // MySQL DELETE FROM would not do.
            Assert.Equal(1, Convert.ToInt32(MySqlHelper.ExecuteScalar("SELECT MAX(id) FROM c_combine")));
        }

        /// <summary>
        /// Classes tagged "HandOverTables" run one after another and not alongside other
        /// collections, because they share c_seat and the combine tables.
        /// </summary>
        [CollectionDefinition("HandOverTables", DisableParallelization = true)]
        public class HandOverTablesCollection
        {
        }
    }
}
