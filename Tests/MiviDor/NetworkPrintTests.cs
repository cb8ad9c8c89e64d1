using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.Print;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.MefTool;
using MiviDor.PrintHelper;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using QUADETRA.Tests.Common;
using Xunit;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;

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

        /// <summary>
        /// The printing tables with the default templates and one network kitchen printer on 127.0.0.1 that takes
        /// the snack orders of category 7; the event aggregator that PrintHandle takes from the service locator.
        /// </summary>
        private static void SetUpNetworkKitchenPrinter()
        {
            MySqlHelper.ConnectionString = TestDb.ConnectionString;
            MySqlHelper.ExecuteNonQuery("DROP TABLE IF EXISTS c_printer, c_printer_setting, c_printer_cates, c_printer_task, c_reception_print_setting, c_reception_print_range");
            Assert.NotEqual(-1, MySqlHelper.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "schema.sql"))));
            MySqlHelper.ExecuteNonQuery("DELETE FROM print_template");
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_printer (id, ip, type, name, paper_width, times) VALUES (1, '127.0.0.1', 'network', '热菜', '80mm', 1)");
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_printer_setting VALUES (1, 'full_order', 'cate', 'c_seat_order,c_snack', '')");
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_printer_cates (printer_id, cate_id) VALUES (1, 7)");
            var container = new CompositionContainer();
            container.ComposeExportedValue<IEventAggregator>(new EventAggregator());
            ServiceLocator.SetLocatorProvider(() => new MefServiceLocator(container));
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

        /// <summary>
        /// A fast-food order sent to the kitchen (PrintManager.OrderKitchenPrint, as the hall checkout and the
        /// fast-food screen call it): the network kitchen printer of c_printer whose range takes snack orders gets
        /// the snack kitchen template filled from the order, with only the dishes of its categories.
        /// </summary>
        [Fact]
        public void OrderKitchenPrint_FillsTheSnackKitchenTemplateFromTheOrderOnTheNetworkPrinter()
        {
            SetUpNetworkKitchenPrinter();

            var listener = new TcpListener(IPAddress.Loopback, 9100);
            listener.Start();
            try
            {
                var received = ReceiveOnePrintJob(listener);
                PrintManager.Instance.OrderKitchenPrint(new Order
                {
                    Action = PrintActionEnum.Order,
                    OrderType = OrderTypeEnum.Snack,
                    From = FromEnum.pc,
                    OrderId = "88",
                    SN = "20260801088",
                    StaffName = "小王",
                    CreateTime = "2026-08-01 12:30:00",
                    Snack = new SnacksDto { Serial = 36 },
                    IsPrintKitchen = true,
                    Goods = new List<OrderGoods>
                    {
                        new OrderGoods { GoodsName = "宫保鸡丁", Number = 2, Unit = "份", Price = 28M, CategoryId = "7", CategoryName = "热菜", Mark = "少辣", IsNotHistory = true },
                        new OrderGoods { GoodsName = "鱼香肉丝", Number = 1, Unit = "份", Price = 22M, CategoryId = "7", CategoryName = "热菜", IsNotHistory = true },
                        new OrderGoods { GoodsName = "冰可乐", Number = 3, Unit = "瓶", Price = 5M, CategoryId = "9", CategoryName = "饮料", IsNotHistory = true }
                    }
                });

                Assert.True(received.Wait(10000));
                var text = Gb2312.GetString(received.Result);
                foreach (var value in new[] { "店内下单", "36", "单号：20260801088", "操作人：小王", "下单时间:2026-08-01 12:30:00", "宫保鸡丁", "2份", "鱼香肉丝", "1份", "※备注:少辣", "合计数量：3" })
                {
                    Assert.Contains(value, text);
                }
                // One slip: the header once, the dish rows in the template's dish line.
                Assert.Equal(2, text.Split(new[] { "单号：20260801088" }, StringSplitOptions.None).Length);
                Assert.DoesNotContain("冰可乐", text);
                Assert.DoesNotContain("{", text);
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// Two kitchen printers take the same dish: the first prints one slip per portion, the second the whole
        /// order. The second still gets the dish with its real quantity.
        /// </summary>
        [Fact]
        public void OrderKitchenPrint_PerPortionPrinterLeavesTheQuantityForTheNextPrinter()
        {
            SetUpNetworkKitchenPrinter();
            MySqlHelper.ExecuteNonQuery("UPDATE c_printer_setting SET print_cut_type = 'number' WHERE printer_id = 1");
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_printer (id, ip, type, name, paper_width, times) VALUES (2, '127.0.0.1', 'network', '总单', '80mm', 1)");
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_printer_setting VALUES (2, 'full_order', 'cate', 'c_seat_order,c_snack', '')");
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_printer_cates (printer_id, cate_id) VALUES (2, 7)");

            var listener = new TcpListener(IPAddress.Loopback, 9100);
            listener.Start();
            try
            {
                // Two one-portion slips from the first printer, one whole-order slip from the second.
                var received = Task.Run(() => Enumerable.Range(0, 3).Select(i => Gb2312.GetString(ReceiveOnePrintJob(listener).Result)).ToList());
                PrintManager.Instance.OrderKitchenPrint(new Order
                {
                    Action = PrintActionEnum.Order,
                    OrderType = OrderTypeEnum.Snack,
                    From = FromEnum.pc,
                    OrderId = "89",
                    SN = "20260801089",
                    StaffName = "小王",
                    CreateTime = "2026-08-01 12:40:00",
                    Snack = new SnacksDto { Serial = 37 },
                    IsPrintKitchen = true,
                    Goods = new List<OrderGoods>
                    {
                        new OrderGoods { GoodsName = "宫保鸡丁", Number = 2, Unit = "份", Price = 28M, CategoryId = "7", CategoryName = "热菜", IsNotHistory = true }
                    }
                });

                Assert.True(received.Wait(10000));
                Assert.Equal(2, received.Result.Count(text => text.Contains("合计数量：1")));
                Assert.Single(received.Result, text => text.Contains("合计数量：2"));
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// The fast-food cash checkout (MoneyCheckOutViewModel.CashCheckoutNew) prints through PrintManager.OrderPrint
        /// with the order it builds: the bill with its cash collection line goes to the device's front printer (a
        /// driver printer, so it is recorded in c_printer_task) and the new dishes to the kitchen printer.
        /// </summary>
        [Fact]
        public void OrderPrint_CashCheckoutPrintsTheBillWithTheCollectionAndTheKitchenSlip()
        {
            SetUpNetworkKitchenPrinter();
            MySqlHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS user (merchant_name VARCHAR(50), support_tel VARCHAR(20))");
            MySqlHelper.ExecuteNonQuery("DELETE FROM user; INSERT INTO user (merchant_name, support_tel) VALUES ('小店', '400-1')");
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_reception_print_setting (id, unique_identifier, paper_width, name, device_sid) VALUES (1, 'POS-80', '80mm', 'POS-80', 'dev-1')");
            MySqlHelper.ExecuteNonQuery("INSERT INTO c_reception_print_range (c_reception_print_setting_id, alias) VALUES (1, 'check_out')");
            var newOrderList = new List<OrderGoodDTO> { new OrderGoodDTO { GoodsName = "宫保鸡丁", Number = "2", Price = "29", Unit = "份", CategoryId = 7, Action = "ADD", IsNotHistory = true } };

            var listener = new TcpListener(IPAddress.Loopback, 9100);
            listener.Start();
            try
            {
                var received = ReceiveOnePrintJob(listener);
                new PrintManager().OrderPrint(new Order
                {
                    Action = PrintActionEnum.Order,
                    CreateTime = "2026-08-01 12:30:00",
                    CheckTime = "2026-08-01 12:31:00",
                    DeviceId = "dev-1",
                    FinalPrice = 58M,
                    From = FromEnum.pc,
                    Goods = CommonServices.GetPrintOrderGoods(newOrderList, "88", "window"),
                    OrderId = "88",
                    OrderType = OrderTypeEnum.SnackCashCheckout,
                    PayType = PayTypeEnum.Cash,
                    SN = "20260801088",
                    Snack = new SnacksDto { Serial = 36 },
                    StaffName = "小王",
                    TotalPrice = 58M,
                    DiscountDetail = "",
                    CollectionDetail = "现金收款：100，找零：42"
                });

                Assert.True(received.Wait(10000));
                Assert.Contains("宫保鸡丁", Gb2312.GetString(received.Result));
                var bill = Convert.ToString(MySqlHelper.ExecuteScalar("SELECT content FROM c_printer_task WHERE print_type = 1 AND ip = 'POS-80'"));
                foreach (var value in new[] { "36", "单号：20260801088   收银员：小王", "结账时间:2026-08-01 12:31:00", "实收：58", "现金收款：100，找零：42" })
                {
                    Assert.Contains(value, bill);
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>A network printer that takes the connection but never answers the paper status query.</summary>
        [Fact]
        public void GetPrinterStatus_ReturnsWhenThePrinterDoesNotAnswerTheStatusQuery()
        {
            var listener = new TcpListener(IPAddress.Loopback, 9100);
            listener.Start();
            try
            {
                var status = Task.Run(() => PrinterStatusService.GetPrinterStatus("127.0.0.1"));
                Assert.True(status.Wait(5000));
                Assert.Equal("未知", status.Result);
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
