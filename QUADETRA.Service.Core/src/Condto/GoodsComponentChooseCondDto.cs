/*
 * Data contract deriving from PageCondDto that names a choose group by ChooseId for a good, with a
 * name and a total.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class GoodsComponentChooseCondDto : PageCondDto
    {
        /// <summary>
        /// ChooseId, not Id, is the key of this contract, next to GoodId.
        /// </summary>
        [DataMember]
        public int ChooseId { get; set; }
        [DataMember]
        public int GoodId { get; set; }
        [DataMember]
        public string ChooseName { get; set; }
        [DataMember]
        public int Total { get; set; }

    }
}
