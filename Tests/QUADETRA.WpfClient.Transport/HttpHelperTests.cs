/*
 * Tests the client transport against local listeners. HttpApiHelper.Respond posts a form to a URL
 * that UrlPathInfo.LoadUrl builds, then routes the parsed reply to either a success or a fail
 * callback. HttpBaseHelper offers sync, raw and async request calls. Each test first repoints
 * UrlPathInfo at a fresh loopback port, and the class shares the LocalConfig collection. The async
 * test uses a raw TcpListener that delays its answer, and sets HttpBaseHelper's private static
 * Operation by reflection so that the callback can be posted.
 */
using QUADETRA.Tests.Common;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Net;
using System.Net.Sockets;
using System.Text;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Config;
using LorveZo.WpfClient.Transport.ClientService;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QUADETRA.Tests.Transport
{
    [Collection("LocalConfig")]
    public class HttpHelperTests
    {
        /// <summary>
        /// Reply data type; Respond&lt;Seat&gt; fills it from the data object by its DataMember
        /// names.
        /// </summary>
        [DataContract]
        public class Seat
        {
            [DataMember(Name = "seat_id")]
            public int SeatId { get; set; }

            [DataMember(Name = "seat_name")]
            public string SeatName { get; set; }
        }

        [Fact]
        public void ApiHelper_PostsParameters_AndHandsTheDataToSuccess()
        {
            using (var server = new LocalHttpServer("{\"result\":true,\"data\":{\"seat_id\":12,\"seat_name\":\"A12\"},\"msg\":\"\"}"))
            {
                // LoadUrl rebuilds the service URLs, including ScreenMainInit and UrlBasePath, for
                // this host and port.
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                Seat got = null;
                bool failed = false;

                // Respond is expected to call only one of the two callbacks, so failed staying
                // false shows that the success path was taken.
                HttpApiHelper.Respond<Seat>(UrlPathInfo.Instance.ScreenMainInit, "seat_id=12", s => got = s, () => failed = true);

                Assert.False(failed);
                Assert.Equal(12, got.SeatId);
                Assert.Equal("A12", got.SeatName);
                Assert.Equal("POST", server.LastMethod);
                // The request path is the part of ScreenMainInit after UrlBasePath, with a leading
                // slash.
                Assert.Equal("/" + UrlPathInfo.Instance.ScreenMainInit.Substring(UrlPathInfo.Instance.UrlBasePath.Length), server.LastPath);
                // The body carries device_sid from the local config followed by further pairs, and
                // the caller's parameters come last after an ampersand.
                Assert.Contains("device_sid=" + ConfigManager.Instance.Config.GUID + "&", server.LastBody);
                Assert.EndsWith("&seat_id=12", server.LastBody);
            }
        }

        [Fact]
        public void ApiHelper_CallsFail_WhenTheServiceAnswersFalse()
        {
            using (var server = new LocalHttpServer("{\"result\":false,\"data\":[],\"msg\":\"桌台不存在\"}"))
            {
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                bool succeeded = false, failed = false;

                // The non-generic overload takes a plain Action for success; a result:false reply
                // should reach only fail.
                HttpApiHelper.Respond(UrlPathInfo.Instance.ScreenMainInit, "seat_id=99", () => succeeded = true, () => failed = true);

                Assert.True(failed);
                Assert.False(succeeded);
            }
        }

        [Fact]
        public void BaseHelper_TurnsAnUnreachableServiceIntoAFailedReply()
        {
            int port;
            // The port was just in use and is now closed, so the request that follows finds no
            // listener.
            using (var server = new LocalHttpServer("{}"))
            {
                port = server.Port;
            }
            UrlPathInfo.Instance.LoadUrl("127.0.0.1", port);

            // The sync call is expected to turn the connection error into a JObject with result
            // false and a non-empty msg instead of throwing.
            var reply = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenMainInit, "a=1");

            Assert.False((bool)reply["result"]);
            Assert.False(string.IsNullOrEmpty(reply["msg"].ToString()));
        }

        [Fact]
        public void BaseHelper_GetHttpData_SendsAGetWithoutBody()
        {
            using (var server = new LocalHttpServer("{\"result\":true,\"data\":[],\"msg\":\"ok\"}"))
            {
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);

                // With GET the parameter string is not sent as a body, and the query stays in the
                // URL.
                var body = HttpBaseHelper.Instance.GetHttpData(UrlPathInfo.Instance.UrlBasePath + "ScreenMain/init?x=1", "ignored=1", "GET");

                Assert.Equal("{\"result\":true,\"data\":[],\"msg\":\"ok\"}", body);
                Assert.Equal("GET", server.LastMethod);
                // An empty LastBody confirms that no body was written for the GET.
                Assert.Equal("", server.LastBody);
            }
        }

        [Fact]
        public void BaseHelper_AsyncRequest_HandsTheReplyToTheCallback()
        {
            // A service that takes a moment to answer, as a real one does.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Accepts one connection, reads once, waits, then writes a minimal HTTP/1.0 reply
            // whose Content-Length of 36 matches the length of the JSON text.
            Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    // One read of up to 65536 bytes is taken as the whole request; its content is
                    // not checked.
                    stream.Read(new byte[65536], 0, 65536);
                    // The delay means the callback has to wait for the reply instead of getting it
                    // at once.
                    Thread.Sleep(500);
                    var reply = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 36\r\n\r\n{\"result\":true,\"data\":[],\"msg\":\"ok\"}");
                    stream.Write(reply, 0, reply.Length);
                }
            });
            // Port 0 let the OS pick a free port, and LocalEndpoint reports the one it chose.
            UrlPathInfo.Instance.LoadUrl("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            // LoadAsyncOperation also makes a WPF message box service, which Mono cannot load: only
            // the operation that posts the reply back is set, made off the test's own context.
            typeof(HttpBaseHelper).GetProperty("Operation", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, Task.Run(() => AsyncOperationManager.CreateOperation(null)).Result);
            // The callback may run on another thread, so the test waits on this event before
            // reading got.
            var replied = new ManualResetEventSlim();
            JObject got = null;

            HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.ScreenMainInit, "a=1", j => { got = j; replied.Set(); });

            // The ten-second limit keeps a lost callback from blocking the run indefinitely.
            Assert.True(replied.Wait(TimeSpan.FromSeconds(10)), "the callback got no reply");
            Assert.Equal("ok", got["msg"].ToString());
            listener.Stop();
        }
    }
}
