/*
 * Carries a web queue booking: server and user ids, name, mobile, sex, party number, earnest and
 * pay flag, linked queue item and member ids, a password string and creation time, all as
 * DataContract members.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class QueueWebCondDto: PageCondDto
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
        public string Mobile { get; set; }

        [DataMember]
        public int Number { get; set; }

        [DataMember]
        public string Sex { get; set; }

        /// <summary>
        /// Earnest is decimal, while IsPay is a separate sbyte flag; neither is derived from the
        /// other here.
        /// </summary>
        [DataMember]
        public decimal Earnest { get; set; }

        [DataMember]
        public int CQueueItemId { get; set; }

        [DataMember]
        public sbyte IsPay { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public int MemberId { get; set; }

        [DataMember]
        public int Created { get; set; }
        
        #endregion
    }
}
