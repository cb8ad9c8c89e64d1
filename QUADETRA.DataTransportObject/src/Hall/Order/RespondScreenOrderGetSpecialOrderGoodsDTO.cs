/*
 * Shape of the reply to the special-goods request. It holds a "goods" collection whose entries
 * carry an update time, a name, an attribute name, a count and a flavour remark, all read as
 * strings.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 某些特殊菜品点菜传送办法接受数据传输对象
    /// </summary>
    [DataContract]
    public class SpceialGoodDTO
    {
        /// <summary>
        /// 时间
        /// </summary>
        [DataMember(Name = "update_time")]
        public string UpdateTime
        {
            get;
            set;
        }

        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 特价表示
        /// </summary>
        [DataMember(Name = "attr_name")]
        public string AttrName
        {
            get;
            set;
        }

        /// <summary>
        /// 数量
        /// </summary>
        [DataMember(Name = "goods_num")]
        public string GoodsNum
        {
            // GoodsNum is text, so any total must parse it first.
            get;
            set;
        }

        /// <summary>
        /// 口味
        /// </summary>
        [DataMember(Name = "remark")]
        public string Remark
        {
            get;
            set;
        }
    }

    /// <summary>
    ///  下单模块特殊菜品传送数据对象接受数据传输对象
    /// </summary>
    [DataContract]
    public class RespondScreenOrderGetSpecialOrderGoodsDTO
    {
        public RespondScreenOrderGetSpecialOrderGoodsDTO()
        {
            // The constructor starts Goods empty, so new instances can be bound or filled at once.
            // DataContractSerializer skips constructors, so after deserialization Goods is null
            // when "goods" is missing.
            Goods = new System.Collections.ObjectModel.ObservableCollection<SpceialGoodDTO>();
        }

        /// <summary>
        /// 数据
        /// </summary>
        [DataMember(Name = "goods")]
        public System.Collections.ObjectModel.ObservableCollection<SpceialGoodDTO> Goods
        {
            get;
            set;
        }
    }
}
