namespace WpfClient.Modules.Baidu.Model
{
    /// <summary>
    /// 众包物流信息（客户端不读取其内容）
    /// </summary>
    public class ZhongbaoInfo
    {
    }
}
