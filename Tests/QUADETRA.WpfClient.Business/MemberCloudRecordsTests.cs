/*
 * Drives MemberLogic's member-record queries against a LocalHttpServer that returns a fixed reply.
 * Before each query, CloudConfig.PointAt rewrites GlobalConfig's member cloud base address to that
 * server's port. Each test checks both sides of the exchange: the path and form body that the
 * logic posted, and how the item and paging sections of the JSON reply became a page of records.
 * Because every test changes GlobalConfig, which is process-wide, the class sits in the
 * GlobalConfig collection. Two failure cases cover a reply that is not JSON and a result:false
 * reply.
 */
using System;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.Condto;
using LorveZo.WpfClient.Business;
using QUADETRA.Tests.Common;
using Xunit;

namespace QUADETRA.Tests.WpfClientBusiness
{
    /// <summary>
    /// Member consume, point and recharge records: MemberLogic -> MemberServiceLogic -> HttpHelper
    /// POST to the member cloud (a local listener here) -> records and paging assembled from the reply.
    /// </summary>
    [Collection("GlobalConfig")]
    public class MemberCloudRecordsTests
    {
        /// <summary>
        /// Builds the consume-query condition: member 7, page 2, page size 10. searchType chooses
        /// consume or point records and is sent as search_type.
        /// </summary>
        private static BaseCondDto<MemberConsumCondDto> Consume(string searchType)
        {
            return new BaseCondDto<MemberConsumCondDto>
            {
                Token = "t",
                DeviceId = "d",
                Param = new MemberConsumCondDto { MemberId = 7, SearchType = searchType, PageIndex = 2, PageSize = 10 }
            };
        }

        [Fact]
        public void ConsumeRecordsTakeTheOrderDiscountOrTotalLessPaid()
        {
            // Two items: the first order has a total of 100, discount 0, and 80 taken from the
            // account; the second order carries its own discount of 5. The paging section gives 3
            // pages and 21 items.
            const string reply = "{\"result\":true,\"msg\":\"\",\"data\":{\"item\":[" +
                "{\"Staff\":{\"name\":\"A\"},\"CMemberAccountLog\":{\"order_id\":\"501\",\"value\":\"80\",\"balance\":\"120\",\"mark\":\"m\"}," +
                "\"COrder\":{\"total_price\":\"100\",\"discount\":\"0\",\"sn\":\"170101001\",\"payment_type\":\"card\",\"check_time\":\"\",\"created\":\"\"}}," +
                "{\"Staff\":{\"name\":\"B\"},\"CMemberAccountLog\":{\"order_id\":\"502\",\"value\":\"45\",\"balance\":\"75\",\"mark\":\"\"}," +
                "\"COrder\":{\"total_price\":\"50\",\"discount\":\"5\",\"sn\":\"170101002\",\"payment_type\":\"card\",\"check_time\":\"\",\"created\":\"\"}}]," +
                "\"paging\":{\"pageCount\":3,\"count\":21}}}";
            // The server exists only inside this using block, and PointAt must follow its creation
            // to learn the port.
            using (var cloud = new LocalHttpServer(reply))
            {
                // This is repeated in every test because each server gets its own port; Init then
                // rebuilds the member URLs from the new base address.
                CloudConfig.PointAt(cloud.Port);

                var page = MemberLogic.Instance.QueryMemberConsumRecord(Consume("consume"));

                Assert.True(page.IsSuccess);
                // MemberConsumerRcordApi is set to member/consume, so the POST goes to that path
                // under the base address.
                Assert.Equal("/member/consume", cloud.LastPath);
                Assert.Contains("member_id=7", cloud.LastBody);
                Assert.Contains("search_type=consume", cloud.LastBody);
                // PageSize is sent as limit and PageIndex as page in the form body.
                Assert.Contains("limit=10", cloud.LastBody);
                Assert.Contains("page=2", cloud.LastBody);
                // ToalPage comes from paging.pageCount, and TotalItem from paging.count.
                Assert.Equal(3, page.ToalPage);
                Assert.Equal(21, page.TotalItem);
                Assert.Equal(2, page.Items.Count);
                // No discount on the order: the discount is what the member did not pay.
                Assert.Equal(501, page.Items[0].Server_id);
                Assert.Equal(100m, page.Items[0].Total_price);
                Assert.Equal(80m, page.Items[0].Real_price);
                // A total of 100 less 80 paid gives a discount of 20.
                Assert.Equal(20m, page.Items[0].Discount);
                // sn is a numeric string parsed to long.
                Assert.Equal(170101001L, page.Items[0].Sn);
                Assert.Equal(120m, page.Items[0].Balance);
                Assert.Equal("A", page.Items[0].CashierName);
                // An empty check_time is expected to become a fixed default value instead of
                // failing the record.
                Assert.Equal(new DateTime(2010, 1, 1), page.Items[0].Check_time);
                // The second order's own discount of 5 is used as given, not 50 less 45.
                Assert.Equal(5m, page.Items[1].Discount);
            }
        }

