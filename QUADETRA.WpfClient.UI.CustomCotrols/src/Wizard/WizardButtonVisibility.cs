namespace LorveZo.WpfClient.UI.CustomCotrols.Wizard
{
    /// <summary>
    /// 向导组件按钮可见性
    /// </summary>
    public enum WizardButtonVisibility
    {
        /// <summary>
        /// 承袭
        /// </summary>
        Inherit,
        /// <summary>
        /// 不可见且不保留占位(但是控件存在且可用)
        /// </summary>
        Collapsed,
        /// <summary>
        /// 不可见但是保留控件占位
        /// </summary>
        Hidden,
        /// <summary>
        /// 可见
        /// </summary>
        Visible
    }
}
