/*
 * Message box abstraction whose Show overloads mirror System.Windows.MessageBox.Show. One set has
 * no owner and one takes an owner Window, and each set is trimmed parameter by parameter from the
 * full form. ShowWin stands apart and takes only text and a caption. Callers can depend on this
 * interface instead of the static MessageBox, so another implementation can replace the dialogs.
 */
using System.Windows;
using System.Windows.Threading;

namespace LorveZo.Tool.ViewTool
{
    /// <summary>
    /// Interface for message box service.
    /// </summary>
    public interface IMessageBoxService
    {
        /// <summary>
        /// This is the full form; the shorter overloads drop trailing parameters, leaving their
        /// defaults to the implementation.
        /// </summary>
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button,
            MessageBoxImage icon, MessageBoxResult defaultResult,
            MessageBoxOptions options);

        MessageBoxResult Show(string messageBoxText,
            string caption,
            MessageBoxButton button,
            MessageBoxImage icon,
            MessageBoxResult defaultResult);

        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button,
            MessageBoxImage icon);

        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button);

        MessageBoxResult Show(string messageBoxText, string caption);

        MessageBoxResult Show(string messageBoxText);

        /// <summary>
        /// 不弹出父页面的警告信息
        /// </summary>
        /// <param name="messageBoxText"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        MessageBoxResult ShowWin(string messageBoxText, string caption);

        /// <summary>
        /// The owner variants take the same trailing parameters, with the owner Window first.
        /// </summary>
        MessageBoxResult Show(Window owner, string messageBoxText,
            string caption,
            MessageBoxButton button,
            MessageBoxImage icon, MessageBoxResult defaultResult,
            MessageBoxOptions options);

        MessageBoxResult Show(Window owner,
            string messageBoxText,
            string caption,
            MessageBoxButton button,
            MessageBoxImage icon,
            MessageBoxResult defaultResult);

        MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button,
            MessageBoxImage icon);

        MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button);

        MessageBoxResult Show(Window owner, string messageBoxText, string caption);

        MessageBoxResult Show(Window owner, string messageBoxText);
    }
}
