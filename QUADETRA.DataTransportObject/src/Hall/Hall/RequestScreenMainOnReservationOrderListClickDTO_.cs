/*
 * Pairs a paged request for a seat's reservations with the shape of the reply. The request sends
 * limit, seat_id and page as strings. The reply holds a "list" of entries, each pairing a
 * CReservation object with a CSeat object, and a "paging" block.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.PagingModel;

namespace LorveZo.DataTransportObject.Hall.Hall
{
    /// <summary>
    /// 展示大厅预定单请求数据对象
    /// </summary>
    public class RequestScreenMainOnReservationOrderListClickDTO
    {
        /// <summary>
        /// 每页条数
        /// </summary>
        [SerializerJosn("limit", true)]
        public string Limit
        {
            // The paging values are strings, so callers must format numbers as text themselves.
            get;
            set;
        }

        /// <summary>
        /// 座位ID
        /// </summary>
        [SerializerJosn("seat_id", true)]
        public string SeatId
        {
            get;
            set;
        }

        /// <summary>
        /// 当前页码
        /// </summary>
        [SerializerJosn("page", true)]
        public string Page
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 预定信息
    /// </summary>
    [DataContract]
    public class PreCSeatDTO
    {
        /// <summary>
        /// 桌台名字
        /// </summary>
        [DataMember(Name = "no")]
        public string No
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 预定组信息
    /// </summary>
    [DataContract]
    public class PreArrayDTO
    {
        /// <summary>
        /// The keys CReservation and CSeat keep their capitalised names, unlike the snake_case keys
        /// used elsewhere.
        /// </summary>
        [DataMember(Name = "CReservation")]
        public PreCReservationDTO CReservation
        {
            get;
            set;
        }

        [DataMember(Name = "CSeat")]
        public PreCSeatDTO CSeat
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 展示大厅预定单接受数据传输对象
    /// </summary>
    [DataContract]
    public class RespondScreenMainOnReservationOrderListClickDTO
    {
        /// <summary>
        /// The constructor gives PreArrays an empty list, so objects built with new can be filled
        /// or looped over without a null check. DataContractSerializer does not run constructors,
        /// so after deserialization the list is null if "list" is missing.
        /// </summary>
        public RespondScreenMainOnReservationOrderListClickDTO()
        {
            PreArrays = new List<PreArrayDTO>();
        }

        [DataMember(Name = "list")]
        public List<PreArrayDTO> PreArrays
        {
            get;
            set;
        }

        /// <summary>
        /// 分页
        /// </summary>
        [DataMember(Name = "paging")]
        public PagingDTO Paging
        {
            get;
            set;
        }
    }
}
