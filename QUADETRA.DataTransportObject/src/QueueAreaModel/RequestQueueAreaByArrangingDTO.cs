/*
 * Request holding the queue_vcode and tel values; QueueVCode passes true to SerializerJosn and Tel
 * passes false.
 */
using System.ComponentModel.DataAnnotations;

namespace LorveZo.DataTransportObject.QueueAreaModel
{
    public class RequestQueueAreaByArrangingDTO
    {
        [SerializerJosn("queue_vcode", true)]
        public string QueueVCode { get; set; }
        [SerializerJosn("tel", false)]
        public string Tel { get; set; }

    }
}
