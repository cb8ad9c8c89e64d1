using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// Paged filter for component transaction log rows; all fields are ints except those inherited.
    /// </summary>
    [DataContract]
    public class GoodsComponentTransactionLogCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// cOrderGoods表主键id
        /// </summary>
        [DataMember]
        public int COrderGoodsId { get; set; }
        /// <summary>
        /// cOrder表主键id
        /// </summary>
        [DataMember]
        public int OrderId { get; set; }
        /// <summary>
        /// 厨房状态
        /// </summary>
        [DataMember]
        public int DishKitchenStatus { get; set; }
        /// <summary>
        /// 是否是传菜菜品
        /// </summary>
        [DataMember]
        public int IsChuancai { get; set; }
        /// <summary>
        /// 菜品ID
        /// </summary>
        [DataMember]
        public int GoodsId { get; set; }
        /// <summary>
        /// 菜品是否选配菜单
        /// </summary>
        [DataMember]
        public int IsChoose { get; set; }
        /// <summary>
        /// 菜品选配ID
        /// </summary>
        [DataMember]
        public int ChooseId { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        [DataMember]
        public int GoodsNum { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        [DataMember]
        public int UpdateTime { get; set; }
        /// <summary>
        /// 种类
        /// </summary>
        [DataMember]
        public int KindsId { get; set; }

    }
}
