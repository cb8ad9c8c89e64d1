/*
 * Bundles a hall bill for display: the bill header, its current line list, and a second line list
 * under "COrderGoodAudit". It also holds five boolean flags without DataMember, which
 * serialization skips.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    [DataContract]
    public class RespondOrderInformationByHallDTO
    {
        /// <summary>
        ///营业移动支付
        /// </summary>
        [DataMember(Name = "COrderInfo")]
        public HallCOrderInfoDTO COrderInfo { get; set; }

        /// <summary>
        /// 营业账单的菜品项目接收
        /// </summary>
        [DataMember(Name = "COrderGood")]
        public ObservableCollection<HallCOrderGoodsDTO> COrderGoods { get; set; }

        /// <summary>
        /// 营业账单的菜品
        /// 发起换菜审核后的临时账单
        /// </summary>
        [DataMember(Name = "COrderGoodAudit")]
        public ObservableCollection<HallCOrderGoodsDTO> COrderGoodsAudit { get; set; }

        /// <summary>
        /// 用于判断是否显示按钮
        /// </summary>
        public bool Model1 { get; set; }

        /// <summary>
        /// 将显示中的账单信息返回至发起账单的端
        /// </summary>
        public bool Model2 { get; set; }

        /// <summary>
        /// Model3 and Model4 have no DataMember, so they stay false after deserialization until
        /// client code sets them.
        /// </summary>
        public bool Model3 { get; set; }

        public bool Model4 { get; set; }

        /// <summary>
        /// 用于判断是否显示弹出框
        /// </summary>
        public bool ShowPopup { get; set; }
    }
}
