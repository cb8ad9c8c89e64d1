/*
 * Response to the seat goods query: an observable list of goods, the seat they belong to, and
 * paging information. ResponseOrderGoodDTO adds an IsSelected flag that is excluded from the
 * contract, so it is false after deserialization and is never serialized.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    [DataContract]
    public class ResponseOrderQiCaiDTO
    {
        /// <summary>
        /// ObservableCollection raises change notifications when items are added or removed after
        /// deserialization.
        /// </summary>
        [DataMember(Name = "list")]
        public ObservableCollection<ResponseOrderGoodDTO> Goods { get; set; }


        [DataMember(Name = "seat")]
        public ResponseOrderSeatDTO Seat { get; set; }


        [DataMember(Name = "paging")]
        public ResponseOrderPageDTO Page { get; set; }
    }
    [DataContract]
    public class ResponseOrderGoodDTO
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
        /// <summary>
        /// IgnoreDataMember keeps this out of serialization, so selection state exists only in
        /// memory.
        /// </summary>
        [IgnoreDataMember]
        public bool IsSelected { get; set; }
    }
    [DataContract]
    public class ResponseOrderSeatDTO
    {
        [DataMember(Name = "no")]
        public string No { get; set; }
        [DataMember(Name = "room_name")]
        public string RoomName { get; set; }

    }
    [DataContract]
    public class ResponseOrderPageDTO
    {
        /// <summary>
        /// Every paging value here is a string, unlike Paging, which uses int and bool, so numeric
        /// use needs parsing.
        /// </summary>
        [DataMember(Name = "page")]
        public string Page { get; set; }
        [DataMember(Name = "current")]
        public string Current { get; set; }
        [DataMember(Name = "count")]
        public string Count { get; set; }
        [DataMember(Name = "prevPage")]
        public string PrevPage { get; set; }
        [DataMember(Name = "nextPage")]
        public string NextPage { get; set; }
        [DataMember(Name = "pageCount")]
        public string PageCount { get; set; }
        [DataMember(Name = "limit")]
        public string Limit { get; set; }
        [DataMember(Name = "paramType")]
        public string ParamType { get; set; }

    }
}
