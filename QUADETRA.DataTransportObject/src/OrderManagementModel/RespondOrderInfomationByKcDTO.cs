using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 客显移动支付DTO
    /// </summary>
    [DataContract]
    public class RespondOrderInfomationByKcDTO
    {
        /// <summary>
        /// 客显移动支付DTO订单接收
        /// </summary>
        [DataMember(Name = "Order")]
        public KcCOrderInfoDTO COrderInfo { get; set; }

        /// <summary>
        /// 客显移动支付dto订单菜品项目的接收
        /// </summary>
        [DataMember(Name = "Goods")]
        public ObservableCollection<KcCGoodDTO> COrderGoods { get; set; }
    }
}
