/*
 * Attaches a decimal Value for one Service_type string to a C_room_type_id, as a serializable
 * contract.
 */
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class RoomServicePricesDto
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public int C_room_type_id { set; get; }
        [DataMember]
        public string Service_type { set; get; }
        [DataMember]
        public decimal Value { set; get; }
    }
}
