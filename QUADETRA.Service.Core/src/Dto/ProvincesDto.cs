/*
 * Holds one province with an int Id, its Name and a Pinyin string.
 */
using System.Runtime.Serialization;
namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class ProvincesDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Pinyin { get; set; }
    }
}
