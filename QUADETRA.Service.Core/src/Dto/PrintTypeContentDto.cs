/*
 * Maps a print type to a content item and a typeface, all ints, with a default flag and a string
 * default value. The mixed-case names Is_DEFAULT and DEFAULT_value are serialized exactly as
 * written.
 */
using System;
using System.Runtime.Serialization;
namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class PrintTypeContentDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Type { get; set; }
        [DataMember]
        public int Content { get; set; }
        [DataMember]
        public int Typeface { get; set; }
        [DataMember]
        public int Is_DEFAULT { get; set; }
        [DataMember]
        public string DEFAULT_value { get; set; }
    }
}
