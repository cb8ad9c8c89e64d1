/*
 * Holds an entry of id, name and Pinyin string, serialized through DataContract as a PageCondDto
 * subtype.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class ProvincesCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Pinyin { get; set; }
        
        #endregion
    }
}
