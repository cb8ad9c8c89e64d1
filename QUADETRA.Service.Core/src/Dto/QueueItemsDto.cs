/*
 * Carries one queue entry as a data contract with no behaviour of its own. DataContractSerializer
 * writes each [DataMember] property and, with no Order set, emits them in alphabetical order, so
 * renaming a property changes both its wire name and its position in the output.
 */
using System;
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class QueueItemsDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Server_id { set; get; }
        [DataMember]
        public int Index { set; get; }
        [DataMember]
        public int Queue_id { set; get; }
        [DataMember]
        public string Tel { set; get; }
        [DataMember]
        public int Is_pass { set; get; }
        [DataMember]
        public int Created { set; get; }
        /// <summary>
        /// Vcode is a long here, while QueuesDto.Vcode is a string, so copying a value between the
        /// two needs a conversion.
        /// </summary>
        [DataMember]
        public long Vcode { set; get; }
        [DataMember]
        public int Notice_time { set; get; }
        [DataMember]
        public int Is_syn { set; get; }
        [DataMember]
        public int Is_delete { set; get; }
        [DataMember]
        public int Queue_web_id { set; get; }
        [DataMember]
        public int Reserve_code { set; get; }
        [DataMember]
        public int Person_number { set; get; }
        [DataMember]
        public int Active { set; get; }
        [DataMember]
        public string From { set; get; }
        [DataMember]
        public int Is_order { set; get; }
        [DataMember]
        public int Call_number { set; get; }
        [DataMember]
        public int Pass_time { set; get; }
    }
}
