using LorveZo.WpfClient.Business;
using Xunit;

namespace QUADETRA.Tests.WpfClientBusiness
{
    /// <summary>
    /// Changing a fast-food order's dishes: OrderLogic -> KCOrderServiceLogic. A request without
    /// dishes is refused before any context or transaction is opened.
    /// </summary>
    public class KcOrderGoodsTests
    {
        [Fact]
        public void AChangeWithoutDishesIsRefusedBeforeTheDatabase()
        {
            var order = new LorveZo.DataTransportObject.Print.Order { OrderId = "12", Goods = null };

            var kc = OrderLogic.Instance.KcChangeOrderGoods(order);
            var general = OrderLogic.Instance.GeneralChangeOrderGoods(order);

            Assert.False(kc.IsSuccess);
            Assert.Equal("订单或菜品不能为空！", kc.Message);
            Assert.False(general.IsSuccess);
            Assert.Equal("订单或菜品不能为空！", general.Message);
        }
    }
}
