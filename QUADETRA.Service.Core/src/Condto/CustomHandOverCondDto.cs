/*
 * Data contract deriving from PageCondDto that ties a customer id to a hand-over id with a typed
 * decimal Value.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class CustomHandOverCondDto : PageCondDto
    {
        /// <summary>
        /// How Value is read depends on the Type string: per the notes below, a discount stores a
        /// ratio and a gift stores an amount, so the same field holding 0.8 or 50 means different
        /// things.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 顾客ID
        /// </summary>
        [DataMember]
        public int CustomId { get; set; }
        /// <summary>
        /// 结账表对应结账ID
        /// </summary>
        [DataMember]
        public int NewHandOverId { get; set; }
        /// <summary>
        /// 打折金额:类型为打折，存储打折比例；类型为赠送，存储赠送金额
        /// </summary>
        [DataMember]
        public decimal Value { get; set; }
        /// <summary>
        /// 类型：赠送餐卷/赠送现金/打折
        /// </summary>
        [DataMember]
        public string Type { get; set; }

    }
}
