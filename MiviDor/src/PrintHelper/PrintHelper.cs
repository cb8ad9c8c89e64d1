using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Member;
using LorveZo.DataTransportObject.Print;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.SqlServiceHelper.Model;
using Order = LorveZo.DataTransportObject.Print.Order;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.PrintHelper;
using LorveZo.Tool.TraceManager;
using LorveZo.DataTransportObject.OrderManagementModel;
using System.Reactive.Linq;
using System.Diagnostics;
using System.Data;

namespace MiviDor.PrintHelper
{
    /// <summary>
    /// Static helper with no fields: every method is static, so calls share state only through
    /// SystemValue, ConfigManager, the template store and the database helpers they call.
    /// </summary>
    public class PrintHelper
    {
        #region 店内下单
        /// <summary>
        /// 店内下单打印
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public static bool SnackOrderKitchenPrint(Order order)
        {
            // Prints tickets for in-store Order, Add and Sub actions. The front ticket is printed
            // first, kitchen tickets are printed in the background, and the printed dishes are
            // then marked in the database. The only return statement yields true. Exceptions from
            // the printer lookups are not caught here and reach the caller.
            Stopwatch watch = new Stopwatch();
            watch.Start();
            string serial = string.Empty;
            // The front printer row for the calling device supplies address, brand, paper width,
            // copy count and id. With no row the defaults stay in place: an empty address, one
            // copy, width 80 and an empty list of enabled kinds. The empty list makes the
            // front-ticket condition below false, but kitchen printing and the status update still
            // run.
            DataRow dr = PrintSqlHelper.GetFrontPrinter(order.DeviceId);
            string frontIp = "";
            int printCount = 1;
            int paperWidth = 80;
            string PrinterBrand = "";
            int printId = 0;
            List<string> frontPrintRange = new List<string>();
            if (dr != null)
            {
                frontIp = dr["unique_identifier"] != null ? dr["unique_identifier"].ToString() : "127.0.0.1";
                PrinterBrand = dr["brand"] != null ? dr["brand"].ToString() : "";
                if (dr["paper_width"] != null)
                {
                    // Digits are pulled out of the stored text by GetNumberInt, so "80mm" becomes
                    // 80 and text with no digits becomes 0.
                    paperWidth = GetNumberInt(dr["paper_width"].ToString());
                }
                if (dr["times"] != null)
                {
                    // When the text is not an integer, TryParse writes 0 into printCount and
                    // replaces the default of one copy.
                    int.TryParse(dr["times"].ToString(), out printCount);
                }
                if (dr["id"] != null)
                {
                    if (int.TryParse(dr["id"].ToString(), out printId))
                    {
                        // These enabled receipt kinds gate every front and checkout print below;
                        // this path checks "snack_order" and "snack_refund_goods". They are
                        // fetched only when the id parses, otherwise the list stays empty.
                        frontPrintRange = PrintSqlHelper.GetFrontPrintRange(printId);
                    }
                }
            }

            // GetPrinterTitle gives "店内下单", "店内加菜" or "店内退菜" for Order, Add and Sub on snack
            // orders. It gives an empty string for other actions.
            string title = GetPrinterTitle(order);
            string printStr = string.Empty;

            // Header serial such as "M23" or "桌号23". It is computed once and shared by the front
            // ticket and the kitchen job, and it is empty when the order has no positive snack
            // serial.
            serial = GetSnackSerial(order.From, order.Snack, order.MasterId);

            Trace.WriteLine(string.Format("前台获取打印模板数据耗时:{0} ms", watch.ElapsedMilliseconds));
            // The stopwatch restarts after each stage, so each trace line reports only the time of
            // that stage.
            watch.Restart();

            // newGoods starts as the order's own list. The filters below build new lists and leave
            // order.Goods unchanged.
            var newGoods = order.Goods;
            //追单时，如果前台后厨无排版，则前台追单时打印前台和后厨排版
            if (order.Action != PrintActionEnum.Sub)
            {
                // Outside refunds, one of two filters picks the dishes to print. With the one-shot
                // flag set, every dish whose IsPrintKitchen is 0 is kept, whatever its
                // IsNotHistory value; otherwise only dishes with IsNotHistory are kept. The flag
                // is cleared straight after, so it affects a single non-refund call. A refund
                // keeps every dish the order carries.
                if (SystemValue.NeedPrintFrontAndKitchen)
                {
                    newGoods = newGoods.Where(p => p.IsPrintKitchen == 0).ToList();
                }
                else
                {
                    newGoods = newGoods.Where(p => p.IsNotHistory).ToList();
                }
                SystemValue.NeedPrintFrontAndKitchen = false;
            }

            // A front ticket needs at least one dish and the matching enabled kind: "snack_order"
            // for Order or Add, "snack_refund_goods" for Sub. Any other action, or a printer
            // without the kind, skips the front ticket but still goes on to the kitchen and status
            // steps.
            if (newGoods != null && newGoods.Any() && ((frontPrintRange != null && frontPrintRange.Any(p => p == "snack_order") && (order.Action == PrintActionEnum.Order || order.Action == PrintActionEnum.Add)) || (frontPrintRange != null && frontPrintRange.Any(p => p == "snack_refund_goods") && order.Action == PrintActionEnum.Sub)))
            {
                // FrontOrderPrint fills the snack order template with the title, the serial and
                // only the filtered dishes. The ticket's total is their sum, not the order total.
                printStr = FrontOrderPrint(order, newGoods, title, serial);
                Trace.WriteLine(string.Format("前台模板替换耗时:{0} ms", watch.ElapsedMilliseconds));
                watch.Restart();

                // Sent as one task through PrintContentByDrive. PaymentId carries the front
                // printer's id, and PrintType is 1, the value every front and checkout task in
                // this class uses.
                PrintHandle.Instance.PrintContentByDrive(new PrintTask
                {
                    Id = 0,
                    Content = printStr,
                    Ip = frontIp.ToString(),
                    Times = printCount,
                    PrintType = 1,
                    Width = paperWidth,
                    PrinterBrand = PrinterBrand,
                    OrderId = order.OrderId,
                    DeviceId = order.DeviceId,
                    PaymentId = printId,
                    Create = DateTime.Now
                });

            }

            Trace.WriteLine(string.Format("前台发送打印内容耗时:{0} ms", watch.ElapsedMilliseconds));
            watch.Restart();

            // Kitchen tickets are produced only when order.IsPrintKitchen is set, inside a
            // background job started by Observable.Start. This method does not wait for that job.
            // The lambda captures newGoods, title and serial, so KitchenPrint gets the same
            // filtered dishes and header as the front ticket.
            if (order.IsPrintKitchen)
            {
                Observable.Start(() =>
                {
                    if (newGoods != null && newGoods.Any())
                    {
                        KitchenPrint(order, newGoods, title, serial);

                        Trace.WriteLine(String.Format("后厨打印耗时:{0} ms", watch.ElapsedMilliseconds));
                        watch.Restart();
                    }
                });
            }

            // The print status is written for the filtered dishes right after the kitchen job is
            // scheduled, without waiting for it. Ids that are empty or "0" are skipped. For ids
            // "12", "0" and "15" the text becomes "(12,15)" and goes to
            // UpdateOrderGoodsPrintStatus. If every id is skipped, no update is made.
            if (newGoods.Any())
            {
                string orderGoodsIds = "";
                newGoods.ForEach(it =>
                {
                    if (!String.IsNullOrEmpty(it.Id) && it.Id != "0")
                    {
                        orderGoodsIds += it.Id + ",";
                    }
                });
                if (orderGoodsIds.Length > 0)
                {
                    orderGoodsIds = String.Format("({0})", orderGoodsIds.TrimEnd(','));
                    GoodsDataService.UpdateOrderGoodsPrintStatus(orderGoodsIds);
                }
            }

            return true;
        }
        #endregion

        #region 店内结账,第三方平台结账，售卖机结账
        /// <summary>
        /// 打印第三方平台结账单
        /// </summary>
        /// <param name="order"></param>
        public static void SnackCashCheckoutPrint(Order order)
        {
            // Checkout path for in-store orders. It prints the front order ticket for new dishes
            // when the action's kind is enabled, then one background job prints the checkout
            // receipt and kitchen tickets and updates the print status. New dishes here are only
            // those with IsNotHistory. The one-shot flag of the in-store order path is neither
            // read nor cleared.
            Stopwatch watch = new Stopwatch();
            watch.Start();

            string serial = string.Empty;
            // Same front printer lookup and defaults as the in-store order path. A device with no
            // row gets neither a front ticket nor a checkout receipt. The background job still
            // prints kitchen tickets and updates the status for new dishes.
            DataRow dr = PrintSqlHelper.GetFrontPrinter(order.DeviceId);
            string frontIp = "";
            int printCount = 1;
            int paperWidth = 80;
            string PrinterBrand = "";
            int printId = 0;
            List<string> frontPrintRange = new List<string>();
            if (dr != null)
            {
                frontIp = dr["unique_identifier"] != null ? dr["unique_identifier"].ToString() : "127.0.0.1";
                PrinterBrand = dr["brand"] != null ? dr["brand"].ToString() : "";
                if (dr["paper_width"] != null)
                {
                    paperWidth = GetNumberInt(dr["paper_width"].ToString());
                }
                if (dr["times"] != null)
                {
                    int.TryParse(dr["times"].ToString(), out printCount);
                }
                if (dr["id"] != null)
                {
                    if (int.TryParse(dr["id"].ToString(), out printId))
                    {
                        frontPrintRange = PrintSqlHelper.GetFrontPrintRange(printId);
                    }
                }
            }

            string title = string.Empty;
            string printStr = string.Empty;
            var template = PrintTemplate.Instance.GetSetting("snack_order");
            var isRepair = false;
            // The action picks the title and the enabled kind that allows the front ticket:
            // "snack_order" for Order and Add, "snack_refund_goods" for Sub. Any other action
            // leaves the title empty and isRepair false, so no front ticket is printed, and
            // KitchenPrint later derives its own title from the order.
            switch (order.Action)
            {
                case PrintActionEnum.Order:
                    title = "店内下单";
                    isRepair = frontPrintRange.Any(p => p == "snack_order");
                    break;
                case PrintActionEnum.Add:
                    title = "店内加菜";
                    isRepair = frontPrintRange.Any(p => p == "snack_order");
                    break;
                case PrintActionEnum.Sub:
                    title = "店内退菜";
                    isRepair = frontPrintRange.Any(p => p == "snack_refund_goods");
                    break;
            }

            // One serial is shared by the front ticket, the checkout receipt and the kitchen
            // tickets, so all three show the same number.
            serial = GetSnackSerial(order.From, order.Snack, order.MasterId);
            Trace.WriteLine(string.Format("前台获取打印模板数据耗时:{0} ms", watch.ElapsedMilliseconds));
            watch.Restart();

            var newGoodsKitchen = false;

            // Where plus ToList gives a separate, never-null list holding only dishes with
            // IsNotHistory set.
            var newGoods = order.Goods.Where(p => p.IsNotHistory).ToList();
            if (newGoods != null && newGoods.Any())
            {
                if (frontPrintRange != null && isRepair)
                {
                    printStr = FrontOrderPrint(order, newGoods, title, serial);

                    Trace.WriteLine(string.Format("前台模板替换耗时:{0} ms", watch.ElapsedMilliseconds));
                    watch.Restart();

                    PrintHandle.Instance.PrintContentByDrive(new PrintTask
                    {
                        Id = 0,
                        Content = printStr,
                        Ip = frontIp.ToString(),
                        Times = printCount,
                        PrintType = 1,
                        Width = paperWidth,
                        PrinterBrand = PrinterBrand,
                        OrderId = order.OrderId,
                        DeviceId = order.DeviceId,
                        PaymentId = printId,
                        Create = DateTime.Now
                    });
                    // Marks that a front ticket went out for these dishes; the background job
                    // reads the flag before writing the print status.
                    newGoodsKitchen = true;
                }
            }

            Trace.WriteLine(string.Format("前台发送打印内容耗时:{0} ms", watch.ElapsedMilliseconds));
            watch.Restart();

            // Everything after the front ticket runs in one background job, strictly in order:
            // checkout receipt, then kitchen tickets, then the status update. The method returns
            // before any of them finish. The receipt and the kitchen tickets are therefore sent
            // one after the other, not at the same time.
            Observable.Start(() =>
            {
                // The checkout receipt needs "check_out" on the front printer. It lists every dish
                // in order.Goods, not only the new ones.
                if (frontPrintRange != null && frontPrintRange.Any(p => p == "check_out"))
                {
                    var checkout = CheckoutPrint(order, title, serial);

                    // The receipt is sent through PrintContent as a one-item list rather than
                    // through PrintContentByDrive, which carries the front ticket.
                    PrintHandle.Instance.PrintContent(new List<PrintTask>
                                    {
                                        new PrintTask
                                        {
                                            Id = 0,
                                            Content = checkout,
                                            Ip = frontIp.ToString(),
                                            Times = printCount,
                                            PrintType = 1,
                                            Width = paperWidth,
                                            PrinterBrand = PrinterBrand,
                                            OrderId = order.OrderId,
                                            DeviceId = order.DeviceId,
                                            PaymentId = printId,
                                            Create = DateTime.Now
                                        }
                                    });

                    Trace.WriteLine(String.Format("结账单打印耗时:{0} ms", watch.ElapsedMilliseconds));
                    watch.Restart();
                }

                // Unlike the in-store order path, kitchen printing here does not check
                // order.IsPrintKitchen: any new dish triggers KitchenPrint, with whatever title
                // the switch above produced.
                if (newGoods != null && newGoods.Any())
                {
                    KitchenPrint(order, newGoods, title, serial);

                    Trace.WriteLine(String.Format("后厨打印耗时:{0} ms", watch.ElapsedMilliseconds));
                    watch.Restart();

                    newGoodsKitchen = true;
                }

                // The kitchen step sets the flag whenever there are new dishes, so the update runs
                // exactly when newGoods is non-empty. Ids are joined as "(12,15)", skipping empty
                // ids and "0", the same as in the order path.
                if (newGoodsKitchen)
                {
                    string orderGoodsIds = "";
                    newGoods.ForEach(it =>
                    {
                        if (!string.IsNullOrEmpty(it.Id) && it.Id != "0")
                        {
                            orderGoodsIds += it.Id + ",";
                        }
                    });
                    if (orderGoodsIds.Length > 0)
                    {
                        orderGoodsIds = string.Format("({0})", orderGoodsIds.TrimEnd(','));
                        GoodsDataService.UpdateOrderGoodsPrintStatus(orderGoodsIds);
                    }
                }
            });
        }
        /// <summary>
        /// 店内结账单
        /// </summary>
        /// <param name="order"></param>
        public static void SnackCheckoutPrint(Order order)
        {
            // Prints only the in-store checkout receipt, synchronously, and only when the front
            // printer has "check_out" enabled. It prints no front order ticket and no kitchen
            // ticket, and it writes no print status.
            Stopwatch watch = new Stopwatch();
            watch.Start();
            string serial = string.Empty;
            // With no printer row, or an id that does not parse, the enabled-kinds list stays
            // empty and nothing at all is printed.
            DataRow dr = PrintSqlHelper.GetFrontPrinter(order.DeviceId);
            string frontIp = "";
            int printCount = 1;
            int paperWidth = 80;
            string PrinterBrand = "";
            int printId = 0;
            List<string> frontPrintRange = new List<string>();
            if (dr != null)
            {
                frontIp = dr["unique_identifier"] != null ? dr["unique_identifier"].ToString() : "127.0.0.1";
                PrinterBrand = dr["brand"] != null ? dr["brand"].ToString() : "";
                if (dr["paper_width"] != null)
                {
                    paperWidth = GetNumberInt(dr["paper_width"].ToString());
                }
                if (dr["times"] != null)
                {
                    int.TryParse(dr["times"].ToString(), out printCount);
                }
                if (dr["id"] != null)
                {
                    if (int.TryParse(dr["id"].ToString(), out printId))
                    {
                        frontPrintRange = PrintSqlHelper.GetFrontPrintRange(printId);
                    }
                }
            }

            string title = string.Empty;
            string printStr = string.Empty;
            var template = PrintTemplate.Instance.GetSetting("snack_order");
            // Seven actions get a header title. Any other action leaves the title empty, and
            // CheckoutPrint then writes an empty value for 单据类型.
            switch (order.Action)
            {
                case PrintActionEnum.Order:
                    title = "店内下单";
                    break;
                case PrintActionEnum.Add:
                    title = "店内加菜";
                    break;
                case PrintActionEnum.Sub:
                    title = "店内退菜";
                    break;
                case PrintActionEnum.Check:
                    title = "店内结账单";
                    break;
                case PrintActionEnum.PrintList:
                    title = "打印清单";
                    break;
                case PrintActionEnum.SettleAccounts:
                    title = "挂账还款单";
                    break;
                case PrintActionEnum.CheckAgain:
                    title = "重打店内结账单";
                    break;
            }

            serial = GetSnackSerial(order.From, order.Snack, order.MasterId);
            Trace.WriteLine(string.Format("前台获取打印模板数据耗时:{0} ms", watch.ElapsedMilliseconds));
            watch.Restart();

            if (frontPrintRange != null && frontPrintRange.Any(p => p == "check_out"))
            {
                // CheckoutPrint fills the header, payment and member values and lists every dish
                // of the order, followed by the provider footer.
                var checkout = CheckoutPrint(order, title, serial);
                PrintHandle.Instance.PrintContent(new List<PrintTask>
                                {
                                    new PrintTask
                                    {
                                        Id = 0,
                                        Content = checkout,
                                        Ip = frontIp.ToString(),
                                        Times = printCount,
                                        PrintType = 1,
                                        Width = paperWidth,
                                        PrinterBrand = PrinterBrand,
                                        OrderId = order.OrderId,
                                        DeviceId = order.DeviceId,
                                        PaymentId = printId,
                                        Create = DateTime.Now
                                    }
                                });

                Trace.WriteLine(String.Format("结账单打印耗时:{0} ms", watch.ElapsedMilliseconds));
                watch.Restart();
            }
        }
        #endregion

