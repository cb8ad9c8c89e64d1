using System.Collections.Generic;
using System.Windows;
using LorveZo.WpfClient.UI.CustomCotrols.MessageBox;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    /// <summary>
    /// 模块里调用的消息框入口，显示 SCMessageBox
    /// </summary>
    public static class MessageBoxModule
    {
        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            return SCMessageBox.Show(messageBoxText, caption);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return SCMessageBox.Show(messageBoxText, caption, button);
        }

        /// <summary>
        /// 用自定义的确定、取消按钮文字显示，点确定返回 true；按钮文字为空时用“确定”“取消”
        /// </summary>
        public static bool ShowCustomMessageBox(string messageBoxText, string caption, string okText, string cancelText)
        {
            var buttons = new List<MessageBoxButtonInfo>
            {
                new MessageBoxButtonInfo(string.IsNullOrEmpty(okText) ? "确定" : okText, MessageBoxResult.OK, null),
                new MessageBoxButtonInfo(string.IsNullOrEmpty(cancelText) ? "取消" : cancelText, MessageBoxResult.Cancel, null)
            };
            return SCMessageBox.Show(messageBoxText, caption, buttons) == MessageBoxResult.OK;
        }
    }
}
