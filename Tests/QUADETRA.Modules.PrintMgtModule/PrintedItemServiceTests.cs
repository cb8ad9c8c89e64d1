/*
 * Tests the print-management service's HTTP calls. Each test builds a LocalHttpServer with the
 * JSON the back office would return, then loads its port into the shared UrlPathInfo singleton
 * before creating the service, so the request goes to that server. The server's LastPath and
 * LastBody show what the service sent. The LocalHttp collection keeps these tests from pointing
 * UrlPathInfo at different servers at the same time.
 */
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Config;
using QUADETRA.Tests.Common;
using WpfClient.Modules.PrintMgtModule.Model;
using Xunit;

namespace QUADETRA.Tests.PrintMgtModule
{
    [Collection("LocalHttp")]
    public class PrintedItemServiceTests
    {
        /// <summary>
        /// The print log page asks for one page of 20 jobs of the chosen type and reads the rows
        /// and the paging the view binds.
        /// </summary>
        [Fact]
        public void GetPrintedData_AsksForThePageAndReadsTheJobs()
        {
            // There is one job in the list. Its task fields are JSON strings (id "57", is_succ
            // "0"), and paging reports page 2 of 4 with both previous and next pages.
            using (var server = new LocalHttpServer("{\"result\":true,\"msg\":\"\",\"action\":\"getPrintList\",\"data\":{\"list\":[" +
                "{\"CSeat\":{\"no\":\"A08\"},\"COrder\":{\"sn\":\"20240501001\"},\"CPrinterTask\":{\"id\":\"57\",\"ip\":\"192.168.1.20\",\"is_succ\":\"0\",\"print_repeat_times\":\"3\",\"failure_msg\":\"缺纸\"}}]," +
                "\"paging\":{\"page\":2,\"pageCount\":4,\"prevPage\":true,\"nextPage\":true}}}"))
            {
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);

                var model = new PrintedItemService().GetPrintedData(2, "err");

                // The path is cut from its last "/CPrintersTask/" onward, so the check ignores
                // whatever prefix UrlPathInfo puts in front of the controller.
                Assert.Equal("/CPrintersTask/getPrintList", server.LastPath.Substring(server.LastPath.LastIndexOf("/CPrintersTask/")));
                // The page number and type come from the arguments, while the page size of 20 is
                // added by the service; only the tail of the form body is checked.
                Assert.EndsWith("page=2&limit=20&type=err", server.LastBody);
                Assert.True(model.Result);
                var job = Assert.Single(model.Data.List);
                Assert.Equal("A08", job.CSeat.No);
                Assert.Equal("20240501001", job.COrder.Sn);
                Assert.Equal("57", job.CPrinterTask.Id);
                Assert.Equal("缺纸", job.CPrinterTask.FailureMsg);
                Assert.Equal(2, model.Data.Paging.Page);
                Assert.True(model.Data.Paging.NextPage);
            }
        }

        /// <summary>
        /// The printer list names a printer by its IP when the back office has no name for it, and
        /// a host that is not the main one checks no status.
        /// </summary>
        [Fact]
        public void GetNetPrinter_FallsBackToTheIpForAnUnnamedPrinter()
        {
            using (var server = new LocalHttpServer("{\"result\":true,\"msg\":\"\",\"data\":{\"list\":[" +
                "{\"CPrinter\":{\"id\":1,\"ip\":\"192.168.1.20\",\"name\":\"\",\"mark\":\"后厨\",\"brand\":\"佳博\",\"type\":\"网络打印\"}}," +
                "{\"CPrinter\":{\"id\":2,\"ip\":\"192.168.1.21\",\"name\":\"吧台\",\"type\":\"驱动打印\"}}]}}"))
            {
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                // IsMainHost is static shared state. Setting it to false is what makes both
                // printers' Active come back as an empty string below.
                SystemValue.IsMainHost = false;

                var printers = new PrintedItemService().GetNetPrinter();

                // Printer 1 has an empty name, so its IP stands in for it; printer 2 keeps its own
                // name.
                Assert.Equal(new[] { "192.168.1.20", "吧台" }, printers.ConvertAll(p => p.Name));
                Assert.Equal("后厨", printers[0].Mark);
                Assert.Equal("网络打印", printers[0].Type);
                Assert.All(printers, p => Assert.Equal("", p.Active));
            }
        }

        /// <summary>
        /// An empty list from the back office must give an empty list, not null, since Assert.Empty
        /// fails on null.
        /// </summary>
        [Fact]
        public void GetNetPrinter_GivesAnEmptyListWhenTheBackOfficeHasNone()
        {
            using (var server = new LocalHttpServer("{\"result\":true,\"msg\":\"\",\"data\":{\"list\":[]}}"))
            {
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);

                Assert.Empty(new PrintedItemService().GetNetPrinter());
            }
        }
    }
}
