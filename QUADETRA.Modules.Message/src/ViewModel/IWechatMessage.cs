namespace WpfClient.Moudlues.Message.ViewModel
{
    /// <summary>
    /// Lets other code open the chat window without referencing the view model class itself.
    /// </summary>
    public interface IWechatMessage
    {

        /// <summary>
        ///  显示聊天窗口
        /// </summary>
        void ShowChatWindow();
    }

}
