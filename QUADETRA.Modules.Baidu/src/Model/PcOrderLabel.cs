namespace WpfClient.Modules.Baidu.Model
{
    /// <summary>
    /// pc端订单标识（与手机端订单标识同为名称和颜色）
    /// </summary>
    public class PcOrderLabel : MobileOrderLabel
    {
    }
}
