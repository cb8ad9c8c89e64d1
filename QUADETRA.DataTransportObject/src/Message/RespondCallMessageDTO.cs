/*
 * Paged response of call messages. Each row has creation text, a role, content, a done flag, a
 * room name and a seat number.
 */
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.PagingModel;
using System.Collections.Generic;

namespace LorveZo.DataTransportObject.Message
{
    [DataContract]
    public class RespondCallMessageDTO
    {
        [DataMember(Name = "list")]
        public List<RespondCallMessageArrayDTO> ListDatas { set; get; }
        [DataMember(Name = "paging")]
        public PagingDTO PagingData { set; get; }
    }
    [DataContract]
    public class RespondCallMessageArrayDTO
    {
        [DataMember(Name = "created")]
        public string Created { set; get; }
        [DataMember(Name = "role")]
        public string Role { set; get; }
        [DataMember(Name = "content")]
        public string Content { set; get; }

        /// <summary>
        /// IsDone is the only bool in the row. Every other field, Created included, stays a string.
        /// </summary>
        [DataMember(Name = "is_done")]
        public bool IsDone { set; get; }

        [DataMember(Name = "room_name")]
        public string RoomName { set; get; }


        [DataMember(Name = "seat_no")]
        public string SeatNo { set; get; }
    }

}
