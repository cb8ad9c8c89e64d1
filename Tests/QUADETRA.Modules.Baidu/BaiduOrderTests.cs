/*
 * Turns Baidu order data into receipt text and checks the result. A print-action JSON order goes
 * through DeserializeOrder, and a history-detail HTML page goes through ParseHistoryOrder. Each is
 * then rendered by BuildFrontDeskPrintContent, and the JSON order also by
 * BuildBackDeskPrintContent for the kitchen. The assertions pin the receipt markup tags exactly as
 * the builders emit them.
 */
using System.Linq;
using WpfClient.Modules.Baidu.Business;
using WpfClient.Modules.Baidu.Model;
using Xunit;

namespace QUADETRA.Tests.Baidu
{
    /// <summary>
    /// The order JSON the portal's print action hands to BaiduPrinter, and the order-history detail page,
    /// each turned into the receipts that are printed.
    /// </summary>
    public class BaiduOrderTests
    {
        [Fact]
        public void PrintJson_BecomesFrontDeskAndKitchenReceipts()
        {
            // The JSON has two goods, a meal-box fee and a negative shop discount; create_time 0
            // and an empty shop_info keep the rest minimal.
            Order order = BaiduBusiness.DeserializeOrder(@"{
                ""order_basic"":{""order_index"":""8"",""create_time"":0,""invoice_price"":""41.5"",""user_real_name"":""李"",""sex"":""2"",
                                 ""user_phone"":""13900000000"",""user_address"":""西湖路2号"",""user_note"":""多放醋"",
                                 ""shop_info"":{},""pc_order_label"":[{""name"":""预订单"",""color"":""red""}]},
                ""order_goods"":{""goods_list"":[{""name"":""酸菜鱼"",""number"":1,""orig_unit_price"":""38"",""shop_unit_price"":""30.4""},
                                                 {""name"":""米饭"",""number"":3,""orig_unit_price"":""2"",""shop_unit_price"":""2""}]},
                ""order_sub_total"":{""number"":4,""price"":""36.4""},
                ""order_meal_fee"":{""title"":""餐盒费"",""price"":""2""},
                ""shop_other_discount"":{""title"":""商户优惠"",""price"":""-1""}}");

            Assert.Equal("预订单", order.OrderBasic.PcOrderLabel.Single().Name);
            var front = order.BuildFrontDeskPrintContent();
            Assert.Contains("<s:14><b><c>百度外卖8号单</c></b></s>", front);
            // One goods line holds the name, the quantity per portion, the original unit price 38
            // and the shop price 30.4, printed as the strings given in the JSON.
            Assert.Contains("<s:10>酸菜鱼    <|>    1/份 <|>38    <|>    30.4</s>", front);
            Assert.Contains("<s:12><b>小计4份,36.4</b></s>", front);
            Assert.Contains("<s:9>餐盒费：2", front);
            Assert.Contains("<s:9>商户优惠：-1", front);
            // The total is invoice_price 41.5 taken from order_basic, not a sum: 36.4 + 2 - 1
            // would give 37.4.
            Assert.Contains("<s:12>总计      <|>        41.5</s>", front);
            // sex "2" is rendered as 女士 after the customer's name.
            Assert.Contains("<s:12>顾客姓名：李女士</s>", front);
            Assert.Contains("<s:12>备注：多放醋</s>", front);

            // The kitchen receipt keeps the name and quantity but drops the prices and the total.
            var kitchen = order.BuildBackDeskPrintContent();
            Assert.Contains("<s:10>米饭    <|>    3/份 </s>", kitchen);
            Assert.DoesNotContain("总计", kitchen);

            // Malformed JSON yields null rather than an exception.
            Assert.Null(BaiduBusiness.DeserializeOrder("{not json"));
        }

        /// <summary>
        /// A trimmed detail page with the classes the parser reads (right-header, subleft-userinfo
        /// and two menu-table tables). The line break inside 下单时间 and the tag and tip spans sit
        /// among the values that are read.
        /// </summary>
        private const string HistoryPage = @"<html><body>
<div class=""right-header"">
  <div>#15 订单号：1500123</div>
  <div>下单时间：2026-12-13
11:05</div>
  <div>订单金额：￥45.5</div>
  <div>订单状态：已送达</div>
</div>
<div class=""subleft-userinfo"">
  <div class=""userinfo-cot info-div"">
    <div>顾客姓名：王五<span class=""tag"">新客</span></div>
    <div>顾客电话：13700000000</div>
    <div>顾客地址：解放路 3 号</div>
  </div>
  <div class=""info-div"">
    <div>提供餐具：2份</div>
    <div>订单备注：无</div>
  </div>
</div>
<div class=""table-menu-info"">
  <table class=""menu-table"">
    <thead><tr><th>菜品</th><th>原价</th><th>实价</th><th>数量</th><th>小计</th></tr></thead>
    <tbody>
      <tr><td>水煮牛肉</td><td>40</td><td>32(8折)</td><td>1</td><td>32</td></tr>
      <tr><td>米饭</td><td>2</td><td>2</td><td>2</td><td>4</td></tr>
      <tr><td>合计</td><td>36</td></tr>
    </tbody>
  </table>
  <table class=""menu-table"">
    <thead><tr><th>其他费用</th><th>金额</th></tr></thead>
    <tbody>
      <tr><td>配送费</td><td>9.5<span class=""tip"">满减</span></td></tr>
    </tbody>
  </table>
</div>
</body></html>";

        [Fact]
        public void HistoryPage_IsParsedIntoAnOrderAndItsReceipt()
        {
            BaiduOrder order = BaiduBusiness.ParseHistoryOrder(HistoryPage);

            // "#15" becomes Num, and the digits after 订单号 become Id.
            Assert.Equal(15, order.Num);
            Assert.Equal("1500123", order.Id);
            Assert.Equal(45.5, order.TotalAfter);
            // 已送达 maps to status 3.
            Assert.Equal(3, order.Status);
            // The 新客 tag span is not part of the name.
            Assert.Equal("王五", order.RecipientName);
            // The spaces in 解放路 3 号 are removed.
            Assert.Equal("解放路3号", order.RecipientAddress);
            Assert.Equal("2份", order.Dinnerware);
            // A remark of 无 becomes the empty string.
            Assert.Equal(string.Empty, order.Remark);
            // Two menu tables give two carts.
            Assert.Equal(2, order.CartCount);

            var dishes = order.CartDetailVos[0];
            Assert.Equal("菜品", dishes.CartName);
            // CartAmount 36 comes from the 合计 row, which does not count as a dish.
            Assert.Equal(36d, dishes.CartAmount);
            // FoodPrice is the 实价 column with its (8折) suffix dropped, so 32 rather than the
            // original 40.
            Assert.Equal(new[] { 32d, 2d }, dishes.Details.Select(f => f.FoodPrice));
            Assert.Equal(new[] { 1, 2 }, dishes.Details.Select(f => f.Count));
            // The 满减 tip span is stripped, leaving the fee amount 9.5.
            Assert.Equal(9.5, order.CartDetailVos[1].Details.Single().FoodPrice);

            var front = order.BuildFrontDeskPrintContent();
            // Unlike the JSON receipt, prices here print with two decimals: 40.00 original, 32.00
            // actual.
            Assert.Contains("<s:10>水煮牛肉    <|>    1/份 <|>40.00    <|>    32.00</s>", front);
            Assert.Contains("<s:12><b>小计2份,36.00</b></s>", front);
            Assert.Contains("<s:9>配送费：9.5", front);
            // With the remark empty, the 备注 line is left out entirely.
            Assert.DoesNotContain("备注", front);
        }
    }
}
