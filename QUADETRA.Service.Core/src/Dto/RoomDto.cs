/*
 * Carries a Name with User_id, Minimum, Is_billing and ClientId, all typed as strings, so any
 * numeric use needs parsing; SeatDto holds ClientId as an int.
 */
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class RoomDto
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public string Name { set; get; }
        [DataMember]
        public string User_id { set; get; }
        [DataMember]
        public string Minimum { set; get; }
        [DataMember]
        public string Is_billing { set; get; }
        [DataMember]
        public string ClientId { set; get; }
    }
}
