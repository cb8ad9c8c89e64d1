namespace WpfClient.Modules.FastFood.ViewModel
{
    /// <summary>
    /// 快餐保存类型
    /// </summary>
    public enum EnumSave
    {
        /// 下单
        订单,
        /// 挂单
        挂单
    }

    /// <summary>
    /// 快餐结账方式
    /// </summary>
    public enum CheckoutTypeEnum
    {
        /// 未结账
        None,
        /// 现金
        Cash,
        /// 结账界面
        Checkout,
        /// 会员卡
        Card,
        /// 扫码
        ScanQR
    }
}
