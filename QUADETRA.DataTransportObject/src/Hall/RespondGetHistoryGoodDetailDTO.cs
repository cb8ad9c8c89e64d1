/*
 * Describes the items that make up a combined dish. Each HistoryGoodDetailDTO pairs an item's
 * goods record, under the CGood key, with its stock log under CGoodsComponentTransactionLog.
 * HistoryGoodDTO.Chooses holds a collection of these, and OrderGoodDetailInfoDTO extends
 * HistoryGoodDetailInfoDTO with integer counts.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 多菜组成单菜的列表
    /// </summary>
    [DataContract]
    public class HistoryGoodDetailDTO
    {
        /// <summary>
        /// 商品详情
        /// </summary>
        [DataMember(Name = "CGood")]
        public HistoryGoodDetailInfoDTO DetailInfo { get; set; }
        /// <summary>
        /// 商品库存信息
        /// </summary>
        [DataMember(Name = "CGoodsComponentTransactionLog")]
        public HistoryGoodDetailCountDTO CountInfo { get; set; }

    }

    /// <summary>
    /// Ids, the category id and the unit id are all strings here. IsSelect is a DataMember, so the
    /// selection state travels in the payload with the item instead of staying only on the client.
    /// </summary>
    [DataContract]
    public class HistoryGoodDetailInfoDTO
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        [DataMember(Name = "unit")]
        public string Unit { get; set; }

        /// <summary>
        /// 分类ID
        /// </summary>
        [DataMember(Name = "category_id")]
        public string CategoryID { get; set; }

        /// <summary>
        /// 分类名称
        /// </summary>
        [DataMember(Name = "category_name")]
        public string CategoryName { get; set; }

        /// <summary>
        /// 商品属性ID
        /// </summary>
        [DataMember(Name = "kinds_id")]
        public string KindsId { get; set; }

        /// <summary>
        /// retail_total
        /// </summary>
        [DataMember(Name = "retail_total")]
        public string RetailTotal { get; set; }

        /// <summary>
        /// 单位ID
        /// </summary>
        [DataMember(Name = "unit_id")]
        public string UnitID { get; set; }

        /// <summary>
        /// 是否已选择
        /// </summary>
        [DataMember(Name = "isSelect")]
        public bool IsSelect { get; set; }
    }

    /// <summary>
    /// Count reads the same goods_num key as OrderGoodDetailInfoDTO.Count, but as a string instead
    /// of an int.
    /// </summary>
    [DataContract]
    public class HistoryGoodDetailCountDTO
    {
        /// <summary>
        /// 商品数量
        /// </summary>
        [DataMember(Name = "goods_num")]
        public string Count { get; set; }
    }
}
