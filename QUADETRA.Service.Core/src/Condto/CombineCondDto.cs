/*
 * Data contract deriving from PageCondDto that carries a done flag and four decimal price fields.
 * Nothing here computes FinalPrice from RealPrice, Diacount or ChangePrice, so callers set each
 * one.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class CombineCondDto : PageCondDto
    {
        /// <summary>
        /// Id defaults to 0 when omitted, and the contract itself does not distinguish that from a
        /// real id of 0.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 是否单品完成
        /// </summary>
        [DataMember]
        public SByte IsDone { get; set; }
        /// <summary>
        /// 实付价格
        /// </summary>
        [DataMember]
        public decimal RealPrice { get; set; }
        /// <summary>
        /// 打折
        /// </summary>
        [DataMember]
        public decimal Diacount { get; set; }
        /// <summary>
        /// 抹零
        /// </summary>
        [DataMember]
        public decimal ChangePrice { get; set; }
        /// <summary>
        /// 最终价格
        /// </summary>
        [DataMember]
        public decimal FinalPrice { get; set; }

    }
}
