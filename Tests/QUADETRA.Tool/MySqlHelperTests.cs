/*
 * Exercises the static MySqlHelper against the test database. Each test first points the shared
 * ConnectionString at TestDb, then runs SQL through the helper's non-query, insert-with-id,
 * data-set and scalar calls. The helper reports failures as values instead of exceptions: -1 rows
 * for a non-query and a DataSet with no tables for a query. The last test seeds c_seat and
 * seat_order rows so that PrintSqlHelper.IsInprintAreas can look up an order's seat and its room
 * type.
 */
using QUADETRA.Tests.Common;
using System.Data;
using LorveZo.Tool.PrintHelper;
using MySql.Data.MySqlClient;
using Xunit;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace QUADETRA.Tests.Tool
{
    [Collection("LocalConfig")]
    public class MySqlHelperTests
    {
        public MySqlHelperTests()
        {
            // xUnit builds a new class instance for each test, so this runs before every test and
            // resets the static connection string that all MySqlHelper calls share.
            MySqlHelper.ConnectionString = TestDb.ConnectionString;
        }

        [Fact]
        public void NonQueryAndQuery_WithParameters()
        {
            // Dropping the table first means it always starts empty, so the COUNT(*) at the end
            // can expect exactly one row.
            MySqlHelper.ExecuteNonQuery("DROP TABLE IF EXISTS t_tool_helper");
            MySqlHelper.ExecuteNonQuery("CREATE TABLE t_tool_helper (id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(30), price DECIMAL(10,2))");

            // The insert returns the new AUTO_INCREMENT id, which is then fed back as @Id in the
            // update.
            long id = MySqlHelper.ExecuteSqlWithLastInsertedId("INSERT INTO t_tool_helper (name, price) VALUES (@Name, @Price)",
                new MySqlParameter("@Name", "宫保鸡丁"), new MySqlParameter("@Price", 28.5m));
            Assert.True(id > 0);
            // ExecuteNonQuery returns the affected-row count, which is 1 here because only the
            // single inserted id matches.
            Assert.Equal(1, MySqlHelper.ExecuteNonQuery("UPDATE t_tool_helper SET price = @Price WHERE id = @Id",
                new MySqlParameter("@Price", 30m), new MySqlParameter("@Id", id)));

            DataSet ds = MySqlHelper.ExecuteDataSet("SELECT name, price FROM t_tool_helper WHERE name = @Name",
                new MySqlParameter("@Name", "宫保鸡丁"));
            Assert.Single(ds.Tables[0].Rows);
            // The DECIMAL(10,2) column comes back as a decimal, so it compares equal to 30m.
            Assert.Equal(30m, ds.Tables[0].Rows[0]["price"]);
            // ExecuteScalar returns an object, so COUNT(*) is converted to long before comparing.
            Assert.Equal(1L, System.Convert.ToInt64(MySqlHelper.ExecuteScalar("SELECT COUNT(*) FROM t_tool_helper")));
        }

        [Fact]
        public void Errors_ComeBackAsMinusOneAndEmptyDataSet()
        {
            // The table does not exist, and the helper is expected to absorb the MySQL error and
            // return -1 instead of throwing.
            Assert.Equal(-1, MySqlHelper.ExecuteNonQuery("UPDATE no_such_table SET x = 1"));
            // A failed query yields an empty DataSet rather than null, so Tables.Count can be read
            // directly.
            Assert.Equal(0, MySqlHelper.ExecuteDataSet("SELECT * FROM no_such_table").Tables.Count);
        }

        [Fact]
        public void IsInprintAreas_FindsTheSeatOfTheOrderInTheArea()
        {
            // CREATE IF NOT EXISTS plus the targeted deletes below keep other rows while letting
            // each run start from the same fixture ids.
            MySqlHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS c_seat (id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, no VARCHAR(20), code INT, active VARCHAR(2), c_room_type_id INT, is_del TINYINT NOT NULL DEFAULT 0)");
            MySqlHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS seat_order (id INT AUTO_INCREMENT PRIMARY KEY, seat_id INT, order_id INT, earnest DECIMAL(10,2) DEFAULT 0)");
            MySqlHelper.ExecuteNonQuery("DELETE FROM c_seat WHERE id = 9701");
            MySqlHelper.ExecuteNonQuery("DELETE FROM seat_order WHERE order_id = 9702");
            // Seat 9701 is in room type 7, and order 9702 is booked on it in the next insert.
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_seat (id, no, c_room_type_id) VALUES (9701, 'B3', 7)");
            MySqlHelper.ExecuteNonQuery("INSERT INTO seat_order (seat_id, order_id) VALUES (9701, 9702)");

            // With an empty seat id, the seat is expected to be found through the order's
            // seat_order row; its room type 7 is in the list, so the result is true.
            Assert.True(PrintSqlHelper.IsInprintAreas("9702", "", new[] { "3", "7" }));
            // Passing the seat id directly with only area 7 is also expected to match.
            Assert.True(PrintSqlHelper.IsInprintAreas("9702", "9701", new[] { "7" }));
        }
    }
}