        /// <summary>
        /// Dispatches one snack print request by action. Order, Add and Sub go to
        /// SnackOrderKitchenPrint, and Check prints only the checkout receipt. Re_Print_Kitchen and
        /// Hurry_Dishes send every dish of the order straight to KitchenPrint with no title or
        /// serial, so KitchenPrint builds both itself: an empty title for reprints and "催菜" for
        /// hurry. The other listed actions, and any unlisted one, print nothing here.
        /// </summary>
        public static void SnackPrint(Order order)
        {
            switch (order.Action)
            {
                case PrintActionEnum.Order:
                case PrintActionEnum.Add:

                    SnackOrderKitchenPrint(order);
                    break;

                case PrintActionEnum.Sub:
                    SnackOrderKitchenPrint(order);
                    break;

                case PrintActionEnum.Check:
                    SnackCheckoutPrint(order);
                    break;

                case PrintActionEnum.Pre:
                    break;

                case PrintActionEnum.Re_Print_Kitchen:
                    KitchenPrint(order, order.Goods);
                    break;

                case PrintActionEnum.Hurry_Dishes:
                    KitchenPrint(order, order.Goods);
                    break;

                case PrintActionEnum.Ji_Qi:
                    break;

                case PrintActionEnum.Jiao_Qi:
                    break;

                case PrintActionEnum.Qi_Cai:
                    break;

                case PrintActionEnum.CheckAgain:
                    break;

                case PrintActionEnum.PrintList:
                    break;

                case PrintActionEnum.SettleAccounts:
                    break;
            }
        }

        /// <summary>
        /// 获取店内流水号
        /// </summary>
        private static string GetSnackSerial(FromEnum from, LorveZo.DataTransportObject.OrderManagementModel.SnacksDto snack, int msterId)
        {
            // Builds the header serial from the snack's Serial and the order source. Without a
            // snack, or with a Serial of 0 or less, the result is empty. Otherwise the plain
            // number is the default, and some sources add a label: weixin or mobile give "M23",
            // small_program gives "流水号23", and Waiter gives "桌号23" or "牌号23".
            string serial = "";
            if (snack != null && snack.Serial > 0)
            {
                serial = snack.Serial.ToString();
                // For these two sources a seat with a non-empty virtual seat name goes in front:
                // serial 23 with seat "A3" becomes "座号A3/M23". A Seat_id of 0, or an empty name
                // from GetVirtualSeat, leaves "M23".
                if (from == FromEnum.weixin || from == FromEnum.mobile)
                {
                    if (snack != null && snack.Serial > 0)
                    {

                        serial = string.Format("M{0}", snack.Serial);
                    }
                    if (snack != null && snack.Seat_id > 0)
                    {
                        var seat = PrintSqlHelper.GetVirtualSeat(snack.Seat_id);
                        if (!string.IsNullOrEmpty(seat))
                        {
                            serial = string.Format("座号{0}/{1}", seat, serial);
                        }
                    }
                }
                else if (from == FromEnum.small_program)
                {
                    // Same shape as the branch above with different labels: serial 23 and seat
                    // "A3" give "座位号A3/流水号23", and without a seat name the result is "流水号23".
                    if (snack != null && snack.Serial > 0)
                    {

                        serial = string.Format("流水号{0}", snack.Serial);
                    }
                    if (snack != null && snack.Seat_id > 0)
                    {
                        var seat = PrintSqlHelper.GetVirtualSeat(snack.Seat_id);
                        if (!string.IsNullOrEmpty(seat))
                        {
                            serial = string.Format("座位号{0}/{1}", seat, serial);
                        }
                    }
                }
                else if (from == FromEnum.Waiter)
                {
                    if (snack != null && snack.Serial > 0)
                    {
                        // The merchant setting looked up with msterId picks the label. Exactly
                        // "auto" gives "桌号23"; anything else, including empty, gives "牌号23". No
                        // seat lookup happens for this source.
                        var printDesk = PrintSqlHelper.GetMerchants(msterId);
                        if (!string.IsNullOrEmpty(printDesk) && printDesk == "auto")
                        {
                            serial = string.Format("桌号{0}", snack.Serial);
                        }
                        else
                        {
                            serial = string.Format("牌号{0}", snack.Serial);
                        }
                    }
                }
            }
            // Sources not handled above keep the bare number, such as "23".
            return serial;
        }

        #region 座位点餐订单打印
        /// <summary>
        /// 座位点餐订单打印
        /// </summary>
        /// <param name="action"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public static string SeatOrderPrint(PrintActionEnum action, Order order)
        {
            return string.Empty;

        }
        #endregion

        #region 外卖下单,美团外卖,饿了么外卖

        /// <summary>
        /// 外卖后厨打印
        /// </summary>
        /// <param name="order"></param>
        public static bool TakeawayKitchenPrint(Order order)
        {
            // Takeaway counterpart of the in-store order path: front ticket, background kitchen
            // tickets, then print status. It checks the kinds "takeaway_to_order" and
            // "takeaway_refund_goods", passes no serial, and filters only on IsPrintKitchen, with
            // no one-shot flag. The only return statement yields true.
            Stopwatch watch = new Stopwatch();
            watch.Start();
            // Front printer lookup as elsewhere. Without a row no front ticket is printed, but
            // kitchen tickets still follow order.IsPrintKitchen and the status update still runs.
            DataRow dr = PrintSqlHelper.GetFrontPrinter(order.DeviceId);
            string frontIp = "";
            int printCount = 1;
            int paperWidth = 80;
            string PrinterBrand = "";
            int printId = 0;
            List<string> frontPrintRange = new List<string>();
            if (dr != null)
            {
                frontIp = dr["unique_identifier"] != null ? dr["unique_identifier"].ToString() : "127.0.0.1";
                PrinterBrand = dr["brand"] != null ? dr["brand"].ToString() : "";
                if (dr["paper_width"] != null)
                {
                    paperWidth = GetNumberInt(dr["paper_width"].ToString());
                }
                if (dr["times"] != null)
                {
                    int.TryParse(dr["times"].ToString(), out printCount);
                }
                if (dr["id"] != null)
                {
                    if (int.TryParse(dr["id"].ToString(), out printId))
                    {
                        frontPrintRange = PrintSqlHelper.GetFrontPrintRange(printId);
                    }
                }
            }

            // For Order on a takeaway order with TakeawayInfo, the title is the platform's label
            // plus its serial; third-party serial 15 gives "<label> #15". Add and Sub give "外卖加菜"
            // and "外卖退菜".
            string title = GetPrinterTitle(order);
            string printStr = string.Empty;
            Trace.WriteLine(string.Format("前台获取打印模板数据耗时:{0} ms", watch.ElapsedMilliseconds));
            watch.Restart();

            var newGoods = order.Goods;
            // Except for refunds, only dishes with IsPrintKitchen equal to 0 are printed. A refund
            // prints every dish the order carries.
            if (order.Action != PrintActionEnum.Sub)
            {
                newGoods = newGoods.Where(p => p.IsPrintKitchen == 0).ToList();
            }

            // Same gate as the in-store path with takeaway kinds: "takeaway_to_order" for Order or
            // Add, "takeaway_refund_goods" for Sub.
            if (newGoods != null && newGoods.Any() && ((frontPrintRange != null && frontPrintRange.Any(p => p == "takeaway_to_order") && (order.Action == PrintActionEnum.Order || order.Action == PrintActionEnum.Add)) || (frontPrintRange != null && frontPrintRange.Any(p => p == "takeaway_refund_goods") && order.Action == PrintActionEnum.Sub)))
            {
                // No serial is passed, so FrontOrderPrint uses its empty default. The takeaway
                // template takes delivery time, address, phone, name and fees from
                // order.TakeawayInfo instead.
                printStr = FrontOrderPrint(order, newGoods, title);

                Trace.WriteLine(string.Format("前台模板替换耗时:{0} ms", watch.ElapsedMilliseconds));
                watch.Restart();

                PrintHandle.Instance.PrintContentByDrive(new PrintTask
                {
                    Id = 0,
                    Content = printStr,
                    Ip = frontIp.ToString(),
                    Times = printCount,
                    PrintType = 1,
                    Width = paperWidth,
                    PrinterBrand = PrinterBrand,
                    OrderId = order.OrderId,
                    DeviceId = order.DeviceId,
                    PaymentId = printId,
                    Create = DateTime.Now
                });

            }

            Trace.WriteLine(string.Format("前台发送打印内容耗时:{0} ms", watch.ElapsedMilliseconds));
            watch.Restart();

            // Kitchen tickets are printed only when the order asks for them, in a background job
            // this method does not wait for.
            if (order.IsPrintKitchen)
            {
                Observable.Start(() =>
                {
                    if (newGoods != null && newGoods.Any())
                    {
                        KitchenPrint(order, newGoods, title);

                        Trace.WriteLine(String.Format("后厨打印耗时:{0} ms", watch.ElapsedMilliseconds));
                        watch.Restart();
                    }
                });
            }

            // Status update as in the in-store path: ids other than empty or "0" are joined as
            // "(12,15)" and written without waiting for the kitchen job.
            if (newGoods.Any())
            {
                string orderGoodsIds = "";
                newGoods.ForEach(it =>
                {
                    if (!String.IsNullOrEmpty(it.Id) && it.Id != "0")
                    {
                        orderGoodsIds += it.Id + ",";
                    }
                });
                if (orderGoodsIds.Length > 0)
                {
                    orderGoodsIds = String.Format("({0})", orderGoodsIds.TrimEnd(','));
                    GoodsDataService.UpdateOrderGoodsPrintStatus(orderGoodsIds);
                }
            }
            return true;
        }

        /// <summary>
        /// 外卖结账单
        /// </summary>
        /// <param name="order"></param>
        public static void TakeawayCheckoutPrint(Order order)
        {
            // Prints only the takeaway checkout receipt, synchronously, when "check_out" is
            // enabled on the front printer. No kitchen tickets are printed and no print status is
            // written.
            Stopwatch watch = new Stopwatch();
            watch.Start();
            DataRow dr = PrintSqlHelper.GetFrontPrinter(order.DeviceId);
            string frontIp = "";
            int printCount = 1;
            int paperWidth = 80;
            string PrinterBrand = "";
            List<string> frontPrintRange = new List<string>();
            int printId = 0;
            if (dr != null)
            {
                frontIp = dr["unique_identifier"] != null ? dr["unique_identifier"].ToString() : "127.0.0.1";
                PrinterBrand = dr["brand"] != null ? dr["brand"].ToString() : "";
                if (dr["paper_width"] != null)
                {
                    paperWidth = GetNumberInt(dr["paper_width"].ToString());
                }
                if (dr["times"] != null)
                {
                    int.TryParse(dr["times"].ToString(), out printCount);
                }
                if (dr["id"] != null)
                {
                    if (int.TryParse(dr["id"].ToString(), out printId))
                    {
                        frontPrintRange = PrintSqlHelper.GetFrontPrintRange(printId);
                    }
                }
            }
            string title = string.Empty;
            string printStr = string.Empty;
            var template = PrintTemplate.Instance.GetSetting("takeaway_check");
            // Title by action. Actions outside these seven leave it empty.
            switch (order.Action)
            {
                case PrintActionEnum.Order:
                    title = "外卖下单";
                    break;
                case PrintActionEnum.Add:
                    title = "外卖加菜";
                    break;
                case PrintActionEnum.Sub:
                    title = "外卖退菜";
                    break;
                case PrintActionEnum.Check:
                    title = "外卖结账单";
                    break;
                case PrintActionEnum.PrintList:
                    title = "打印清单";
                    break;
                case PrintActionEnum.SettleAccounts:
                    title = "挂账还款单";
                    break;
                case PrintActionEnum.CheckAgain:
                    title = "重打外卖结账单";
                    break;
            }
            Trace.WriteLine(string.Format("前台获取打印模板数据耗时:{0} ms", watch.ElapsedMilliseconds));
            watch.Restart();
            if (frontPrintRange != null && frontPrintRange.Any(p => p == "check_out"))
            {
                // No serial is passed. The takeaway branch of CheckoutPrint writes no serial value
                // anyway, so the header lacks one either way.
                var checkout = CheckoutPrint(order, title);
                PrintHandle.Instance.PrintContent(new List<PrintTask> {new PrintTask
                                        {
                                            Id = 0,
                                            Content = checkout,
                                            Ip = frontIp.ToString(),
                                            Times = printCount,
                                            PrintType = 1,
                                            Width = paperWidth,
                                            PrinterBrand = PrinterBrand,
                                            OrderId = order.OrderId,
                                            DeviceId = order.DeviceId,
                                            PaymentId = printId,
                                            Create = DateTime.Now
                                        }});
                Trace.WriteLine(String.Format("结账单打印耗时:{0} ms", watch.ElapsedMilliseconds));
                watch.Restart();
            }
        }

