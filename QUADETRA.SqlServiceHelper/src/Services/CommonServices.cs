/*
 * Records restaurant orders in a database and settles them at the till. It opens and checks out
 * fast-food (snack) and takeaway orders, writes payment and deposit-refund records, rounds amounts
 * to the store's setting, builds print lists of dishes, reverses member and points payments
 * through the cloud, and sends stock and kitchen notices. Every write method builds its objects
 * first, then opens a TransactionScope, puts a fresh connection in the static TransConn, calls
 * OrderService or other services in a fixed order, closes TransConn and calls Complete. Background
 * HTTP syncs run only after the scope has committed. Settings shared through SystemValue, such as
 * the logged-in cashier and the rounding configuration, are read throughout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using DtoMapDtoModel;
using MySql.Data.MySqlClient;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.PassDish;
using LorveZo.DataTransportObject.Member;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.Print;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Helpers;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.Extension;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.TraceManager;
using LorveZo.WpfClient.Transport;
using LorveZo.WpfClient.Transport.ClientService;
using MySqlHelper = LorveZo.Tool.Common.MySqlHelper;
using SnacksDto = LorveZo.DataTransportObject.OrderManagementModel.SnacksDto;

namespace LorveZo.SqlServiceHelper.Services
{
    /// <summary>
    /// 餐厅数据服务
    /// </summary>
    public class CommonServices
    {
        /// <summary>
        /// Built once, when the type is first used. It targets the local machine when
        /// SystemValue.IsMainHost is true, and otherwise the server address from ConfigManager. A
        /// later change to either setting does not change this string.
        /// </summary>
        private static string _connStr =
              string.Format("Database='members';Data Source='{0}';User Id='db_user';Password='db_password';charset='utf8';port=6307;Connect Timeout=60", SystemValue.IsMainHost ? "localhost" : ConfigManager.Instance.Config.Server.Address);
        /// <summary>
        /// Replaced with a new connection at the start of every TransactionScope in this class, and
        /// closed just before Complete. Because it is static, each scope overwrites whatever
        /// connection the previous one left here.
        /// </summary>
        public static MySqlConnection TransConn;

        /// <summary>
        /// Returns a new connection object on each call. It uses the same connection string as the
        /// transaction blocks and is not opened here.
        /// </summary>
        public static MySqlConnection GetTrancConn()
        {
            return new MySqlConnection(_connStr);
        }

        /// <summary>
        /// Fills the cash-checkout fields of an order in place and returns the same instance.
        /// TotalPrice must already be set, and RealPrice and TotalPrice must both parse as
        /// decimals, or decimal.Parse throws into the caller's catch. Callers build their
        /// OrderPriceRecord after this call, because they read CheckType and FuckPrice from the
        /// order.
        /// </summary>
        public static KcCOrderInfoDTO PrepareCheckoutParams(KcCOrderInfoDTO snackOrder, string RealPrice, List<HistoryGoodDTOViewModel> currentGoods, decimal earnest = 0, decimal refundEarnest = 0)
        {
            // The amount handed over by the customer. The change calculation further down uses it.
            snackOrder.ReceivablePrice = decimal.Parse(RealPrice);

            // Rounds the order total with the store's rule. With TotalPrice "12.34", CountType
            // "round" and FixCount 1, realPrice becomes 12.3.
            var realPrice = CommonServices.CalcRoundPrice(snackOrder.TotalPrice);
            snackOrder.RealPrice = realPrice.ToString();
            snackOrder.FinalPrice = realPrice.ToString();
            snackOrder.FuckPrice = realPrice;
            snackOrder.IsDone = 1;
            snackOrder.IsSyn = 0;
            snackOrder.CashCoupon = 0;
            snackOrder.GiveDiscount = CommonServices.CalcGiveDiscount(currentGoods);
            // This is negative when rounding goes down and positive when it goes up. For 12.34
            // rounded to 12.3 it is -0.04.
            snackOrder.RoundPrice = realPrice - decimal.Parse(snackOrder.TotalPrice);
            snackOrder.ServerChangeTimes = 0;
            // Change owed to the customer. Any deposit minus its refunded part counts as already
            // paid. Example: receivable 20, realPrice 12.3, earnest 5, refundEarnest 0 gives 20 -
            // 12.3 + 5 = 12.7. With earnest 0 it is 7.7.
            snackOrder.ChangePrice = snackOrder.ReceivablePrice - realPrice + (earnest > 0 ? earnest - refundEarnest : 0);
            snackOrder.ServiceCharge = 0;
            snackOrder.CheckType = "cash";

            snackOrder.ServerId = "";
            // The total discount is the value of free dishes minus the rounding adjustment. Free
            // dishes of 8 with RoundPrice -0.04 give 8.04.
            snackOrder.DiscountPrice = snackOrder.GiveDiscount - snackOrder.RoundPrice;
            return snackOrder;
        }

        /// <summary>
        /// 快餐下单结账
        /// </summary>
        /// <param name="newOrderList"></param>
        /// <returns></returns>
        public static BaseDto<KcCOrderInfoDTO> OrderKitchenCheckout(List<OrderGoodDTO> newOrderList, string totalPrice, string realPrice, List<HistoryGoodDTOViewModel> currentGoods, string Lsh, ref SnacksDto newSnack)
        {
            // Creates a new snack order and checks it out in cash in one transaction. It then
            // syncs stock counts and notifies the kitchen. Any exception is logged and returned as
            // IsSuccess false with the message. Nothing is rethrown.
            try
            {
                var snackOrder = new KcCOrderInfoDTO
                {
                    CashierId = SystemValue.LoginAdminerId,
                    StaffId = SystemValue.LoginAdminerId,
                    Order_From = "pc",
                    OrderType = "c_snack",
                    SN = OrderService.GenerateSn(),
                    TotalPrice = totalPrice,
                    Vcode = OrderService.GenerateVcode()
                };

                // The return value is ignored because the method changes snackOrder in place.
                CommonServices.PrepareCheckoutParams(snackOrder, realPrice, currentGoods);

                // Takes the pickup serial from the ticket number passed in as Lsh. When Lsh is
                // empty, Serial_code is stored as "0" instead of the serial.
                var i = OrderService.GetASnackSerial(Lsh);
                var snack = new SnacksDto
                {
                    From = "pc",
                    Is_pay = 1,
                    Serial = i,
                    Serial_code = string.IsNullOrEmpty(Lsh) ? "0" : i.ToString(),
                };

                // The recorded payment value is the rounded amount from PrepareCheckoutParams.
                // OrderId is set inside the transaction, once the order id exists.
                var priceRecord = new OrderPriceRecord
                {
                    PayType = snackOrder.CheckType,
                    PaymentId = 1,
                    IsSyn = 0,
                    Value = snackOrder.FuckPrice,
                    Action = "checkout",
                    Table = "c_snacks",
                    PrimaryId = 0,
                    Log = "",
                    CashierId = snackOrder.CashierId,
                    IsDelete = 0,
                    RefundNum = 0
                };

                var goodsIds = new List<int>();
                List<int> ids;


                // The steps below commit only if Complete is reached. An exception from any call
                // skips Complete, so work enlisted in the ambient transaction is rolled back when
                // the scope is disposed.
                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);


                    // snackOrder.OrderId is first read after this call, and int.Parse on it
                    // further down throws if it is still empty. That would abort the scope.
                    OrderService.AddKcOrder(snackOrder);
                    newOrderList.ForEach(it => it.OrderId = snackOrder.OrderId);

                    // ids (returned by AddOrderGoods) feeds the stock sync. goodsIds, parsed from
                    // each item's Id after the insert, feeds the kitchen notice.
                    ids = OrderService.AddOrderGoods(newOrderList);
                    goodsIds = newOrderList.Select(p => int.Parse(p.Id)).ToList();
                    snack.Order_id = int.Parse(snackOrder.OrderId);
                    OrderService.AddSnack(snack);
                    // The ref parameter is assigned before the remaining inserts. If a later step
                    // throws, the caller still sees this snack even though the result reports
                    // failure.
                    newSnack = snack;
                    OrderService.UpdateKcOrder(snackOrder);
                    priceRecord.OrderId = snack.Order_id;
                    OrderService.AddOrderPriceRecord(priceRecord);

                    // Closing before Complete releases the shared connection. On an exception this
                    // line is skipped, and the static field keeps the connection.
                    TransConn.Close();
                    conn.Complete();
                }

                // The stock sync runs only after commit, and only if AddOrderGoods returned ids.
                // This also keeps an empty id list out of its SQL IN clause.
                if (ids != null && ids.Any())
                {
                    CommonServices.GoodsSaleSync(ids);
                }

                // Kitchen and pass notices are sent on a background task. The method returns
                // success without waiting for them.
                CommonServices.KitchenAndPass(snackOrder.OrderId, goodsIds, snack.Serial.ToString());

                return new BaseDto<KcCOrderInfoDTO>() { Result = snackOrder, IsSuccess = true };
            }
            catch (Exception ex)
            {
                // All failures end up here. Parse errors, database errors and errors from the
                // services are logged with the same "OrderKitchen" prefix.
                SysLogsManager.Instance.AddLogs("OrderKitchen: " + ex.Message);
                return new BaseDto<KcCOrderInfoDTO>() { Result = null, IsSuccess = false, Message = ex.Message };
            }
        }
        #region public static BaseDto<KcCOrderInfoDTO> ChangeOrderGoodsCheckout(List<OrderGoodDTO> newOrderList, string finalPrice, string realPrice, List<HistoryGoodDTOViewModel> currentGoods, string orderId, decimal earnest, decimal refundEarnest, ref SnacksDto newSnack)
        /// <summary>
        /// 调整快餐点菜的结账
        /// </summary>
        /// <param name="newOrderList"></param>
        /// <returns></returns>
        public static BaseDto<KcCOrderInfoDTO> ChangeOrderGoodsCheckout(List<OrderGoodDTO> newOrderList, string finalPrice, string realPrice, List<HistoryGoodDTOViewModel> currentGoods, string orderId, decimal earnest, decimal refundEarnest, ref SnacksDto newSnack)
        {
            // Adds dishes to an existing snack order and checks it out in cash, with a deposit
            // taken into account. It returns null, not a failed BaseDto, when the order's SN
            // cannot be found.
            try
            {
                newOrderList.ForEach(it => it.OrderId = orderId);
                var sn = OrderService.GetOrderSnSerial(orderId);
                // sn.Item1 is the order SN and sn.Item2 is its serial text. A missing SN ends the
                // method before anything is written.
                if (sn == null || sn.Item1 == null) return null;
                var _orderId = int.Parse(orderId);
                var snackOrder = new KcCOrderInfoDTO
                {
                    OrderId = orderId,
                    TotalPrice = finalPrice,
                    SN = sn.Item1,
                    Earnest = earnest,
                    RefundEarnest = refundEarnest
                };

                // Passing earnest and refundEarnest makes ChangePrice include the net deposit.
                CommonServices.PrepareCheckoutParams(snackOrder, realPrice, currentGoods, earnest, refundEarnest);

                // Only the paid flag, order id and existing serial are set, for UpdateSnackIsPay.
                // The serial must parse as an int.
                var snack = new SnacksDto
                {
                    Is_pay = 1,
                    Order_id = _orderId,
                    Serial = int.Parse(sn.Item2)
                };


                // The value is FuckPrice when there is no deposit. It is 0 when part of the
                // deposit is refunded, and FuckPrice minus earnest otherwise. Example: FuckPrice
                // 50 with earnest 20 and no refund records 30.
                var priceRecord = new OrderPriceRecord
                {
                    OrderId = _orderId,
                    PayType = snackOrder.CheckType,
                    PaymentId = 1,
                    IsSyn = 0,
                    Value = earnest <= decimal.Zero ? snackOrder.FuckPrice : refundEarnest > decimal.Zero ? decimal.Zero : snackOrder.FuckPrice - earnest,
                    Action = "checkout",
                    Table = "c_snacks",
                    PrimaryId = 0,
                    Log = "",
                    CashierId = SystemValue.LoginAdminerId,
                    IsDelete = 0,
                    RefundNum = 0
                };

                OrderPriceRecord refundPriceRecord = null;
                RefundRecord refundRecord = null;

                // A refund of deposit adds a negative price record of -refundEarnest and a cash
                // RefundRecord at 100 percent. Both are written only inside the transaction below.
                if (refundEarnest > decimal.Zero)
                {
                    refundPriceRecord = new OrderPriceRecord()
                    {
                        OrderId = _orderId,
                        PayType = snackOrder.CheckType,
                        PaymentId = 1,
                        IsSyn = 0,
                        Value = decimal.MinusOne * refundEarnest,
                        Action = "reservation_refund",
                        Table = "c_snacks",
                        PrimaryId = 0,
                        Log = "",
                        CashierId = SystemValue.LoginAdminerId,
                        IsDelete = 0,
                        RefundNum = 0
                    };
                    // User_id comes from SystemValue.MasterId and must parse as an int. Otherwise
                    // this throws before any database work.
                    refundRecord = new RefundRecord
                    {
                        User_id = int.Parse(SystemValue.MasterId),
                        Platform = "c_snack",
                        Platform_id = refundPriceRecord.OrderId,
                        Payment_type = "cash",
                        Money = refundEarnest,
                        Cancel_person_id = SystemValue.LoginAdminerId,
                        Refund_person_id = SystemValue.LoginAdminerId,
                        Active = 1,
                        Account_mark = refundEarnest.ToString() + "已通过 现金 退还给消费者，请在订单管理>>订单记录中查看详情",
                        Refund_reason = "订金大于收银，退款",
                        Processing_type = "proportion",
                        Refund_proportion = decimal.One * 100,
                        Operation_type = "checkout",
                        Order_type = "earnest_more_than",
                        Created = 0,
                        Updated = 0
                    };
                }


                var goodsIds = new List<int>();
                List<int> ids;
                // Order of writes: new dishes, the order update, the paid flag, the checkout price
                // record, then the refund pair when one exists. All of them commit together.
                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);

                    //修改订单信息点菜信息
                    ids = OrderService.AddOrderGoods(newOrderList);
                    // The Ids are read after AddOrderGoods and must parse as ints. They are the
                    // ones sent to the kitchen notice afterwards.
                    goodsIds = newOrderList.Select(p => int.Parse(p.Id)).ToList();

                    OrderService.UpdateKcOrder(snackOrder);
                    OrderService.UpdateSnackIsPay(snack);
                    newSnack = snack;
                    OrderService.AddOrderPriceRecord(priceRecord);

                    // Checks the same condition as when the records were built, so the two refund
                    // objects are never null here.
                    if (refundEarnest > decimal.Zero)
                    {
                        OrderService.AddOrderPriceRecord(refundPriceRecord);
                        OrderService.AddRefundRecord(refundRecord);
                    }

                    TransConn.Close();
                    conn.Complete();
                }

                // As in the other flows, stock sync and the kitchen notice run after commit and
                // are not awaited.
                if (ids != null && ids.Any())
                {
                    CommonServices.GoodsSaleSync(ids);
                }

                CommonServices.KitchenAndPass(snackOrder.OrderId, goodsIds, snack.Serial.ToString());

                return new BaseDto<KcCOrderInfoDTO>() { IsSuccess = true, Result = snackOrder };
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("OrderKitchen: " + ex.Message);
                return new BaseDto<KcCOrderInfoDTO>() { IsSuccess = false, Result = null, Message = ex.Message };
            }
        }
        #endregion

        #region 快餐，结账后写入相关数据信息
        /// <summary>
        /// 快餐，结账后写入相关数据信息
        /// </summary>
        public static KcCOrderInfoDTO SnackCheckout(string checkType, CheckoutDatas checkoutDatas, ref SnacksDto newSnack, List<CheckoutTypeAmount> checkoutTypes)
        {
            // Writes the final checkout of a snack order from the totals worked out in
            // CheckoutDatas, with one price record per payment method. It returns the order
            // object, or null when the SN is missing or any step throws.
            try
            {
                // Reads the SN and serial from the database. A missing SN returns null with
                // nothing written.
                var sn = OrderService.GetOrderSnSerial(checkoutDatas.OrderId);
                if (sn == null || sn.Item1 == null) return null;

                // TotalPrice is the non-free total plus the free-dish value, so free dishes stay
                // in the gross figure. All amounts come already computed from checkoutDatas.
                var snackOrder = new KcCOrderInfoDTO
                {
                    CashierId = SystemValue.LoginAdminerId,
                    CashCoupon = checkoutDatas.CouponDiscount,
                    ChangePrice = checkoutDatas.ChangePrice,
                    CheckType = checkType,
                    DiscountPrice = checkoutDatas.DiscountTotal,
                    Earnest = checkoutDatas.Earnest,
                    FeatureDiscount = checkoutDatas.PrivilegeDiscount,
                    FinalPrice = checkoutDatas.YingShouAfterRound.ToString(),
                    FuckPrice = checkoutDatas.YingShouAfterRound,
                    GiveDiscount = checkoutDatas.GiveDiscount,
                    Invoice = checkoutDatas.Invoice,
                    IsDone = 1,
                    IsSyn = 0,
                    MemberDiscount = checkoutDatas.MemberTotalDiscount,
                    OrderId = checkoutDatas.OrderId.ToString(),
                    PointDiscount = checkoutDatas.PointDiscount,
                    RealPrice = checkoutDatas.YingShouAfterRound.ToString(),
                    ReceivablePrice = checkoutDatas.ReceivablePrice,
                    RefundEarnest = checkoutDatas.RefundEarnest,
                    RoundPrice = checkoutDatas.RoundDiscount,
                    ServerChangeTimes = 0,
                    ServerId = "",
                    ServiceCharge = 0,
                    SN = sn.Item1,
                    TotalPrice = (checkoutDatas.NonGiveTotalPrice + checkoutDatas.GiveDiscount).ToString(),
                    UsePointNum = checkoutDatas.PointCostCount,
                };

                // The serial is parsed from the looked-up text and must be an integer.
                var snack = new SnacksDto
                {
                    Is_pay = 1,
                    Order_id = checkoutDatas.OrderId,
                    Serial = int.Parse(sn.Item2)
                };

                var priceRecords = new List<OrderPriceRecord>();
                // One record per entry in checkoutTypes, each with its own PayType and PaymentId.
                // An empty list writes no checkout records at all.
                checkoutTypes.ForEach(it =>
                {
                    // With no deposit each record takes its own CheckoutAmount. With a refund each
                    // takes 0. Otherwise every record takes FuckPrice minus Earnest, whatever its
                    // own amount: two methods, FuckPrice 100 and Earnest 20 give 80 on each.
                    priceRecords.Add(new OrderPriceRecord
                    {
                        OrderId = checkoutDatas.OrderId,
                        PayType = it.CheckType,
                        PaymentId = it.PayTypeId,
                        IsSyn = 0,
                        Value = checkoutDatas.Earnest <= decimal.Zero ? (decimal)it.CheckoutAmount : checkoutDatas.RefundEarnest > decimal.Zero ? decimal.Zero : snackOrder.FuckPrice - checkoutDatas.Earnest,
                        Action = "checkout",
                        Created = 0,
                        Table = "c_snacks",
                        PrimaryId = 0,
                        Log = "",
                        CashierId = SystemValue.LoginAdminerId,
                        IsDelete = 0,
                        RefundNum = 0
                    });
                });

                OrderPriceRecord refundPriceRecord = null;
                RefundRecord refundRecord = null;
                OrderPriceRecord refundPriceRecord2 = null;
                RefundRecord refundRecord2 = null;

                // The refund records are built outside the transaction. They depend on the order's
                // existing price records, and PreparePriceRecords may leave any of the four as
                // null.
                if (checkoutDatas.RefundEarnest > decimal.Zero)
                {
                    PreparePriceRecords(checkoutDatas.OrderId, "c_snack", checkoutDatas.RefundEarnest, true, out refundPriceRecord, out refundRecord, out refundPriceRecord2, out refundRecord2);
                }

                // Order of writes: order update, paid flag, coupon activation, payment records,
                // then the optional refund records and price-record and sync updates. All of them
                // commit together.
                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);


                    OrderService.UpdateKcOrder(snackOrder);
                    OrderService.UpdateSnackIsPay(snack);
                    // Changes the coupon records linked to this order inside the same transaction
                    // as the checkout.
                    OrderService.UpdateCouponRecordActive(checkoutDatas.OrderId);
                    newSnack = snack;
                    priceRecords.ForEach(it => OrderService.AddOrderPriceRecord(it));

                    // Each refund object is null-checked because PreparePriceRecords returns nulls
                    // for an unknown platform, for no prior records, and for the payment kind it
                    // did not choose.
                    if (checkoutDatas.RefundEarnest > decimal.Zero)
                    {
                        if (refundPriceRecord != null) OrderService.AddOrderPriceRecord(refundPriceRecord);
                        if (refundRecord != null) OrderService.AddRefundRecord(refundRecord);
                        if (refundPriceRecord2 != null) OrderService.AddOrderPriceRecord(refundPriceRecord2);
                        if (refundRecord2 != null) OrderService.AddRefundRecord(refundRecord2);
                        PayRecordsService.UpdateOrderPriceRecord(checkoutDatas.OrderId);
                        PayRecordsService.UpdateOrderSync(checkoutDatas.OrderId);
                    }

                    TransConn.Close();
                    conn.Complete();
                }

                return snackOrder;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("SnackCardCheckout: " + ex.Message);
                return null;
            }
        }
        #endregion

        #region 外卖，结账后写入相关数据信息
        /// <summary>
        /// 外卖，结账后写入相关数据信息
        /// </summary>
        public static KcCOrderInfoDTO TakeawayCheckout(string checkType, CheckoutDatas checkoutDatas, ref TakeAwayOrderDTO newTakeaway, List<CheckoutTypeAmount> checkoutTypes)
        {
            // Same flow as SnackCheckout, but for takeaway orders. The SN comes straight from
            // checkoutDatas.OrderSn instead of a database lookup, and the takeaway row is marked
            // paid instead of a snack row.
            try
            {
                var takeoutCOrder = new KcCOrderInfoDTO
                {
                    CashierId = SystemValue.LoginAdminerId,
                    CashCoupon = checkoutDatas.CouponDiscount,
                    ChangePrice = checkoutDatas.ChangePrice,
                    CheckType = checkType,
                    DiscountPrice = checkoutDatas.DiscountTotal,
                    Earnest = checkoutDatas.Earnest,
                    FeatureDiscount = checkoutDatas.PrivilegeDiscount,
                    FinalPrice = checkoutDatas.YingShouAfterRound.ToString(),
                    FuckPrice = checkoutDatas.YingShouAfterRound,
                    GiveDiscount = checkoutDatas.GiveDiscount,
                    Invoice = checkoutDatas.Invoice,
                    IsDone = 1,
                    IsSyn = 0,
                    MemberDiscount = checkoutDatas.MemberTotalDiscount,
                    OrderId = checkoutDatas.OrderId.ToString(),
                    PointDiscount = checkoutDatas.PointDiscount,
                    RealPrice = checkoutDatas.YingShouAfterRound.ToString(),
                    ReceivablePrice = checkoutDatas.ReceivablePrice,
                    RefundEarnest = checkoutDatas.RefundEarnest,
                    RoundPrice = checkoutDatas.RoundDiscount,
                    ServerChangeTimes = 0,
                    ServerId = "",
                    ServiceCharge = 0,
                    SN = checkoutDatas.OrderSn,
                    TotalPrice = (checkoutDatas.NonGiveTotalPrice + checkoutDatas.GiveDiscount).ToString(),
                    UsePointNum = checkoutDatas.PointCostCount,
                };

                // Marks the takeaway as paid and sets ActiveArr to "5" for UpdateTakeawayIsPay.
                var tDto = new TakeAwayOrderDTO
                {
                    IsPay = 1,
                    ActiveArr = "5",
                    Order_Id = checkoutDatas.OrderId.ToString()
                };

                var priceRecords = new List<OrderPriceRecord>();
                // Payment records go to table "c_takeaway". The value for each record follows the
                // same deposit rule as in SnackCheckout.
                checkoutTypes.ForEach(it =>
                {
                    priceRecords.Add(new OrderPriceRecord
                    {
                        OrderId = checkoutDatas.OrderId,
                        PayType = it.CheckType,
                        PaymentId = it.PayTypeId,
                        IsSyn = 0,
                        Value = checkoutDatas.Earnest <= decimal.Zero ? (decimal)it.CheckoutAmount : checkoutDatas.RefundEarnest > decimal.Zero ? decimal.Zero : takeoutCOrder.FuckPrice - checkoutDatas.Earnest,
                        Action = "checkout",
                        Created = 0,
                        Table = "c_takeaway",
                        PrimaryId = 0,
                        Log = "",
                        CashierId = SystemValue.LoginAdminerId,
                        IsDelete = 0,
                        RefundNum = 0
                    });
                });

                OrderPriceRecord refundPriceRecord = null;
                RefundRecord refundRecord = null;
                OrderPriceRecord refundPriceRecord2 = null;
                RefundRecord refundRecord2 = null;

                // isSnack false makes the refund records use table "c_takeaway". The platform
                // string "c_takeaway" makes PreparePriceRecords look up the takeaway id.
                if (checkoutDatas.RefundEarnest > decimal.Zero)
                {
                    PreparePriceRecords(checkoutDatas.OrderId, "c_takeaway", checkoutDatas.RefundEarnest, false, out refundPriceRecord, out refundRecord, out refundPriceRecord2, out refundRecord2);
                }

                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);


                    OrderService.UpdateKcOrder(takeoutCOrder);
                    // The caller's newTakeaway receives tDto after this update, before the payment
                    // records are written.
                    OrderService.UpdateTakeawayIsPay(tDto);
                    OrderService.UpdateCouponRecordActive(checkoutDatas.OrderId);
                    newTakeaway = tDto;
                    priceRecords.ForEach(it => OrderService.AddOrderPriceRecord(it));

                    if (checkoutDatas.RefundEarnest > decimal.Zero)
                    {
                        if (refundPriceRecord != null) OrderService.AddOrderPriceRecord(refundPriceRecord);
                        if (refundRecord != null) OrderService.AddRefundRecord(refundRecord);
                        if (refundPriceRecord2 != null) OrderService.AddOrderPriceRecord(refundPriceRecord2);
                        if (refundRecord2 != null) OrderService.AddRefundRecord(refundRecord2);
                        PayRecordsService.UpdateOrderPriceRecord(checkoutDatas.OrderId);
                        PayRecordsService.UpdateOrderSync(checkoutDatas.OrderId);
                    }


                    TransConn.Close();
                    conn.Complete();
                }

                return takeoutCOrder;
            }
            catch (Exception ex)
            {
                // Failures are logged under the "SnackCardCheckout" prefix and return null, the
                // same as the snack flow.
                SysLogsManager.Instance.AddLogs("SnackCardCheckout: " + ex.Message);
                return null;
            }
        }
        #endregion

        #region 及时雨，结账后写入相关数据信息
        /// <summary>
        /// 及时雨，结账后写入相关数据信息
        /// </summary>
        public static KcCOrderInfoDTO TakeawayThirdPartyCheckout(string checkType, CheckoutDatas checkoutDatas, ref TakeAwayOrderDTO newTakeaway, List<CheckoutTypeAmount> checkoutTypes)
        {
            try
            {
                // Checks out a takeaway order that came from a third party. It sets only the
                // fields written by UpdateThirdPartyOrder, with no deposit refunds and no coupon
                // activation.
                var takeoutCOrder = new KcCOrderInfoDTO
                {
                    CheckType = checkType,
                    IsDone = 1,
                    OrderId = checkoutDatas.OrderId.ToString(),
                    CashCoupon = checkoutDatas.CouponDiscount,
                    ChangePrice = checkoutDatas.ChangePrice,
                    FinalPrice = checkoutDatas.YingShouAfterRound.ToString(),
                    FuckPrice = checkoutDatas.YingShouAfterRound,
                    RealPrice = checkoutDatas.YingShouAfterRound.ToString(),
                    SN = checkoutDatas.OrderSn,
                    TotalPrice = (checkoutDatas.NonGiveTotalPrice + checkoutDatas.GiveDiscount).ToString(),
                    DiscountPrice = checkoutDatas.DiscountTotal,
                    Earnest = checkoutDatas.Earnest
                };

                // ActiveArr is "2" here, unlike the "5" used by TakeawayCheckout.
                var tDto = new TakeAwayOrderDTO
                {
                    IsPay = 1,
                    ActiveArr = "2",
                    Order_Id = checkoutDatas.OrderId.ToString()
                };

                // One timestamp is taken before the loop, so every payment record of this checkout
                // has the same Created value.
                var recordCreated = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                var priceRecords = new List<OrderPriceRecord>();
                checkoutTypes.ForEach(it =>
                {
                    // Every record's value is the full rounded total, YingShouAfterRound.
                    // Per-method amounts are not used: two methods on a 60 total give two records
                    // of 60.
                    priceRecords.Add(new OrderPriceRecord
                    {
                        OrderId = checkoutDatas.OrderId,
                        PayType = it.CheckType,
                        PaymentId = it.PayTypeId,
                        IsSyn = 0,
                        Value = checkoutDatas.YingShouAfterRound,
                        Action = "checkout",
                        Created = recordCreated,
                        Table = "c_takeaway",
                        PrimaryId = 0,
                        Log = "",
                        CashierId = SystemValue.LoginAdminerId,
                        IsDelete = 0,
                        RefundNum = 0
                    });
                });

                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);


                    // The order update, the paid flag and all payment records commit together, or
                    // none of them do.
                    OrderService.UpdateThirdPartyOrder(takeoutCOrder);
                    OrderService.UpdateTakeawayIsPay(tDto);
                    newTakeaway = tDto;
                    priceRecords.ForEach(it => OrderService.AddOrderPriceRecord(it));

                    TransConn.Close();
                    conn.Complete();
                }

                return takeoutCOrder;
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("TakeawayThirdPartyCheckout: " + ex.Message);
                return null;
            }
        }
        #endregion

        #region 快餐，下单不结账
        /// <summary>
        /// 快餐，下单不结账
        /// </summary>
        /// <param name="newOrderList"></param>
        /// <returns></returns>
        public static BaseDto<KcCOrderInfoDTO> OrderKitchenOnly(List<OrderGoodDTO> newOrderList, string finalPrice, List<HistoryGoodDTOViewModel> currentGoods, string Lsh, ref SnacksDto newSnack)
        {
            // Places a snack order without taking payment. The snack row is stored with Is_pay 0,
            // and no checkout fields or price records are written. Stock sync and the kitchen
            // notice follow the commit.
            try
            {
                var waiterGiveGoods = currentGoods.FindAll(it => it.IsGive);
                // The value of free dishes comes from GoodsDataService. It is 0 when no item is
                // flagged IsGive.
                var giveDiscount = waiterGiveGoods.Any() ? GoodsDataService.CalculateTotalPrice(waiterGiveGoods) : 0;

                var snackOrder = new KcCOrderInfoDTO
                {
                    CashierId = SystemValue.LoginAdminerId,
                    StaffId = SystemValue.LoginAdminerId,
                    Order_From = "pc",
                    OrderType = "c_snack",
                    SN = OrderService.GenerateSn(),
                    TotalPrice = finalPrice,
                    Vcode = OrderService.GenerateVcode(),
                    GiveDiscount = giveDiscount
                };
                // The serial rule matches OrderKitchenCheckout: Serial_code is "0" unless Lsh has
                // a value.
                var i = OrderService.GetASnackSerial(Lsh);
                var snack = new SnacksDto
                {
                    From = "pc",
                    Is_pay = 0,
                    Serial = i,
                    Serial_code = string.IsNullOrEmpty(Lsh) ? "0" : i.ToString(),
                };

                var goodsIds = new List<int>();
                List<int> ids;
                // Insert order: order row, dishes linked to the new OrderId, then the snack row.
                // OrderId must be set by AddKcOrder before the dishes are linked.
                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);


                    OrderService.AddKcOrder(snackOrder);
                    newOrderList.ForEach(it => it.OrderId = snackOrder.OrderId);
                    ids = OrderService.AddOrderGoods(newOrderList);
                    goodsIds = newOrderList.Select(p => int.Parse(p.Id)).ToList();
                    snack.Order_id = int.Parse(snackOrder.OrderId);
                    OrderService.AddSnack(snack);
                    newSnack = snack;

                    TransConn.Close();
                    conn.Complete();
                }

                if (ids != null && ids.Any())
                {
                    CommonServices.GoodsSaleSync(ids);
                }

                // The ids sent to the kitchen are the parsed Id values of the submitted dishes.
                CommonServices.KitchenAndPass(snackOrder.OrderId, goodsIds, snack.Serial.ToString());

                return new BaseDto<KcCOrderInfoDTO>() { Result = snackOrder, IsSuccess = true };
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("OrderKitchen: " + ex.Message);
                return new BaseDto<KcCOrderInfoDTO>() { Result = null, IsSuccess = false, Message = ex.Message };
            }
        }
        #endregion

        #region 保存外卖点菜信息，写入体溢单
        /// <summary>
        /// 保存外卖点菜信息，写入体溢单
        /// </summary>
        /// <param name="newOrderList"></param>
        /// <returns></returns>
        public static BaseDto<KcCOrderInfoDTO> TakeawayOrderKitchen(List<OrderGoodDTO> newOrderList, string finalPrice, List<HistoryGoodDTOViewModel> currentGoods, TakeAwayOrderDTO kcDto)
        {
            try
            {
                // Saves a takeaway order with its dishes and takeaway row, without payment. Unlike
                // the snack flows, it sends no kitchen notice and uses PhpGoodsSaleSync for stock.
                var waiterReqGiveGoodses = currentGoods.FindAll(it => it.IsGive);
                var giveDiscount = waiterReqGiveGoodses.Any() ? GoodsDataService.CalculateTotalPrice(waiterReqGiveGoodses) : 0;

                var snackOrder = new KcCOrderInfoDTO
                {
                    CashierId = SystemValue.LoginAdminerId,
                    StaffId = SystemValue.LoginAdminerId,
                    Order_From = "pc",
                    OrderType = "c_takeaway",
                    SN = OrderService.GenerateSn(),
                    TotalPrice = finalPrice,
                    Vcode = OrderService.GenerateVcode(),
                    GiveDiscount = giveDiscount
                };

                var goodsIds = new List<int>();
                List<int> ids;
                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);


                    OrderService.AddKcOrder(snackOrder);
                    newOrderList.ForEach(it => it.OrderId = snackOrder.OrderId);
                    ids = OrderService.AddOrderGoods(newOrderList);
                    goodsIds = newOrderList.Select(p => int.Parse(p.Id)).ToList();

                    // The caller's kcDto is changed: it gets the new order id before AddTakeaway,
                    // and keeps it after the method returns.
                    kcDto.Order_Id = snackOrder.OrderId;
                    OrderService.AddTakeaway(kcDto);

                    TransConn.Close();
                    conn.Complete();
                }

                if (ids != null && ids.Any())
                {
                    // Calls the PHP sale-sync endpoint with cancel "0", not the cloud
                    // GoodsSaleSync used by the snack flows.
                    CommonServices.PhpGoodsSaleSync(ids, "0");
                }

                return new BaseDto<KcCOrderInfoDTO>() { Result = snackOrder, IsSuccess = true };
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("OrderKitchen: " + ex.Message);
                return new BaseDto<KcCOrderInfoDTO>() { Result = null, IsSuccess = false, Message = ex.Message };
            }
        }
        #endregion

        #region 向PC设备推送消息
        /// <summary>
        /// Queues the same kitchen-out message once for each pass-dish client. A null or empty
        /// client list writes nothing.
        /// </summary>
        public static void WriteKitchenOutMsg(KitchenOutSendMsgDto kitchenMsgDto)
        {
            // Each tuple gives ip, port, device id and software type, in that order.
            var passDishClients = OrderService.GetPassDishClientInfos();

            if (passDishClients != null && passDishClients.Any())
            {
                // One DTO instance is reused: its address fields are overwritten before each
                // AddKitchenOutMsg. After the loop it holds the last client's values.
                foreach (var it in passDishClients)
                {
                    kitchenMsgDto.Ip = it.Item1;
                    kitchenMsgDto.Port = it.Item2;
                    kitchenMsgDto.DeviceSid = it.Item3;
                    kitchenMsgDto.SoftType = it.Item4;
                    OrderService.AddKitchenOutMsg(kitchenMsgDto);
                }
            }
        }
        #endregion

        #region 保存外卖点菜结账
        /// <summary>
        /// 保存外卖点菜结账
        /// </summary>
        /// <param name="newOrderList"></param>
        /// <returns></returns>
        public static BaseDto<KcCOrderInfoDTO> TakeawayOrderKitchenCheckout(List<OrderGoodDTO> newOrderList, string totalPrice, string realPrice, List<HistoryGoodDTOViewModel> currentGoods, TakeAwayOrderDTO tDto)
        {
            try
            {
                // Creates a takeaway order and checks it out in cash in one transaction, then
                // syncs stock through the PHP endpoint. No StaffId is set here, unlike the snack
                // checkout.
                var waiterGiveGoods = currentGoods.FindAll(it => it.IsGive);
                var giveDiscount = waiterGiveGoods.Any() ? GoodsDataService.CalculateTotalPrice(waiterGiveGoods) : 0;

                var snackOrder = new KcCOrderInfoDTO
                {
                    CashierId = SystemValue.LoginAdminerId,
                    Order_From = "pc",
                    OrderType = "c_takeaway",
                    SN = OrderService.GenerateSn(),
                    TotalPrice = totalPrice,
                    Vcode = OrderService.GenerateVcode(),
                    GiveDiscount = giveDiscount
                };

                // Needs TotalPrice set first. It fills CheckType and FuckPrice, which the price
                // record below reads.
                CommonServices.PrepareCheckoutParams(snackOrder, realPrice, currentGoods);

                // OrderId is set inside the transaction from the new takeaway's Order_Id.
                var priceRecord = new OrderPriceRecord
                {
                    PayType = snackOrder.CheckType,
                    PaymentId = 1,
                    IsSyn = 0,
                    Value = snackOrder.FuckPrice,
                    Action = "checkout",
                    Created = 0,
                    Table = "c_takeaway",
                    PrimaryId = 0,
                    Log = "",
                    CashierId = snackOrder.CashierId,
                    IsDelete = 0,
                    RefundNum = 0
                };

                var goodsIds = new List<int>();
                List<int> ids;
                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);


                    OrderService.AddKcOrder(snackOrder);
                    newOrderList.ForEach(it => it.OrderId = snackOrder.OrderId);
                    ids = OrderService.AddOrderGoods(newOrderList);
                    goodsIds = newOrderList.Select(p => int.Parse(p.Id)).ToList();

                    // tDto is the caller's object. It gets the new order id and keeps it after
                    // return.
                    tDto.Order_Id = snackOrder.OrderId;
                    OrderService.AddTakeaway(tDto);

                    // The order is inserted first and then updated in the same scope, so the
                    // checkout fields from PrepareCheckoutParams are written by UpdateKcOrder.
                    OrderService.UpdateKcOrder(snackOrder);
                    // Order_Id was copied from snackOrder.OrderId two lines above. int.Parse
                    // throws if that id is not numeric.
                    priceRecord.OrderId = int.Parse(tDto.Order_Id);
                    OrderService.AddOrderPriceRecord(priceRecord);

                    TransConn.Close();
                    conn.Complete();
                }

                if (ids != null && ids.Any())
                {
                    // Stock sync runs only after commit and only when AddOrderGoods returned ids.
                    CommonServices.PhpGoodsSaleSync(ids, "0");
                }

                return new BaseDto<KcCOrderInfoDTO>() { Result = snackOrder, IsSuccess = true };
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("OrderKitchen: " + ex.Message);
                return new BaseDto<KcCOrderInfoDTO>() { Result = null, IsSuccess = false, Message = ex.Message };
            }
        }
        #endregion

        #region 保存外卖点菜结账
        /// <summary>
        /// 保存外卖点菜结账
        /// </summary>
        /// <param name="newOrderList"></param>
        /// <returns></returns>
        public static BaseDto<KcCOrderInfoDTO> ChangeTakeawayOrderGoodsCheckout(List<OrderGoodDTO> newOrderList, string finalPrice, string realPrice, List<HistoryGoodDTOViewModel> currentGoods, string orderId, decimal earnest, decimal refundEarnest, TakeAwayOrderDTO tDto)
        {
            try
            {
                // Adds dishes to an existing takeaway order and settles it in cash, with deposit
                // handling like ChangeOrderGoodsCheckout. It does not look up the SN.
                newOrderList.ForEach(it => it.OrderId = orderId);
                // orderId must be numeric; otherwise this throws before anything is written and
                // the catch returns a failure.
                var _orderId = int.Parse(orderId);
                var snackOrder = new KcCOrderInfoDTO
                {
                    OrderId = orderId,
                    TotalPrice = finalPrice,
                    Earnest = earnest,
                    RefundEarnest = refundEarnest
                };

                // Fills ChangePrice from the net deposit (earnest minus refundEarnest when earnest
                // is above 0).
                CommonServices.PrepareCheckoutParams(snackOrder, realPrice, currentGoods, earnest, refundEarnest);

                // The value follows the deposit rule: full FuckPrice with no deposit, 0 when a
                // refund is due, and otherwise FuckPrice minus earnest.
                var priceRecord = new OrderPriceRecord
                {
                    OrderId = _orderId,
                    PayType = snackOrder.CheckType,
                    PaymentId = 1,
                    IsSyn = 0,
                    Value = earnest <= decimal.Zero ? snackOrder.FuckPrice : refundEarnest > decimal.Zero ? decimal.Zero : snackOrder.FuckPrice - earnest,
                    Action = "checkout",
                    Created = 0,
                    Table = "c_takeaway",
                    PrimaryId = 0,
                    Log = "",
                    CashierId = SystemValue.LoginAdminerId,
                    IsDelete = 0,
                    RefundNum = 0
                };
                OrderPriceRecord refundPriceRecord = null;
                RefundRecord refundRecord = null;

                if (refundEarnest > decimal.Zero)
                {
                    // The refund record copies Created from the checkout record, which is 0.
                    refundPriceRecord = new OrderPriceRecord()
                    {
                        OrderId = _orderId,
                        PayType = snackOrder.CheckType,
                        PaymentId = 1,
                        IsSyn = 0,
                        Value = decimal.MinusOne * refundEarnest,
                        Action = "reservation_refund",
                        Created = priceRecord.Created,
                        Table = "c_takeaway",
                        PrimaryId = 0,
                        Log = "",
                        CashierId = SystemValue.LoginAdminerId,
                        IsDelete = 0,
                        RefundNum = 0
                    };
                    // Same cash refund of the excess deposit as in ChangeOrderGoodsCheckout, with
                    // Platform "c_takeaway".
                    refundRecord = new RefundRecord
                    {
                        User_id = int.Parse(SystemValue.MasterId),
                        Platform = "c_takeaway",
                        Platform_id = refundPriceRecord.OrderId,
                        Payment_type = "cash",
                        Money = refundEarnest,
                        Cancel_person_id = SystemValue.LoginAdminerId,
                        Refund_person_id = SystemValue.LoginAdminerId,
                        Active = 1,
                        Account_mark = refundEarnest.ToString() + "已通过 现金 退还给消费者，请在订单管理>>订单记录中查看详情",
                        Refund_reason = "订金大于收银，退款",
                        Processing_type = "proportion",
                        Refund_proportion = decimal.One * 100,
                        Operation_type = "checkout",
                        Order_type = "earnest_more_than",
                        Created = 0,
                        Updated = 0
                    };
                }


                var goodsIds = new List<int>();
                List<int> ids;
                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);

                    ids = OrderService.AddOrderGoods(newOrderList);
                    goodsIds = newOrderList.Select(p => int.Parse(p.Id)).ToList();

                    //修改订单信息点菜信息
                    OrderService.UpdateKcOrder(snackOrder);
                    // tDto is passed on exactly as the caller supplied it. The method sets no
                    // field on it.
                    OrderService.UpdateTakeawayIsPay(tDto);
                    OrderService.AddOrderPriceRecord(priceRecord);
                    // Both refund objects exist whenever this condition is true, because they were
                    // built under the same test.
                    if (refundEarnest > decimal.Zero)
                    {
                        OrderService.AddOrderPriceRecord(refundPriceRecord);
                        OrderService.AddRefundRecord(refundRecord);
                    }

                    TransConn.Close();
                    conn.Complete();
                }

                if (ids != null && ids.Any())
                {
                    // This flow calls the cloud GoodsSaleSync, while new takeaway orders use
                    // PhpGoodsSaleSync.
                    CommonServices.GoodsSaleSync(ids);
                }

                return new BaseDto<KcCOrderInfoDTO>() { IsSuccess = true, Result = snackOrder };
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("OrderKitchen: " + ex.Message);
                return new BaseDto<KcCOrderInfoDTO>() { IsSuccess = false, Result = null, Message = ex.Message };
            }
        }
        #endregion

        #region 第三方外卖下单
        /// <summary>
        /// 第三方外卖下单
        /// </summary>
        /// <param name="newOrderList"></param>
        /// <returns></returns>
        public static BaseDto<KcCOrderInfoDTO> ThirdPartyOrder(KcCOrderInfoDTO takeoutCOrder, TakeAwayOrderDTO takeawayDto, List<OrderGoodDTO> newOrderList, List<OrderPriceRecord> priceRecords)
        {
            try
            {
                // Stores a third-party takeaway order from objects the caller already built. Its
                // dishes are linked to the new order id and a takeaway row is added, all in one
                // transaction.
                var goodsIds = new List<int>();
                List<int> ids;
                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);

                    OrderService.AddThirdpartyCOrder(takeoutCOrder);
                    newOrderList.ForEach(it => it.OrderId = takeoutCOrder.OrderId);
                    // Calls the two-argument AddOrderGoods overload with true, which the other
                    // flows in this class do not use.
                    ids = OrderService.AddOrderGoods(newOrderList, true);
                    goodsIds = newOrderList.Select(p => int.Parse(p.Id)).ToList();

                    // takeawayDto is the caller's object and keeps the new order id.
                    takeawayDto.Order_Id = takeoutCOrder.OrderId;
                    OrderService.AddThirdpartyTakeaway(takeawayDto);

                    TransConn.Close();
                    conn.Complete();
                }

                if (ids != null && ids.Any())
                {
                    // Stock is synced through the PHP endpoint after commit.
                    CommonServices.PhpGoodsSaleSync(ids, "0");
                }

                return new BaseDto<KcCOrderInfoDTO>() { Result = takeoutCOrder, IsSuccess = true };
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("OrderKitchen: " + ex.Message);
                return new BaseDto<KcCOrderInfoDTO>() { Result = null, IsSuccess = false, Message = ex.Message };
            }
        }
        #endregion

        #region 及时雨下单
        /// <summary>
        /// 及时雨下单
        /// </summary>
        /// <param name="newOrderList"></param>
        /// <returns></returns>
        public static BaseDto<KcCOrderInfoDTO> ThirdPartyOrderAudit(KcCOrderInfoDTO takeoutCOrder, TakeAwayOrderDTO takeawayDto, List<OrderGoodsAuditDto> newOrderList, List<OrderPriceRecord> priceRecords)
        {
            try
            {
                // Stores a third-party order with audit dishes. There is no stock sync and no
                // kitchen notice afterwards.
                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);

                    OrderService.AddThirdpartyCOrder(takeoutCOrder);
                    // Audit dishes take an integer order id. OrderId must parse as an int after
                    // AddThirdpartyCOrder.
                    newOrderList.ForEach(it => it.Order_id = int.Parse(takeoutCOrder.OrderId));
                    // The audit insert writes all audit rows inside the same scope as the order
                    // and takeaway rows.
                    OrderService.AddOrderGoods_Audit(newOrderList);

                    takeawayDto.Order_Id = takeoutCOrder.OrderId;
                    OrderService.AddThirdpartyTakeaway(takeawayDto);

                    TransConn.Close();
                    conn.Complete();
                }

                return new BaseDto<KcCOrderInfoDTO>() { Result = takeoutCOrder, IsSuccess = true };
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("OrderKitchen: " + ex.Message);
                return new BaseDto<KcCOrderInfoDTO>() { Result = null, IsSuccess = false, Message = ex.Message };
            }
        }
        #endregion


        /// <summary>
        /// 计算非赠送菜品的总价
        /// </summary>
        /// <param name="currentGoods"></param>
        /// <returns></returns>
        public static double CalNonGiveTotalMoney(List<HistoryGoodDTOViewModel> currentGoods)
        {
            // Sums price times quantity over items not flagged IsGive. Weighed items ("is_weight")
            // use Weight, and an empty weight counts as 0. Example: 12.5 x 2 plus a weighed 30 x
            // 0.5 gives 40.
            return currentGoods.Where(s => s.IsGive == false).Sum(
                    item => double.Parse(item.Price) * double.Parse(
                        item.Goods_type == "is_weight" ?
                            string.IsNullOrEmpty(item.Weight) ? "0" : item.Weight : item.Number));
        }

        /// <summary>
        /// 计算菜品总价
        /// </summary>
        /// <param name="currentGoods"></param>
        /// <returns></returns>
        public static double CalTotalMoney(List<HistoryGoodDTOViewModel> currentGoods)
        {
            // Same sum as CalNonGiveTotalMoney: free items are left out, and weighed items use
            // Weight, or 0 when it is empty.
            return currentGoods.Where(s => s.IsGive == false).Sum(
                  item => double.Parse(item.Price) * double.Parse(
                      item.Goods_type == "is_weight" ?
                          string.IsNullOrEmpty(item.Weight) ? "0" : item.Weight : item.Number));
        }

        public static decimal CalTotalMoney(List<COrderGoodsDTO> currentGoods)
        {
            // Decimal version over order-goods items. There is no IsGive filter, so every item
            // counts. Count items use GoodsNum and weighed items use Weight.
            return currentGoods.Sum(
                     item => decimal.Parse(item.COrderGoodsItems.Price)
                         * decimal.Parse(item.COrderGoodsItems.Goods_type == "is_weight" ? string.IsNullOrEmpty(item.COrderGoodsItems.Weight) ? "0" : item.COrderGoodsItems.Weight : item.COrderGoodsItems.GoodsNum));
        }

        #region 计算实付现金额
        /// <summary>
        /// 计算实付现金额
        /// </summary>
        /// <returns></returns>
        public static decimal CalcRoundPrice(string totalPrice)
        {
            // Throws FormatException when totalPrice is not a decimal. Callers inside try blocks
            // catch it.
            decimal price = decimal.Parse(totalPrice);
            return CalcRoundPrice(price);
        }

        public static decimal CalcRoundPrice(decimal price)
        {
            // Loads the store's rounding settings on every call, and asks again if CountType or
            // CountUnit is still empty afterwards.
            UserService.GetCountSetting();
            if (string.IsNullOrEmpty(SystemValue.CountType) || string.IsNullOrEmpty(SystemValue.CountUnit))
            {
                UserService.GetCountSetting();
            }
            //进行取整
            if (SystemValue.CountType.ToLower() == "round")
            {
                // Rounding with midpoints going away from zero: 12.345 with FixCount 2 gives
                // 12.35, and 12.25 with FixCount 1 gives 12.3.
                return Math.Round(price, SystemValue.FixCount, MidpointRounding.AwayFromZero);
            }
            else if (SystemValue.CountType.ToLower() == "ceil")
            {
                // Rounds up to FixCount decimals: 12.31 with FixCount 1 gives 12.4.
                return CalcCeiling(price, SystemValue.FixCount);
            }
            else if (SystemValue.CountType.ToLower() == "floor")
            {
                // Cuts the number to FixCount decimals without rounding: 12.39 with FixCount 1
                // gives 12.3.
                return CalcFloor(price, SystemValue.FixCount);
            }
            // Any other CountType leaves the price unchanged.
            return price;
        }

        /// <summary>
        /// 向上舍入，入分保留位数。
        /// 比如：123.45，保留1位，值为123.5；保留2位，值为123.45；
        /// 数值本身不会改变。
        /// </summary>
        /// <param name="number">输入的数字</param>
        /// <param name="count">四舍五入后保留小数点位数</param>
        /// <returns></returns>
        public static decimal CalcCeiling(decimal number, int count)
        {
            try
            {
                // A count of zero or less goes to Math.Ceiling, so the result is a whole number.
                if (count > 0)
                {
                    // Math.Round without a mode rounds midpoints to even. The check on the next
                    // line lifts any result that came out below the input.
                    var result = Math.Round(number, count);
                    // When rounding went down, one unit of the last kept decimal is added. 123.44
                    // with count 1 rounds to 123.4, which is below, so 0.1 is added to give 123.5.
                    // A value already at or above the input is returned as is.
                    return result >= number ? result : result + decimal.One / (decimal)Math.Pow(10, count);
                }
                else
                {
                    // Example: 12.01 becomes 13.
                    return Math.Ceiling(number);
                }
            }
            catch (Exception)
            {
                // Math.Round throws when count is greater than 28. The number is then returned
                // unrounded.
                return number;
            }
        }

        /// <summary>
        /// 截断，后面的数值舍弃，不是四舍五入和加1处理
        /// </summary>
        /// <param name="number"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private static decimal CalcFloor(decimal number, int count)
        {
            try
            {
                // With zero decimals, Math.Floor is used, so negative values go down: -1.5 becomes
                // -2.
                if (count == 0)
                {
                    return Math.Floor(number);
                }

                // Cuts the decimal's string form to count digits after the point. "123.456" with
                // count 2 gives "123.45".
                var price = number.ToString();
                var index = price.IndexOf('.');
                if (index == -1) return number;
                // The index after the point plus count digits. For "123.456", index 3 and count 2
                // give k 6.
                var k = index + count + 1;
                // Clamped so that a value with fewer digits than count is kept whole: "1.5" with
                // count 3 stays "1.5".
                k = price.Length < k ? price.Length : k;
                string p = price.Substring(0, k);
                return decimal.Parse(p);
            }
            catch (Exception)
            {
                // Any parse or substring error returns the input unchanged.
                return number;
            }
        }

        /// <summary>
        /// 计算赠送菜品金额
        /// </summary>
        /// <param name="currentGoods"></param>
        /// <returns></returns>
        public static decimal CalcGiveDiscount(List<HistoryGoodDTOViewModel> currentGoods)
        {
            // Adds up the value of dishes flagged IsGive, using price times Weight for weighed
            // items and price times Number for the rest. It returns 0 when there are none.
            var giveGoods = currentGoods.FindAll(it => it.IsGive);
            if (giveGoods.Any())
            {
                // The sum is done in double and formatted to two decimals before conversion: items
                // at 12.5 x 3 give "37.50", which becomes 37.50.
                var total = giveGoods.Sum(
                    item => double.Parse(item.Price) * double.Parse(
                        item.Goods_type == "is_weight" ?
                            string.IsNullOrEmpty(item.Weight) ? "0" : item.Weight : item.Number)).ToString("F2");

                return decimal.Parse(total);
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// 拼装打印菜品列表
        /// </summary>
        /// <param name="currentGoods"></param>
        /// <returns></returns>
        public static List<OrderGoods> GetPrintOrderGoods(List<HistoryGoodDTOViewModel> currentGoods, string orderId)
        {
            // Turns view-model dishes into print DTOs, one OrderGoods per item in input order,
            // with every line tagged with orderId. Number and Price must parse, or the exception
            // reaches the caller.
            var currentGoodsDto = new List<OrderGoods>();
            currentGoods.ForEach(it =>
            {
                var goodsChoose = new List<GoodsComponentChoose>();
                // Set-menu components are copied with Price 0, so a component line adds nothing to
                // the printed amount.
                if (it.ChooseGoodsDetail != null)
                {
                    it.ChooseGoodsDetail.ForEach(
                        s =>
                        {
                            goodsChoose.Add(new GoodsComponentChoose
                            {
                                CategoryId = s.CategoryID,
                                GoodsId = s.Id,
                                GoodsName = s.Name,
                                Unit = s.Unit,
                                Number = s.Count,
                                Price = 0,
                                CategoryName = s.CategoryName
                            });
                        });
                }

                // An empty Weight becomes 0. Number is parsed as an int, so a value such as "1.5"
                // throws here.
                currentGoodsDto.Add(new OrderGoods()
                {
                    Id = it.Id,
                    GoodsId = it.GoodId,
                    CategoryId = it.CategoryId.ToString(),
                    CategoryName = it.CategoryName,
                    GoodsName = it.Name,
                    Unit = it.Unit,
                    Weight = string.IsNullOrEmpty(it.Weight) ? 0 : decimal.Parse(it.Weight),
                    Number = int.Parse(it.Number),
                    Price = decimal.Parse(it.Price),
                    OrderId = orderId,
                    Action = it.Action,
                    IsAlertPrice = it.AlterPrice,
                    GoodType = it.Goods_type,
                    IsGive = it.IsGive,
                    IsNotHistory = it.IsNotHistory,
                    Mark = it.Mark,
                    OperateStaffId = it.OperateStaffId,
                    ChooseDetail = goodsChoose,
                    IsPrintKitchen = it.IsPrintKitchen
                });
            });
            return currentGoodsDto;
        }

        /// <summary>
        /// 拼装打印菜品列表
        /// </summary>
        /// <param name="currentGoods"></param>
        /// <returns></returns>
        public static List<OrderGoods> GetPrintOrderGoods(List<HistoryGoodDTO> currentGoods, string orderId)
        {
            // Same mapping for history dishes. It also copies KitchenSort, IsDelete, JoinStore and
            // CustomPrice (as MemberPrice).
            var currentGoodsDto = new List<OrderGoods>();
            currentGoods.ForEach(it =>
            {
                var goodsChoose = new List<GoodsComponentChoose>();
                if (it.ChooseGoodsDetail != null)
                {
                    it.ChooseGoodsDetail.ForEach(
                        s =>
                        {
                            goodsChoose.Add(new GoodsComponentChoose
                            {
                                CategoryId = s.CategoryID,
                                GoodsId = s.Id,
                                GoodsName = s.Name,
                                Unit = s.Unit,
                                Number = s.Count,
                                Price = 0,
                                CategoryName = s.CategoryName
                            });
                        });
                }

                // MemberPrice takes the item's CustomPrice. Components were added above with Price
                // 0.
                currentGoodsDto.Add(new OrderGoods()
                {
                    Id = it.Id,
                    GoodsId = it.GoodId,
                    CategoryId = it.CategoryId.ToString(),
                    CategoryName = it.CategoryName,
                    KitchenSort = it.KitchenSort,
                    GoodsName = it.Name,
                    Unit = it.Unit,
                    Weight = string.IsNullOrEmpty(it.Weight) ? 0 : decimal.Parse(it.Weight),
                    Number = int.Parse(it.Number),
                    Price = decimal.Parse(it.Price),
                    OrderId = orderId,
                    Action = it.Action,
                    IsAlertPrice = it.AlterPrice,
                    GoodType = it.Goods_type,
                    IsGive = it.IsGive,
                    IsDelete = it.IsDelete,
                    IsNotHistory = it.IsNotHistory,
                    Mark = it.Mark,
                    OperateStaffId = it.OperateStaffId,
                    ChooseDetail = goodsChoose,
                    JoinStore = it.JoinStore,
                    MemberPrice = it.CustomPrice,
                    IsPrintKitchen = it.IsPrintKitchen
                });
            });
            return currentGoodsDto;
        }

        /// <summary>
        /// 拼装打印菜品列表
        /// </summary>
        /// <param name="currentGoods"></param>
        /// <returns></returns>
        public static List<OrderGoods> GetPrintOrderGoods(List<OrderGoodDTO> currentGoods, string orderId, string from = "window")
        {
            // Maps order dishes to print DTOs. String flags are turned into booleans, and from is
            // stored as OperateFrom ("window" by default).
            var currentGoodsDto = new List<OrderGoods>();
            currentGoods.ForEach(it =>
            {
                var goodsChoose = new List<GoodsComponentChoose>();
                if (it.ChooseGoodsDetail != null)
                {
                    foreach (var choose in it.ChooseGoodsDetail)
                    {
                        // A component is marked IsChoose when some entry in Chooses has the same
                        // Id. A null Chooses leaves every component unchosen.
                        var isChoose = false;
                        if (it.Chooses != null)
                        {
                            if (it.Chooses.Any(p => p.Id == choose.Id)) { isChoose = true; }
                        }

                        goodsChoose.Add(new GoodsComponentChoose
                        {
                            CategoryId = choose.CategoryID,
                            GoodsId = choose.Id,
                            GoodsName = choose.Name,
                            Unit = choose.Unit,
                            Number = choose.Count,
                            Price = 0,
                            CategoryName = choose.CategoryName,
                            IsChoose = isChoose
                        });
                    }
                }

                // AlertPrice and IsGive count as true only for the exact string "1". Any other
                // value, including null, gives false.
                currentGoodsDto.Add(new OrderGoods()
                {
                    Id = it.Id,
                    GoodsId = it.GoodsId,
                    CategoryId = it.CategoryId.ToString(),
                    CategoryName = it.CategoryName,
                    KitchenSort = it.KitchenSort,
                    GoodsName = it.GoodsName,
                    Unit = it.Unit,
                    Weight = string.IsNullOrEmpty(it.Weight) ? 0 : decimal.Parse(it.Weight),
                    Number = int.Parse(it.Number),
                    Price = decimal.Parse(it.Price),
                    OrderId = orderId,
                    Action = it.Action,
                    IsAlertPrice = it.AlertPrice == "1",
                    GoodType = it.GoodsType,
                    IsGive = it.IsGive == "1",
                    IsNotHistory = it.IsNotHistory,
                    Mark = it.Mark,
                    OperateStaffId = it.OperateStaffId,
                    ChooseDetail = goodsChoose,
                    RetailNumber = it.RetailNumber,
                    KindsId = it.KindsId,
                    OperateUserId = it.OperateUserId,
                    OperateRemark = it.OperateRemark,
                    Reminder_Status = it.Reminder_Status,
                    OperateFrom = from,
                    JoinStore = it.JoinStore,
                    IsPrintKitchen = it.IsPrintKitchen
                });
            });
            return currentGoodsDto;
        }

        /// <summary>
        /// 记录支付记录
        /// </summary>
        /// <param name="paymentRecord"></param>
        /// <returns></returns>
        public static bool AddPaymentRecord(PaymentRecordDto paymentRecord)
        {
            // Inserts the payment record and a log entry keyed by "payment_vcode" in one
            // transaction. Any exception returns false without being logged.
            try
            {
                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);

                    OrderService.AddPaymentRecord(paymentRecord);

                    // Logs the request under a key made of the payment name and Vcode joined by an
                    // underscore. The two remaining arguments are empty strings.
                    OperationLogService.AddCLog($"{paymentRecord.Payment}_{paymentRecord.Vcode}", paymentRecord.Request, "", "");

                    TransConn.Close();
                    conn.Complete();
                }

                return true;
            }
            catch (Exception)
            {

                // A false result is all the caller gets; the exception itself is dropped.
                return false;
            }
        }

        /// <summary>
        /// 更新支付记录请求返回
        /// </summary>
        /// <returns></returns>
        public static bool UpdatePaymentRecordData(string vcode, string request, string response, string logKey = "")
        {
            // Stores the remote response on the payment record found by vcode. A log entry is
            // written in the same transaction only when logKey has a value.
            try
            {
                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);

                    OrderService.UpdatePaymentRecordData(vcode, response);

                    // With the default empty logKey, only the payment record is updated.
                    if (!string.IsNullOrEmpty(logKey))
                    {
                        OperationLogService.AddCLog(logKey, request, "", response);
                    }

                    TransConn.Close();
                    conn.Complete();
                }

                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// 更新支付记录请求返回
        /// </summary>
        /// <returns></returns>
        public static bool UpdatePaymentResponseAndStatus(string vcode, string request, string response, string status, string logKey = "")
        {
            // Like UpdatePaymentRecordData, but it also passes a new status to the payment record
            // update.
            try
            {
                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);

                    // Calls the three-argument overload, which takes the status as well as the
                    // response.
                    OrderService.UpdatePaymentRecordData(vcode, response, status);

                    if (!string.IsNullOrEmpty(logKey))
                    {
                        OperationLogService.AddCLog(logKey, request, "", response);
                    }

                    TransConn.Close();
                    conn.Complete();
                }

                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// 从云端查询并撤销会员支付
        /// </summary>
        /// <param name="paymentVcode"></param>
        /// <param name="info"></param>
        /// <param name="debugTimeout">调试超时时间</param>
        /// <returns></returns>
        public static bool MemberPayQueryAndRefund(string paymentVcode, out string info, int debugTimeout = 0)
        {
            try
            {
                // Asks the cloud whether the member payment with this Vcode went through, and
                // cancels it if so. info receives a message for the user, and true means the
                // payment is now settled as cancelled.
                var payQuery = new MemberAffairModel
                {
                    DeviceSid = ConfigManager.Instance.Config.GUID,
                    Token = SystemValue.Token,
                    Vcode = paymentVcode
                };
                var payQueryStr = SingleJsonConvertHelper.Instance.ConvertToString(payQuery);
                MemberPayQueryStatuses payStatus;
                string payMsg;
                // payStatus and payMsg are filled by the remote call. debugTimeout is passed
                // through unchanged.
                CheckoutRemoteService.MemberPayQuery(payQueryStr, out payStatus, out payMsg, debugTimeout);

                // Only a confirmed payment starts a cancel request. The cancel uses a body built
                // the same way as the query.
                if (payStatus == MemberPayQueryStatuses.PayOk)
                {
                    //取消支付
                    var payCancel = new MemberAffairModel
                    {
                        DeviceSid = ConfigManager.Instance.Config.GUID,
                        Token = SystemValue.Token,
                        Vcode = paymentVcode
                    };
                    var payCancelStr = SingleJsonConvertHelper.Instance.ConvertToString(payCancel);
                    RefundStatuses refundStatus = 0;
                    string refundMsg;
                    CheckoutRemoteService.MemberPayRefund(payCancelStr, out refundStatus, out refundMsg, debugTimeout);
                    // The local record is marked "cancel" only after the cloud confirms the
                    // refund.
                    if (refundStatus == RefundStatuses.RefundOk)
                    {
                        info = "退款成功";
                        OrderService.UpdatePaymentRecordStatus(paymentVcode, "cancel");
                        return true;
                    }
                    else if (refundStatus == RefundStatuses.RefundFailed)
                    {
                        // A failed refund leaves the local record as it was and returns false.
                        info = "退款失败";
                        return false;
                    }
                    else
                    {
                        // Any refund status other than ok or failed is reported as unknown and
                        // returns false, with no local change.
                        info = "退款状态未知";
                        return false;
                    }
                }
                else if (payStatus == MemberPayQueryStatuses.PayFailed)
                {
                    // The query itself failed, so the payment state is unknown. Nothing is changed
                    // locally.
                    info = "查询失败，请确保网络正常";
                    return false;
                }
                else
                {
                    // Every other query status counts as unpaid or already refunded. The record is
                    // marked "cancel" and true is returned.
                    info = "未支付或已退款";
                    OrderService.UpdatePaymentRecordStatus(paymentVcode, "cancel");
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions mark the local payment record "error" and return false with a network
                // message.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                OrderService.UpdatePaymentRecordStatus(paymentVcode, "error");
                info = "查询失败，网络异常";
                return false;
            }
        }

        /// <summary>
        /// 从云端查询并撤销积分抵扣支付
        /// </summary>
        /// <param name="paymentVcode"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool PointDiscountQueryAndRefund(string paymentVcode, out string info, int debugTimeout = 0)
        {
            // Points version of MemberPayQueryAndRefund. Here PointUseFailed means nothing to
            // undo, and every other unexpected status counts as a failed query.
            try
            {
                var payQuery = new MemberAffairModel
                {
                    DeviceSid = ConfigManager.Instance.Config.GUID,
                    Token = SystemValue.Token,
                    Vcode = paymentVcode
                };
                var payQueryStr = SingleJsonConvertHelper.Instance.ConvertToString(payQuery);
                PointUseStatuses payStatus = 0;
                string payMsg;
                // Uses the _New points query. payMsg is filled but not checked here.
                CheckoutRemoteService.MemberPayPointUseQuery_New(payQueryStr, out payStatus, out payMsg, debugTimeout);
                // A successful points deduction is cancelled remotely. The local record changes
                // only when the cloud reports RefundOk.
                if (payStatus == PointUseStatuses.PointUseSuccess)
                {
                    //取消支付
                    var payCancel = new MemberAffairModel
                    {
                        DeviceSid = ConfigManager.Instance.Config.GUID,
                        Token = SystemValue.Token,
                        Vcode = paymentVcode
                    };
                    var payCancelStr = SingleJsonConvertHelper.Instance.ConvertToString(payCancel);
                    RefundStatuses refundStatus = 0;
                    string refundMsg;
                    CheckoutRemoteService.MemberPointUseCancel_New(payCancelStr, out refundStatus, out refundMsg, debugTimeout);
                    if (refundStatus == RefundStatuses.RefundOk)
                    {
                        info = "退积分成功";
                        OrderService.UpdatePaymentRecordStatus(paymentVcode, "cancel");
                        return true;
                    }
                    else if (refundStatus == RefundStatuses.RefundFailed)
                    {
                        info = "退积分失败";
                        return false;
                    }
                    else
                    {
                        info = "退积分状态未知";
                        return false;
                    }
                }
                else if (payStatus == PointUseStatuses.PointUseFailed)
                {
                    // No deduction was found, so the record is marked "cancel" and true is
                    // returned.
                    info = "未支付或已退积分";
                    OrderService.UpdatePaymentRecordStatus(paymentVcode, "cancel");
                    return true;
                }

                // Reached for every query status other than success or failure.
                info = "查询失败，请确保网络正常";
                return false;
            }
            catch (Exception ex)
            {
                // Same exception handling as the member payment version: the record is marked
                // "error" and the method returns false.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                OrderService.UpdatePaymentRecordStatus(paymentVcode, "error");
                info = "查询失败，网络异常";
                return false;
            }
        }

        public static void PhpOrderSync(string orderId)
        {
            // Runs on a background task and returns at once. The sync request is sent, and after a
            // 3 second wait it is sent a second time. Results are not checked.
            Task.Factory.StartNew(() =>
            {
                var url = UrlPathInfo.Instance.OrderSync;
                var param = string.Format("order_id={0}", orderId);
                HttpBaseHelper.Instance.GetRequestJObjectSync(url, param);
                // The pause blocks only the pool thread running this task.
                Thread.Sleep(3000);
                HttpBaseHelper.Instance.GetRequestJObjectSync(url, param);//执行第二次推送
            });
        }

        public static void PhpOperateLogSync(string orderId)
        {
            // Sends one background request to sync the order's operation log. The result is
            // ignored.
            Task.Factory.StartNew(() =>
            {
                var url = UrlPathInfo.Instance.SyncOrderOperateLog;
                var param = string.Format("order_id={0}", orderId);
                HttpBaseHelper.Instance.GetRequestJObjectSync(url, param);
            });
        }

        public static void PhpGoodsSaleSync(List<int> goodsId, string cancel = "0")
        {
            // Background request to the PHP sale-sync endpoint. The query string has the form
            // goods_id=[3,7]&cancel=0.
            Task.Factory.StartNew(() =>
            {
                var url = UrlPathInfo.Instance.GoodsSaleSync;
                // string.Join on an empty list gives "goods_id=[]".
                var param = string.Format("goods_id=[{0}]&cancel={1}", string.Join<int>(",", goodsId.ToArray()), cancel);
                HttpBaseHelper.Instance.GetRequestJObjectSync(url, param);
            });
        }

        public static void GoodsSaleSync(List<int> goodsIds, bool isCancel = false)
        {
            // Reads the current sale and remaining counts for the given dish ids on a background
            // task, then passes them to the cloud sync overload. A null list returns at once.
            if (goodsIds == null) return;
            var listGoods = new List<GoodSaleInfo>();
            Task.Factory.StartNew(() =>
            {
                // Callers in this class call this only with a non-empty list, so the IN clause is
                // never empty.
                var sql = string.Format("select goods_id,number,remain_number from f_c_goods_sale where goods_id in({0})", string.Join<int>(",", goodsIds));
                var data = MySqlHelper.ExecuteDataSet(sql);
                if (data != null && data.Tables != null && data.Tables.Count > 0)
                {
                    try
                    {
                        // number and remain_number must parse as ints. A parse error is logged,
                        // and the whole batch is skipped.
                        foreach (DataRow item in data.Tables[0].Rows)
                        {
                            listGoods.Add(new GoodSaleInfo()
                            {
                                Id = item["goods_id"].ToString(),
                                Number = int.Parse(item["number"].ToString()),
                                RemainNumber = int.Parse(item["remain_number"].ToString())
                            });
                        }

                        // The second overload starts its own task, so the cloud upload is a
                        // further background step.
                        if (listGoods.Any())
                        {
                            CommonServices.GoodsSaleSync(listGoods, isCancel);
                        }
                    }
                    catch (Exception ex)
                    {
                        SysLogsManager.Instance.AddError(ex, "GoodsSaleSync(List<int> goodsId, bool isCancel = false)", "");
                    }
                }
            });
        }

        public static void GoodsSaleSync(List<GoodSaleInfo> goodSaleList, bool isCancel = false)
        {
            // Uploads counted stock to the cloud in the background, or cancels it by id. On
            // success it saves the server ids it gets back into f_c_goods_sale. Every attempt is
            // logged with the request and response.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var goodsIds = new List<string>();
                    var dataStr = new StringBuilder();
                    // Cancel mode sends only the ids:
                    // {"user_id":..,"data":{"cancel":1,"ids":[1,2]}}. The ids are not quoted and
                    // not parsed.
                    if (isCancel)
                    {
                        dataStr.AppendFormat("{{\"user_id\":\"{0}\",\"data\":{{\"cancel\":1,\"ids\":[{1}]}}}}",
                            SystemValue.UserId, string.Join(",", goodSaleList.Select(p => p.Id)));
                    }
                    else
                    {
                        var str = new StringBuilder();
                        // Counts down so that a comma goes between objects but not after the last
                        // one. Three items give two commas.
                        var goodSalesCount = goodSaleList.Count;
                        foreach (var item in goodSaleList)
                        {
                            goodsIds.Add(item.Id);
                            str.AppendFormat("{{\"goods_id\":\"{0}\",\"user_id\":\"{1}\",\"sale_type\":\"count\",\"number\":\"{2}\",\"remain_number\":\"{3}\",\"is_serve\":0}}",
                                item.Id, SystemValue.MasterId, item.Number, item.RemainNumber);

                            // goodsIds collects the ids sent, so only matching entries in the
                            // reply are saved below.
                            goodSalesCount--;
                            if (goodSalesCount != 0)
                            {
                                str.Append(",");
                            }
                        }
                        dataStr.AppendFormat("{{\"user_id\":\"{0}\",\"data\":[{1}]}}", SystemValue.UserId, str.ToString());
                    }

                    // Form fields posted to the cloud. data holds the JSON text built above.
                    var postData = new Dictionary<string, string>();
                    postData.Add("token", SystemValue.Token);
                    postData.Add("device_sid", ConfigManager.Instance.Config.GUID);
                    postData.Add("data", dataStr.ToString());
                    postData.Add("debugtest", "0");
                    var typeStr = "goods_sale_sync";
                    var url = $"{GlobalConfig.Instance.CloudIp}{UrlPathInfo.Instance.ApiFCGoodsSaleSync}";
                    // A null response switches the log type to the error label.
                    var resultData = HttpHelper.GetResponseString(HttpHelper.CreatePostHttpResponse(url, postData));
                    if (resultData != null)
                    {
                        if (!isCancel)
                        {
                            // The reply is only read for uploads, not for cancels. It must parse
                            // as a list of SaleSyncData, or the catch logs the error.
                            var resultData2 = SingleJsonConvertHelper.Instance.ConvertToJson<BaseJsonData<List<SaleSyncData>>>(resultData);
                            if (resultData2.result && resultData2.data != null)
                            {
                                var sql = new StringBuilder();
                                var parameters = new List<MySqlParameter>();
                                var index = 0;
                                // One UPDATE per returned item whose GoodsId was sent. Parameter
                                // names get an index suffix, such as @serverId0 and @goodsId0, so
                                // that they stay unique within the batch.
                                foreach (var item in resultData2.data.Where(p => goodsIds.Contains(p.GoodsId)))
                                {
                                    // syn_time is written as the local DateTime.Now text; only
                                    // server_id and goods_id are passed as parameters.
                                    sql.AppendFormat("update f_c_goods_sale set server_id=@serverId{0},syn_time='{1}' where goods_id=@goodsId{0};",
                                        index, DateTime.Now);
                                    parameters.Add(new MySqlParameter("@serverId" + index, item.ServerId));
                                    parameters.Add(new MySqlParameter("@goodsId" + index, item.GoodsId));
                                    index++;
                                }
                                // All the updates run as one command.
                                var result = MySqlHelper.ExecuteNonQuery(sql.ToString(), parameters.ToArray());
                            }
                        }
                    }
                    else
                    {
                        // Marks the log entry as an error when no response came back.
                        typeStr = "goods_sale_sync_error";
                    }

                    var request = string.Format("{{\"token\":\"{0}\",\"device_sid\":\"{1}\",\"data\":{2}}},\"debugtest\":0}}",
                                    SystemValue.Token, ConfigManager.Instance.Config.GUID, dataStr);
                    // The log is written whether the call succeeded or not. A null response is
                    // stored as an empty string.
                    OperationLogService.AddCLog(typeStr, request, url, resultData ?? string.Empty);
                }
                catch (Exception ex)
                {
                    SysLogsManager.Instance.AddError(ex, "GoodsSaleSync（调用云端接口同步沽清数据）", "");
                }
            });
        }

        #region 插入会员预约点菜信息
        /// <summary>
        /// 插入会员预约点菜信息
        /// </summary>
        /// <param name="reserveId"></param>
        /// <param name="goodsList"></param>
        /// <returns></returns>
        public static bool InsertPreOrderFoods(string reserveId, List<HistoryGoodDTOViewModel> goodsList)
        {
            // Saves a reservation's dishes in one transaction. Dishes without components and
            // dishes with components (Has_Component 1) go to separate service calls. Any exception
            // returns false.
            try
            {
                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);

                    // Plain dishes are inserted only when there is at least one.
                    var products = goodsList.Where(p => p.Has_Component != 1);
                    if (products != null && products.Any())
                    {
                        ReservationService.InsertReserveProduct(reserveId, products.ToList());
                    }
                    // The component call is made even when the filtered list is empty.
                    ReservationService.InsertReserveComponentLog(reserveId, goodsList.Where(p => p.Has_Component == 1).ToList());

                    TransConn.Close();
                    conn.Complete();
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region 订单取消退金额
        /// <summary>
        /// 订单取消退改金额方法
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="platform"></param>
        public static void OrderCancelRefundEarnest(int orderId, string platform)
        {
            // Works out which id the refund record is linked to from the platform. Any platform
            // other than "c_snack" or "takeaway_order" returns with nothing done.
            var cOrPlatformId = 0; //外卖需要用takeaway_order的ID
            if (platform == "c_snack") //快餐
            {
                cOrPlatformId = OrderService.GetCSnackId(orderId);
            }
            else if (platform == "takeaway_order") //外卖
            {
                cOrPlatformId = OrderService.GetTakeawayId(orderId);
            }
            else
            {
                return;
            }

            var memberId = 0;


            // The lookups before the try are not caught, so an exception there reaches the caller.
            // An order without price records returns with nothing written.
            var priceRecords = PayRecordsService.GetPriceRecordInfo(orderId);
            if (!priceRecords.Any()) return;
            var list = new List<OrderPriceRecordInfo>();
            var listMember = new List<OrderPriceRecordInfo>();
            // The first record decides whether a member paid. With a member, cash (PaymentId 1)
            // and member payments (2, 5, 6) are refunded apart, and other payment ids are left
            // out.
            memberId = priceRecords[0].MemberId;
            if (memberId > 0)
            {
                // Example: records of 10 cash (1), 20 card (2) and 5 of PaymentId 3 for member 7
                // give a cash refund of 10 and a card refund of 20. The 5 is not refunded.
                list = priceRecords.FindAll(it => it.PaymentId == 1);
                listMember = priceRecords.FindAll(it => it.PaymentId == 2 || it.PaymentId == 5 || it.PaymentId == 6);
            }
            else
            {
                // Without a member, every record counts as cash, whatever its PaymentId.
                list = priceRecords;
            }
            OrderPriceRecord cashRefundPriceRecord = null;
            RefundRecord cashRefundRecord = null;
            OrderPriceRecord cardRefundPriceRecord = null;
            RefundRecord cardRefundRecord = null;
            if (list.Any())
            {
                // The refund total is the sum of Earnest over the chosen records.
                var cashTotal = decimal.Zero;
                list.ForEach(it =>
                {
                    cashTotal += it.Earnest;
                });

                // The refund is stored as a negative price record, -cashTotal, with table
                // "c_snacks" for both platforms.
                cashRefundPriceRecord = new OrderPriceRecord
                {
                    PayType = "cash",
                    PaymentId = 1,
                    OrderId = orderId,
                    IsSyn = 0,
                    Value = decimal.MinusOne * cashTotal,
                    Action = "reservation_refund",
                    Created = 0,
                    Table = "c_snacks",
                    PrimaryId = 0,
                    Log = "",
                    CashierId = SystemValue.LoginAdminerId,
                    IsDelete = 0,
                    RefundNum = 0
                };
                // The cash refund record is always stored with Order_type "c_snack", while
                // Platform follows the argument.
                cashRefundRecord = new RefundRecord()
                {
                    User_id = int.Parse(SystemValue.MasterId),
                    Platform = platform,
                    Platform_id = cOrPlatformId,
                    Payment_type = "cash",
                    Money = cashTotal,
                    Cancel_person_id = SystemValue.LoginAdminerId,
                    Refund_person_id = SystemValue.LoginAdminerId,
                    Active = 1,
                    Account_mark = "已通过 现金 退还给消费者",
                    Refund_reason = "订单取消时有订金",
                    Processing_type = "proportion",
                    Refund_proportion = decimal.One * 100,
                    Operation_type = "cancel",
                    Order_type = "c_snack",
                    Created = 0,
                    Updated = 0
                };
            }
            // The card refund applies only to member orders. It is built alongside the cash
            // refund, not instead of it.
            if (listMember.Any())
            {
                var cardTotal = decimal.Zero;
                listMember.ForEach(it =>
                {
                    cardTotal += it.Earnest;
                });

                cardRefundPriceRecord = new OrderPriceRecord
                {
                    PayType = "card",
                    PaymentId = 2,
                    OrderId = orderId,
                    IsSyn = 0,
                    Value = decimal.MinusOne * cardTotal,
                    Action = "reservation_refund",
                    Created = 0,
                    Table = "c_snacks",
                    PrimaryId = 0,
                    Log = "",
                    CashierId = SystemValue.LoginAdminerId,
                    IsDelete = 0,
                    RefundNum = 0
                };
                // Member details come from the first price record. Order_type here follows the
                // platform argument.
                cardRefundRecord = new RefundRecord()
                {
                    User_id = int.Parse(SystemValue.MasterId),
                    Platform = platform,
                    Platform_id = cOrPlatformId,
                    Payment_type = "card",
                    Money = cardTotal,
                    Cancel_person_id = SystemValue.LoginAdminerId,
                    Refund_person_id = SystemValue.LoginAdminerId,
                    Active = 1,
                    Account_number = priceRecords[0].MemberId.ToString(),
                    Account_name = priceRecords[0].MemberName,
                    Account_mobile = priceRecords[0].MemberMobile,
                    Account_mark = "已通过 会员卡 退还给消费者",
                    Refund_reason = "订单取消时有订金",
                    Processing_type = "proportion",
                    Refund_proportion = decimal.One * 100,
                    Operation_type = "cancel",
                    Order_type = platform,
                    Created = 0,
                    Updated = 0
                };
            }

            // The refunds and the price-record and sync updates commit together. An exception is
            // only written to the alert log, and the caller gets no result.
            try
            {
                using (var conn = new TransactionScope())
                {
                    CommonServices.TransConn = new MySqlConnection(_connStr);

                    if (cashRefundPriceRecord != null) { OrderService.AddOrderPriceRecord(cashRefundPriceRecord); }
                    if (cashRefundRecord != null) { OrderService.AddRefundRecord(cashRefundRecord); }
                    if (cardRefundPriceRecord != null) { OrderService.AddOrderPriceRecord(cardRefundPriceRecord); }
                    if (cardRefundRecord != null) { OrderService.AddRefundRecord(cardRefundRecord); }
                    // Runs even when neither refund was built, for example when a member order has
                    // no cash or member records.
                    PayRecordsService.UpdateOrderPriceRecord(orderId);
                    PayRecordsService.UpdateOrderSync(orderId);

                    TransConn.Close();
                    conn.Complete();
                }
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
            }
        }

        /// <summary>
        /// Builds the deposit-refund records for a checkout with the amount given, not summed from
        /// the records. At most one pair is returned: cash if the order has cash records, otherwise
        /// card. Outputs stay null when the platform is unknown or there are no records.
        /// </summary>
        private static void PreparePriceRecords(int orderId, string platform, decimal refundPrice, bool isSnack,
            out OrderPriceRecord cashRefundPriceRecord,
            out RefundRecord cashRefundRecord,
            out OrderPriceRecord cardRefundPriceRecord,
            out RefundRecord cardRefundRecord
            )
        {
            // All four outputs start as null, so every early return leaves them null, and callers
            // null-check each one.
            cashRefundPriceRecord = null;
            cashRefundRecord = null;
            cardRefundPriceRecord = null;
            cardRefundRecord = null;

            // Besides "c_snack", both "c_takeaway" and "takeaway_order" look up the takeaway id.
            var cOrPlatformId = 0; //外卖需要用takeaway_order的ID
            if (platform == "c_snack") //快餐
            {
                cOrPlatformId = OrderService.GetCSnackId(orderId);
            }
            else if (platform == "c_takeaway" || platform == "takeaway_order") //外卖
            {
                cOrPlatformId = OrderService.GetTakeawayId(orderId);
            }
            else
            {
                return;
            }

            var memberId = 0;


            // Payment history decides which kind of refund is written. An empty history returns
            // with all outputs null.
            var priceRecords = PayRecordsService.GetPriceRecordInfo(orderId);
            if (!priceRecords.Any()) return;
            var list = new List<OrderPriceRecordInfo>();
            var listMember = new List<OrderPriceRecordInfo>();
            memberId = priceRecords[0].MemberId;
            // Split as in OrderCancelRefundEarnest. With a member, only PaymentId 1 is cash, and
            // 2, 5 and 6 are member payments.
            if (memberId > 0)
            {
                list = priceRecords.FindAll(it => it.PaymentId == 1);
                listMember = priceRecords.FindAll(it => it.PaymentId == 2 || it.PaymentId == 5 || it.PaymentId == 6);
            }
            else
            {
                list = priceRecords;
            }


            // Cash wins whenever there is any cash record. A member order paid partly in cash and
            // partly by card gets only a cash refund of refundPrice.
            if (list.Any())
            {
                cashRefundPriceRecord = new OrderPriceRecord
                {
                    PayType = "cash",
                    PaymentId = 1,
                    OrderId = orderId,
                    IsSyn = 0,
                    Value = decimal.MinusOne * refundPrice,
                    Action = "reservation_refund",
                    Created = 0,
                    Table = isSnack ? "c_snacks" : "c_takeaway",
                    PrimaryId = 0,
                    Log = "",
                    CashierId = SystemValue.LoginAdminerId,
                    IsDelete = 0,
                    RefundNum = 0
                };
                cashRefundRecord = new RefundRecord()
                {
                    User_id = int.Parse(SystemValue.MasterId),
                    Platform = platform,
                    Platform_id = cOrPlatformId,
                    Payment_type = "cash",
                    Money = refundPrice,
                    Cancel_person_id = SystemValue.LoginAdminerId,
                    Refund_person_id = SystemValue.LoginAdminerId,
                    Active = 1,
                    Account_mark = "已通过 现金 退还给消费者",
                    Refund_reason = "订单结账时有订金",
                    Processing_type = "proportion",
                    Refund_proportion = decimal.One * 100,
                    Operation_type = "cancel",
                    Order_type = "c_snack",
                    Created = 0,
                    Updated = 0
                };
            }
            else if (listMember.Any())
            {
                // Card refund only when there is no cash record. The table follows isSnack, and
                // the member details come from the first price record.
                cardRefundPriceRecord = new OrderPriceRecord
                {
                    PayType = "card",
                    PaymentId = 2,
                    OrderId = orderId,
                    IsSyn = 0,
                    Value = decimal.MinusOne * refundPrice,
                    Action = "reservation_refund",
                    Created = 0,
                    Table = isSnack ? "c_snacks" : "c_takeaway",
                    PrimaryId = 0,
                    Log = "",
                    CashierId = SystemValue.LoginAdminerId,
                    IsDelete = 0,
                    RefundNum = 0
                };
                // This card record's Order_type follows the platform, while the cash record always
                // says "c_snack".
                cardRefundRecord = new RefundRecord()
                {
                    User_id = int.Parse(SystemValue.MasterId),
                    Platform = platform,
                    Platform_id = cOrPlatformId,
                    Payment_type = "card",
                    Money = refundPrice,
                    Cancel_person_id = SystemValue.LoginAdminerId,
                    Refund_person_id = SystemValue.LoginAdminerId,
                    Active = 1,
                    Account_number = priceRecords[0].MemberId.ToString(),
                    Account_name = priceRecords[0].MemberName,
                    Account_mobile = priceRecords[0].MemberMobile,
                    Account_mark = "已通过 会员卡 退还给消费者",
                    Refund_reason = "订单结账时有订金",
                    Processing_type = "proportion",
                    Refund_proportion = decimal.One * 100,
                    Operation_type = "cancel",
                    Order_type = platform,
                    Created = 0,
                    Updated = 0
                };
            }
        }
        #endregion

        #region 出品单
        /// <summary>
        /// 下单外卖后及时通知后厨
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="serial"></param>
        public static void KitchenAndPass(string orderId, List<int> orderGoodsIds, string serial = "", string action = "order")
        {
            try
            {
                // Sends the kitchen notice on a background task. The catch covers only starting
                // the task: a failure inside the request happens on the pool thread and is not
                // seen here.
                Task.Factory.StartNew(() =>
                {
                    // The endpoint path is joined onto the configured base URL.
                    var url = $"{UrlPathInfo.Instance.UrlBasePath}kitchen_product/KitchenOutSet/printSharpSocketSend";
                    // Placeholders are filled out of order ({3} is action). Example:
                    // order_id=12&action=order&goods_ids=[5,6]&serial=8.
                    var param = string.Format("order_id={0}&action={3}&goods_ids={1}&serial={2}", orderId,
                        "[" + string.Join<int>(",", orderGoodsIds) + "]", serial, action);
                    var result = HttpBaseHelper.Instance.GetRequestJObjectSync(url, param);
                });
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// 获取新添加的订单菜品ID
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static List<int> GetNewOrderGoodsIds(string orderId, int count)
        {
            // Returns the ids of the newest count dish rows of an order, by update_time
            // descending. The result is empty on error or when nothing is found.
            var result = new List<int>();
            try
            {
                // orderId is passed as a parameter, while count is placed directly into the LIMIT
                // clause.
                var sql = new StringBuilder($"select id From c_order_goods where order_id=@orderId order by update_time desc limit {count}");

                var set = MySqlHelper.ExecuteDataSet(sql.ToString(), new MySqlParameter("@orderId", orderId));
                if (set != null && set.Tables != null && set.Tables.Count > 0)
                {
                    foreach (DataRow row in set.Tables[0].Rows)
                    {
                        // Each id must parse as an int, or the catch returns an empty list.
                        result.Add(int.Parse(row["id"].ToString()));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the "AcceptAuditGoods" prefix, and the partial list is
                // dropped.
                SysLogsManager.Instance.AddLogs("AcceptAuditGoods: " + ex.Message);
                return new List<int>();
            }

            return result;
        }
    }
}
