/*
 * Records a count per queue and room type, holding server and queue ids, the room type id, Number
 * and Created, serialized through DataContract.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class QueueSeatCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int ServerId { get; set; }

        [DataMember]
        public int QueueId { get; set; }

        [DataMember]
        public int RoomTypeId { get; set; }

        [DataMember]
        public int Number { get; set; }

        [DataMember]
        public int Created { get; set; }
        
        #endregion
    }
}
