/*
 * Describes one queue ticket: its queue, server and web-queue ids, index and call number, phone,
 * reserve code, person count, state, source and timestamps, with sync, delete and order flags, all
 * carried as DataContract members.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class QueueItemsCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int ServerId { get; set; }

        /// <summary>
        /// Index and CallNumber are separate ints; both read 0 when the caller leaves them unset.
        /// </summary>
        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public int QueueId { get; set; }

        [DataMember]
        public string Tel { get; set; }

        [DataMember]
        public int IsPass { get; set; }

        [DataMember]
        public int Created { get; set; }

        /// <summary>
        /// Vcode is a long here, while QueuesCondDto keeps its Vcode as a string.
        /// </summary>
        [DataMember]
        public long Vcode { get; set; }

        [DataMember]
        public int NoticeTime { get; set; }

        [DataMember]
        public sbyte IsSyn { get; set; }

        [DataMember]
        public sbyte IsDelete { get; set; }

        [DataMember]
        public int QueueWebId { get; set; }

        [DataMember]
        public int ReserveCode { get; set; }

        [DataMember]
        public int PersonNumber { get; set; }

        /// <summary>
        /// 取号状态。1: 等待派位  2:会客中 3: 已過時 4:取消取号 5: 退号
        /// </summary>
        [DataMember]
        public int Active { get; set; }

        [DataMember]
        public string From { get; set; }

        [DataMember]
        public sbyte IsOrder { get; set; }

        [DataMember]
        public int CallNumber { get; set; }

        [DataMember]
        public int PassTime { get; set; }
        
        #endregion
    }
}
