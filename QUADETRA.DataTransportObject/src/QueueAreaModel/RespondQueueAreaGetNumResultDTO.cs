/*
 * Maps a response with two parts: item reuses the action/value pair from the call response, and
 * queue carries its own action string with a RespondQueueAreaQueueInfoDTO as its value.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.QueueAreaModel;

namespace LorveZo.DataTransportObject.QueueAreaModel
{
    [DataContract]
    public class RespondQueueAreaGetNumResultDTO
    {
        [DataMember(Name = "item")]
        public RespondQueueAreaCallItemResultDTO dataInfo { get; set; }
        [DataMember(Name = "queue")]
        public RespondQueueAreaQueueDTO queueInfo { get; set; }
    }
    [DataContract]
    public class RespondQueueAreaQueueDTO
    {
        [DataMember(Name = "action")]
        public string Action { get; set; }
        [DataMember(Name = "value")]
        public RespondQueueAreaQueueInfoDTO queueInfo { get; set; }
    }

    [DataContract]
    public class RespondQueueAreaQueueInfoDTO
    {
        [DataMember(Name = "id")]
        public int ID { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "alias_prefix")]
        public string AliasPrefix { get; set; }

        [DataMember(Name = "pass")]
        public int Pass { get; set; }

        /// <summary>
        /// The key matches unpass in the other queue DTOs, but here the property is spelled Unpass
        /// rather than UnPass, so code copying fields between these types has to use each spelling.
        /// </summary>
        [DataMember(Name = "unpass")]
        public int Unpass { get; set; }

        [DataMember(Name = "number_range")]
        public string NumberRange { get; set; }
    }
}
