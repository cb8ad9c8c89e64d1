/*
 * Describes one goods item with its prices, counts, retail settings and display fields as a data
 * contract. Only [DataMember] properties are serialized, under their property names and in
 * alphabetical rather than declaration order. Members are not required, so omitted values fall
 * back to 0, null or DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class GoodsDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Category_id { get; set; }
        /// <summary>
        /// Flag-like members such as Is_on_sell, Is_del, Is_retail and Has_component are int, not
        /// bool, so the type allows values other than 0 and 1.
        /// </summary>
        [DataMember]
        public int Is_on_sell { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int Total { get; set; }
        /// <summary>
        /// Cost, Sell_price and Retail_price are decimal, so an amount like 0.10 round-trips
        /// exactly, unlike the float Rebate in LevelCategoryDto.
        /// </summary>
        [DataMember]
        public decimal Cost { get; set; }
        [DataMember]
        public decimal Sell_price { get; set; }
        [DataMember]
        public DateTime Created { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public string Good_sn { get; set; }
        [DataMember]
        public int Allow_take_out { get; set; }
        [DataMember]
        public int Join_store { get; set; }
        [DataMember]
        public string Pynumber { get; set; }
        /// <summary>
        /// Modified is an int while Created is a DateTime, so the two timestamps of one item need
        /// different handling.
        /// </summary>
        [DataMember]
        public int Modified { get; set; }
        [DataMember]
        public int Good_sort { get; set; }
        [DataMember]
        public string Detail { get; set; }
        [DataMember]
        public int Is_del { get; set; }
        [DataMember]
        public int Is_retail { get; set; }
        [DataMember]
        public int Retail_total { get; set; }
        [DataMember]
        public int Retail_number { get; set; }
        [DataMember]
        public string Retail_unit { get; set; }
        [DataMember]
        public decimal Retail_price { get; set; }
        [DataMember]
        public int Has_component { get; set; }
        [DataMember]
        public int Unit_id { get; set; }
        /// <summary>
        /// Goods_type and Member_price_type are free strings, and nothing here limits them to a
        /// fixed set of values.
        /// </summary>
        [DataMember]
        public string Goods_type { get; set; }
        [DataMember]
        public string Member_price_type { get; set; }
        [DataMember]
        public int Is_recommend { get; set; }
        [DataMember]
        public string Pic_url { get; set; }
    }
}
