/*
 * One roll-back order entry: head in COrder, goods rows in GoodsList, mapped by DataContract
 * names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 一级单头
    /// </summary>
    [DataContract]
    public class RollBackArrayDTO
    {
        public RollBackArrayDTO()
        {
            // GoodsList starts empty, not null, so code that builds an entry can add or loop
            // without a null check.
            GoodsList = new List<RollBackGoodsArrayDTO>();
        }


        /// <summary>
        /// 单头信息
        /// </summary>
        [DataMember(Name = "COrder")]
        public RollBackCOrderDTO COrder { get; set; }

        /// <summary>
        /// 详细商品信息
        /// </summary>
        [DataMember(Name = "GoodsList")]
        public List<RollBackGoodsArrayDTO> GoodsList { get; set; }
    }
}
