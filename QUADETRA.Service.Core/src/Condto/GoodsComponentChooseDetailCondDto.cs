/*
 * Data contract deriving from PageCondDto that ties one good and its kind to a ChooseId.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class GoodsComponentChooseDetailCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// ChooseId matches the ChooseId member of GoodsComponentChooseCondDto by name and type.
        /// </summary>
        [DataMember]
        public int ChooseId { get; set; }
        [DataMember]
        public int GoodId { get; set; }
        [DataMember]
        public int KindId { get; set; }

    }
}
