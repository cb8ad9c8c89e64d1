/*
 * Requests the flavour remarks of one goods item. The id travels under goods_id even though the
 * property is named SeatId.
 */
namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单模块获取商品口味数据的数据传输对象
    /// </summary>
    public class RequestScreenOrderOnGoodsReMarkClickDTO
    {
        /// <summary>
        /// 商品口味ID
        /// </summary>
        [SerializerJosn("goods_id", true)]
        public string SeatId
        {
            get;
            set;
        }
    }
}
