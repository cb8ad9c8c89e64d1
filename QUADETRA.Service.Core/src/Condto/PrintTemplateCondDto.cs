/*
 * Describes a print template by id, name, alias and template text, with sbyte IsPackage, IsRemark
 * and IsSubtotal values and int IsAdd and IsDel values, all serialized through DataContract.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class PrintTemplateCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Alias { get; set; }

        [DataMember]
        public string Template { get; set; }

        /// <summary>
        /// These three flags are sbyte while IsAdd and IsDel are int; all of them read 0 when not
        /// set.
        /// </summary>
        [DataMember]
        public sbyte IsPackage { get; set; }

        [DataMember]
        public sbyte IsRemark { get; set; }

        [DataMember]
        public sbyte IsSubtotal { get; set; }

        [DataMember]
        public int IsAdd { get; set; }

        [DataMember]
        public int IsDel { get; set; }
        
        #endregion
    }
}