        [Fact]
        public void PointRecordsCarryThePointsAndTheirBalance()
        {
            // A point record has no COrder section; value is the point change, -30 here, and
            // count_point is read as the point balance.
            const string reply = "{\"result\":true,\"msg\":\"\",\"data\":{\"item\":[" +
                "{\"Staff\":{\"name\":\"C\"},\"CMemberAccountLog\":{\"order_id\":\"0\",\"value\":\"-30\",\"count_point\":\"170\"," +
                "\"created\":\"2017-03-01 12:00:00\",\"balance\":\"0\",\"mark\":\"x\"}}]," +
                "\"paging\":{\"pageCount\":1,\"count\":1}}}";
            using (var cloud = new LocalHttpServer(reply))
            {
                CloudConfig.PointAt(cloud.Port);

                // Same query as before, with search_type point.
                var page = MemberLogic.Instance.QueryMemberConsumRecord(Consume("point"));

                Assert.True(page.IsSuccess);
                var record = Assert.Single(page.Items);
                Assert.Equal(-30m, record.Value);
                Assert.Equal(170m, record.PointCount);
                // created is a date-time string here and is parsed directly.
                Assert.Equal(new DateTime(2017, 3, 1, 12, 0, 0), record.Created);
                // Without a COrder section there is no paid price, so Real_price stays null.
                Assert.Null(record.Real_price);
            }
        }

        [Fact]
        public void AnUnreadableCloudReplyFailsTheConsumeQuery()
        {
            // The reply is HTML rather than JSON, so reading it fails inside the logic.
            using (var cloud = new LocalHttpServer("<html>busy</html>"))
            {
                CloudConfig.PointAt(cloud.Port);

                var page = MemberLogic.Instance.QueryMemberConsumRecord(Consume("consume"));

                Assert.False(page.IsSuccess);
                // The parse failure is expected to come back as the logic's fixed error message,
                // not as an exception.
                Assert.Equal("查询会员消费记录错误", page.Message);
            }
        }

        /// <summary>
        /// Recharge condition: member 7, first page of size 20, with Types sent as types.
        /// </summary>
        private static BaseCondDto<MemberRechargeRecordCSCondDto> Recharge()
        {
            return new BaseCondDto<MemberRechargeRecordCSCondDto>
            {
                Token = "t",
                DeviceId = "d",
                Param = new MemberRechargeRecordCSCondDto { MemberId = 7, Types = "recharge", PageIndex = 1, PageSize = 20 }
            };
        }

        [Fact]
        public void RechargeRecordsNameThePayTypeAndPage()
        {
            // The first item links to a CMemberRecharge section with pay type wxpay and a final
            // price of 180 against 200 credited. The second item has recharge_id 0 and no such
            // section.
            const string reply = "{\"result\":true,\"msg\":\"\",\"data\":{\"item\":[" +
                "{\"User\":{\"name\":\"U\"},\"CMemberAccountLog\":{\"id\":\"9\",\"value\":\"200\",\"balance\":\"260\",\"created\":\"1488340800\",\"mark\":\"\",\"recharge_id\":\"4\"}," +
                "\"CMemberRecharge\":{\"pay_type\":\"wxpay\",\"final_price\":\"180\",\"custom_pay_id\":\"0\"}}," +
                "{\"User\":{\"name\":\"V\"},\"CMemberAccountLog\":{\"id\":\"10\",\"value\":\"50\",\"balance\":\"60\",\"created\":\"1488340900\",\"mark\":\"\",\"recharge_id\":\"0\"}}]," +
                "\"paging\":{\"pageCount\":2,\"count\":22}}}";
            using (var cloud = new LocalHttpServer(reply))
            {
                CloudConfig.PointAt(cloud.Port);

                // GetMemberRechargeRecordExList posts to MemberRechargeRecordApi, which is set to
                // member/recharge.
                var page = MemberLogic.Instance.GetMemberRechargeRecordExList(Recharge());

                Assert.Equal("/member/recharge", cloud.LastPath);
                Assert.Contains("types=recharge", cloud.LastBody);
                Assert.Equal(2, page.ToalPage);
                Assert.Equal(22, page.TotalItem);
                Assert.Equal(9, page.Items[0].Id);
                Assert.Equal(200m, page.Items[0].Value);
                Assert.Equal(180m, page.Items[0].FinalPrice);
                // The pay_type code is mapped to its display name instead of being copied raw.
                Assert.Equal("微信支付", page.Items[0].Pay_type);
                // OperatorName comes from the User section, whereas consume records take
                // CashierName from Staff.
                Assert.Equal("U", page.Items[0].OperatorName);
                // A plain balance change has no recharge row: no paid price and no pay type.
                Assert.Equal(0m, page.Items[1].FinalPrice);
                Assert.Equal("", page.Items[1].Pay_type);
            }
        }

        [Fact]
        public void ARefusedRechargeQueryReturnsTheCloudMessage()
        {
            // A result:false reply with null data; the cloud's msg is expected to pass through
            // unchanged.
            using (var cloud = new LocalHttpServer("{\"result\":false,\"msg\":\"token expired\",\"data\":null}"))
            {
                CloudConfig.PointAt(cloud.Port);

                var page = MemberLogic.Instance.GetMemberRechargeRecordExList(Recharge());

                Assert.Equal("token expired", page.Message);
                // No items are built on refusal, so Items is null rather than an empty list.
                Assert.Null(page.Items);
            }
        }
    }
}
