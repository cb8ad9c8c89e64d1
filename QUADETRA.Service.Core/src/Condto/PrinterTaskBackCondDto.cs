/*
 * Describes a printer task: IP and device sid, content, creation and print times, done and success
 * flags, failure message, print type, order and payment ids, repeat settings, Times and Name,
 * serialized through DataContract on top of PageCondDto.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class PrinterTaskBackCondDto: PageCondDto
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

        /// <summary>
        /// IsSucc is an sbyte while IsDone above is an int, so the two flags use different widths.
        /// </summary>
        [DataMember]
        public sbyte IsSucc { get; set; }

        [DataMember]
        public string FailureMsg { get; set; }

        [DataMember]
        public int PrintType { get; set; }

        [DataMember]
        public int OrderId { get; set; }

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
