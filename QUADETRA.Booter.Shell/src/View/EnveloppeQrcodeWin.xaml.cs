/*
 * Plain window whose only code-behind logic closes it when its close button is clicked.
 */
using System.Windows;

namespace LorveZo.WpfClient.Booter.Shell.View
{
    /// <summary>
    /// EnveloppeQrcodeWin.xaml 的交互逻辑
    /// </summary>
    public partial class EnveloppeQrcodeWin : Window
    {
        public EnveloppeQrcodeWin()
        {
            InitializeComponent();
        }

        private void btnCloseEnveloppe_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
