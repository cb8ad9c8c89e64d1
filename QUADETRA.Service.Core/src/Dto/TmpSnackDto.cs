/*
 * Data contract that holds a device sid, a string Data payload and its creation time. Data passes
 * through as an opaque string that this type never parses.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class TmpSnackDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Device_sid { get; set; }

        [DataMember]
        public string Data { get; set; }

        [DataMember]
        public DateTime Created { get; set; }
    }
}
