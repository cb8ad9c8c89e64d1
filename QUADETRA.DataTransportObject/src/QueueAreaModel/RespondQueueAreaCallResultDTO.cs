/*
 * Maps a call response: under item sit an action string and a value holding one queue entry. The
 * value reuses RequestQueueAreaInfoDTO, so it has the same fields as a listing row.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.DataTransportObject.QueueAreaModel;

namespace LorveZo.DataTransportObject.QueueAreaModel
{
    [DataContract]
    public class RespondQueueAreaCallResultDTO
    {
        [DataMember(Name = "item")]
        public RespondQueueAreaCallItemResultDTO dataInfo { get; set; }
    }
    [DataContract]
    public class RespondQueueAreaCallItemResultDTO
    {
        [DataMember(Name = "action")]
        public string Action { get; set; }
        [DataMember(Name = "value")]
        public RequestQueueAreaInfoDTO callInfo { get; set; }
    }
}
