namespace WpfClient.Modules.MeiDa.Models
{
    /// <summary>
    /// 门店信息（根据门店编码查询门店数据的返回项；客户端不读取其内容）
    /// </summary>
    public class ShopInfo
    {
    }
}
