/*
 * Data contract deriving from PageCondDto that holds an id and a Dcbid, both ints that default to
 * 0.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class DcbGoodsCategoryCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Dcbid { get; set; }

    }
}
