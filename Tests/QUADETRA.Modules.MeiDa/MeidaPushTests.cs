/*
 * Feeds serialized push messages to MessageAnalyzer and watches what results. The back-office
 * calls are captured by a LocalHttpServer, and the platform API calls are captured by a raw-socket
 * PlatformServer. Prism events are observed through ManualResetEventSlim subscribers, and
 * take-away rows are read from the test MySQL database. The constructor re-seeds the take-away and
 * goods-kind rows before each test. Tests that change static settings (UrlPathInfo,
 * MeidaConfigHelper.API_BASEURL and SystemValue fields) put them back in finally blocks. The
 * shared collection keeps these tests from running alongside the order-management tests that use
 * the same tables.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using QUADETRA.Tests.Common;
using WpfClient.Modules.MeiDa;
using WpfClient.Modules.MeiDa.MessagePushAnalyze;
using Xunit;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

namespace QUADETRA.Tests.MeiDa
{
    /// <summary>
    /// A pushed Meituan order message run through MessageAnalyzer: the take-away order it saves on the
    /// back office (an HttpListener on 127.0.0.1) and the pushes it drops. Shares the take-away tables of the
    /// local MariaDB with the order-management tests.
    /// </summary>
    [Collection("OrderMgtTables")]
    public class MeidaPushTests
    {
        /// <summary>
        /// This is the back-office path where a new take-away order is saved. The tests inspect the
        /// form body LocalHttpServer recorded for it.
        /// </summary>
        private const string SavePath = "/ScreenTakeaway/onSaveOrderGoodsClick";

        /// <summary>
        /// CREATE IF NOT EXISTS followed by ADD COLUMN IF NOT EXISTS copes with tables that other
        /// tests created with fewer columns. Rows for this class's third-party ids are deleted
        /// first, so the repeat check only sees rows a test inserts itself.
        /// </summary>
        public MeidaPushTests()
        {
            MySqlHelper.ConnectionString = TestDb.ConnectionString;
            MySqlHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS takeaway_order (id INT AUTO_INCREMENT PRIMARY KEY, order_id INT, come_from VARCHAR(20), active_arr INT)");
            MySqlHelper.ExecuteNonQuery("ALTER TABLE takeaway_order ADD COLUMN IF NOT EXISTS thirdpart_id VARCHAR(50)");
            MySqlHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS c_goods_kinds (id INT NOT NULL PRIMARY KEY, attr_name VARCHAR(30))");
            MySqlHelper.ExecuteNonQuery("ALTER TABLE c_goods_kinds ADD COLUMN IF NOT EXISTS sub_code VARCHAR(30), ADD COLUMN IF NOT EXISTS price DECIMAL(10,2), " +
                "ADD COLUMN IF NOT EXISTS number VARCHAR(30), ADD COLUMN IF NOT EXISTS goods_id INT");
            MySqlHelper.ExecuteNonQuery("DELETE FROM takeaway_order WHERE thirdpart_id IN ('88001', '88002', '88004')");
            MySqlHelper.ExecuteNonQuery("DELETE FROM c_goods_kinds WHERE goods_id = 930");
            // Goods 930 gets two kinds, one matching the pushed SKU 9301. Goods 931 gets none, and
            // the test relies on that difference to decide whether a SKU is kept.
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_goods_kinds (id, attr_name, goods_id) VALUES (9301, '大份', 930), (9302, '小份', 930)");
            // Cleared before every test; only the confirm test sets it, to false.
            SystemValue.TakeawayNeedCheck = null;
        }

        /// <summary>
        /// Builds a new-order push (type "1") with two layers of nested JSON. The dish list is a
        /// JSON string inside the order, and the order is a JSON string inside "content".
        /// </summary>
        private static string NewOrderPush(long orderId)
        {
            // The first dish's sku_id 9301 matches a seeded kind of goods 930. The second dish's
            // sku 9311 has no kind rows behind it.
            var detail = JsonConvert.SerializeObject(new object[]
            {
                new { app_food_code = "930", food_name = "水煮鱼", quantity = "1", price = 48.0, sku_id = "9301", food_property = "微辣" },
                new { app_food_code = "931", food_name = "米饭", quantity = "2", price = 2.0, sku_id = "9311", food_property = "" }
            });
            // deliveryTime 0 is expected to become ontime "立即送达". hasInvoiced 1 and invoiceTitle
            // are appended to the caution in "mark".
            var order = new
            {
                orderId = orderId, daySeq = "17", recipientName = "赵六", recipientPhone = "13600000000",
                recipientAddress = "长江路5号", caution = "不要香菜", hasInvoiced = 1, invoiceTitle = "某公司",
                deliveryTime = 0, detail = detail
            };
            return JsonConvert.SerializeObject(new { type = "1", content = JsonConvert.SerializeObject(order) });
        }

        [Fact]
        public void NewOrderPush_IsSavedAsATakeawayOrderAwaitingReview()
        {
            // Every back-office path gets this success reply with order_id 501.
            using (var server = new LocalHttpServer("{\"result\":true,\"data\":{\"order_id\":\"501\"},\"msg\":\"\"}"))
            {
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                var aggregator = new EventAggregator();
                var refreshed = new ManualResetEventSlim();
                // Passing true keeps a strong reference to the subscription. Otherwise Prism could
                // let the lambda be collected while the test waits.
                aggregator.GetEvent<RefreshMeituanOrderList>().Subscribe(b => refreshed.Set(), true);

                new MessageAnalyzer(aggregator).AnalyzeGeneralMessage(NewOrderPush(88001), "task-1");

                // The refresh may be raised after AnalyzeGeneralMessage returns, so the test
                // blocks for up to 20 seconds instead of checking at once.
                Assert.True(refreshed.Wait(TimeSpan.FromSeconds(20)), "the order list was not refreshed");
                string body;
                Assert.True(server.Bodies.TryGetValue(SavePath, out body));
                // The recorded body is URL-encoded, so it is unescaped before comparing the
                // Chinese text.
                body = Uri.UnescapeDataString(body);
                Assert.Contains("contect_name=赵六&", body);
                Assert.Contains("address=长江路5号&", body);
                // The caution, the invoice flag and the invoice title are joined into one mark
                // value.
                Assert.Contains("mark=不要香菜；需要发票； 发票抬头：某公司&", body);
                Assert.Contains("ontime=立即送达&", body);
                // active_arr 0 marks an order not yet accepted; the no-check test expects 2.
                Assert.Contains("active_arr=0&", body);
                Assert.Contains("thirdpart_id=88001&", body);
                Assert.Contains("come_from=meituan", body);
                // The dish with two kinds on the server keeps its SKU; the other goes without one.
                var goods = body.Substring(body.IndexOf("goods=", StringComparison.Ordinal));
                Assert.Contains("\"goods_id\":\"930\"", goods);
                Assert.Contains("\"kinds_id\":\"9301\"", goods);
                Assert.Contains("\"goods_id\":\"931\"", goods);
                // Because goods 931 has no kinds, its SKU 9311 must be absent from the goods JSON.
                Assert.DoesNotContain("9311", goods);
            }
        }

        [Fact]
        public void RepeatedPush_ForAnOrderAwaitingReview_IsDropped()
        {
            // An existing row with thirdpart_id 88002 and active_arr 0 makes the following push
            // for order 88002 a repeat.
            MySqlHelper.ExecuteNonQuery("INSERT INTO takeaway_order (order_id, come_from, active_arr, thirdpart_id) VALUES (77, 'meituan', 0, '88002')");
            using (var server = new LocalHttpServer("{\"result\":true,\"data\":{\"order_id\":\"502\"},\"msg\":\"\"}"))
            {
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                var aggregator = new EventAggregator();
                var refreshed = new ManualResetEventSlim();
                aggregator.GetEvent<RefreshMeituanOrderList>().Subscribe(b => refreshed.Set(), true);

                new MessageAnalyzer(aggregator).AnalyzeGeneralMessage(NewOrderPush(88002), "task-2");

                // Only a short wait is used, because no refresh is expected. The missing save path
                // shows nothing was posted.
                Assert.False(refreshed.Wait(TimeSpan.FromSeconds(2)));
                Assert.False(server.Bodies.ContainsKey(SavePath));
            }
        }

        [Fact]
        public void NewOrderPush_WithoutReview_IsConfirmedOnThePlatformThenAcceptedAndPrinted()
        {
            // The original static values are captured here and restored in the finally block.
            string apiBase = MeidaConfigHelper.API_BASEURL, token = SystemValue.MeidaToken;
            using (var server = new LocalHttpServer("{\"result\":true,\"data\":{\"order_id\":\"503\"},\"msg\":\"\"}"))
            using (var platform = new PlatformServer("{\"data\":\"OK\"}"))
            {
                try
                {
                    UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                    // The base URL points at PlatformServer with a /waimai prefix. That is why the
                    // request line checked below starts with /waimai/order/confirm.
                    MeidaConfigHelper.API_BASEURL = string.Format("http://127.0.0.1:{0}/waimai", platform.Port);
                    // false takes the path that confirms the order on the platform straight away.
                    SystemValue.TakeawayNeedCheck = false;
                    SystemValue.MeidaToken = "token-1";
                    var aggregator = new EventAggregator();
                    var printed = new ManualResetEventSlim();
                    aggregator.GetEvent<InvokePrintEvent>().Subscribe(b => printed.Set(), true);

                    new MessageAnalyzer(aggregator).AnalyzeGeneralMessage(NewOrderPush(88003), "task-3");

                    Assert.True(printed.Wait(TimeSpan.FromSeconds(20)), "the accepted order was not printed");
                    // An accepted order is saved with active_arr 2, and its state change is posted
                    // to the order console.
                    Assert.Contains("active_arr=2&", Uri.UnescapeDataString(server.Bodies[SavePath]));
                    Assert.True(server.Bodies.ContainsKey("/ScreenOrderConsole/onChangeTakeawayActiveClick"));

                    // The confirmation carries the token, the order and a SHA1 sign over the sorted parameters.
                    Assert.StartsWith("POST /waimai/order/confirm?", platform.LastRequestLine);
                    // A request line reads "POST /target?query HTTP/1.1". Splitting on spaces
                    // yields the target, and splitting that on '?' yields the query.
                    var query = platform.LastRequestLine.Split(' ')[1].Split('?')[1];
                    // The parameters appear in alphabetical key order, and timestamp is the
                    // fourth.
                    Assert.StartsWith("appAuthToken=token-1&charset=utf-8&orderId=88003&timestamp=", query);
                    // Index 3 of the '&' split is the timestamp pair; its value is needed to
                    // rebuild the signature.
                    var timestamp = query.Split('&')[3].Substring("timestamp=".Length);
                    // The signed text is SIGN_KEY followed by each key and value joined with no
                    // separators. For example, "appAuthToken" then "token-1", and so on up to the
                    // timestamp value. sign itself is not part of it.
                    var signed = MeidaConfigHelper.SIGN_KEY + "appAuthTokentoken-1charsetutf-8orderId88003timestamp" + timestamp;
                    // BitConverter gives upper-case hex as "AB-CD-…", so dashes are removed and
                    // the result lower-cased to match the query's sign.
                    var sign = BitConverter.ToString(SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(signed))).Replace("-", "").ToLowerInvariant();
                    Assert.EndsWith("&sign=" + sign, query);
                }
                finally
                {
                    MeidaConfigHelper.API_BASEURL = apiBase;
                    SystemValue.MeidaToken = token;
                    SystemValue.TakeawayNeedCheck = null;
                }
            }
        }

        [Fact]
        public void CancelPush_CancelsTheLinkedTakeawayOrder_ThroughTheShopTypesEndpoint()
        {
            // This is an accepted order (active_arr 2) with local order_id 78, linked to platform
            // order 88004. The cancel must send 78, not 88004.
            MySqlHelper.ExecuteNonQuery("INSERT INTO takeaway_order (order_id, come_from, active_arr, thirdpart_id) VALUES (78, 'meituan', 2, '88004')");
            // A cancel push is type "2", and its content is a JSON string with orderId and reason.
            var push = JsonConvert.SerializeObject(new { type = "2", content = "{\"orderId\":88004,\"reason\":\"用户取消\"}" });
            int userType = SystemValue.UserType;
            using (var server = new LocalHttpServer("{\"result\":true,\"data\":[],\"msg\":\"\"}"))
            {
                try
                {
                    UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                    // UserType chooses the endpoint: Hall cancels through
                    // onCancelTakeawayOrderClick with the reason, and Snack cancels through
                    // snackCancel.
                    SystemValue.UserType = (int)enumUserType.Hall;
                    new MessageAnalyzer(new EventAggregator()).AnalyzeGeneralMessage(push, "task-4");
                    // This is asserted right after the call, so the test relies on the cancel
                    // request finishing before AnalyzeGeneralMessage returns.
                    Assert.Contains("order_id=78&cancel_reason=用户取消", server.Bodies["/ScreenOrderConsole/onCancelTakeawayOrderClick"]);

                    SystemValue.UserType = (int)enumUserType.Snack;
                    new MessageAnalyzer(new EventAggregator()).AnalyzeGeneralMessage(push, "task-5");
                    Assert.Contains("order_id=78&", server.Bodies["/ScreenOrderConsole/snackCancel"]);
                }
                finally
                {
                    SystemValue.UserType = userType;
                }
            }
        }

        /// <summary>
        /// The platform's API on a plain socket (Mono's HttpListener refuses the body-less POST the
        /// platform calls send): answers every request with one reply and keeps the last request line.
        /// </summary>
        private sealed class PlatformServer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system pick a free loopback port, which is read back once the
            /// listener has started.
            /// </summary>
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly string _reply;
            /// <summary>
            /// volatile because the serving thread writes this field while the test thread reads
            /// it.
            /// </summary>
            public volatile string LastRequestLine;
            public int Port { get; private set; }

            public PlatformServer(string reply)
            {
                _reply = reply;
                _listener.Start();
                Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
                // Serve runs on the thread pool. Since the listener has already started,
                // connections made before the first accept wait in the backlog.
                Task.Run(() => Serve());
            }

            private void Serve()
            {
                // The loop ends only when Dispose stops the listener, which makes AcceptTcpClient
                // throw into the catch.
                while (true)
                {
                    TcpClient client;
                    try { client = _listener.AcceptTcpClient(); }
                    catch { return; }
                    using (client)
                    using (var stream = client.GetStream())
                    {
                        // Reads the request line, then skips headers up to the blank line. No body
                        // is read, because the platform calls send none.
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        LastRequestLine = reader.ReadLine();
                        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                        var body = Encoding.UTF8.GetBytes(_reply);
                        // Content-Length counts UTF-8 bytes, not characters. Connection: close
                        // matches the one-request-per-connection loop.
                        var head = Encoding.ASCII.GetBytes(string.Format(
                            "HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: {0}\r\nConnection: close\r\n\r\n", body.Length));
                        stream.Write(head, 0, head.Length);
                        stream.Write(body, 0, body.Length);
                    }
                }
            }

            /// <summary>
            /// Stopping the listener also ends the Serve loop on its thread.
            /// </summary>
            public void Dispose()
            {
                _listener.Stop();
            }
        }
    }
}
