/*
 * Data contract, not based on PageCondDto, carrying a bool IsMember, a Moblie string and a From
 * string.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class ValidCodeCondDto
    {
        #region 属性
        
        [DataMember]
        public bool IsMember { get; set; }

        [DataMember]
        public string Moblie { get; set; }

        [DataMember]
        public string From { get; set; }

        #endregion
    }
}
