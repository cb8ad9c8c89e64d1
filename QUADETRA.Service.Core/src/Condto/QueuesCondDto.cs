/*
 * Describes a queue: owning server and user, name, Vcode string, number range start, end and
 * standard, active and delete flags, pass and unpass counts, idle text, index number, alias prefix
 * and sync flag.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class QueuesCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int ServerId { get; set; }

        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Created { get; set; }

        /// <summary>
        /// Vcode is a string here but a long in QueueItemsCondDto.
        /// </summary>
        [DataMember]
        public string Vcode { get; set; }

        /// <summary>
        /// NumberStart and NumberEnd are independent ints; nothing here requires start to be no
        /// greater than end.
        /// </summary>
        [DataMember]
        public int NumberStart { get; set; }

        [DataMember]
        public int NumberEnd { get; set; }

        [DataMember]
        public int NumberStandard { get; set; }

        [DataMember]
        public sbyte Active { get; set; }

        [DataMember]
        public sbyte IsDelete { get; set; }

        [DataMember]
        public int Pass { get; set; }

        [DataMember]
        public int Unpass { get; set; }

        [DataMember]
        public string Idle { get; set; }

        [DataMember]
        public int IndexNum { get; set; }

        [DataMember]
        public string AliasPrefix { get; set; }

        /// <summary>
        /// 标记是否需要生成推送服务器id,1需要0不需要
        /// </summary>
        [DataMember]
        public sbyte IsSyn { get; set; }
        
        #endregion
    }
}
