/*
 * Carries exactly the members of PrinterTaskBackCondDto: content with its IP and device sid,
 * timing ints, done and success flags with a failure message, print type, order and payment ids,
 * the repeat flag and count, Times and Name.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class PrinterTaskCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int IsDone { get; set; }

        [DataMember]
        public string Ip { get; set; }

        [DataMember]
        public string Content { get; set; }

        [DataMember]
        public int Created { get; set; }

        [DataMember]
        public int PrintTime { get; set; }

        [DataMember]
        public sbyte IsSucc { get; set; }

        [DataMember]
        public string FailureMsg { get; set; }

        [DataMember]
        public int PrintType { get; set; }

        [DataMember]
        public int OrderId { get; set; }

        /// <summary>
        /// PrintRepeat is an sbyte, while PrintRepeatTimes is a separate int that reads 0 when
        /// unset.
        /// </summary>
        [DataMember]
        public sbyte PrintRepeat { get; set; }

        [DataMember]
        public int PrintRepeatTimes { get; set; }

        [DataMember]
        public int Times { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DeviceSid { get; set; }

        [DataMember]
        public int PaymentId { get; set; }
        
        #endregion
    }
}
