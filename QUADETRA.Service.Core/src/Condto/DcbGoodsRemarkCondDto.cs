/*
 * Data contract deriving from PageCondDto that holds an id and a GoodsRemarkId, both ints.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class DcbGoodsRemarkCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int GoodsRemarkId { get; set; }

    }
}
