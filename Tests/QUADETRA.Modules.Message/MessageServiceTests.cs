/*
 * Tests MessageService against two sources. The HTTP calls go to a LocalHttpServer that records
 * the last path and body, and the unread counts are read from MySQL tables seeded directly. Each
 * HTTP test points UrlPathInfo at its own server. The shared "LocalConfig" collection runs these
 * tests one after another with the other classes that change the same static configuration.
 */
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Config;
using QUADETRA.Tests.Common;
using WpfClient.Moudlues.Message.Model;
using Xunit;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace QUADETRA.Tests.Message
{
    /// <summary>
    /// The message centre's service calls: the local back-office service over HTTP and the unread
    /// counts read straight from MySQL.
    /// </summary>
    [Collection("LocalConfig")]
    public class MessageServiceTests
    {
        [Fact]
        public void GetMessageList_AsksForTheWaiterCallsOfAPageAndReadsThem()
        {
            // The reply holds one waiter call in "list" and a paging block, so both the item
            // fields and the page count can be checked.
            const string reply = "{\"result\":true,\"msg\":\"\",\"data\":{\"list\":[{\"id\":7,\"role\":\"waiter\",\"content\":\"加水\",\"seat_id\":\"A1\",\"is_done\":false,\"created\":\"12:00\"}],"
                + "\"paging\":{\"page\":2,\"pageCount\":3,\"prevPage\":true,\"nextPage\":true}}}";
            using (var server = new LocalHttpServer(reply))
            {
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                // UserType 16 is expected to produce login_type=snack in the request. It is set
                // back to 0 in finally.
                SystemValue.UserType = 16;
                try
                {
                    // Asks for page 2 of the "waiter" list. The body is expected to end with
                    // is_done=-1, page=2 and a fixed limit of 20.
                    var result = new MessageService().GetMessageList(2, "waiter");

                    Assert.Equal("/ScreenSeatCallMsg/onGetStaffListClick", server.LastPath);
                    // EndsWith is used because other fields come before these in the form body.
                    Assert.EndsWith("&login_type=snack&is_done=-1&page=2&limit=20", server.LastBody);
                    Assert.True(result.Result);
                    Assert.Equal(7, result.Data.List[0].Id);
                    Assert.Equal("加水", result.Data.List[0].Content);
                    Assert.Equal(3, result.Data.Paging.PageCount);
                }
                finally
                {
                    SystemValue.UserType = 0;
                }
            }
        }

        [Fact]
        public void MarkMessage_SendsTheIdsAndReturnsTheServiceVerdict()
        {
            using (var server = new LocalHttpServer("{\"result\":false,\"msg\":\"消息不存在\",\"data\":[]}"))
            {
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                string error;

                // The ids go out verbatim as a JSON array string. A false result is returned as
                // false, with the server's msg in error.
                Assert.False(new MessageService().MarkMessage("[3,7]", out error));
                Assert.Equal("/ScreenSeatCallMsg/onDoneClick", server.LastPath);
                Assert.EndsWith("&ids=[3,7]", server.LastBody);
                Assert.Equal("消息不存在", error);
            }
        }

        [Fact]
        public void DeleteAllMessage_ClearsTheChosenListAndPassesOnTheServiceError()
        {
            using (var server = new LocalHttpServer("{\"result\":true,\"msg\":\"\",\"data\":[]}"))
            {
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                // A successful delete returns an empty string. Each MessageType maps to its own
                // delMsg path, checked one by one.
                Assert.Equal(string.Empty, new MessageService().DeleteAllMessage(MessageType.WeChat));
                Assert.Equal("/ScreenWeChat/delMsg", server.LastPath);
                new MessageService().DeleteAllMessage(MessageType.Mobile);
                Assert.Equal("/ScreenCallMobile/delMsg", server.LastPath);
            }
            // A second server with a failing reply shows that the returned string is the server's
            // msg.
            using (var server = new LocalHttpServer("{\"result\":false,\"msg\":\"忙\",\"data\":[]}"))
            {
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                Assert.Equal("忙", new MessageService().DeleteAllMessage(MessageType.Call));
                Assert.Equal("/ScreenSeatCallMsg/delMsg", server.LastPath);
            }
        }

        /// <summary>
        /// Unread WeChat messages, open seat calls, unanswered calls and unread system messages are
        /// counted separately; handled ones are not.
        /// </summary>
        [Fact]
        public void GetNoReadMessageCount_CountsWhatIsStillOpenOfEachKind()
        {
            // This test makes no HTTP call; the counts come straight from the database through
            // MySqlHelper.
            MySqlHelper.ConnectionString = TestDb.ConnectionString;
            // Each table is emptied, then seeded so the expected counts follow. There are 2 rows
            // with is_new=1, 1 seat call with is_done=0, 3 calls with is_answer=0, and 0 system
            // messages, because the only one has is_reply=1.
            foreach (var sql in new[]
            {
                "CREATE TABLE IF NOT EXISTS c_wchat_messages (id INT AUTO_INCREMENT PRIMARY KEY, is_new TINYINT DEFAULT 0)",
                "CREATE TABLE IF NOT EXISTS c_seat_call_records (id INT AUTO_INCREMENT PRIMARY KEY, is_done TINYINT DEFAULT 0)",
                "CREATE TABLE IF NOT EXISTS c_call_records (id INT AUTO_INCREMENT PRIMARY KEY, is_answer TINYINT DEFAULT 0)",
                "CREATE TABLE IF NOT EXISTS c_system_msg (id INT AUTO_INCREMENT PRIMARY KEY, is_reply TINYINT DEFAULT 0)",
                "DELETE FROM c_wchat_messages", "DELETE FROM c_seat_call_records", "DELETE FROM c_call_records", "DELETE FROM c_system_msg",
                "INSERT INTO c_wchat_messages (is_new) VALUES (1), (1), (0)",
                "INSERT INTO c_seat_call_records (is_done) VALUES (0), (1), (1)",
                "INSERT INTO c_call_records (is_answer) VALUES (0), (0), (0), (1)",
                "INSERT INTO c_system_msg (is_reply) VALUES (1)"
            })
            {
                MySqlHelper.ExecuteNonQuery(sql);
            }

            // Rows already handled (is_new 0, is_done 1, is_answer 1, is_reply 1) must not add to
            // any count.
            var count = new MessageService().GetNoReadMessageCount();

            Assert.Equal(2, count.WeMessageCount);
            Assert.Equal(1, count.SeatCount);
            Assert.Equal(3, count.CallMessageCount);
            Assert.Equal(0, count.SystemCount);
        }
    }
}
