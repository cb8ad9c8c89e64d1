namespace Kitchen.View.UI
{
    /// <summary>
    /// 前)导航页切换枚举值
    /// </summary>
    public enum NaviPageEnum
    {
        /// <summary>
        /// 点餐页
        /// </summary>
        Recom = 0,
        /// <summary>
        /// 大厅页
        /// </summary>
        Hall = 1,
        /// <summary>
        /// 外卖页
        /// </summary>
        Takeout = 2
    }
}
