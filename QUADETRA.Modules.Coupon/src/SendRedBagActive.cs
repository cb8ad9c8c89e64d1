/*
 * Server red-bag status codes used as display labels; 发送失败 takes the value 4.
 */
namespace WpfClient.Modules.Coupon
{
    /// <summary>
    /// 红包发放状态（服务器状态值 -1、0、1、2、3 对应的显示文字，其它值为发送失败）
    /// </summary>
    public enum SendRedBagActive
    {
        作废 = -1,
        未激活 = 0,
        已发送 = 1,
        已领取 = 2,
        激活 = 3,
        发送失败 = 4,
    }
}
