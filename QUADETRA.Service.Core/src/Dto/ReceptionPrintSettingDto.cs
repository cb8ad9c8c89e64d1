/*
 * Holds Unique_identifier, Name, Brand, Device_sid, Paper_width and Times for one entry, along
 * with int Created and Updated values, as a plain serializable contract.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class ReceptionPrintSettingDto
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public string Unique_identifier { set; get; }
        /// <summary>
        /// Paper_width is a string, so any text is accepted; nothing here parses it.
        /// </summary>
        [DataMember]
        public string Paper_width { set; get; }
        [DataMember]
        public string Name { set; get; }
        [DataMember]
        public int Created { set; get; }
        [DataMember]
        public int Updated { set; get; }
        [DataMember]
        public string Device_sid { set; get; }
        [DataMember]
        public string Brand { set; get; }
        [DataMember]
        public int Times { set; get; }
    }
}
