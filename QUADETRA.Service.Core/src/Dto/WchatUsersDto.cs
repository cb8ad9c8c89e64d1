/*
 * Data contract for a user profile: nickname, head image URL, sex as an int, linked member id,
 * message counts, remark, and int created and updated times.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class WchatUsersDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Nickname { get; set; }

        [DataMember]
        public string Headimgurl { get; set; }

        [DataMember]
        public int Sex { get; set; }

        [DataMember]
        public int Member_id { get; set; }

        [DataMember]
        public int Msg_num { get; set; }

        /// <summary>
        /// Not_read_msg_num and Msg_num are independent ints, and nothing here keeps the unread
        /// count at or below the total.
        /// </summary>
        [DataMember]
        public int Not_read_msg_num { get; set; }

        [DataMember]
        public int Created { get; set; }

        [DataMember]
        public string Remark { get; set; }

        [DataMember]
        public int Updated { get; set; }
    }
}
