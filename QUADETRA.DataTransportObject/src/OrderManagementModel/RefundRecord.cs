using System.Runtime.Serialization;
namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// Refund entry. DataMember has no Name here, so the wire keys are the property names exactly,
    /// for example "User_id" and "Cancel_person_id". Renaming a property changes the contract.
    /// </summary>
    [DataContract]
    public class RefundRecord
    {
        #region DataMember
        /// <summary>
        /// 自增
        /// </summary> 
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary> 
        [DataMember]
        public int User_id { get; set; }

        /// <summary>
        /// 平台：分店（branch）、总店（headq）
        /// </summary> 
        [DataMember]
        public string Platform { get; set; }

        /// <summary>
        /// 平台ID，分店要传值
        /// </summary> 
        [DataMember]
        public int Platform_id { get; set; }

        /// <summary>
        /// 支付渠道
        /// </summary> 
        [DataMember]
        public string Payment_type { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary> 
        [DataMember]
        public decimal Money { get; set; }

        /// <summary>
        /// 撤销人ID
        /// </summary> 
        [DataMember]
        public int Cancel_person_id { get; set; }

        /// <summary>
        /// 退款登记人ID
        /// </summary> 
        [DataMember]
        public int Refund_person_id { get; set; }

        /// <summary>
        /// 1正常，2已退款
        /// </summary> 
        [DataMember]
        public int Active { get; set; }

        /// <summary>
        /// 退款账号（卡号，或是支付宝账号）
        /// </summary> 
        [DataMember]
        public string Account_number { get; set; }

        /// <summary>
        /// 退款账户名
        /// </summary> 
        [DataMember]
        public string Account_name { get; set; }

        /// <summary>
        /// 退款账户手机号
        /// </summary> 
        [DataMember]
        public string Account_mobile { get; set; }

        /// <summary>
        /// 退款账户备注
        /// </summary> 
        [DataMember]
        public string Account_mark { get; set; }

        /// <summary>
        /// 退款原因
        /// </summary> 
        [DataMember]
        public string Refund_reason { get; set; }

        /// <summary>
        /// 处理方式(同意退款(refund)、拒绝退款(reject))
        /// </summary> 
        [DataMember]
        public string Processing_type { get; set; }

        /// <summary>
        /// 退款比例
        /// </summary> 
        [DataMember]
        public decimal Refund_proportion { get; set; }

        /// <summary>
        /// 操作类型:退款(refund)
        /// </summary> 
        [DataMember]
        public string Operation_type { get; set; }

        /// <summary>
        /// 订单类型：营业(order)
        /// </summary> 
        [DataMember]
        public string Order_type { get; set; }

        /// <summary>
        /// 创建时间戳
        /// </summary> 
        [DataMember]
        public int Created { get; set; }

        /// <summary>
        /// 修改时间戳
        /// </summary> 
        [DataMember]
        public int Updated { get; set; }
        #endregion
    }
}
