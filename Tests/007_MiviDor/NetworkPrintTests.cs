using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using LorveZo.DataTransportObject.Print;
using MiviDor.PrintHelper;
using Xunit;

namespace QUADETRA.Tests.MiviDor
{
    /// <summary>
    /// A network printer job: PrintInstructService turns the tagged ticket text into ESC/POS bytes
    /// and sends them to the printer's raw port 9100, here a listener of the test on 127.0.0.1.
    /// </summary>
    public class NetworkPrintTests
    {
        private static readonly Encoding Gb2312 = Encoding.GetEncoding("GB2312");

        private static Task<byte[]> ReceiveOnePrintJob(TcpListener listener)
        {
            return Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var buffer = new MemoryStream())
                {
                    client.GetStream().CopyTo(buffer);
                    return buffer.ToArray();
                }
            });
        }

        private static int IndexOf(byte[] haystack, byte[] needle)
        {
            for (int i = 0; i <= haystack.Length - needle.Length; i++)
            {
                if (!needle.Where((b, j) => haystack[i + j] != b).Any()) return i;
            }
            return -1;
        }

        [Fact]
        public void PrintTask_SendsEscPosTicketToThePrinterAddress()
        {
            var listener = new TcpListener(IPAddress.Loopback, 9100);
            listener.Start();
            try
            {
                var received = ReceiveOnePrintJob(listener);
                var task = new PrintTask
                {
                    Id = 0,
                    Ip = "127.0.0.1",
                    Times = 1,
                    Width = 80,
                    Content = "<s:14><b><c>后厨单A12</c></b></s>" + Environment.NewLine + "<s:8>宫保鸡丁 x2</s>"
                };

                Assert.True(PrintInstructService.PrintTask(task));
                Assert.True(received.Wait(5000));
                var bytes = received.Result;

                // Buzzer, then the 80 mm width command, first of all.
                Assert.Equal(new byte[] { 0x1b, 0x42, 0x02, 0x05, 0x1d, 0x57, 0x4c, 2 }, bytes.Take(8).ToArray());
                // The title line: centred, bold, big font, then its text without the tags.
                int title = IndexOf(bytes, Gb2312.GetBytes("后厨单A12"));
                Assert.True(title > 0);
                Assert.True(IndexOf(bytes, new byte[] { 0x1b, 0x61, 0x01, 0x1b, 0x45, 0x01, 0x1d, 0x21, 0x11 }) == title - 9);
                int line = IndexOf(bytes, Gb2312.GetBytes("宫保鸡丁 x2"));
                Assert.True(line > title);
                Assert.Equal(new byte[] { 0x1b, 0x61, 0x00, 0x1b, 0x45, 0x00, 0x1d, 0x21, 0x00 }, bytes.Skip(line - 9).Take(9).ToArray());
                Assert.DoesNotContain("<", Gb2312.GetString(bytes));
                // Ends with the feed and cut.
                Assert.Equal(new byte[] { 0x0A, 0x0A, 0x0A, 0x0A, 0x0A, 0x1D, 0x56, 0x00 }, bytes.Skip(bytes.Length - 8).ToArray());
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void PrintTask_ReportsFailureWhenThePrinterDoesNotAnswer()
        {
            // Nothing listens on 127.0.0.1:9100 here (tests of one class run one after another).
            var task = new PrintTask { Id = 0, Ip = "127.0.0.1", Times = 1, Width = 58, Content = "<s:8>测试</s>" };
            Assert.False(PrintInstructService.PrintTask(task));
        }
    }
}
