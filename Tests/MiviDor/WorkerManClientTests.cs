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
        /// <summary>The back office of every case: the client keeps the relay address of its first use.</summary>
        private static readonly LocalHttpServer BackOffice = new LocalHttpServer("{\"action\":\"NOSEND\"}");

        /// <summary>
        /// Connects the client to a WorkerMan listener, writes the frame in two chunks cut at the given byte
        /// and returns the msg field of the form that the back office received, form-decoded.
        /// </summary>
        private static string RelayToBackOffice(byte[] bytes, int cut)
        {
            var listener = new TcpListener(IPAddress.Loopback, 8283);
            listener.Start();
            try
            {
                BackOffice.Bodies.Clear();
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", BackOffice.Port);
                WorkerManClient.Instance.IP = "127.0.0.1";
                // A link that an earlier case closed counts as started until the client sees the close.
                for (int i = 0; i < 50 && !listener.Pending(); i++)
                {
                    Assert.True(WorkerManClient.Instance.ConnectToWorkMan());
                    Thread.Sleep(100);
                }
                using (var client = listener.AcceptTcpClient())
                {
                    client.GetStream().Write(bytes, 0, cut);
                    Thread.Sleep(300);
                    client.GetStream().Write(bytes, cut, bytes.Length - cut);

                    string body = null;
                    for (int i = 0; i < 50 && body == null; i++)
                    {
                        Thread.Sleep(100);
                        body = BackOffice.Bodies.Values.FirstOrDefault(b => b.Contains("msg="));
                    }
                    Assert.NotNull(body);
                    return WebUtility.UrlDecode(body.Split('&').Single(p => p.StartsWith("msg=")).Substring(4));
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>A relay message whose Chinese text arrives in two TCP chunks is posted to the back office unchanged.</summary>
        [Fact]
        public void ConnectToWorkMan_RelaysAMessageSplitInsideACharacterUnchanged()
        {
            var bytes = Encoding.UTF8.GetBytes("{\"message_type\":\"relay\",\"content\":{\"action\":\"say\",\"describe\":\"宫保鸡丁\"}}<separator>");
            // Cut after the first byte of 宫.
            int cut = Encoding.UTF8.GetByteCount("{\"message_type\":\"relay\",\"content\":{\"action\":\"say\",\"describe\":\"") + 1;
            Assert.Contains("\"describe\":\"宫保鸡丁\"", RelayToBackOffice(bytes, cut));
        }

        /// <summary>A relay message with &amp;, +, = and % in its text reaches the back office as the one whole msg field.</summary>
        [Fact]
        public void ConnectToWorkMan_RelaysAMessageWithFormCharactersUnchanged()
        {
            var message = "{\"message_type\":\"relay\",\"content\":{\"action\":\"say\",\"describe\":\"A&B 1+1=2 100%\"}}";
            var bytes = Encoding.UTF8.GetBytes(message + "<separator>");
            Assert.Equal(message, RelayToBackOffice(bytes, bytes.Length));
        }
    }
}
