/*
 * Reply that holds a goods item's flavour remarks, read from "remark" into an observable
 * collection.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单模块获取商品口味数据的数据传输对象
    /// </summary>
    [DataContract]
    public class RespondScreenOrderOnGoodsReMarkClickDTO
    {
        public RespondScreenOrderOnGoodsReMarkClickDTO()
        {
            // Starts empty, so callers can bind to it or add to it before any data arrives.
            RemarkS = new System.Collections.ObjectModel.ObservableCollection<RemarkDTO>();
        }

        /// <summary>
        /// 口味信息
        /// </summary>
        [DataMember(Name = "remark")]
        public System.Collections.ObjectModel.ObservableCollection<RemarkDTO> RemarkS
        {
            get;
            set;
        }
    }
}
