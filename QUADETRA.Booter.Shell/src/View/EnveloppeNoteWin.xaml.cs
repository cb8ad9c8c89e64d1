/*
 * Small notice window that moves itself to the bottom-right corner of the desktop work area when
 * loaded. One button just closes it; the other closes it and opens an EnveloppeQrcodeWin.
 */
using System.ComponentModel.Composition;
using System.Windows;

namespace LorveZo.WpfClient.Booter.Shell.View
{
    /// <summary>
    /// EnveloppeNoteWin.xaml 的交互逻辑
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class EnveloppeNoteWin : Window
    {
        public EnveloppeNoteWin()
        {
            InitializeComponent();
        }

        private void btnCloseEnveloppe_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnGetEnveloppe_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            new EnveloppeQrcodeWin().Show();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var rect = SystemParameters.WorkArea;
            // WorkArea leaves out the taskbar. For example, a 1920×1040 area and a 300×200 window
            // give Left 1620 and Top 840.
            Left = rect.Right - Width;
            Top = rect.Bottom - Height;
        }
    }
}
