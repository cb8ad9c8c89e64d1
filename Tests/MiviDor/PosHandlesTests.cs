using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MiviDor.POS;
using Xunit;

namespace QUADETRA.Tests.MiviDor
{
    /// <summary>The bank card terminal's relay to its host over a short TCP link, the host here a listener on 127.0.0.1.</summary>
    public class PosHandlesTests
    {
        /// <summary>A host reply that arrives in two TCP segments is returned whole, without its length prefix.</summary>
        [Fact]
        public void GetData_ReturnsAReplyThatArrivesInTwoSegmentsWhole()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var host = Task.Run(() =>
                {
                    using (var client = listener.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        stream.Read(new byte[64], 0, 64);
                        stream.Write(new byte[] { 0x00, 0x08, (byte)'A', (byte)'B' }, 0, 4);
                        Thread.Sleep(300);
                        stream.Write(Encoding.ASCII.GetBytes("CDEF"), 0, 4);
                        Thread.Sleep(300);
                    }
                });
                var handler = System.Activator.CreateInstance(typeof(PosHandle).Assembly.GetType("MiviDor.POS.ShortTcpHandler"));
                var reply = (byte[])handler.GetType().GetMethod("GetData").Invoke(handler,
                    new object[] { "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, new byte[] { 0x00, 0x04, (byte)'6', (byte)'9' } });
                Assert.Equal("ABCDEF", Encoding.ASCII.GetString(reply));
                host.Wait();
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
