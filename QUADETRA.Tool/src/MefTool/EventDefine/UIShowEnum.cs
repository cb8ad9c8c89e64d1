namespace LorveZo.Tool.MefTool.EventDefine
{
    /// <summary>
    /// 界面切换消息名，ToString() 即 WpfClientMessageEventArg 的消息名
    /// </summary>
    public enum UIShowEnum
    {
        /// <summary>
        /// 显示设置主界面
        /// </summary>
        ShowSettingsView
    }
}