        /// <summary>
        /// 外卖快餐结账单
        /// </summary>
        /// <param name="order"></param>
        public static void TakeawayCashCheckoutPrint(Order order)
        {
            // Checkout path for takeaway orders paid at once. It prints the front order ticket for
            // new dishes, then one background job prints the checkout receipt and the kitchen
            // tickets. Unlike the other order paths it never writes print status. It checks
            // "takeaway_to_order" whatever the action.
            Stopwatch watch = new Stopwatch();
            watch.Start();

            // Without a printer row no front ticket or receipt is printed. The background job
            // still prints kitchen tickets for the new dishes.
            DataRow dr = PrintSqlHelper.GetFrontPrinter(order.DeviceId);
            string frontIp = "";
            int printCount = 1;
            int paperWidth = 80;
            string PrinterBrand = "";
            int printId = 0;
            List<string> frontPrintRange = new List<string>();
            if (dr != null)
            {
                frontIp = dr["unique_identifier"] != null ? dr["unique_identifier"].ToString() : "127.0.0.1";
                PrinterBrand = dr["brand"] != null ? dr["brand"].ToString() : "";
                if (dr["paper_width"] != null)
                {
                    paperWidth = GetNumberInt(dr["paper_width"].ToString());
                }
                if (dr["times"] != null)
                {
                    int.TryParse(dr["times"].ToString(), out printCount);
                }
                if (dr["id"] != null)
                {
                    if (int.TryParse(dr["id"].ToString(), out printId))
                    {
                        frontPrintRange = PrintSqlHelper.GetFrontPrintRange(printId);
                    }
                }
            }

            string title = GetPrinterTitle(order);
            string printStr = string.Empty;
            var template = PrintTemplate.Instance.GetSetting("takeaway_order");

            // Stays empty throughout, so the front ticket, the receipt and the kitchen tickets of
            // this path all carry an empty serial.
            string serial = string.Empty;

            Trace.WriteLine(string.Format("获取打印模板数据耗时:{0} ms", watch.ElapsedMilliseconds));
            watch.Restart();

            // Only dishes with IsNotHistory set count as new. This list feeds both the front
            // ticket and the kitchen job.
            var newGoods = order.Goods.Where(p => p.IsNotHistory).ToList();

            if (newGoods != null && newGoods.Any() && frontPrintRange != null)
            {
                // The kind is the same for every action, so a refund is also printed when
                // "takeaway_to_order" is on. The title from GetPrinterTitle still reflects the
                // action.
                if (frontPrintRange != null && frontPrintRange.Any(p => p == "takeaway_to_order"))
                {
                    printStr = FrontOrderPrint(order, newGoods, title, serial);

                    Trace.WriteLine(string.Format("模板替换耗时:{0} ms", watch.ElapsedMilliseconds));
                    watch.Restart();

                    PrintHandle.Instance.PrintContentByDrive(new PrintTask
                    {
                        Id = 0,
                        Content = printStr,
                        Ip = frontIp.ToString(),
                        Times = printCount,
                        PrintType = 1,
                        Width = paperWidth,
                        PrinterBrand = PrinterBrand,
                        OrderId = order.OrderId,
                        DeviceId = order.DeviceId,
                        PaymentId = printId,
                        Create = DateTime.Now
                    });
                }
            }

            Trace.WriteLine(string.Format("发送打印内容耗时:{0} ms", watch.ElapsedMilliseconds));
            watch.Restart();

            // Background job in order: the checkout receipt with the fixed title "外卖结账单", then
            // kitchen tickets for the new dishes with the action title. Kitchen printing here does
            // not check order.IsPrintKitchen.
            Observable.Start(() =>
            {
                if (frontPrintRange != null && frontPrintRange.Any(p => p == "check_out"))
                {
                    var checkout = CheckoutPrint(order, "外卖结账单", serial);
                    PrintHandle.Instance.PrintContent(new List<PrintTask> {new PrintTask
                                    {
                                        Id = 0,
                                        Content = checkout,
                                        Ip = frontIp.ToString(),
                                        Times = printCount,
                                        PrintType = 1,
                                        Width = paperWidth,
                                        PrinterBrand = PrinterBrand,
                                        OrderId = order.OrderId,
                                        DeviceId = order.DeviceId,
                                        PaymentId = printId,
                                        Create = DateTime.Now
                                    }});

                    Trace.WriteLine(String.Format("结账单打印耗时:{0} ms", watch.ElapsedMilliseconds));
                    watch.Restart();
                }

                if (newGoods != null && newGoods.Any())
                {
                    KitchenPrint(order, newGoods, title, serial);

                    Trace.WriteLine(String.Format("后厨打印耗时:{0} ms", watch.ElapsedMilliseconds));
                    watch.Restart();
                }
            });
        }
        #endregion


