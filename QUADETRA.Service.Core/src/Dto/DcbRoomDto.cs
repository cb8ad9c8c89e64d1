using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_dcb_room表
    /// </summary> 
    [DataContract]
    public class DcbRoomDto
    {
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Maps a room to its Dcb_id.
        /// </summary>
        [DataMember]
        public int Dcb_id { get; set; }
    }
}
