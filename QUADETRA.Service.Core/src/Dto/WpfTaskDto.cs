/*
 * Data contract for an Action string tied to a device sid, with Is_done as an int flag and Updated
 * as an int time.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class WpfTaskDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Action { get; set; }

        [DataMember]
        public int Is_done { get; set; }

        [DataMember]
        public int Updated { get; set; }

        [DataMember]
        public string Device_sid { get; set; }
    }
}
