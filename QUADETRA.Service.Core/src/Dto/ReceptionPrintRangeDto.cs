/*
 * Carries an Alias and Name keyed by C_reception_print_setting_id, with an int Created, as a
 * serializable contract without logic.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class ReceptionPrintRangeDto
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public int C_reception_print_setting_id { set; get; }
        [DataMember]
        public string Alias { set; get; }
        [DataMember]
        public string Name { set; get; }
        [DataMember]
        public int Created { set; get; }
    }
}
