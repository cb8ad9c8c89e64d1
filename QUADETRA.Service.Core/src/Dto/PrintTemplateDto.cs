/*
 * Holds a named print template: its Name, Alias and Template text, plus five int members
 * (Is_package, Is_remark, Is_subtotal, Is_add and Is_del) that sit beside the text rather than
 * inside it.
 */
using System.Runtime.Serialization;
namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class PrintTemplateDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Alias { get; set; }
        [DataMember]
        public string Template { get; set; }
        [DataMember]
        public int Is_package { get; set; }
        [DataMember]
        public int Is_remark { get; set; }
        [DataMember]
        public int Is_subtotal { get; set; }
        [DataMember]
        public int Is_add { get; set; }
        [DataMember]
        public int Is_del { get; set; }
    }
}
