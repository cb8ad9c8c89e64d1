/*
 * Carries a print text record: order id, IP, content string, IsDone and Created ints, and Use and
 * PrintType strings, as DataContract members over PageCondDto.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class PrintTextCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int OrderId { get; set; }

        [DataMember]
        public string Ip { get; set; }

        [DataMember]
        public string Content { get; set; }

        [DataMember]
        public int IsDone { get; set; }

        [DataMember]
        public int Created { get; set; }

        [DataMember]
        public string Use { get; set; }

        /// <summary>
        /// PrintType is a string here, unlike the int PrintType of PrinterTaskCondDto.
        /// </summary>
        [DataMember]
        public string PrintType { get; set; }
        
        #endregion
    }
}
