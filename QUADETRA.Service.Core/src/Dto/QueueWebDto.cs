/*
 * Holds Name, Mobile, Sex, Number, an Earnest amount, payment and member data for one record as a
 * plain serializable contract.
 */
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class QueueWebDto
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public int Server_id { set; get; }
        [DataMember]
        public int User_id { set; get; }
        [DataMember]
        public string Name { set; get; }
        [DataMember]
        public string Mobile { set; get; }
        [DataMember]
        public int Number { set; get; }
        [DataMember]
        public string Sex { set; get; }
        /// <summary>
        /// Earnest is decimal here and in QueueSettingDto but a string in ReservationDto, so moving
        /// a value between those classes needs parsing.
        /// </summary>
        [DataMember]
        public decimal Earnest { set; get; }
        [DataMember]
        public int C_queue_item_id { set; get; }
        [DataMember]
        public int Is_pay { set; get; }
        [DataMember]
        public string Password { set; get; }
        [DataMember]
        public int Member_id { get; set; }
        [DataMember]
        public int Created { set; get; }
    }
}
