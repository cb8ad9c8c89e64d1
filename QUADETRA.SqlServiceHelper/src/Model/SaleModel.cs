/*
 * Describes goods sale state received through data contracts. GoodSaleInfo maps the goods fields
 * and the related disabled or remaining-stock fields by their prefixed member names, and
 * SaleSyncData pairs a goods id with a numeric server id. The sold-out state is derived locally
 * rather than received.
 */
using System.Runtime.Serialization;

namespace LorveZo.SqlServiceHelper.Model
{
    [DataContract]
    public class GoodSaleInfo
    {
        /// <summary>
        /// 服务器id
        /// </summary>
        [DataMember(Name = "CGood_id")]
        public string Id { get; set; }

        /// <summary>
        /// 种类
        /// </summary>
        [DataMember(Name = "CGood_category_id")]
        public string CategoryId { get; set; }

        /// <summary>
        /// 商品名
        /// </summary>
        [DataMember(Name = "CGood_name")]
        public string Name { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        [DataMember(Name = "CGood_good_sn")]
        public string GoodSn { get; set; }

        [DataMember(Name = "CGood_pynumber")]
        public string PyNumber { get; set; }

        [DataMember(Name = "CGood_good_sort")]
        public string GoodSort { get; set; }

        [DataMember(Name = "CGoodsDisabled_is_done")]
        public string GoodsDisabledIsDone { get; set; }

        [DataMember(Name = "CGoodsDisabled_id")]
        public string GoodsDisabledId { get; set; }

        /// <summary>
        /// Typed object, so its shape is whatever the serializer produces for that member.
        /// </summary>
        [DataMember(Name = "CGoodsDisabled_updated")]
        public object GoodsDisabledUpdated { get; set; }
        /// <summary>
        /// 是否销售
        /// </summary>
        [DataMember(Name = "CGood_is_sale")]
        public int IsSale { get; set; }

        /// <summary>
        /// 销售总量（服务器账务计算）
        /// </summary>
        [DataMember(Name = "CGoodsDisabled_number")]
        public int? Number { get; set; }

        /// <summary>
        /// 剩余可销售数量
        /// </summary>
        [DataMember(Name = "CGoodsDisabled_remain_number")]
        public int? RemainNumber { get; set; }

        /// <summary>
        /// 是否已经售完
        /// </summary>
        public bool IsSellOff
        {
            // True only when the item is on sale, a remaining count was supplied and that count is
            // below 1. IsSale 1 with RemainNumber 0 gives true, while RemainNumber null or IsSale
            // 0 gives false. Because it has no DataMember, it is not serialized under the
            // DataContract.
            get
            {
                if (IsSale == 1 && RemainNumber.HasValue && RemainNumber.Value < 1)
                {
                    return true;
                }
                return false;
            }
        }

    }

    [DataContract]
    public class SaleSyncData
    {
        [DataMember(Name = "goods_id")]
        public string GoodsId { get; set; }

        [DataMember(Name = "id")]
        public int ServerId { get; set; }
    }
}
