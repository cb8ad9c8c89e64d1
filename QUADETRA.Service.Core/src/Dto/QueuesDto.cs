/*
 * Defines one queue as a serializable contract: a Name, a Number_start to Number_end range with
 * Number_standard, Pass and Unpass ints, Index_num, Alias_prefix and status flags. Nothing here
 * checks that Number_start is not greater than Number_end.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class QueuesDto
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
        public int Created { set; get; }
        /// <summary>
        /// Vcode is a string here but a long in QueueItemsDto.
        /// </summary>
        [DataMember]
        public string Vcode { set; get; }
        [DataMember]
        public int Number_start { set; get; }
        [DataMember]
        public int Number_end { set; get; }
        [DataMember]
        public int Number_standard { set; get; }
        [DataMember]
        public int Active { set; get; }
        [DataMember]
        public int Is_delete { set; get; }
        [DataMember]
        public int Pass { set; get; }
        [DataMember]
        public int Unpass { set; get; }
        /// <summary>
        /// Idle is a string, unlike the int members around it, so its content is neither parsed nor
        /// checked here.
        /// </summary>
        [DataMember]
        public string Idle { set; get; }
        [DataMember]
        public int Index_num { set; get; }
        [DataMember]
        public string Alias_prefix { set; get; }
        [DataMember]
        public int Is_syn { set; get; }
    }
}
