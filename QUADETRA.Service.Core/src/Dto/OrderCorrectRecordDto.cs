using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// Quantity correction for one order. Created and Updated are ints here, not DateTime as on
    /// OrderDto, so the two types cannot share time-handling code unchanged.
    /// </summary>
    [DataContract]
    public class OrderCorrectRecordDto
    {
        /// <summary>
        /// This is 0 when the sender omits it, which cannot be told apart from an unsaved record.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// 订单id，关联order表
        /// </summary>
        [DataMember]
        public int Order_id { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        [DataMember]
        public long Vcode { get; set; }
        /// <summary>
        /// 是否正价（0-正价，1-赠价）
        /// </summary>
        [DataMember]
        public int Active { get; set; }
        /// <summary>
        /// 请示数量
        /// </summary>
        [DataMember]
        public int Request_number { get; set; }
        /// <summary>
        /// 矫正数量
        /// </summary>
        [DataMember]
        public int Correct_number { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Mark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember]
        public int Created { get; set; }
        /// <summary>
        /// 最后一次更新时间
        /// </summary>
        [DataMember]
        public int Updated { get; set; }
    }
}
