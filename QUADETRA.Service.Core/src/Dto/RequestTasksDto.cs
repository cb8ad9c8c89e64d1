/*
 * Tracks a string Task_id and an int Is_done for one record as a serializable contract.
 */
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class RequestTasksDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Task_id { get; set; }
        [DataMember]
        public int Is_done { get; set; }
    }
}
