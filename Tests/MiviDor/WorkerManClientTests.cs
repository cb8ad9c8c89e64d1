using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LorveZo.DataTransportObject.UrlPath;
using MiviDor.Client;
using QUADETRA.Tests.Common;
using Xunit;

namespace QUADETRA.Tests.MiviDor
{
    /// <summary>The WorkerMan socket client (port 8283), reached on 127.0.0.1; relays go to the local back office.</summary>
    [Collection("LocalConfig")]
    public class WorkerManClientTests
    {
        /// <summary>A relay message whose Chinese text arrives in two TCP chunks is posted to the back office unchanged.</summary>
        [Fact]
        public void ConnectToWorkMan_RelaysAMessageSplitInsideACharacterUnchanged()
        {
            // The test stands in for the WorkerMan server. It listens on 8283 before
            // ConnectToWorkMan so that the client's connect succeeds.
            var listener = new TcpListener(IPAddress.Loopback, 8283);
            listener.Start();
            using (var server = new LocalHttpServer("{\"action\":\"NOSEND\"}"))
            {
                try
                {
                    // Relays are posted to the URLs in UrlPathInfo, so they must point at the
                    // local HTTP server before the client connects.
                    UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                    WorkerManClient.Instance.IP = "127.0.0.1";
                    Assert.True(WorkerManClient.Instance.ConnectToWorkMan());
                    using (var client = listener.AcceptTcpClient())
                    {
                        var bytes = Encoding.UTF8.GetBytes("{\"message_type\":\"relay\",\"content\":{\"action\":\"say\",\"describe\":\"宫保鸡丁\"}}<separator>");
                        // Cut after the first byte of 宫.
                        int cut = Encoding.UTF8.GetByteCount("{\"message_type\":\"relay\",\"content\":{\"action\":\"say\",\"describe\":\"") + 1;
                        // The first chunk ends one byte into the three UTF-8 bytes of 宫. The pause
                        // makes the remainder arrive as a separate read, so decoding each chunk on
                        // its own would corrupt the text.
                        client.GetStream().Write(bytes, 0, cut);
                        Thread.Sleep(300);
                        client.GetStream().Write(bytes, cut, bytes.Length - cut);

                        string body = null;
                        // Poll up to 50 × 100 ms = 5 s for the post whose body carries msg=.
                        for (int i = 0; i < 50 && body == null; i++)
                        {
                            Thread.Sleep(100);
                            body = server.Bodies.Values.FirstOrDefault(b => b.Contains("msg="));
                        }
                        Assert.NotNull(body);
                        Assert.Contains("\"describe\":\"宫保鸡丁\"", body);
                    }
                }
                finally
                {
                    // Stopping in finally frees port 8283 even when an assertion fails.
                    listener.Stop();
                }
            }
        }
    }
}
