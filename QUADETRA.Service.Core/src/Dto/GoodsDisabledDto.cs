/*
 * Marks whether a goods item is disabled for a user, with Is_done held as an int flag rather than
 * a bool.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class GoodsDisabledDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int User_id { get; set; }
        [DataMember]
        public int Goods_id { get; set; }
        [DataMember]
        public int Is_done { get; set; }
        /// <summary>
        /// Created and Updated are not marked required, so a payload that omits them leaves them at
        /// DateTime.MinValue, not at the current time.
        /// </summary>
        [DataMember]
        public DateTime Created { get; set; }
        [DataMember]
        public DateTime Updated { get; set; }
    }
}