        #region 预订记录
        /// <summary>
        /// 预定记录
        /// </summary>
        /// <param name="lists"></param>
        public static void PrintPredetermineRecord(List<CReservationByRespondPredetermineDTO> lists)
        {
            // Prints one reservation slip per list entry on this machine's front printer, found by
            // the configured GUID. A null list prints nothing, and an empty list sends an empty
            // task list. All slips go out in one PrintContent call at the end. An exception
            // part-way is logged by the catch below, and then none of the slips is sent.
            if (lists != null)
            {
                try
                {
                    DataRow dr = PrintSqlHelper.GetFrontPrinter(ConfigManager.Instance.Config.GUID);
                    string frontIp = "";
                    int printCount = 1;
                    int paperWidth = 80;
                    string PrinterBrand = "";
                    string printId = "0";
                    List<string> frontPrintRange = new List<string>();
                    // Without a front printer row nothing is built or sent, and nothing is logged.
                    if (dr != null)
                    {
                        frontIp = dr["unique_identifier"] != null ? dr["unique_identifier"].ToString() : "127.0.0.1";
                        PrinterBrand = dr["brand"] != null ? dr["brand"].ToString() : "";
                        if (dr["paper_width"] != null)
                        {
                            paperWidth = GetNumberInt(dr["paper_width"].ToString());
                        }
                        if (dr["times"] != null)
                        {
                            int.TryParse(dr["times"].ToString(), out printCount);
                        }
                        if (dr["id"] != null)
                        {
                            int id = 0;
                            printId = dr["id"].ToString();
                            if (int.TryParse(printId, out id))
                            {
                                frontPrintRange = PrintSqlHelper.GetFrontPrintRange(id);
                            }
                        }
                        var tasks = new List<PrintTask>();
                        foreach (var item in lists)
                        {
                            StringBuilder builder = new StringBuilder();
                            // Lines use the same inline markup as the order templates (<s:N>, <b>,
                            // <c>, <|>). The goods table sits between two dashed rules.
                            builder.Append("<s:14><b><c>预订记录</c></b></s>\r\n");
                            builder.AppendFormat("<s:9>预订桌位：{0}</s>\r\n", item.SeatName);
                            builder.AppendFormat("<s:9>预订人：{0}     手机：{1}</s>\r\n", item.Name, item.Mobile);
                            builder.AppendFormat("<s:9>人数：{0}人      用途：{1}</s>\r\n", item.Number, item.Use);
                            // "#0.######" keeps up to six decimals and drops trailing zeros: 50.00
                            // prints "50" and 12.50 prints "12.5".
                            builder.AppendFormat("<s:9>订金：{0} 元</s>\r\n", item.Earnest.ToString("#0.######"));
                            builder.AppendFormat("<s:9>预订时间：{0} </s>\r\n", item.OnTime);
                            builder.AppendFormat("<s:9>下单时间：{0} </s>\r\n", item.Created);
                            builder.Append("------------------------------------------\r\n");
                            // The goods of this reservation come from the first table. The table
                            // section is written only when that table has rows; otherwise the slip
                            // goes straight to the note line.
                            DataSet ds = ReservationService.GetReservationGoods(item.ID);
                            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                            {
                                builder.Append("<s:8> 名称 <|> 数量 <|> 单价 </s>\r\n");
                                builder.Append("------------------------------------------\r\n");
                                // totalCount sums money. It adds price × number for counted dishes
                                // and for dishes with components, and price × weight for weighed
                                // ones. A 2 × 12.5 dish plus a weighed dish at 30 with weight 0.5
                                // give 25 + 15 = "40".
                                var totalCount = 0M;
                                foreach (DataRow row in ds.Tables[0].Rows)
                                {
                                    var price = 0M;
                                    var number = 0;
                                    decimal.TryParse(row["price"].ToString(), out price);
                                    var hasComponent = row["has_component"].ToString();
                                    // has_component is compared after ToLower, so "True" and
                                    // "true" both match. Such a dish prints its own line, then one
                                    // line per component with price 0 and quantity equal to dish
                                    // number × component num: 2 dishes with num 3 print 6. The
                                    // component lines add nothing to the total.
                                    if (hasComponent.ToLower() == "true")
                                    {
                                        int.TryParse(row["number"].ToString(), out number);
                                        totalCount += price * number;
                                        builder.AppendFormat("<s:10>{0}<|>{1}/{3}<|>{2}</s>\r\n", row["goods_name"], number, price, row["unit"]);
                                        // The row id must be an integer; int.Parse throws
                                        // otherwise. The catch below then logs the error, and no
                                        // slip of this call is sent.
                                        var componetInfo = ReservationService.GetReserveComponent(int.Parse(row["id"].ToString()));
                                        if (componetInfo != null && componetInfo.Tables != null && componetInfo.Tables.Count > 0 && componetInfo.Tables[0].Rows.Count > 0)
                                        {
                                            foreach (DataRow cRow in componetInfo.Tables[0].Rows)
                                            {
                                                var cNumber = 0;
                                                int.TryParse(cRow["num"].ToString(), out cNumber);
                                                builder.AppendFormat("<s:10>--{0}<|>{1}/{3}<|>{2}</s>\r\n", cRow["name"], number * cNumber, 0, cRow["unit"]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A weighed dish prints its name with dashes in the other
                                        // columns, then a "-称重值" line holding weight, unit and
                                        // price.
                                        if (row["goods_type"].ToString() == "is_weight")
                                        {
                                            var weight = 0M;
                                            decimal.TryParse(row["weight"].ToString(), out weight);
                                            builder.AppendFormat("<s:10>{0}<|>{1}<|>{2}</s>\r\n", row["goods_name"], "-", "-");
                                            builder.AppendFormat("<s:10>{0}<|>{1}({3})<|>{2}</s>\r\n", "-称重值", weight, price, row["unit"]);
                                            totalCount += price * weight;
                                        }
                                        else
                                        {
                                            int.TryParse(row["number"].ToString(), out number);
                                            builder.AppendFormat("<s:10>{0}<|>{1}/{3}<|>{2}</s>\r\n", row["goods_name"], number, price, row["unit"]);
                                            totalCount += price * number;
                                        }
                                    }
                                    // A non-empty mark adds a note line after the dish and after
                                    // any of its component lines.
                                    if (row["mark"] != null && !string.IsNullOrEmpty(row["mark"].ToString()))
                                    {
                                        builder.AppendFormat("\r\n<s:10>※备注:{0}</s>\r\n", row["mark"]);
                                    }
                                }
                                builder.Append("------------------------------------------\r\n");
                                builder.AppendFormat("<s:10>合计:{0} </s>\r\n", totalCount.ToString("#0.######"));
                                builder.Append("------------------------------------------\r\n");
                            }
                            builder.AppendFormat("<s:9>备注：{0} </s>\r\n", item.Mark);
                            // OrderId is "0" and PaymentId is not set, unlike the order tickets;
                            // the slip uses the front printer's address, brand, width and copies.
                            tasks.Add(new PrintTask
                            {
                                Ip = frontIp,
                                Content = builder.ToString(),
                                OrderId = "0",
                                Create = DateTime.Now,
                                PrinterBrand = PrinterBrand,
                                Width = paperWidth,
                                Times = printCount,
                                DeviceId = ConfigManager.Instance.Config.GUID,
                                PrintType = 1
                            });
                        }
                        PrintHandle.Instance.PrintContent(tasks);
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and not rethrown, so callers never see an exception from
                    // this method.
                    SysLogsManager.Instance.AddError(ex, "打印预订记录");
                }
            }
        }
        /// <summary>
        /// 预定记录
        /// </summary>
        /// <param name="id"></param>
        public static void PrintPredetermineRecord(int id)
        {
            // Single-reservation version. An id of 0 or less prints nothing. Otherwise the
            // reservation and its goods are loaded by id and printed as one slip, with the same
            // layout and total rules as the list version.
            if (id > 0)
            {
                try
                {
                    DataRow dr = PrintSqlHelper.GetFrontPrinter(ConfigManager.Instance.Config.GUID);
                    string frontIp = "";
                    int printCount = 1;
                    int paperWidth = 80;
                    string PrinterBrand = "";
                    string printId = "0";
                    List<string> frontPrintRange = new List<string>();
                    if (dr != null)
                    {
                        frontIp = dr["unique_identifier"] != null ? dr["unique_identifier"].ToString() : "127.0.0.1";
                        PrinterBrand = dr["brand"] != null ? dr["brand"].ToString() : "";
                        if (dr["paper_width"] != null)
                        {
                            paperWidth = GetNumberInt(dr["paper_width"].ToString());
                        }
                        if (dr["times"] != null)
                        {
                            int.TryParse(dr["times"].ToString(), out printCount);
                        }
                        if (dr["id"] != null)
                        {
                            int id1 = 0;
                            printId = dr["id"].ToString();
                            if (int.TryParse(printId, out id1))
                            {
                                frontPrintRange = PrintSqlHelper.GetFrontPrintRange(id1);
                            }
                        }
                        var tasks = new List<PrintTask>();
                        // A missing reservation sends nothing and logs nothing.
                        var item = ReservationService.GetReserveInfoById(id);
                        if (item != null)
                        {
                            StringBuilder builder = new StringBuilder();
                            builder.Append("<s:14><b><c>预订记录</c></b></s>\r\n");
                            builder.AppendFormat("<s:9>预订桌位：{0}</s>\r\n", item.SeatName);
                            builder.AppendFormat("<s:9>预订人：{0}     手机：{1}</s>\r\n", item.ReservationName, item.Mobile);
                            builder.AppendFormat("<s:9>人数：{0}人      用途：{1}</s>\r\n", item.PersonNumber, item.Use);
                            builder.AppendFormat("<s:9>订金：{0} 元</s>\r\n", item.Earnest.ToString("#0.######"));
                            builder.AppendFormat("<s:9>预订时间：{0} </s>\r\n", item.Ontime);
                            builder.AppendFormat("<s:9>下单时间：{0} </s>\r\n", item.Created);
                            builder.Append("------------------------------------------\r\n");
                            // Goods are looked up with the id as text, the same form the list
                            // version passes from item.ID.
                            DataSet ds = ReservationService.GetReservationGoods(id.ToString());
                            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                            {
                                builder.Append("<s:8> 名称 <|> 数量 <|> 单价 </s>\r\n");
                                builder.Append("------------------------------------------\r\n");
                                var totalCount = 0M;
                                foreach (DataRow row in ds.Tables[0].Rows)
                                {
                                    var price = 0M;
                                    var number = 0;
                                    decimal.TryParse(row["price"].ToString(), out price);
                                    var hasComponent = row["has_component"].ToString();
                                    // Same three dish cases as the list version. Component dishes
                                    // expand to dish number × num per component at price 0,
                                    // weighed dishes add a weight line, and counted dishes print
                                    // number/unit.
                                    if (hasComponent.ToLower() == "true")
                                    {
                                        int.TryParse(row["number"].ToString(), out number);
                                        totalCount += price * number;
                                        builder.AppendFormat("<s:10>{0}<|>{1}/{3}<|>{2}</s>\r\n", row["goods_name"], number, price, row["unit"]);
                                        var componetInfo = ReservationService.GetReserveComponent(int.Parse(row["id"].ToString()));
                                        if (componetInfo != null && componetInfo.Tables != null && componetInfo.Tables.Count > 0 && componetInfo.Tables[0].Rows.Count > 0)
                                        {
                                            foreach (DataRow cRow in componetInfo.Tables[0].Rows)
                                            {
                                                var cNumber = 0;
                                                int.TryParse(cRow["num"].ToString(), out cNumber);
                                                builder.AppendFormat("<s:10>--{0}<|>{1}/{3}<|>{2}</s>\r\n", cRow["name"], number * cNumber, 0, cRow["unit"]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (row["goods_type"].ToString() == "is_weight")
                                        {
                                            var weight = 0M;
                                            decimal.TryParse(row["weight"].ToString(), out weight);
                                            builder.AppendFormat("<s:10>{0}<|>{1}<|>{2}</s>\r\n", row["goods_name"], "-", "-");
                                            builder.AppendFormat("<s:10>{0}<|>{1}({3})<|>{2}</s>\r\n", "-称重值", weight, price, row["unit"]);
                                            totalCount += price * weight;
                                        }
                                        else
                                        {
                                            int.TryParse(row["number"].ToString(), out number);
                                            builder.AppendFormat("<s:10>{0}<|>{1}/{3}<|>{2}</s>\r\n", row["goods_name"], number, price, row["unit"]);
                                            totalCount += price * number;
                                        }
                                    }
                                    if (row["mark"] != null && !string.IsNullOrEmpty(row["mark"].ToString()))
                                    {
                                        builder.AppendFormat("\r\n<s:10>※备注:{0}</s>\r\n", row["mark"]);
                                    }
                                }
                                builder.Append("------------------------------------------\r\n");
                                builder.AppendFormat("<s:10>合计:{0} </s>\r\n", totalCount.ToString("#0.######"));
                                builder.Append("------------------------------------------\r\n");
                            }
                            builder.AppendFormat("<s:9>备注：{0} </s>\r\n", item.Mark);
                            tasks.Add(new PrintTask
                            {
                                Ip = frontIp,
                                Content = builder.ToString(),
                                OrderId = "0",
                                Create = DateTime.Now,
                                PrinterBrand = PrinterBrand,
                                Width = paperWidth,
                                Times = printCount,
                                DeviceId = ConfigManager.Instance.Config.GUID,
                                PrintType = 1
                            });
                            // Sent only when the reservation was found; there is always exactly
                            // one task.
                            PrintHandle.Instance.PrintContent(tasks);
                        }
                    }
                }
                catch (Exception ex)
                {
                    SysLogsManager.Instance.AddError(ex, "打印预订记录");
                }
            }
        }
        #endregion

        #region 打印充值信息
        /// <summary>
        /// 打印充值信息
        /// </summary>
        public static void RePrintRechargeRecord(string rechargeContent, string title, bool isReprint = true)
        {
            // Prints a recharge slip on this machine's front printer from pre-formatted text.
            // isReprint, true by default, puts "[重打]" in front of the title, so a title "充值"
            // prints as "[重打]充值". Errors, including a null rechargeContent, are logged and
            // swallowed.
            try
            {
                // Printer row lookup as elsewhere. Without a row the whole slip is skipped without
                // any log entry.
                DataRow dr = PrintSqlHelper.GetFrontPrinter(ConfigManager.Instance.Config.GUID);
                string frontIp = "";
                int printCount = 1;
                int paperWidth = 80;
                string PrinterBrand = "";
                string printId = "0";
                List<string> frontPrintRange = new List<string>();
                if (dr != null)
                {
                    frontIp = dr["unique_identifier"] != null ? dr["unique_identifier"].ToString() : "127.0.0.1";
                    PrinterBrand = dr["brand"] != null ? dr["brand"].ToString() : "";
                    if (dr["paper_width"] != null)
                    {
                        paperWidth = GetNumberInt(dr["paper_width"].ToString());
                    }
                    if (dr["times"] != null)
                    {
                        int.TryParse(dr["times"].ToString(), out printCount);
                    }
                    if (dr["id"] != null)
                    {
                        int id = 0;
                        printId = dr["id"].ToString();
                        if (int.TryParse(printId, out id))
                        {
                            frontPrintRange = PrintSqlHelper.GetFrontPrintRange(id);
                        }
                    }
                    var tasks = new List<PrintTask>();
                    StringBuilder builder = new StringBuilder();
                    builder.AppendFormat("<s:14><b><c>{0}{1}</c></b></s>\r\n", isReprint ? "[重打]" : "", title);
                    // The content is split on '\n' and each piece is wrapped in its own size tag.
                    // With "\r\n" input, each piece keeps its trailing '\r' inside the tag, and an
                    // empty trailing piece still gives an empty tagged line.
                    var contents = rechargeContent.Split('\n').ToList();
                    contents.ForEach(it => builder.AppendFormat("<s:9>{0}</s>\r\n", it));

                    // The footer shows the merchant name and phone from SystemValue.
                    builder.AppendFormat("<s:9><b><c>{0}（TEL：{1}）</c></b></s>\r\n", SystemValue.MerchantName, SystemValue.CMerchantTel);

                    tasks.Add(new PrintTask
                    {
                        Ip = frontIp,
                        Content = builder.ToString(),
                        OrderId = "0",
                        Create = DateTime.Now,
                        PrinterBrand = PrinterBrand,
                        Width = paperWidth,
                        Times = printCount,
                        DeviceId = ConfigManager.Instance.Config.GUID,
                        PrintType = 1
                    });
                    PrintHandle.Instance.PrintContent(tasks);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "打印预订记录");
            }
        }
        #endregion

        /// <summary>
        /// Prints a deposit slip: the caller's title, a fixed "订金单据" subtitle, the content lines,
        /// and a fixed footer asking the guest to present the slip at checkout. The slip is sent
        /// only when this machine's front printer row exists; errors are logged and swallowed.
        /// </summary>
        public static void PrintEarnestRecord(string earnestContent, string title)
        {
            try
            {
                DataRow dr = PrintSqlHelper.GetFrontPrinter(ConfigManager.Instance.Config.GUID);
                string frontIp = "";
                int printCount = 1;
                int paperWidth = 80;
                string PrinterBrand = "";
                string printId = "0";
                List<string> frontPrintRange = new List<string>();
                if (dr != null)
                {
                    frontIp = dr["unique_identifier"] != null ? dr["unique_identifier"].ToString() : "127.0.0.1";
                    PrinterBrand = dr["brand"] != null ? dr["brand"].ToString() : "";
                    if (dr["paper_width"] != null)
                    {
                        paperWidth = GetNumberInt(dr["paper_width"].ToString());
                    }
                    if (dr["times"] != null)
                    {
                        int.TryParse(dr["times"].ToString(), out printCount);
                    }
                    if (dr["id"] != null)
                    {
                        int id = 0;
                        printId = dr["id"].ToString();
                        if (int.TryParse(printId, out id))
                        {
                            frontPrintRange = PrintSqlHelper.GetFrontPrintRange(id);
                        }
                    }
                    var tasks = new List<PrintTask>();
                    StringBuilder builder = new StringBuilder();
                    builder.AppendFormat("<s:14><b><c>{0}</c></b></s>\r\n", title);
                    builder.AppendFormat("<s:9><b><c>订金单据</c></b></s>\r\n");
                    // Same per-line wrapping as the recharge slip: split on '\n', one size tag per
                    // piece.
                    var contents = earnestContent.Split('\n').ToList();
                    contents.ForEach(it => builder.AppendFormat("<s:9>{0}</s>\r\n", it));
                    builder.AppendFormat("<s:9><b><c>--------------------------</c></b></s>\r\n");
                    builder.AppendFormat("<s:9><b><c>请在结账时提供此单据</c></b></s>\r\n");
                    builder.AppendFormat("<s:9><b><c>欢迎下次光临</c></b></s>\r\n");

                    tasks.Add(new PrintTask
                    {
                        Ip = frontIp,
                        Content = builder.ToString(),
                        OrderId = "0",
                        Create = DateTime.Now,
                        PrinterBrand = PrinterBrand,
                        Width = paperWidth,
                        Times = printCount,
                        DeviceId = ConfigManager.Instance.Config.GUID,
                        PrintType = 1
                    });
                    PrintHandle.Instance.PrintContent(tasks);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "打印预订记录");
            }
        }

        /// <summary>
        /// Prints an invoice slip: the title, the content lines, a QR element holding qrcodeStr,
        /// then fixed footer lines ending with the merchant phone. Printer lookup and error logging
        /// are the same as for the other slips.
        /// </summary>
        public static void PrintInvoice(string invoiceContent, string qrcodeStr, string title)
        {
            try
            {
                DataRow dr = PrintSqlHelper.GetFrontPrinter(ConfigManager.Instance.Config.GUID);
                string frontIp = "";
                int printCount = 1;
                int paperWidth = 80;
                string PrinterBrand = "";
                string printId = "0";
                List<string> frontPrintRange = new List<string>();
                if (dr != null)
                {
                    frontIp = dr["unique_identifier"] != null ? dr["unique_identifier"].ToString() : "127.0.0.1";
                    PrinterBrand = dr["brand"] != null ? dr["brand"].ToString() : "";
                    if (dr["paper_width"] != null)
                    {
                        paperWidth = GetNumberInt(dr["paper_width"].ToString());
                    }
                    if (dr["times"] != null)
                    {
                        int.TryParse(dr["times"].ToString(), out printCount);
                    }
                    if (dr["id"] != null)
                    {
                        int id = 0;
                        printId = dr["id"].ToString();
                        if (int.TryParse(printId, out id))
                        {
                            frontPrintRange = PrintSqlHelper.GetFrontPrintRange(id);
                        }
                    }
                    var tasks = new List<PrintTask>();
                    StringBuilder builder = new StringBuilder();
                    builder.AppendFormat("<s:14><b><c>{0}</c></b></s>\r\n", title);
                    var contents = invoiceContent.Split('\n').ToList();
                    contents.ForEach(it => builder.AppendFormat("<s:9>{0}</s>\r\n", it));
                    // qrcodeStr is wrapped in <qr> tags with no line break after the closing tag,
                    // so the dashed rule follows on the same text line.
                    builder.AppendFormat(string.Format("<qr>{0}</qr>", qrcodeStr));
                    builder.AppendFormat("<s:9><b><c>--------------------------</c></b></s>\r\n");
                    builder.AppendFormat("<s:9><b>发票日期为实际开具当日，请您在消费后48小时内扫描上方二维码，体验快速开票。</b></s>\r\n");
                    builder.AppendFormat("<s:9><b><c>欢迎您再次光临！</c></b></s>\r\n");
                    builder.AppendFormat("<s:9><b><c>联系电话：{0}</c></b></s>\r\n", SystemValue.CMerchantTel);
                    tasks.Add(new PrintTask
                    {
                        Ip = frontIp,
                        Content = builder.ToString(),
                        OrderId = "0",
                        Create = DateTime.Now,
                        PrinterBrand = PrinterBrand,
                        Width = paperWidth,
                        Times = printCount,
                        DeviceId = ConfigManager.Instance.Config.GUID,
                        PrintType = 1
                    });
                    PrintHandle.Instance.PrintContent(tasks);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "打印预订记录");
            }
        }

        #region  会员相关打印
        /// <summary>
        /// 打印存物信息
        /// </summary>
        /// <param name="storeGoodsRet">存储物返回信息</param>
        public static void PrintStoreGoods(StoreGoodsReturn storeGoodsRet)
        {
            try
            {
                // Prints a storage slip: the merchant name, a heading, the depositor's details,
                // then one line per stored item with quantity/unit and expiry time. It is sent
                // with PrintContent(tasks, false, true), unlike the one-argument call the other
                // slips use.
                DataRow dr = PrintSqlHelper.GetFrontPrinter(ConfigManager.Instance.Config.GUID);
                string frontIp = "";
                int printCount = 1;
                int paperWidth = 80;
                string PrinterBrand = "";
                string printId = "0";
                List<string> frontPrintRange = new List<string>();
                if (dr != null)
                {
                    frontIp = dr["unique_identifier"] != null ? dr["unique_identifier"].ToString() : "127.0.0.1";
                    PrinterBrand = dr["brand"] != null ? dr["brand"].ToString() : "";
                    if (dr["paper_width"] != null)
                    {
                        paperWidth = GetNumberInt(dr["paper_width"].ToString());
                    }
                    if (dr["times"] != null)
                    {
                        int.TryParse(dr["times"].ToString(), out printCount);
                    }
                    if (dr["id"] != null)
                    {
                        int InsertidWithInt32 = 0;
                        printId = dr["id"].ToString();
                        if (int.TryParse(printId, out InsertidWithInt32))
                        {
                            frontPrintRange = PrintSqlHelper.GetFrontPrintRange(InsertidWithInt32);
                        }
                    }
                    var tasks = new List<PrintTask>();
                    StringBuilder stringBuilder = new StringBuilder();

                    stringBuilder.AppendFormat("<s:14><b><c>{0}</c></b></s>\r\n", SystemValue.MerchantName);
                    stringBuilder.AppendFormat("<s:14><b><c>寄存单</c></b></s>\r\n");

                    stringBuilder.AppendFormat("<s:9><b>寄存人:{0}</b></s>\r\n", storeGoodsRet.name);
                    stringBuilder.AppendFormat("<s:9><b>电话号码:{0}</b></s>\r\n", storeGoodsRet.mobile);
                    stringBuilder.AppendFormat("<s:9><b>寄存单号:{0}</b></s>\r\n", storeGoodsRet.sn);
                    stringBuilder.AppendFormat("<s:9><b>寄存时间:{0}</b></s>\r\n", storeGoodsRet.created_str);
                    stringBuilder.AppendFormat("<s:9><b>经手员工:{0}</b></s>\r\n", storeGoodsRet.staff_name);

                    // Column heading for the item lines below. Each item line fills the same three
                    // columns separated by <|>.
                    stringBuilder.Append("<s:8>商品名称<|>寄存数量<|>到期时间</s>\r\n");
                    stringBuilder.Append("------------------------------------------\r\n");

                    // goodsItems must be non-null. A null list throws, the catch only logs it, and
                    // no slip is printed.
                    foreach (StoreGoodItem item in storeGoodsRet.goodsItems)
                    {
                        stringBuilder.AppendFormat("<s:8>{0}<|>{1}/{2}<|>{3}</s>\r\n", item.name, item.num, item.unit_name, item.expire_time);
                    }

                    tasks.Add(new PrintTask
                    {
                        Ip = frontIp,
                        Content = stringBuilder.ToString(),
                        OrderId = "0",
                        Create = DateTime.Now,
                        PrinterBrand = PrinterBrand,
                        Width = paperWidth,
                        Times = printCount,
                        DeviceId = ConfigManager.Instance.Config.GUID,
                        PrintType = 1
                    });
                    PrintHandle.Instance.PrintContent(tasks, false, true);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "打印存物信息");
            }
        }

        /// <summary>
        /// 打印提取物品信息
        /// </summary>
        /// <param name="takeoutGoodsRet"></param>
        public static void PrintFetchGoods(TakeoutGoodsReturn takeoutGoodsRet)
        {
            try
            {
                // Prints a pickup slip for one withdrawn item: header details, one line with taken
                // quantity/unit and remaining s_num, and a signature line. A null goods object
                // throws; the catch logs it and nothing is printed.
                DataRow dr = PrintSqlHelper.GetFrontPrinter(ConfigManager.Instance.Config.GUID);
                string frontIp = "";
                int printCount = 1;
                int paperWidth = 80;
                string PrinterBrand = "";
                string printId = "0";
                List<string> frontPrintRange = new List<string>();
                if (dr != null)
                {
                    frontIp = dr["unique_identifier"] != null ? dr["unique_identifier"].ToString() : "127.0.0.1";
                    PrinterBrand = dr["brand"] != null ? dr["brand"].ToString() : "";
                    if (dr["paper_width"] != null)
                    {
                        paperWidth = GetNumberInt(dr["paper_width"].ToString());
                    }
                    if (dr["times"] != null)
                    {
                        int.TryParse(dr["times"].ToString(), out printCount);
                    }
                    if (dr["id"] != null)
                    {
                        int InsertidWithInt32 = 0;
                        printId = dr["id"].ToString();
                        if (int.TryParse(printId, out InsertidWithInt32))
                        {
                            frontPrintRange = PrintSqlHelper.GetFrontPrintRange(InsertidWithInt32);
                        }
                    }
                    var tasks = new List<PrintTask>();
                    StringBuilder stringBuilder = new StringBuilder();

                    stringBuilder.AppendFormat("<s:14><b><c>{0}</c></b></s>\r\n", SystemValue.MerchantName);
                    stringBuilder.AppendFormat("<s:14><b><c>提取单</c></b></s>\r\n");

                    stringBuilder.AppendFormat("<s:9><b>寄存人:{0}</b></s>\r\n", takeoutGoodsRet.name);
                    stringBuilder.AppendFormat("<s:9><b>电话号码:{0}</b></s>\r\n", takeoutGoodsRet.mobile);
                    stringBuilder.AppendFormat("<s:9><b>提取单号:{0}</b></s>\r\n", takeoutGoodsRet.sn);
                    stringBuilder.AppendFormat("<s:9><b>取出时间:{0}</b></s>\r\n", takeoutGoodsRet.created_str);
                    stringBuilder.AppendFormat("<s:9><b>经手员工:{0}</b></s>\r\n", takeoutGoodsRet.staff_name);

                    stringBuilder.Append("<s:8> 商品名称 <|> 取出数量 <|> 剩余数量 </s>\r\n");
                    stringBuilder.Append("------------------------------------------\r\n");

                    // Exactly one goods line: name, taken num/unit_name, and s_num in the last
                    // column.
                    stringBuilder.AppendFormat("<s:8>{0}<|>{1}/{2}<|>{3}</s>\r\n", takeoutGoodsRet.goods.name, takeoutGoodsRet.goods.num, takeoutGoodsRet.goods.unit_name, takeoutGoodsRet.goods.s_num);

                    stringBuilder.Append("------------------------------------------\r\n");
                    stringBuilder.Append("<s:9><b>签字:</b></s>\r\n");

                    tasks.Add(new PrintTask
                    {
                        Ip = frontIp,
                        Content = stringBuilder.ToString(),
                        OrderId = "0",
                        Create = DateTime.Now,
                        PrinterBrand = PrinterBrand,
                        Width = paperWidth,
                        Times = printCount,
                        DeviceId = ConfigManager.Instance.Config.GUID,
                        PrintType = 1
                    });
                    PrintHandle.Instance.PrintContent(tasks, false, true);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddError(ex, "打印存物信息");
            }
        }

        #endregion
        #region 打印模板替换
        /// <summary>
        /// 前厅打印模板替换
        /// </summary>
        /// <param name="order"></param>
        /// <param name="newGoods"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        private static string FrontOrderPrint(Order order, List<OrderGoods> newGoods, string title = "", string serial = "")
        {
            // Fills the front order template for the order type. Header values go into dict.
            // MakePrintGoodContent builds the dish block using the template's is_remark,
            // is_subtotal, is_package and is_del settings, and then every tag in printTages is
            // replaced in the result. The order type must be one of the six handled below;
            // otherwise tags stays empty and the "is_remark" lookup throws KeyNotFoundException.
            var totalPrice = 0M;
            var totalCount = 0;
            var template = "";
            var printTages = new List<string>();


            var tags = new Dictionary<string, string>();
            var dict = new HashtableIndexer();
            // Snack and takeaway templates get header values. Seat templates get none here, so
            // only 合计金额 is filled for them.
            switch (order.OrderType)
            {
                case OrderTypeEnum.Snack_NoSeat:
                case OrderTypeEnum.Snack_Seat:
                    printTages = PrintTags.Snack_Order_Tags;
                    tags = PrintTemplate.Instance.GetSetting("snack_order");
                    template = PrintTemplate.Instance.GetTemplate("snack_order");

                    // The snack header carries title, order number, serial, staff, creation time
                    // and source label.
                    dict["单据类型"] = title;
                    dict["单号"] = order.SN;
                    dict["流水号/牌号"] = serial;
                    dict["操作人"] = order.StaffName;
                    dict["下单时间"] = order.CreateTime;
                    //订单来源
                    dict["来源"] = OrderFrom(order.From);

                    break;
                case OrderTypeEnum.Takeaway_TWM:
                case OrderTypeEnum.Takeaway_YM:
                    printTages = PrintTags.Takeaway_Order_Tags;
                    tags = PrintTemplate.Instance.GetSetting("takeaway_order");
                    template = PrintTemplate.Instance.GetTemplate("takeaway_order");

                    dict["单据类型"] = title;
                    dict["单号"] = order.SN;
                    dict["操作人"] = order.StaffName;
                    dict["下单时间"] = order.CreateTime;
                    // Slashes in the delivery time become dashes. TakeawayInfo must be non-null
                    // for takeaway orders, or these lines throw.
                    dict["送餐时间"] = order.TakeawayInfo.OnTime.Replace('/', '-');
                    dict["送餐地址"] = order.TakeawayInfo.Address;
                    dict["顾客手机"] = order.TakeawayInfo.ContectPhone;
                    dict["顾客姓名"] = order.TakeawayInfo.Name;
                    dict["下单备注"] = order.TakeawayInfo.Mark;
                    // Amounts use "#0.######": up to six decimals with trailing zeros dropped, so
                    // 5.50 prints "5.5".
                    dict["餐盒费"] = order.TakeawayInfo.PackagePrice.ToString("#0.######");
                    dict["配送费"] = order.TakeawayInfo.DeliverPrice.ToString("#0.######");
                    dict["应收金额"] = order.FinalPrice.ToString("#0.######");
                    dict["合计金额"] = order.TotalPrice.ToString("#0.######");
                    dict["已付订金"] = order.TakeawayInfo.Earnest.ToString("#0.######");

                    //订单来源
                    dict["来源"] = OrderFrom(order.From);
                    break;
                case OrderTypeEnum.Seat_NoSeat:
                case OrderTypeEnum.Seat_Seat:
                    printTages = PrintTags.Seat_Order_Tags;
                    tags = PrintTemplate.Instance.GetSetting("seat_order");
                    template = PrintTemplate.Instance.GetTemplate("seat_order");
                    break;
            }
            // The dish block is expanded on the raw template first, and the header tags are
            // replaced afterwards on the result. totalPrice receives the sum of the printed
            // dishes.
            var contents = MakePrintGoodContent(newGoods, template, tags["is_remark"].ToLower() == "true", tags["is_subtotal"].ToLower() == "true", tags["is_package"].ToLower() == "true", tags["is_del"].ToLower() == "true", out totalPrice, out totalCount);
            // 合计金额 becomes the sum of the printed dishes and replaces the order.TotalPrice value
            // set for takeaway orders: 2 × 18 plus 1 × 7 gives "43".
            dict["合计金额"] = totalPrice.ToString("#0.######");
            contents = contents.ReplaceValues(printTages, dict).ToString();


            return contents;
        }

        /// <summary>
        /// 结账单打印模板
        /// </summary>
        /// <param name="order"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        private static String CheckoutPrint(Order order, String title = "", string serial = "")
        {
            // Builds a checkout receipt. Header, payment and member values are replaced into the
            // template first; then the dish block is expanded from every dish of the order, and a
            // footer with the provider's name and support phone is appended. The four content
            // flags start false and are read from the chosen settings.
            var dict = new HashtableIndexer();

            bool isRemark = false, isSubtotal = false, isPackage = false, isDel = false, isPrintName = false;


            string printer = "";
            List<string> printTages = new List<string>();
            Dictionary<string, string> tags = new Dictionary<string, string>();
            switch (order.OrderType)
            {
                case OrderTypeEnum.Snack_NoSeat:
                case OrderTypeEnum.Snack_Seat:
                    printTages = PrintTags.Snack_Check_Tags;
                    tags = PrintTemplate.Instance.GetSetting("snack_check");
                    printer = PrintTemplate.Instance.GetTemplate("snack_check");
                    dict["单据类型"] = title;
                    dict["单号"] = order.SN;
                    dict["流水号/牌号"] = serial;
                    dict["操作人"] = order.StaffName;
                    dict["下单时间"] = order.CreateTime;
                    // An empty CheckTime prints the current time as yyyy-MM-dd HH:mm:ss. A given
                    // CheckTime has its slashes turned into dashes.
                    dict["结账时间"] = string.IsNullOrEmpty(order.CheckTime) ? (DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) : order.CheckTime.Replace('/', '-');
                    dict["订单金额"] = order.TotalPrice.ToString("#0.######");
                    dict["优惠总额"] = order.DiscountPrice.ToString("#0.######");
                    dict["优惠明细"] = order.DiscountDetail;

                    // With Is_ShowPrivilegeName true and a privilege name set, the name is
                    // inserted after every "权限折扣(" in the discount text: "权限折扣(9折)" with name X
                    // becomes "权限折扣(X 9折)". A null DiscountDetail then prints as empty.
                    isPrintName = tags["Is_ShowPrivilegeName"].ToLower() == "true";
                    if (isPrintName && !string.IsNullOrEmpty(order.PrivilegeName))
                    {
                        dict["优惠明细"] = order.DiscountDetail != null ? order.DiscountDetail.Replace("权限折扣(", string.Format("权限折扣({0} ", order.PrivilegeName)) : "";
                    }

                    dict["实收金额"] = order.FinalPrice.ToString("#0.######");
                    dict["收款明细"] = order.CollectionDetail;
                    dict["发票金额"] = order.InvoicePrice.ToString("#0.######");

                    // Member fields print "-" when there is no member or the value is missing.
                    // Points are printed when they are 0 or more. The snack receipt shows any
                    // balance, including 0, when a member is present.
                    dict["会员姓名"] = order.MemberInfo != null && !string.IsNullOrEmpty(order.MemberInfo.CustomerName) ? order.MemberInfo.CustomerName : "-";
                    dict["会员余额"] = order.MemberInfo == null ? "-" : order.MemberInfo.Balance.ToString("#0.######");
                    dict["会员积分"] = order.MemberInfo != null && order.MemberInfo.Point >= 0 ? order.MemberInfo.Point.ToString() : "-";
                    dict["会员卡号"] = order.MemberInfo != null && !string.IsNullOrEmpty(order.MemberInfo.CustomerCard) ? order.MemberInfo.CustomerCard : "-";

                    dict["服务费"] = order.ServerPrice.ToString("#0.######");

                    dict["来源"] = OrderFrom(order.From);

                    break;
                case OrderTypeEnum.Takeaway_TWM:
                case OrderTypeEnum.Takeaway_YM:
                    printTages = PrintTags.Takeaway_Check_Tags;
                    tags = PrintTemplate.Instance.GetSetting("takeaway_check");
                    printer = PrintTemplate.Instance.GetTemplate("takeaway_check");
                    dict["单据类型"] = title;
                    dict["单号"] = order.SN;
                    dict["操作人"] = order.StaffName;
                    dict["下单时间"] = order.CreateTime;
                    dict["结账时间"] = string.IsNullOrEmpty(order.CheckTime) ? (DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) : order.CheckTime.Replace('/', '-');
                    dict["顾客姓名"] = order.TakeawayInfo.Name;
                    dict["下单备注"] = order.TakeawayInfo.Mark;
                    dict["订单金额"] = order.TotalPrice.ToString("#0.######");

                    dict["优惠总额"] = order.DiscountPrice.ToString("#0.######");
                    dict["优惠明细"] = order.DiscountDetail;
                    isPrintName = tags["Is_ShowPrivilegeName"].ToLower() == "true";
                    if (isPrintName && !string.IsNullOrEmpty(order.PrivilegeName))
                    {
                        dict["优惠明细"] = (order.DiscountDetail != null ? order.DiscountDetail.Replace("权限折扣(", string.Format("权限折扣({0} ", order.PrivilegeName)) : "");
                    }
                    // Only the takeaway receipt fills 折扣名称, and it does so with the raw privilege
                    // name.
                    dict["折扣名称"] = order.PrivilegeName;

                    dict["实收金额"] = order.FinalPrice.ToString("#0.######");
                    dict["收款明细"] = order.CollectionDetail;
                    dict["餐盒费"] = order.TakeawayInfo.PackagePrice.ToString("#0.######");
                    dict["配送费"] = order.TakeawayInfo.DeliverPrice.ToString("#0.######");

                    dict["送餐时间"] = order.TakeawayInfo.OnTime;
                    dict["送餐地址"] = order.TakeawayInfo.Address;
                    dict["顾客手机"] = order.TakeawayInfo.ContectPhone;
                    dict["发票金额"] = order.InvoicePrice.ToString("#0.######");

                    dict["会员姓名"] = order.MemberInfo != null && !string.IsNullOrEmpty(order.MemberInfo.CustomerName) ? order.MemberInfo.CustomerName : "-";
                    // Here the balance is printed only when it is above 0, so a zero balance shows
                    // "-" on takeaway receipts.
                    dict["会员余额"] = order.MemberInfo != null && order.MemberInfo.Balance > 0 ? order.MemberInfo.Balance.ToString("#0.######") : "-";
                    dict["会员积分"] = order.MemberInfo != null && order.MemberInfo.Point >= 0 ? order.MemberInfo.Point.ToString() : "-";
                    dict["会员卡号"] = order.MemberInfo != null && !string.IsNullOrEmpty(order.MemberInfo.CustomerCard) ? order.MemberInfo.CustomerCard : "-";
                    dict["来源"] = OrderFrom(order.From);
                    break;
                case OrderTypeEnum.Seat_NoSeat:
                case OrderTypeEnum.Seat_Seat:
                    printTages = PrintTags.Seat_Check_Tags;
                    tags = PrintTemplate.Instance.GetSetting("seat_check");
                    printer = PrintTemplate.Instance.GetTemplate("seat_check");
                    break;
            }
            // The four content flags come from the chosen template's settings and control remarks,
            // category subtotals, set components and refunded dishes.
            if (tags != null)
            {
                isRemark = tags["is_remark"].ToLower() == "true";
                isSubtotal = tags["is_subtotal"].ToLower() == "true";
                isPackage = tags["is_package"].ToLower() == "true";
                isDel = tags["is_del"].ToLower() == "true";
            }

            // Header tags are replaced before the dish block is built, the reverse of the order in
            // FrontOrderPrint.
            var contents = printer.ReplaceValues(printTages, dict).ToString();

            var totalPrice = 0M;
            var totalCount = 0;

            // The dish block lists every dish in order.Goods, not only new ones. The template's
            // dish line is replaced by the expanded block.
            contents = MakePrintGoodContent(order.Goods, contents, isRemark, isSubtotal, isPackage, isDel, out totalPrice, out totalCount);

            if (!string.IsNullOrEmpty(contents))
            {
                // The footer is added only when there is content. Its values come from the
                // merchant_name and support_tel columns returned by GetUserInfo.
                var systeminfo = PrintSqlHelper.GetUserInfo();

                contents = contents + string.Format("\r\n<s:9>系统由{0}提供 Tel:{1}</s>\r\n", systeminfo["merchant_name"], systeminfo["support_tel"]);
            }

            return contents;
        }

        #endregion

        #region  厨房打印菜品
        /// <summary>
        /// 厨房打印菜品
        /// </summary>
        /// <param name="order"></param>
        /// <param name="newGoods"></param>
        /// <param name="title"></param>
        /// <param name="serial"></param>
        private static void KitchenPrint(Order order, List<OrderGoods> newGoods, string title = "", string serial = "")
        {
            // Builds kitchen tickets for the given dishes and sends them to every kitchen printer
            // row that accepts them. A null or empty list returns at once. One template and
            // settings set is chosen by order type; each printer row is then filtered by order
            // range, seat area and goods type and split into slips by its cut type. All tasks go
            // to PrintContent in one call at the end.
            if (newGoods == null || !newGoods.Any())
            {
                return;
            }
            if (string.IsNullOrEmpty(title))
            {
                // Callers that pass no title, such as the reprint and hurry actions, get the one
                // GetPrinterTitle derives.
                title = GetPrinterTitle(order);
            }
            // Every kitchen printer row comes from the first table. With no tables nothing is
            // printed.
            DataSet table = PrintSqlHelper.GetKitchenPrinter();
            if (table != null && table.Tables != null && table.Tables.Count > 0)
            {
                int printCount = 1;
                int paperWidth = 80;
                int paperHeight = 0;
                decimal totalPrice = 0M;
                int totalCount = 0;
                var results = new List<PrintTask>();
                string template = "";
                var printTages = new List<string>();
                var tags = new Dictionary<string, string>();
                var dict = new HashtableIndexer();
                switch (order.OrderType)
                {
                    case OrderTypeEnum.Snack_NoSeat:
                    case OrderTypeEnum.Snack_Seat:
                        if (string.IsNullOrEmpty(serial))
                        {
                            // The snack serial is rebuilt only when the caller passed none, so it
                            // matches the one the front ticket used.
                            serial = GetSnackSerial(order.From, order.Snack, order.MasterId);
                        }
                        printTages = PrintTags.Snack_Kitchen_Tags;
                        tags = PrintTemplate.Instance.GetSetting("snack_kitchen");
                        template = PrintTemplate.Instance.GetTemplate("snack_kitchen");
                        dict["单据类型"] = title;
                        dict["单号"] = order.SN;
                        dict["流水号/牌号"] = serial;
                        dict["操作人"] = order.StaffName;
                        dict["下单时间"] = order.CreateTime;
                        dict["来源"] = OrderFrom(order.From);
                        break;
                    case OrderTypeEnum.Takeaway_TWM:
                    case OrderTypeEnum.Takeaway_YM:
                        printTages = PrintTags.Takeaway_Kitchen_Tags;
                        tags = PrintTemplate.Instance.GetSetting("takeaway_kitchen");
                        template = PrintTemplate.Instance.GetTemplate("takeaway_kitchen");
                        dict["单据类型"] = title;
                        dict["单号"] = order.SN;
                        dict["操作人"] = order.StaffName;
                        dict["下单时间"] = order.CreateTime;
                        dict["送餐时间"] = order.TakeawayInfo.OnTime.Replace('/', '-');
                        dict["送餐地址"] = order.TakeawayInfo.Address;
                        dict["顾客手机"] = order.TakeawayInfo.ContectPhone;
                        dict["顾客姓名"] = order.TakeawayInfo.Name;
                        dict["下单备注"] = order.TakeawayInfo.Mark;
                        // Starts empty and is replaced for each slip with that slip's dish count.
                        dict["合计数量"] = "";
                        dict["来源"] = OrderFrom(order.From);
                        break;
                    case OrderTypeEnum.Seat_NoSeat:
                    case OrderTypeEnum.Seat_Seat:
                        printTages = PrintTags.Seat_Kitchen_Tags;
                        tags = PrintTemplate.Instance.GetSetting("seat_kitchen");
                        template = PrintTemplate.Instance.GetTemplate("seat_kitchen");
                        break;
                }

                var kitchenGoods = newGoods;
                // When set components are on and any dish has components, GetFullOrderGoods
                // replaces each set dish with its component lines before any printer sees the
                // list. The resulting lines carry no ChooseDetail.
                if (tags["is_package"].ToLower() == "true" && newGoods.Exists(it => it.ChooseDetail != null && it.ChooseDetail.Any()))
                {
                    //仅保留完整订单
                    kitchenGoods = GetFullOrderGoods(newGoods);
                }

                foreach (DataRow row in table.Tables[0].Rows)
                {
                    // Per-row copies of the shared choices, so a label printer can switch template
                    // without changing what the following rows use.
                    var rowPrintTages = printTages;
                    var rowTags = tags;
                    var rowTemplate = template;
                    // A label printer uses the tag_print template and settings, with set
                    // components and category subtotals turned off.
                    if ((bool)row["is_print_label"])
                    {
                        rowPrintTages = PrintTags.Tag_Print_Tags;
                        rowTags = PrintTemplate.Instance.GetSetting("tag_print");
                        rowTags["is_package"] = "False";
                        rowTags["is_subtotal"] = "False";
                        rowTemplate = PrintTemplate.Instance.GetTemplate("tag_print");
                    }
                    bool isPrintCode = (bool)row["is_print_code"];
                    // The row id selects this printer's settings and goods list, and it is stored
                    // as PaymentId on each task.
                    int printId = int.Parse(row["id"].ToString());
                    if (row["times"] != null)
                    {
                        int.TryParse(row["times"].ToString(), out printCount);
                    }
                    string printIp = string.Empty;
                    // printType starts as Kitchen and is also passed to MakePrintGoodContent,
                    // where only IP changes the formatting (larger size tag and no "/" between
                    // quantity and unit).
                    PrintTypeEnum printType = PrintTypeEnum.Kitchen;
                    // Network printers are addressed by IP, and driver printers by name with a
                    // kitchen print type. Any other type leaves the address empty.
                    switch (row["type"].ToString())
                    {
                        case "network":
                            printIp = row["ip"].ToString();
                            printType = PrintTypeEnum.IP;
                            break;
                        case "drive":
                            printIp = row["name"].ToString();
                            break;
                    }

                    // The first settings row gives print_range (accepted order-type codes),
                    // print_area (seat areas), print_cut_type (how slips are split) and
                    // print_goods_type ("goods" or "cate").
                    DataSet setting = PrintSqlHelper.GetPrinterSetting(printId);
                    if (setting != null && setting.Tables != null)
                    {
                        var settingRow = setting.Tables[0].Rows[0];
                        string printRange = settingRow["print_range"].ToString();
                        string printArea = settingRow["print_area"].ToString();
                        string printCutType = settingRow["print_cut_type"].ToString();
                        string printGoodsType = settingRow["print_goods_type"].ToString();
                        string printerBrand = row["brand"] != null ? row["brand"].ToString() : "";
                        if (row["paper_width"] != null)
                        {
                            // Width digits are extracted by GetNumberInt. Height must parse as a
                            // plain integer, or TryParse sets it to 0.
                            paperWidth = GetNumberInt(row["paper_width"].ToString());
                        }
                        if (row["paper_height"] != null)
                        {
                            int.TryParse(row["paper_height"].ToString(), out paperHeight);
                        }

                        // A printer prints only when the order type is in its range and, for seat
                        // orders, the seat lies in one of its areas.
                        if (FilterRange(order, printRange) && FilterArea(order, printArea))
                        {
                            // Only dishes matching this printer's goods or categories remain. Any
                            // other goods type yields none, and the printer is skipped.
                            var printGoods = FilterGoodsType(kitchenGoods, printGoodsType, printId);
                            if (printGoods != null && printGoods.Any())
                            {
                                // Components are not split out here (last argument false). Set
                                // dishes already expanded above arrive as plain lines.
                                var printCutGoods = MakePrintCutGoods(printGoods, printCutType, false);
                                if (printCutGoods != null && printCutGoods.Any())
                                {
                                    // Numbered titles count only the non-"full" slips. With cut
                                    // type "goods" and three dishes, the slips read "(3-1)title",
                                    // "(3-2)title" and "(3-3)title". The "full" slip reads
                                    // "【总单】title", and a single split slip keeps the plain title.
                                    int cutCount = printCutGoods.Count(p => p.Key != "full");
                                    int cutIndex = 1;
                                    foreach (var item in printCutGoods)
                                    {
                                        dict["单据类型"] = title;
                                        if (item.Key == "full")
                                        {
                                            dict["单据类型"] = string.Format("【总单】{0}", title);
                                        }
                                        if (printCutType == "goods" || printCutType == "cate" || printCutType == "number" || printCutType == "full_order_and_number" || printCutType == "full_order_and_goods" || printCutType == "full_order_and_cate")
                                        {
                                            if (cutCount > 1 && item.Key != "full")
                                            {
                                                dict["单据类型"] = string.Format("({0}-{1}){2}", cutCount, cutIndex++, title);
                                            }
                                            // On split slips the dishes' ChooseDetail is cleared,
                                            // so MakePrintGoodContent prints no component lines
                                            // for them. Where a slip holds the incoming dish
                                            // objects rather than copies, the cleared value stays
                                            // on those objects after this call.
                                            if (item.Key != "full")
                                            {
                                                foreach (var good in item.Value)
                                                {
                                                    good.ChooseDetail = null;
                                                }
                                            }
                                        }

                                        // Totals and counts are computed per slip and written into
                                        // 合计金额 and 合计数量 before the header tags are replaced.
                                        var printStr = MakePrintGoodContent(item.Value, rowTemplate, rowTags["is_remark"].ToLower() == "true", rowTags["is_subtotal"].ToLower() == "true", rowTags["is_package"].ToLower() == "true", rowTags["is_del"].ToLower() == "true", out totalPrice, out totalCount, printType);
                                        dict["合计金额"] = totalPrice.ToString("#0.######");
                                        dict["合计数量"] = totalCount.ToString();
                                        printStr = printStr.ReplaceValues(rowPrintTages, dict).ToString();

                                        // Non-empty dish ids must be integers, since int.Parse
                                        // throws otherwise. Duplicates collapse, so a dish split
                                        // into three portion slips still lists its id once per
                                        // slip.
                                        var orderGoodsIds = item.Value.Where(p => !string.IsNullOrEmpty(p.Id)).Select(p => int.Parse(p.Id)).Distinct().ToList();

                                        var task = new PrintTask
                                        {
                                            Id = 0,
                                            Content = printStr,
                                            Ip = printIp,
                                            Times = printCount,
                                            PrintType = (int)printType,
                                            Width = paperWidth,
                                            PrinterBrand = printerBrand,
                                            Height = paperHeight,
                                            OrderId = order.OrderId,
                                            DeviceId = order.DeviceId,
                                            PaymentId = printId,
                                            Create = DateTime.Now,
                                            IsPrintCode = isPrintCode,
                                            OrderGoodsIds = orderGoodsIds,
                                            action = GetPrintAction(order.Action)
                                        };
                                        // On the main host each task's text is logged in its own
                                        // background job, and the loop does not wait for it.
                                        Observable.Start(() =>
                                        {
                                            if (SystemValue.IsMainHost)
                                            {
                                                SysLogsManager.Instance.AddLogs(string.Format("---主机后厨打印内容：{0}----", task.ToString()));
                                            }
                                        });
                                        results.Add(task);
                                    }
                                }
                            }
                        }
                    }
                }
                if (results != null && results.Any())
                {
                    // All slips for all kitchen printers are sent in one call, and only if at
                    // least one was built.
                    PrintHandle.Instance.PrintContent(results);
                }
            }
        }

        /// <summary>
        /// 打印类型
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        private static string GetPrintAction(PrintActionEnum action)
        {
            // Maps the action to the lowercase code stored on kitchen tasks; for example,
            // Hurry_Dishes gives "hurry_dishes". PrintList, SettleAccounts and any unlisted action
            // give an empty string.
            string printAction = string.Empty;
            switch (action)
            {
                case PrintActionEnum.Order: printAction = "order"; break;
                case PrintActionEnum.Add: printAction = "add"; break;
                case PrintActionEnum.Sub: printAction = "sub"; break;
                case PrintActionEnum.Check: printAction = "check"; break;
                case PrintActionEnum.Pre: printAction = "pre"; break;
                case PrintActionEnum.Re_Print_Kitchen: printAction = "re_print_kitchen"; break;
                case PrintActionEnum.Hurry_Dishes: printAction = "hurry_dishes"; break;
                case PrintActionEnum.Jiao_Qi: printAction = "jiao_qi"; break;
                case PrintActionEnum.Ji_Qi: printAction = "ji_qi"; break;
                case PrintActionEnum.Qi_Cai: printAction = "qi_cai"; break;
                case PrintActionEnum.PrintList: break;
                case PrintActionEnum.SettleAccounts: break;
            }
            return printAction;
        }

        #endregion

        #region 辅助方法 菜品名称，订单来源
        /// <summary>
        /// 获取打印单据类型
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        private static string GetPrinterTitle(Order order)
        {
            // Builds the ticket title from the action and the order type. Order, Add and Sub
            // depend on the type; the reminder actions and PrintList and SettleAccounts use fixed
            // titles whatever the type. Check, Pre and Re_Print_Kitchen give an empty string, as
            // do Order, Add and Sub for a type outside the six checked.
            var action = order.Action;
            var orderType = order.OrderType;
            string title = string.Empty;
            switch (action)
            {
                case PrintActionEnum.Order:
                    if (orderType == OrderTypeEnum.Seat_NoSeat || orderType == OrderTypeEnum.Seat_Seat)
                    {
                        title = "店内下单";
                    }
                    if (orderType == OrderTypeEnum.Takeaway_TWM || orderType == OrderTypeEnum.Takeaway_YM)
                    {
                        // With TakeawayInfo, a platform source gives its label and the platform
                        // serial, e.g. serial 15 gives "<label> #15". Other sources, or a missing
                        // TakeawayInfo, give "外卖下单".
                        if (order.TakeawayInfo != null)
                        {
                            switch (order.From)
                            {
                                case FromEnum.meituan:
                                    title = "美团 #" + order.TakeawayInfo.ThirdpartSerial;
                                    break;
                                case FromEnum.ele:
                                    title = "饿了么 #" + order.TakeawayInfo.ThirdpartSerial;
                                    break;
                                case FromEnum.baidu:
                                    title = "百度 #" + order.TakeawayInfo.ThirdpartSerial;
                                    break;
                                default:
                                    title = "外卖下单";
                                    break;
                            }
                        }
                        else
                        {
                            title = "外卖下单";
                        }
                    }
                    if (orderType == OrderTypeEnum.Snack_NoSeat || orderType == OrderTypeEnum.Snack_Seat)
                    {
                        title = "店内下单";
                    }
                    break;
                case PrintActionEnum.Add:
                    if (orderType == OrderTypeEnum.Seat_NoSeat || orderType == OrderTypeEnum.Seat_Seat)
                    {
                        title = "店内加菜";
                    }
                    if (orderType == OrderTypeEnum.Takeaway_TWM || orderType == OrderTypeEnum.Takeaway_YM)
                    {
                        title = "外卖加菜";
                    }
                    if (orderType == OrderTypeEnum.Snack_NoSeat || orderType == OrderTypeEnum.Snack_Seat)
                    {
                        title = "店内加菜";
                    }
                    break;
                case PrintActionEnum.Sub:
                    if (orderType == OrderTypeEnum.Seat_NoSeat || orderType == OrderTypeEnum.Seat_Seat)
                    {
                        title = "店内退菜";
                    }
                    if (orderType == OrderTypeEnum.Takeaway_TWM || orderType == OrderTypeEnum.Takeaway_YM)
                    {
                        title = "外卖退菜";
                    }
                    if (orderType == OrderTypeEnum.Snack_NoSeat || orderType == OrderTypeEnum.Snack_Seat)
                    {
                        title = "店内退菜";
                    }
                    break;
                case PrintActionEnum.Check:
                    break;
                case PrintActionEnum.Pre:
                    break;
                case PrintActionEnum.Re_Print_Kitchen:
                    break;
                case PrintActionEnum.Hurry_Dishes:
                    title = "催菜";
                    break;
                case PrintActionEnum.Jiao_Qi:
                    title = "叫起";
                    break;
                case PrintActionEnum.Ji_Qi:
                    title = "叫起";
                    break;
                case PrintActionEnum.Qi_Cai:
                    title = "起菜";
                    break;
                case PrintActionEnum.PrintList:
                    title = "起菜";
                    break;
                case PrintActionEnum.SettleAccounts:
                    title = "起菜";
                    break;
            }
            return title;
        }

        /// <summary>
        /// 订单来源
        /// </summary>
        /// <param name="from"></param>
        /// <returns></returns>
        private static string OrderFrom(FromEnum from)
        {
            // Display label for the order source, written into 来源 on tickets. Unlisted sources
            // show "未知".
            string orderform = "未知";
            switch (from)
            {
                case FromEnum.Waiter://亲情服务
                    orderform = "好小二";
                    break;
                case FromEnum.dcb:
                    orderform = "点菜宝";
                    break;
                case FromEnum.pad:
                    orderform = "pad";
                    break;
                case FromEnum.pc:
                    orderform = "收银机";
                    break;
                case FromEnum.mobile:
                    orderform = "手机";
                    break;
                case FromEnum.web:
                    orderform = "网站";
                    break;
                case FromEnum.weixin:
                    orderform = "微信";
                    break;
                case FromEnum.AllInOne:
                    orderform = "一体机";
                    break;
                case FromEnum.ali:
                    orderform = "支付宝";
                    break;
                case FromEnum.ele:
                    orderform = "饿了么";
                    break;
                case FromEnum.meituan:
                    orderform = "美团";
                    break;
                case FromEnum.baidu:
                    orderform = "百度";
                    break;
                case FromEnum.ScanDish:
                    orderform = "扫码点餐";
                    break;
                case FromEnum.small_program:
                    orderform = "微信小程序";
                    break;
            }
            return orderform;
        }
        /// <summary>
        /// Puts at most one marker in front of a dish name, checked in this order: deleted, gift,
        /// price changed, then reminder status. A deleted gift dish "Soup" prints as "[退]Soup"
        /// only. The statuses jiao_qi, jia_ji and hurry_dishes get their own markers; any other
        /// status, or a null one, leaves the name unchanged.
        /// </summary>
        private static string GetGoodName(string name, bool is_del, bool is_give, bool is_temp_change_price, OrderGoods orderGood)
        {
            if (is_del)
            {
                return String.Format("[退]{0}", name);
            }
            else if (is_give)
            {
                return String.Format("[赠]{0}", name);
            }
            else if (is_temp_change_price)
            {
                return String.Format("[改]{0}", name);
            }
            else if (orderGood.Reminder_Status != null)
            {
                var reminder_status = orderGood.Reminder_Status;
                switch (reminder_status)
                {
                    case "jiao_qi": return String.Format("[叫]{0}", name);
                    case "jia_ji": return String.Format("[急]{0}", name);
                    case "hurry_dishes": return String.Format("[催]{0}", name);
                    default: return name;
                }
            }
            else
            {
                return name;
            }
        }
        #endregion

        #region 整单菜品过滤，，区域过滤，分类菜品打印,菜品过滤
        /// <summary>
        /// 过滤菜品
        /// </summary>
        /// <param name="order"></param>
        /// <param name="printRange"></param>
        /// <returns></returns>
        private static bool FilterRange(Order order, string printRange)
        {
            // print_range is a comma list of order-type codes. The order's type maps to c_snack,
            // c_takeaway or c_seat_order, and that code must appear in the list.
            // "c_snack,c_takeaway" accepts snack and takeaway orders and rejects seat orders.
            // Entries are compared exactly, so a space after a comma stops a match.
            var range = printRange.Split(',').ToList();
            //多点多付关联查看区域为零
            if (range.Contains("c_seat_order"))
            {
                range.Add("c_combine");
            }
            string str = "";
            switch (order.OrderType)
            {
                case OrderTypeEnum.Snack_NoSeat:
                case OrderTypeEnum.Snack_Seat:
                    str = "c_snack"; break;

                case OrderTypeEnum.Takeaway_TWM:
                case OrderTypeEnum.Takeaway_YM:
                    str = "c_takeaway"; break;

                case OrderTypeEnum.Seat_NoSeat:
                case OrderTypeEnum.Seat_Seat:
                    str = "c_seat_order"; break;
            }
            return range.Contains(str);
        }
        /// <summary>
        /// 过滤区域
        /// </summary>
        /// <param name="order"></param>
        /// <param name="printArea"></param>
        /// <returns></returns>
        private static bool FilterArea(Order order, string printArea)
        {
            // Only seat orders are area-checked. An empty print_area rejects them; otherwise the
            // database decides whether the order's seat lies in one of the comma-separated areas.
            // Snack and takeaway orders always pass.
            if (order.OrderType == OrderTypeEnum.Seat_NoSeat || order.OrderType == OrderTypeEnum.Seat_Seat)
            {
                if (!string.IsNullOrEmpty(printArea))
                {
                    var printArr = printArea.Split(new[] { ',' });
                    return PrintSqlHelper.IsInprintAreas(order.OrderId, order.SeatId, printArr);
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// 过滤菜品
        /// </summary>
        /// <param name="goods"></param>
        /// <param name="printGoodsType"></param>
        /// <param name="printerId"></param>
        /// <returns></returns>
        private static List<OrderGoods> FilterGoodsType(List<OrderGoods> goods, string printGoodsType, int printerId)
        {
            // Keeps the dishes this printer handles. The database gives the ids configured for the
            // goods type and printer, which are matched against GoodsId for "goods" and CategoryId
            // for "cate". A null id list or any other goods type returns an empty list, never
            // null.
            var result = new List<OrderGoods>();

            var goodsId = PrintSqlHelper.GetListByPrintType(printGoodsType, printerId);
            if (goodsId != null)
            {
                switch (printGoodsType)
                {
                    case "goods"://包含完整和单菜
                        result = goods.Where(p => goodsId.Contains(p.GoodsId)).ToList();
                        break;
                    case "cate"://按分类打印
                        result = goods.Where(p => goodsId.Contains(p.CategoryId)).ToList();
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// 生成换行菜品
        /// </summary>
        /// <param name="goods"></param>
        /// <param name="print_cut_type"></param>
        /// <param name="isPrintComparent"></param>
        /// <returns></returns>
        private static Dictionary<string, List<OrderGoods>> MakePrintCutGoods(List<OrderGoods> goods, string print_cut_type, bool isPrintComparent = false)
        {
            // Splits dishes into slips for KitchenPrint. The key "full" holds the whole list,
            // category ids key category slips, and a new GUID keys each per-dish or per-portion
            // slip, so those keys never clash. Null goods or an unknown cut type give an empty
            // dictionary, and nothing is printed. With isPrintComparent set, set dishes become
            // component lines (price 0, quantity dish × component) instead of being printed whole.
            var result = new Dictionary<string, List<OrderGoods>>();
            if (goods != null)
            {
                switch (print_cut_type)
                {
                    // One slip holding the incoming list itself, set dishes included.
                    case "full_order"://保留完整订单
                        result.Add("full", goods);
                        break;
                    case "cate"://集合打印
                        // Category slips hold only dishes without components. Set dishes are left
                        // out unless isPrintComparent adds their components to the slip of each
                        // component's category.
                        if (isPrintComparent)
                        {
                            var goodsCompoent = goods.Where(p => p.ChooseDetail != null && p.ChooseDetail.Any());
                            foreach (var item in goods.Where(p => p.ChooseDetail == null || !p.ChooseDetail.Any()).GroupBy(p => p.CategoryId))
                            {
                                result.Add(item.Key, item.ToList());
                            }
                            //结算菜品组分
                            if (goodsCompoent != null)
                            {
                                foreach (var it in goodsCompoent)
                                {
                                    foreach (var com in it.ChooseDetail)
                                    {
                                        // Component quantity is dish number × component number: 2
                                        // sets with 3 of a component give 6. The line is added to
                                        // that category's slip, or to a new slip for it.
                                        var ct = it.Number * com.Number;
                                        if (result.ContainsKey(com.CategoryId))
                                        {
                                            result[com.CategoryId].Add(new OrderGoods
                                            {
                                                Id = it.Id,
                                                GoodsId = com.GoodsId,
                                                GoodsName = string.Format("--{0}({1})", com.GoodsName, it.GoodsName),
                                                Unit = com.Unit,
                                                Number = ct,
                                                Price = 0M,
                                                CategoryId = com.CategoryId,
                                                CategoryName = com.CategoryName,
                                                Mark = it.Mark
                                            });
                                        }
                                        else
                                        {
                                            result.Add(com.CategoryId, new List<OrderGoods>() { new OrderGoods
                                                                                                                {
                                                                                                                    Id = it.Id,
                                                                                                                    GoodsId=com.GoodsId,
                                                                                                                    GoodsName = string.Format("--{0}({1})",com.GoodsName,it.GoodsName),
                                                                                                                    Unit = com.Unit,
                                                                                                                    Number = ct,
                                                                                                                    Price = 0M,
                                                                                                                    CategoryId = com.CategoryId,
                                                                                                                    CategoryName = com.CategoryName,
                                                                                                                    Mark=it.Mark
                                                                                                                }});
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without isPrintComparent, set dishes appear on no category slip.
                            foreach (var item in goods.Where(p => p.ChooseDetail == null || !p.ChooseDetail.Any()).GroupBy(p => p.CategoryId))
                            {
                                result.Add(item.Key, item.ToList());
                            }
                        }

                        break;
                    case "goods"://单菜打印
                        // One slip per dish, holding the incoming object itself. With
                        // isPrintComparent, a set dish gives one slip per component instead.
                        foreach (var item in goods)
                        {
                            if (item.ChooseDetail != null && item.ChooseDetail.Any() && isPrintComparent)
                            {
                                foreach (var com in item.ChooseDetail)
                                {
                                    var ct = com.Number * item.Number;
                                    result.Add(Guid.NewGuid().ToString(), new List<OrderGoods>() { new OrderGoods
                                                                                                                {
                                                                                                                    Id = item.Id,
                                                                                                                    GoodsId=com.GoodsId,
                                                                                                                    GoodsName = string.Format("--{0}({1})",com.GoodsName,item.GoodsName),
                                                                                                                    Unit = com.Unit,
                                                                                                                    Number = ct,
                                                                                                                    Price = 0M,
                                                                                                                    CategoryId = com.CategoryId,
                                                                                                                    CategoryName = com.CategoryName,
                                                                                                                    Mark=item.Mark
                                                                                                                }});
                                }
                            }
                            else
                            {
                                result.Add(Guid.NewGuid().ToString(), new List<OrderGoods>() { item });
                            }
                        }
                        break;
                    case "number"://按份打印
                        // One slip per portion: a dish with Number 3 yields three slips. With
                        // isPrintComparent, a set dish yields one slip per portion for each unit
                        // of each component, so 2 sets with 3 of a component give 6 slips.
                        foreach (var item in goods)
                        {
                            var num = item.Number;
                            for (var i = 0; i < num; i++)
                            {
                                // Each portion slip gets its own copy with Number 1, so the
                                // original dish keeps its quantity for other printers.
                                if (item.ChooseDetail != null && item.ChooseDetail.Any() && isPrintComparent)
                                {

                                    foreach (var com in item.ChooseDetail)
                                    {
                                        for (var j = 0; j < com.Number; j++)
                                        {
                                            result.Add(Guid.NewGuid().ToString(), new List<OrderGoods>() { new OrderGoods
                                                                                                                {
                                                                                                                    Id = item.Id,
                                                                                                                    GoodsId=com.GoodsId,
                                                                                                                    GoodsName = string.Format("--{0}({1})",com.GoodsName,item.GoodsName),
                                                                                                                    Unit = com.Unit,
                                                                                                                    Number = 1,
                                                                                                                    Price = 0M,
                                                                                                                    CategoryId = com.CategoryId,
                                                                                                                    CategoryName = com.CategoryName,
                                                                                                                    Mark=item.Mark
                                                                                                                }});
                                        }
                                    }
                                }
                                else
                                {
                                    result.Add(Guid.NewGuid().ToString(), new List<OrderGoods>() { new OrderGoods
                                    {
                                        Id = item.Id,
                                        Number = 1,
                                        GoodsId = item.GoodsId,
                                        GoodsName = item.GoodsName,
                                        CategoryId = item.CategoryId,
                                        CategoryName = item.CategoryName,
                                        ChooseDetail = item.ChooseDetail,
                                        Price = item.Price,
                                        MemberPrice = item.MemberPrice,
                                        Unit = item.Unit,
                                        Weight = item.Weight,
                                        GoodType = item.GoodType,
                                        IsAlertPrice = item.IsAlertPrice,
                                        IsGive = item.IsGive,
                                        IsDelete = item.IsDelete,
                                        IsNotHistory = item.IsNotHistory,
                                        KitchenSort = item.KitchenSort,
                                        Mark = item.Mark,
                                        Action = item.Action,
                                        JoinStore = item.JoinStore,
                                        KindsId = item.KindsId,
                                        Staff = item.Staff,
                                        OperateStaffId = item.OperateStaffId,
                                        Reminder_Status = item.Reminder_Status,
                                        OperateFrom = item.OperateFrom,
                                        OperateRemark = item.OperateRemark,
                                        OperateUserId = item.OperateUserId,
                                        OrderId = item.OrderId
                                    }});

                                }

                            }
                        }
                        break;
                    case "full_order_and_number"://整单和按份打印

                        // The whole-order slip is added first, then one slip per portion as in the
                        // "number" case.
                        result.Add("full", goods);
                        foreach (var item in goods)
                        {
                            var num = item.Number;
                            for (var i = 0; i < num; i++)
                            {
                                if (item.ChooseDetail != null && item.ChooseDetail.Any() && isPrintComparent)
                                {
                                    foreach (var com in item.ChooseDetail)
                                    {
                                        for (var j = 0; j < com.Number; j++)
                                        {
                                            result.Add(Guid.NewGuid().ToString(), new List<OrderGoods>() { new OrderGoods
                                                                                                                {
                                                                                                                    Id = item.Id,
                                                                                                                    GoodsId=com.GoodsId,
                                                                                                                    GoodsName = string.Format("--{0}({1})",com.GoodsName,item.GoodsName),
                                                                                                                    Unit = com.Unit,
                                                                                                                    Number = 1,
                                                                                                                    Price = 0M,
                                                                                                                    CategoryId = com.CategoryId,
                                                                                                                    CategoryName = com.CategoryName,
                                                                                                                    Mark=item.Mark
                                                                                                                }});
                                        }
                                    }

                                }
                                else
                                {
                                    result.Add(Guid.NewGuid().ToString(), new List<OrderGoods>() { new OrderGoods
                                                                                                {
                                                                                                    Id = item.Id,
                                                                                                    Number=1,
                                                                                                    GoodsId=item.GoodsId,
                                                                                                    GoodsName = item.GoodsName,
                                                                                                    CategoryId =item.CategoryId,
                                                                                                    CategoryName = item.CategoryName,
                                                                                                    ChooseDetail = item.ChooseDetail,
                                                                                                    Price = item.Price,
                                                                                                    Unit = item.Unit,
                                                                                                    Weight = item.Weight,
                                                                                                    GoodType = item.GoodType, //is_weight: "称重菜品",is_stable: "标准菜品"
                                                                                                    IsAlertPrice = item.IsAlertPrice,//是否改价
                                                                                                    IsGive = item.IsGive, // 是否赠送
                                                                                                    IsNotHistory = item.IsNotHistory,
                                                                                                    Mark = item.Mark,
                                                                                                    Action = item.Action,
                                                                                                    JoinStore = item.JoinStore,
                                                                                                    KindsId = item.KindsId,
                                                                                                    Staff = item.Staff,
                                                                                                    OperateStaffId = item.OperateStaffId,//操作者员工id
                                                                               Reminder_Status = item.Reminder_Status,
                                                                            OperateFrom = item.OperateFrom,
                                            OperateRemark = item.OperateRemark,
                                            OperateUserId = item.OperateUserId,
                                            OrderId = item.OrderId
                                                                                                }});

                                }
                            }
                        }
                        break;
                    case "full_order_and_goods"://整单和单菜打印

                        // The whole-order slip is added first, then one slip per dish as in the
                        // "goods" case.
                        result.Add("full", goods);
                        foreach (var item in goods)
                        {
                            if (item.ChooseDetail != null && item.ChooseDetail.Any() && isPrintComparent)
                            {
                                foreach (var com in item.ChooseDetail)
                                {
                                    var ct = com.Number * item.Number;
                                    result.Add(Guid.NewGuid().ToString(), new List<OrderGoods>() { new OrderGoods
                                                                                                                {
                                                                                                                    Id =item.Id,
                                                                                                                    GoodsId=com.GoodsId,
                                                                                                                    GoodsName = string.Format("--{0}({1})",com.GoodsName,item.GoodsName),
                                                                                                                    Unit = com.Unit,
                                                                                                                    Number = ct,
                                                                                                                    Price = 0M,
                                                                                                                    CategoryId = com.CategoryId,
                                                                                                                    CategoryName = com.CategoryName,
                                                                                                                    Mark = item.Mark
                                                                                                                }});
                                }
                            }
                            else
                            {
                                result.Add(Guid.NewGuid().ToString(), new List<OrderGoods>() { item });
                            }
                        }
                        break;
                    case "full_order_and_cate"://整单和分类打印
                        // The whole-order slip is added first, then category slips as in the
                        // "cate" case.
                        result.Add("full", goods);
                        if (isPrintComparent)
                        {
                            var goodsCompoent = from a in goods where a.ChooseDetail != null && a.ChooseDetail.Any() select a;
                            foreach (var item in goods.Where(p => p.ChooseDetail == null || !p.ChooseDetail.Any()).GroupBy(p => p.CategoryId))
                            {
                                result.Add(item.Key, item.ToList());
                            }
                            //结算菜品组分
                            if (goodsCompoent != null)
                            {
                                foreach (var it in goodsCompoent)
                                {
                                    foreach (var com in it.ChooseDetail)
                                    {
                                        var ct = it.Number * com.Number;
                                        if (result.ContainsKey(com.CategoryId))
                                        {
                                            result[com.CategoryId].Add(new OrderGoods
                                            {
                                                Id = it.Id,
                                                GoodsId = com.GoodsId,
                                                GoodsName = string.Format("--{0}({1})", com.GoodsName, it.GoodsName),
                                                Unit = com.Unit,
                                                Number = ct,
                                                Price = 0M,
                                                CategoryId = com.CategoryId,
                                                CategoryName = com.CategoryName,
                                                Mark = it.Mark
                                            });
                                        }
                                        else
                                        {
                                            result.Add(com.CategoryId, new List<OrderGoods>() { new OrderGoods
                                                                                                                {
                                                                                                                    Id = it.Id,
                                                                                                                    GoodsId=com.GoodsId,
                                                                                                                    GoodsName = string.Format("--{0}({1})",com.GoodsName,it.GoodsName),
                                                                                                                    Unit = com.Unit,
                                                                                                                    Number = ct,
                                                                                                                    Price = 0M,
                                                                                                                    CategoryId = com.CategoryId,
                                                                                                                    CategoryName = com.CategoryName,
                                                                                                                    Mark=it.Mark
                                                                                                                }});
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (var item in goods.Where(p => p.ChooseDetail == null || !p.ChooseDetail.Any()).GroupBy(p => p.CategoryId))
                            {
                                result.Add(item.Key, item.ToList());
                            }
                        }
                        break;
                }

            }
            return result;
        }


        /// <summary>
        /// 获取完整套餐菜品
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        private static List<OrderGoods> GetFullOrderGoods(List<OrderGoods> goods)
        {
            // Flattens set dishes. Each dish with components is replaced by one line per
            // component, named "--component(dish)", with quantity dish × component, price 0 and
            // the component's category. Other dishes are kept as the same objects. Null in gives
            // null out. "Set A" × 2 with one rice gives "--rice(Set A)" × 2.
            if (goods == null)
            {
                return null;
            }
            else
            {
                var newGoods = new List<OrderGoods>();
                foreach (var item in goods)
                {
                    if (item.ChooseDetail != null && item.ChooseDetail.Any())
                    {
                        foreach (var com in item.ChooseDetail)
                        {
                            var ct = item.Number * com.Number;
                            newGoods.Add(new OrderGoods
                            {
                                Id = item.Id,
                                GoodsId = com.GoodsId,
                                GoodsName = string.Format("--{0}({1})", com.GoodsName, item.GoodsName),
                                Unit = com.Unit,
                                Number = ct,
                                Price = 0M,
                                CategoryId = com.CategoryId,
                                CategoryName = com.CategoryName,
                                Mark = item.Mark
                            });
                        }
                    }
                    else
                    {
                        newGoods.Add(item);
                    }
                }
                return newGoods;
            }
        }
        #endregion

        #region 打印菜品信息

        /// <summary>
        /// The line found here is expanded once per dish and then replaced in the template as a
        /// whole, so anything else on that line is repeated for every dish.
        /// </summary>
        private static string GetGoodContentTemplate(string template)
        {
            // The dish line is the first non-empty line that has a price, quantity/unit or unit
            // tag. Templates may break lines with "\r\n" or "\n" (the built-in defaults carry the
            // line breaks of this source file). The result is null when no line matches.
            return template.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault(p => p.Contains("{单价}") || p.Contains("{数量/单位}") || p.Contains("{单位}"));
        }
        /// <summary>
        /// 生成打印菜品信息
        /// </summary>
        /// <param name="allGoods"></param>
        /// <param name="template"></param>
        /// <param name="isRemark"></param>
        /// <param name="isSubTotal"></param>
        /// <param name="isPackage"></param>
        /// <param name="isPrintDel"></param>
        /// <param name="totalPrice"></param>
        /// <param name="totalCount"></param>
        /// <returns></returns>
        private static string MakePrintGoodContent(List<OrderGoods> allGoods, string template, bool isRemark, bool isSubTotal, bool isPackage, bool isPrintDel, out decimal totalPrice, out int totalCount, PrintTypeEnum printType = PrintTypeEnum.Front)
        {
            // Expands the template's dish line into one line per dish, grouped by category, with
            // optional subtotal, weight, remark, component and deleted-dish lines. It returns the
            // template with that line replaced by the block; totalPrice and totalCount report the
            // amounts to the caller.
            totalPrice = 0M;
            totalCount = 0;
            // Separator between quantity and unit: "2/份" normally, "2份" on network (IP) printers.
            string unitTemplate = "/";
            var builder = new StringBuilder();

            ///模板中有分栏标签时构建菜品信息模板
            var goodContentTemplate = GetGoodContentTemplate(template);
            // The original dish line is kept so it can be found in the template later, because the
            // IP branch may change the size tag in goodContentTemplate.
            var replaceContentTemplate = goodContentTemplate;
            int size = 12;
            if (!string.IsNullOrEmpty(goodContentTemplate))
            {

                // On IP printers the first <s:N> in the dish line is read, and every <s:N> with
                // that N becomes <s:15>: "<s:10>{名称}" turns into "<s:15>{名称}" and size becomes 10.
                if (printType == PrintTypeEnum.IP)
                {
                    unitTemplate = "";

                    //把后厨打印中商品分类名称变大
                    var sizeIndex = goodContentTemplate.IndexOf("<s:");
                    if (sizeIndex >= 0)
                    {
                        var sizeStr = goodContentTemplate.Substring(sizeIndex);
                        if (sizeStr.IndexOf('>') > 0)
                        {
                            size = int.Parse(sizeStr.Substring(0, sizeStr.IndexOf('>')).Split(':')[1]);
                            goodContentTemplate = goodContentTemplate.Replace("<s:" + size + ">", "<s:15>");
                        }
                    }
                }

                // The remark tag is added to the shared PrintTags.Common_Tags list itself, not to
                // a copy, so it stays there for later calls. The Contains check keeps it from
                // being added twice.
                var printTages = PrintTags.Common_Tags;
                string remarkStr = string.Empty;
                if (isRemark)
                {
                    if (!printTages.Contains("{菜品备注}"))
                    {
                        printTages.Add("{菜品备注}");
                    }
                    // The remark size is 15 on IP printers. Otherwise it is the first <s:N> in the
                    // dish line, or 12 if there is none. With "<s:10>" the remark line is a line
                    // break plus "<s:10>※备注:{菜品备注}</s>"; the doubled braces in the format give
                    // literal braces.
                    if (printType == PrintTypeEnum.IP)
                    {
                        size = 15;
                    }
                    else
                    {
                        var item = Regex.Match(goodContentTemplate, @"<s:(\d+)");

                        if (item.Success)
                        {
                            int.TryParse(item.Value.ToString().Split(':')[1], out size);
                        }
                    }
                    remarkStr = string.Format("\r\n" + "<s:{0}>※备注:{{菜品备注}}</s>", size);
                }

                var dict = new HashtableIndexer();


                var alldict = new Dictionary<string, List<OrderGoods>>();
                //了能正常打印退菜，后厨需要打印非退菜列表
                var goodsList = allGoods.FindAll(it => !it.IsDelete);

                //除了退菜之外，订单所有菜品的数量
                totalCount = goodsList.Sum(p => p.Number);
                if (goodsList != null)
                {
                    // Reversing the copy made by FindAll leaves allGoods alone. GroupBy keeps
                    // first-appearance order, so category order and dish order within a category
                    // follow the reversed list, last dish first. Groups are keyed by CategoryName,
                    // so categories with the same name share one group.
                    goodsList.Reverse();

                    IEnumerable<IGrouping<string, OrderGoods>> group = null;

                    // IsPrintBySequence must have a value, since .Value throws otherwise. When it
                    // is true, dishes are sorted by KitchenSort before grouping; OrderBy is
                    // stable, so ties keep the reversed order.
                    if (ConfigManager.Instance.Config.IsPrintBySequence.Value)
                    {
                        group = from mt in goodsList.OrderBy(it => it.KitchenSort)
                                group mt by mt.CategoryName;
                    }
                    else
                    {
                        group = from mt in goodsList
                                group mt by mt.CategoryName;
                    }

                    foreach (var item in group)
                    {
                        if (isSubTotal)
                        {
                            // Category subtotal line: name, summed Number, and amount, using
                            // weight for weighed dishes. Dishes 2 × 18 plus a weighed 30 × 0.5
                            // with Number 1 give count 3 and amount "51".
                            builder.AppendLine(string.Format("<s:12><b>{0}<|>{1}<|>{2}</b></s>", item.Key, item.Sum(p => p.Number), item.Sum(p => p.Price * (p.GoodType == "is_weight" ? p.Weight : p.Number)).ToString("#0.######")));
                        }

                        foreach (OrderGoods good in item)
                        {
                            ///常规菜信息
                            var curr_template = goodContentTemplate;
                            // Deleted rows are excluded above, so the [退] marker here comes from
                            // Action "SUB" alone.
                            dict["名称"] = GetGoodName(good.GoodsName, good.Action == "SUB" || good.IsDelete, good.IsGive, good.IsAlertPrice, good);
                            dict["单位"] = good.Unit;
                            dict["数量"] = good.Number.ToString();
                            // Weighed dishes show "-" for unit, price and subtotal on this line,
                            // and their real values go on the weight line below. A counted dish 2
                            // × 份 prints "2/份".
                            dict["数量/单位"] = string.Format("{0}{2}{1}", good.Number, good.GoodType == "is_weight" ? "-" : good.Unit, unitTemplate);
                            dict["单价"] = (good.GoodType == "is_weight") ? "-" : good.Price.ToString("#0.######");
                            dict["小计"] = (good.GoodType == "is_weight") ? "-" : (good.Price * good.Number).ToString("#0.######");
                            // A member price of 0 falls back to the normal price.
                            dict["会员价"] = good.MemberPrice == 0M ? good.Price.ToString("#0.######") : good.MemberPrice.ToString("#0.######");
                            // Only tags listed in printTages are replaced. Values for tags the
                            // line lacks are ignored.
                            builder.AppendLine(curr_template.ReplaceValues(printTages, dict));

                            //称重菜的菜价等信息另加显示
                            if (good.GoodType == "is_weight")
                            {
                                // Weight line: weight 0.5 with unit kg at 30 prints "0.5(kg)" with
                                // subtotal "15", and 15 is added to totalPrice. Counted dishes add
                                // price × number instead.
                                var dic2 = new HashtableIndexer();
                                dic2["名称"] = "-称重值";
                                dic2["单位"] = good.Unit;
                                dic2["数量"] = good.Weight.ToString();
                                dic2["数量/单位"] = string.Format("{0}({1})", good.Weight, good.Unit);
                                dic2["单价"] = good.Price.ToString("#0.######");
                                dic2["小计"] = (good.Price * good.Weight).ToString("#0.######");
                                dic2["会员价"] = good.MemberPrice == 0M ? good.Price.ToString("#0.######") : good.MemberPrice.ToString("#0.######");
                                curr_template = goodContentTemplate;
                                builder.AppendLine(curr_template.ReplaceValues(printTages, dic2));

                                totalPrice = totalPrice + good.Price * good.Weight;
                            }
                            else
                            {
                                totalPrice = totalPrice + good.Price * good.Number;
                            }

                            if (!String.IsNullOrEmpty(good.Mark))
                            {
                                // A fresh indexer holds just the remark, and the next dish fills
                                // its own values again.
                                dict = new HashtableIndexer();
                                dict["菜品备注"] = good.Mark;
                                builder.AppendLine(remarkStr.ReplaceValues(printTages, dict));
                            }
                            ///当含有套餐信息时并且是完整订单，打印套餐分量信息

                            if (good.ChooseDetail != null && good.ChooseDetail.Any() && isPackage)
                            {
                                foreach (var compoent in good.ChooseDetail)
                                {
                                    var ct = compoent.Number * good.Number;
                                    var dict_compoent = new HashtableIndexer();
                                    dict_compoent["名称"] = string.Format("--{0}", compoent.GoodsName);
                                    dict_compoent["单位"] = compoent.Unit;
                                    dict_compoent["数量"] = ct.ToString();
                                    dict_compoent["数量/单位"] = string.Format("{0}{2}{1}", ct, compoent.Unit, unitTemplate);
                                    dict_compoent["单价"] = "0";
                                    dict_compoent["小计"] = "-";
                                    dict_compoent["会员价"] = "-";
                                    var compent_curr_template = goodContentTemplate;
                                    builder.AppendLine(compent_curr_template.ReplaceValues(printTages, dict_compoent));
                                }
                            }
                        }
                    }
                    // Deleted dishes are listed after the rest only when isPrintDel is set. A
                    // heading with the number of deleted lines appears when subtotals are on, and
                    // a closing note says sales counts exclude refunds.
                    if (isPrintDel)
                    {
                        var delGoods = allGoods.FindAll(it => it.IsDelete);
                        if (delGoods.Any())
                        {
                            totalCount = delGoods.Sum(p => p.Number);
                            if (isSubTotal)
                            {
                                builder.AppendLine(string.Format("<s:12><b>已退商品-合计{0}</b></s>", delGoods.Count));
                            }
                            foreach (OrderGoods good in delGoods)
                            {
                                var curr_di_template = goodContentTemplate;
                                var dict_di = new HashtableIndexer();
                                // Every deleted row gets the [退] marker, whatever its gift or
                                // price-change flags.
                                dict_di["名称"] = GetGoodName(good.GoodsName, true, good.IsGive, good.IsAlertPrice, good);
                                dict_di["单位"] = good.Unit;
                                dict_di["数量"] = good.Number.ToString();
                                dict_di["数量/单位"] = string.Format("{0}{2}{1}", good.Number, good.GoodType == "is_weight" ? "-" : good.Unit, unitTemplate);
                                dict_di["单价"] = good.GoodType == "is_weight" ? "-" : good.Price.ToString("#0.######");
                                dict_di["小计"] = good.GoodType == "is_weight" ? "-" : (good.Price * good.Number).ToString("#0.######");
                                dict_di["会员价"] = good.MemberPrice == 0M ? good.Price.ToString("#0.######") : good.MemberPrice.ToString("#0.######");
                                builder.AppendLine(curr_di_template.ReplaceValues(printTages, dict_di));

                                //称重菜的菜价等信息另加显示
                                if (good.GoodType == "is_weight")
                                {
                                    var dic2 = new HashtableIndexer();
                                    dic2["名称"] = "-称重值";
                                    dic2["单位"] = good.Unit;
                                    dic2["数量"] = good.Weight.ToString();
                                    dic2["数量/单位"] = string.Format("{0}({1})", good.Weight, good.Unit);
                                    dic2["单价"] = good.Price.ToString("#0.######");
                                    dic2["小计"] = (good.Price * good.Weight).ToString("#0.######");
                                    dic2["会员价"] = good.MemberPrice == 0M ? good.Price.ToString("#0.######") : good.MemberPrice.ToString("#0.######");
                                    curr_di_template = goodContentTemplate;
                                    builder.AppendLine(curr_di_template.ReplaceValues(printTages, dic2));

                                    totalPrice = totalPrice + good.Price * good.Weight;
                                }
                                else
                                {
                                    totalPrice = totalPrice + good.Price * good.Number;
                                }

                                if (!String.IsNullOrEmpty(good.Mark))
                                {
                                    dict_di = new HashtableIndexer();
                                    dict_di["菜品备注"] = good.Mark;
                                    builder.AppendLine(remarkStr.ReplaceValues(printTages, dict_di));
                                }

                                if (good.ChooseDetail != null && good.ChooseDetail.Any() && isPackage)
                                {

                                    foreach (var compoent in good.ChooseDetail)
                                    {
                                        var dict_compoent = new HashtableIndexer();
                                        var ct = compoent.Number * good.Number;
                                        dict_compoent["名称"] = string.Format("--{0}", compoent.GoodsName);
                                        dict_compoent["单位"] = compoent.Unit;
                                        dict_compoent["数量"] = ct.ToString();
                                        dict_compoent["数量/单位"] = string.Format("{0}{2}{1}", ct, compoent.Unit, unitTemplate);
                                        dict_compoent["单价"] = "0";
                                        dict_compoent["小计"] = "-";
                                        dict_compoent["会员价"] = "-";
                                        var compent_curr_template = goodContentTemplate;
                                        builder.AppendLine(compent_curr_template.ReplaceValues(printTages, dict_compoent));
                                    }
                                }
                            }
                            builder.AppendLine("<s:12><b>注：销售数量不包含退菜</b></s>");
                        }
                    }
                }
            }

            // Without a dish line the template comes back unchanged. Otherwise every occurrence of
            // the original dish line is replaced by the built block.
            return replaceContentTemplate == null ? template : template.Replace(replaceContentTemplate, builder.ToString());

        }
        #endregion

        /// <summary>
        /// 数字字符串提取数字
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        private static int GetNumberInt(string strValue)
        {
            // Returns the first run of digits as an int: "80mm" gives 80 and "58" gives 58. No
            // digits, a null argument (the exception is caught) or a run too large for int all
            // give 0.
            var result = 0;
            try
            {
                var reg = Regex.Match(strValue, @"\d+");
                if (reg.Success)
                {
                    int.TryParse(reg.Value, out result);
                }
            }
            catch (Exception)
            {

            }
            return result;
        }
    }
}
