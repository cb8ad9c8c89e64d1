/*
 * Runs lannotor's users business object against the test database. The constructor points the
 * static Helper.ConnString at TestDb, recreates the users table from users.sql next to the test
 * binary, and inserts three users: two logged in and one not. The test then reads through the BLL,
 * checking row mapping, the missing-id case and the rules for looking up a user by IP.
 */
using System;
using System.IO;
using MySql.Data.MySqlClient;
using QUADETRA.Tests.Common;
using Xunit;

namespace QUADETRA.Tests.Lannotor
{
    public class UsersBllTests
    {
        public UsersBllTests()
        {
            // This is set before any query because Helper reads the static on every connection.
            lannotor.MySQLDAL.Helper.ConnString = TestDb.ConnectionString;
            using (var conn = new MySqlConnection(TestDb.ConnectionString))
            {
                conn.Open();
                var schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.sql"));
                // Drop, schema and inserts travel as one multi-statement text in a single
                // ExecuteNonQuery. User 2 has the later login of the two logged-in users.
                new MySqlCommand("DROP TABLE IF EXISTS users;" + schema +
                    "INSERT INTO users (id, name, cmerchant_name, device_sid, domain, user_id, is_login, ip, last_login_time, update_time, is_seat_active_change) VALUES " +
                    "(1, 'old', 'Shop A', 'dev-1', 'a.example', 'u1', 1, '10.0.0.5', '2026-01-01 08:00:00', 5, 1)," +
                    "(2, 'new', 'Shop B', 'dev-2', 'b.example', 'u2', 1, '10.0.0.6', '2026-02-01 08:00:00', 6, 0)," +
                    "(3, 'gone', 'Shop C', 'dev-3', 'c.example', 'u3', 0, '10.0.0.7', '2026-03-01 08:00:00', 7, 0);", conn).ExecuteNonQuery();
            }
        }

        [Fact]
        public void UsersBllReadsThroughTheFactoryLoadedDal()
        {
            var bll = new lannotor.BLL.users();

            var user = bll.GetModel(1);
            Assert.Equal("Shop A", user.Cmerchant_name);
            Assert.Equal((short)1, user.Is_seat_active_change);
            Assert.Equal(new DateTime(2026, 1, 1, 8, 0, 0), user.Last_login_time);
            // No row for id 99 gives null, not an empty model.
            Assert.Null(bll.GetModel(99));

            // The kitchen display asks with an empty key: the latest logged-in user.
            Assert.Equal("u2", bll.GetUserByGuid("").User_id);
            // A matching IP selects that user even though user 2 logged in later.
            Assert.Equal("u1", bll.GetUserByGuid("10.0.0.5").User_id);
            // User 3 has this IP but is_login 0, so no user is found.
            Assert.Null(bll.GetUserByGuid("10.0.0.7"));
        }
    }
}
