/*
 * Window whose only code-behind behaviour is closing itself when its bound close command executes.
 */
using System.Windows;
using System.Windows.Input;

namespace WpfClient.Modules.HallModule.View
{
    /// <summary>
    /// WaitingCommandWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WaitingCommandWindow : Window
    {
        public WaitingCommandWindow()
        {
            InitializeComponent();
        }

        private void CloseWindow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }
    }
}
