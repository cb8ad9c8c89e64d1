using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// Paged filter for cart lines; its flags are signed bytes that default to 0.
    /// </summary>
    [DataContract]
    public class CartsCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 标识session名字
        /// </summary>
        [DataMember]
        public string SessionKey { get; set; }
        /// <summary>
        /// 菜品ID
        /// </summary>
        [DataMember]
        public int GoodsId { get; set; }
        /// <summary>
        /// 菜品价格
        /// </summary>
        [DataMember]
        public decimal Price { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        [DataMember]
        public int Number { get; set; }
        /// <summary>
        /// 单品备注
        /// </summary>
        [DataMember]
        public string Mark { get; set; }
        /// <summary>
        /// 种类ID
        /// </summary>
        [DataMember]
        public int KindsId { get; set; }
        /// <summary>
        /// 对应店铺活动ID
        /// </summary>
        [DataMember]
        public int EventId { get; set; }
        /// <summary>
        /// 对应订单表主键ID
        /// </summary>
        [DataMember]
        public int OrderId { get; set; }
        /// <summary>
        /// 是否为话菜菜品
        /// </summary>
        [DataMember]
        public SByte IsHuacai { get; set; }
        /// <summary>
        /// 是否为赠送菜品
        /// </summary>
        [DataMember]
        public SByte IsGive { get; set; }
        /// <summary>
        /// 是否删除
        /// </summary>
        [DataMember]
        public SByte IsDelete { get; set; }
        /// <summary>
        /// 零售价折扣
        /// </summary>
        [DataMember]
        public int RetailNumber { get; set; }
        /// <summary>
        /// 零售价折后 实收价
        /// </summary>
        [DataMember]
        public decimal RetailPrice { get; set; }
        /// <summary>
        /// AllMark and SingleMark are free strings alongside Mark; no link between them is enforced
        /// here.
        /// </summary>
        [DataMember]
        public string AllMark { get; set; }
        [DataMember]
        public string SingleMark { get; set; }
        /// <summary>
        /// 称重产品记录重量
        /// </summary>
        [DataMember]
        public decimal Weight { get; set; }
        /// <summary>
        /// 组合菜品
        /// </summary>
        [DataMember]
        public string Component { get; set; }

    }
}
