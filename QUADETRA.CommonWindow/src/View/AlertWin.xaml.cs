/*
 * A confirmation dialog that shows its Messenger text; because the part is non-shared, each import
 * gives a new window.
 */
using System.ComponentModel.Composition;
using System.Windows;

namespace WpfClient.Modules.CommonWindow.View
{
    /// <summary>
    /// 确认提示窗口：显示 Messenger，点确定 ShowDialog 返回 true，取消或关闭返回 false；
    /// 经 ServiceLocator 取得，每次取得一个新窗口
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class AlertWin : Window
    {
        /// <summary>
        /// Defaults to an empty string, so the message area stays blank until it is set.
        /// </summary>
        public static readonly DependencyProperty MessengerProperty =
            DependencyProperty.Register("Messenger", typeof(string), typeof(AlertWin), new PropertyMetadata(string.Empty));

        public AlertWin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 提示内容
        /// </summary>
        public string Messenger
        {
            get { return (string)GetValue(MessengerProperty); }
            set { SetValue(MessengerProperty, value); }
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modal window at once; it is only valid while the
            // window is shown with ShowDialog.
            DialogResult = true;
        }
    }
}
