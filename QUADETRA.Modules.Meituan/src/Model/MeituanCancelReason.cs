/*
 * A cancel reason; CancelOrderWnd shows Remark as the label and pre-checks the one with ID 351.
 */
namespace WpfClient.Modules.Meituan.Model
{
    /// <summary>
    /// 取消订单原因
    /// </summary>
    public class MeituanCancelReason
    {
        public string Cate_ID { get; set; }
        public int ID { get; set; }
        public string Sort { get; set; }
        public string Remark { get; set; }
    }
}
