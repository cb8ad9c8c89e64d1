/*
 * An attached Password property that mirrors a PasswordBox's Password in both directions so it can
 * be data-bound. A change to the attached value writes it into the box. The box's PasswordChanged
 * handler then writes user edits back through SetPassword. That handler is hooked only after the
 * attached value first changes on that box. On any other element the value is just stored.
 */
using System.Windows;
using System.Windows.Controls;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    /// <summary>
    /// 密码管理类
    /// </summary>
    public class PasswordManager
    {
        /// <summary>
        /// 密码
        /// </summary>
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.RegisterAttached("Password", typeof(string), typeof(PasswordManager),
            new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnPasswordPropertyChanged)));


        public static string GetPassword(DependencyObject obj)
        {
            return (string)obj.GetValue(PasswordProperty);
        }

        public static void SetPassword(DependencyObject obj, string value)
        {
            obj.SetValue(PasswordProperty, value);
        }

        private static void OnPasswordPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            PasswordBox passwordBox = sender as PasswordBox;

            if (passwordBox != null)
            {
                //改变时,解除绑定密码改变事件,防止死循环.
                passwordBox.PasswordChanged -= new RoutedEventHandler(PasswordChanged);

                string newPassword = (string)e.NewValue;

                // This comparison skips the write when the change came from the box's own
                // PasswordChanged handler.
                if (passwordBox.Password != newPassword)
                {
                    passwordBox.Password = newPassword;
                }

                //改变完成后,重新绑定改变事件.
                passwordBox.PasswordChanged += new RoutedEventHandler(PasswordChanged);
            }
        }

        /// <summary>
        /// 密码框改变时协助更新密码属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox passwordBox = sender as PasswordBox;

            if (passwordBox != null)
            {
                // After this write-back, OnPasswordPropertyChanged finds Password already equal
                // and does not assign it again.
                SetPassword(passwordBox, passwordBox.Password);
            }
        }
    }
}
