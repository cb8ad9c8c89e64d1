using System.Xml.Serialization;
using System.Linq;
using LorveZo.DataTransportObject;
namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 用于营业变更发起追加审核后（客显）向服务器端传递订单的改变（发送客户端到服务器端）
    /// </summary>
    public class HallOrderAuditChangeDTO
    {
        /// <summary>
        ///订单号
        /// </summary>
        [SerializerJosn("order_id", true)]
        public string OrderId { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [SerializerJosn("state", true)]
        public string State { get; set; }

        /// <summary>
        /// 订单来源
        /// </summary>
        [SerializerJosn("from", true)]
        public string OrderFrom { get; set; }

        /// <summary>
        /// 客户端端口
        /// </summary>
        [SerializerJosn("device_sid", true)]
        public string DeviceSid { get; set; }

        /// <summary>
        /// 暂不确定
        /// </summary>
        [SerializerJosn("staff_id", true)]
        public int StaffId { get; set; }
    }
}
