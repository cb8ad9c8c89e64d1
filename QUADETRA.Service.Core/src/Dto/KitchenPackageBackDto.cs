/*
 * Flattens one kitchen package line into a single contract. The CGood_, COrderGood_, CGoodsKind_
 * and COrder_ prefixes group related fields under one flat type. Its members and types match
 * KitchenPackageDto, but the different contract name means one's payload will not deserialize as
 * the other.
 */
using System;
using System.Runtime.Serialization;
namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class KitchenPackageBackDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int CGood_id { get; set; }
        [DataMember]
        public int CGoodsComponent_goods_id { get; set; }
        [DataMember]
        public int COrderGood_dish_kitchen_status { get; set; }
        [DataMember]
        public int COrderGood_id { get; set; }
        [DataMember]
        public DateTime Created { get; set; }
        [DataMember]
        public int COrderGood_weight { get; set; }
        /// <summary>
        /// COrderGood_update_time is an int while Created is a DateTime, so the two times need
        /// different conversions.
        /// </summary>
        [DataMember]
        public int COrderGood_update_time { get; set; }
        [DataMember]
        public string COrderGood_remark { get; set; }
        /// <summary>
        /// COrderGood_goods_num is a decimal while Num is an int, so a fractional quantity such as
        /// 1.5 fits only in the former.
        /// </summary>
        [DataMember]
        public decimal COrderGood_goods_num { get; set; }
        [DataMember]
        public string CGood_goods_type { get; set; }
        [DataMember]
        public string CGood_good_sn { get; set; }
        [DataMember]
        public string CGood_name { get; set; }
        [DataMember]
        public string CGood_unit { get; set; }
        [DataMember]
        public int CGood_category_id { get; set; }
        /// <summary>
        /// COrderGood_reminder_status is a string while COrderGood_dish_kitchen_status is an int,
        /// so the two statuses are compared and stored differently.
        /// </summary>
        [DataMember]
        public string COrderGood_reminder_status { get; set; }
        [DataMember]
        public int CGood_has_component { get; set; }
        [DataMember]
        public string CGoodsKind_attr_name { get; set; }
        [DataMember]
        public int Is_delete { get; set; }
        [DataMember]
        public int COrder_id { get; set; }
        [DataMember]
        public int Num { get; set; }
        [DataMember]
        public int Is_chuancai { get; set; }
        [DataMember]
        public string Pynumber { get; set; }
    }
}
