/*
 * Data contract that combines a kind count, a goods record and an order-product line into one
 * item, with each part serialized as a member.
 */
using System.Runtime.Serialization;
namespace LorveZo.Service.Core.CloudServiceDto
{
    /// <summary>
    /// 用途：查询退菜信息使用
    /// </summary>
    [DataContract]
    public class Order_productItem
    {
        [DataMember]
        public KindCount kindCount { get; set; }
        [DataMember]
        public CGood CGood { get; set; }
        [DataMember]
        public COrderProduct COrderProduct { get; set; }
    }
    
    
}
