/*
 * A network-error dialog: Row2Info is a dependency property that is empty by default, and OK
 * closes the window.
 */
using System.ComponentModel.Composition;
using System.Windows;

namespace WpfClient.Modules.CommonWindow.View
{
    /// <summary>
    /// 网络异常提示窗口：第二行显示 Row2Info，点确定 ShowDialog 返回 true；
    /// 经 ServiceLocator 取得，每次取得一个新窗口
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class NetErrorAlert : Window
    {
        public static readonly DependencyProperty Row2InfoProperty =
            DependencyProperty.Register("Row2Info", typeof(string), typeof(NetErrorAlert), new PropertyMetadata(string.Empty));

        public NetErrorAlert()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 第二行提示内容
        /// </summary>
        public string Row2Info
        {
            get { return (string)GetValue(Row2InfoProperty); }
            set { SetValue(Row2InfoProperty, value); }
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modal window at once; it is only valid while the
            // window is shown with ShowDialog.
            DialogResult = true;
        }
    }
}
