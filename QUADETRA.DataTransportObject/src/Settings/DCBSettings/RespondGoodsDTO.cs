/*
 * Maps a paged goods response. RespondGoodsDTO is the envelope with result, msg and action; its
 * data key holds a Data object, which pairs the goods list with a Paging block. In Good, goods_id,
 * kinds_id, price and dcb_category_id are nullable, so an absent or null value stays null instead
 * of becoming zero.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.DCBSettings
{
    #region 货物
    [DataContract]
    public class Good
    {
        [DataMember(Name="id")]
        public int Id { get; set; }
        [DataMember(Name="goods_id")]
        public int? GoodsId { get; set; }
        [DataMember(Name="kinds_id")]
        public int? KindsId { get; set; }
        [DataMember(Name="unit")]
        public string Unit { get; set; }
        [DataMember(Name="pynumber")]
        public string Pynumber { get; set; }
        [DataMember(Name="name")]
        public string Name { get; set; }
        /// <summary>
        /// A missing price reads as null, and HasValue is what tells that case apart from a price
        /// of 0.
        /// </summary>
        [DataMember(Name = "price")]
        public double? Price { get; set; }
        [DataMember(Name = "dcb_category_id")]
        public int? CategoryId { get; set; }
    }

    [DataContract]
    public class Paging
    {
        [DataMember(Name = "page")]
        public int Page { get; set; }
        [DataMember(Name = "current")]
        public int Current { get; set; }
        [DataMember(Name = "count")]
        public int Count { get; set; }
        [DataMember(Name = "prevPage")]
        public bool PrevPage { get; set; }
        [DataMember(Name = "nextPage")]
        public bool NextPage { get; set; }
        [DataMember(Name = "pageCount")]
        public int PageCount { get; set; }
        /// <summary>
        /// Order and Options are declared as object and IList&lt;object&gt;, so no member type is
        /// fixed for their contents here.
        /// </summary>
        [DataMember(Name = "order")]
        public object Order { get; set; }
        [DataMember(Name = "limit")]
        public int Limit { get; set; }
        [DataMember(Name = "options")]
        public IList<object> Options { get; set; }
        [DataMember(Name = "paramType")]
        public string ParamType { get; set; }
    }

    [DataContract]
    public class Data {
 
        [DataMember(Name = "goods")]
        public IList<Good> Goods { get; set; }
 
        [DataMember(Name = "paging")]
        public Paging Paging { get; set; }
    }

    [DataContract]
    public class RespondGoodsDTO
    {
        [DataMember(Name="result")]
        public bool Result { get; set; }
        [DataMember(Name="data")]
        public Data Data { get; set; }
        [DataMember(Name="msg")]
        public string Msg { get; set; }
        [DataMember(Name="action")]
        public string Action { get; set; }
    }
    #endregion
}
