/*
 * Runs a fixed portal order reply through deserialization into one MeituanOrder, then builds its
 * front-desk and kitchen receipt texts and checks their tagged lines. The class also checks what
 * the deserializer gives for a reply that is not JSON, the parser for copied order text, and the
 * cancel-order tip. A private CEF cookie helper is reached by reflection. Each case builds its own
 * input, so the cases share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WpfClient.Modules.Meituan.Business;
using WpfClient.Modules.Meituan.Model;
using WpfClient.Modules.Meituan.Util;
using Xunit;

namespace QUADETRA.Tests.Meituan
{
    /// <summary>
    /// The portal's order reply (what MeituanPrinter.PrintJsonOrders gets from the page) turned into the
    /// front-desk and kitchen receipts, the copied-order text parser and the cancel notice.
    /// </summary>
    public class MeituanOrderTests
    {
        /// <summary>
        /// The amounts add up: cart one is 3×4.5 + 2×15.0 = 43.5, cart two is 4×3.0 = 12.0, and
        /// with the 2.0 box fee and 5.0 shipping that makes total_before 62.5. The discount of -7
        /// then gives total_after 55.5.
        /// </summary>
        private const string OrderReply = @"{""code"":0,""msg"":"""",""data"":[{
            ""num"":12,""order_time_fmt"":""2026-12-13 11:20"",""delivery_btime_fmt"":""12:00"",
            ""boxPriceTotal"":2.0,""shipping_fee"":5.0,""total_before"":62.5,""total_after"":55.5,
            ""recipient_name"":""张三"",""recipient_phone"":""13800000000"",""recipient_address"":""人民路1号"",""remark"":""少辣"",
            ""discounts"":[{""type"":""满减"",""info"":""-7""}],
            ""cartDetailVos"":[
              {""cartName"":""1号口袋"",""cartAmount"":43.5,""details"":[
                 {""food_name"":""宫保鸡丁"",""count"":3,""unit"":""份"",""food_price"":4.5},
                 {""food_name"":""米饭"",""count"":2,""unit"":""碗"",""food_price"":15.0}]},
              {""cartName"":""2号口袋"",""cartAmount"":12.0,""details"":[
                 {""food_name"":""可乐"",""count"":4,""unit"":""瓶"",""food_price"":3.0}]}]}]}";

        [Fact]
        public void OrderReply_BecomesFrontDeskAndKitchenReceipts()
        {
            // The reply's data array holds a single order, so Single both takes it and checks the
            // count.
            var orders = MeituanBusiness.DeserializeAndExtract<List<MeituanOrder>>(OrderReply);
            var order = orders.Single();

            var front = order.BuildFrontDeskPrintContent();
            Assert.Contains("<s:14><b><c>美团外卖12号单</c></b></s>", front);
            Assert.Contains("<s:12><b>1号口袋-合计5份,43.50</b></s>", front);
            // The line amount is count times unit price, so 3 × 4.5 gives 13.50.
            Assert.Contains("<s:10>宫保鸡丁 <|> 3/份 <|>  13.50</s>", front);
            Assert.Contains("<s:12>餐盒费:2.00</s>", front);
            Assert.Contains("<s:12>满减:-7</s>", front);
            Assert.Contains("<s:12>在线支付:55.50</s>", front);
            Assert.Contains("<s:9><b>送餐时间:12:00</b></s>", front);
            Assert.Contains("<s:12>备注:少辣</s>", front);

            var kitchen = order.BuildBackDeskPrintContent();
            // The kitchen text lists each dish with its count and unit. Its total of 9 is the
            // units of both carts, 3 + 2 + 4, and it leaves out the payment line.
            Assert.Contains("<s:12>可乐    <|>    4/瓶</s>", kitchen);
            Assert.Contains("<s:12>合计数量：9</s>", kitchen);
            Assert.DoesNotContain("在线支付", kitchen);
        }

        [Fact]
        public void Reply_ThatDoesNotParse_GivesTheFallback()
        {
            var fallback = new List<MeituanOrder>();
            // A non-JSON page such as a login timeout gives back the very fallback instance passed
            // in. An empty reply with no fallback gives null.
            Assert.Same(fallback, MeituanBusiness.DeserializeAndExtract("<html>登录超时</html>", fallback));
            Assert.Null(MeituanBusiness.Deserialize<List<MeituanOrder>>(""));
        }

        [Fact]
        public void CopiedOrderText_IsSplitIntoFoodsTotalAndRemark()
        {
            // The parser pulls the order number out of "#7号单" and takes the foods, the total after
            // "¥" and the remark, with the bracketed part of the remark dropped.
            var info = MeituanOrderPrintInfo.Parse(
                "2026-12-13 11:20  #7号单  小店  张三  13800000000  人民路1号  宫保鸡丁 2份  米饭 1份  合计 ¥23.5  备注:少辣(请带餐具)");

            Assert.Equal(7, info.Num);
            Assert.Equal("人民路1号", info.RecipientAddress);
            Assert.Equal(new[] { "宫保鸡丁", "米饭" }, info.Foods.Select(f => f.FoodName));
            Assert.Equal(new[] { 2, 1 }, info.Foods.Select(f => f.Count));
            Assert.Equal(23.5d, info.TotalAfter);
            Assert.Equal("少辣", info.Remark);
            // The kitchen total here is 2, the number of dish lines, even though the counts add up
            // to 3.
            Assert.Contains("<s:12><b>合计2份</b></s>", info.BuildBackDeskPrintContent());

            // A text with no foods and no total gives null instead of a partial info.
            Assert.Null(MeituanOrderPrintInfo.Parse("2026-12-13  #7号单  小店"));
        }

        [Fact]
        public void CancelTip_DependsOnStatusLogisticsAndWaitingTime()
        {
            // OrderTime is in seconds, so the JS millisecond timestamp is divided by 1000 and the
            // wait is set back by minutes × 60.
            long nowSeconds = DateTime.Now.GetJsTimestamp() / 1000;
            Func<OrderStatus, LogisticsStatus, int, string> tip = (status, logistics, waitedMinutes) =>
                MeituanBusiness.GetCancelOrderTip(new MeituanOrder
                {
                    Status = (int)status,
                    LogisticsStatus = (int)logistics,
                    RecipientPhone = "13800000000",
                    OrderTime = nowSeconds - waitedMinutes * 60
                });

            // With the same statuses, a wait of 45 minutes gets the over-40-minutes tip and a wait
            // of 10 gets none. The tip changes with logistics and order status, and a finished
            // order gets no tip.
            Assert.Equal("用户等待已超过40分钟，请与用户13800000000沟通一致后取消订单", tip(OrderStatus.Confirmed, LogisticsStatus.Committed, 45));
            Assert.Equal("", tip(OrderStatus.Confirmed, LogisticsStatus.Committed, 10));
            Assert.Equal("请与配送员沟通一致后取消订单", tip(OrderStatus.Confirmed, LogisticsStatus.Confirmed, 10));
            Assert.Equal("餐已送出，请与配送员沟通一致后取消订单", tip(OrderStatus.Delivering, LogisticsStatus.Taked, 10));
            Assert.Equal("餐已送达，用户等待已超过40分钟，请与用户13800000000和配送员沟通一致后取消订单", tip(OrderStatus.Arrived, LogisticsStatus.Delivered, 50));
            Assert.Equal("", tip(OrderStatus.Finished, LogisticsStatus.Delivered, 50));
        }

        [Fact]
        public async System.Threading.Tasks.Task CookieVisit_ThatStartsOnAnEmptyStore_GivesAnEmptyContainer()
        {
            // CEF starts the visit (true) but, with no cookie in the store, never calls Visit.
            var fromCef = typeof(WpfClient.Modules.Meituan.CEF.CefHelper).GetMethod("CookieContainerFromCef",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static,
                null, new[] { typeof(Func<CefSharp.ICookieVisitor, bool>) }, null);
            Func<CefSharp.ICookieVisitor, bool> startedOnEmptyStore = visitor => true;
            var container = System.Threading.Tasks.Task.Run(() => (System.Net.CookieContainer)fromCef.Invoke(null, new object[] { startedOnEmptyStore }));

            // WhenAny returns whichever task ends first. Same therefore fails if the helper is
            // still waiting for a visit after 20 seconds instead of finishing with an empty
            // container.
            Assert.Same(container, await System.Threading.Tasks.Task.WhenAny(container, System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(20))));
            Assert.Equal(0, (await container).Count);
        }
    }
}
