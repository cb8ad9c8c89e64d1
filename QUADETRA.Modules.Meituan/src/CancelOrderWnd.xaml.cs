/*
 * A user control that shows the available cancel reasons as radio buttons in the Spl panel.
 */
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.Meituan.Business;
using WpfClient.Modules.Meituan.Model;

namespace WpfClient.Modules.Meituan
{
    /// <summary>
    /// CancelOrderWnd.xaml 的交互逻辑
    /// </summary>
    public partial class CancelOrderWnd : UserControl
    {
        public CancelOrderWnd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the panel on each call. It clears the old buttons, then adds one radio button
        /// per reason, labelled with Remark and holding the reason as its DataContext.
        /// </summary>
        public void BuildUI(MeituanOrder order)
        {
            this.Spl.Children.Clear();
            var reasons = MeituanBusiness.GetCancelReasons();
            
            foreach (var reason in reasons)
            {
                RadioButton rBtn = new RadioButton();
                rBtn.Checked += new RoutedEventHandler(Radio_Checked);
                rBtn.Content = reason.Remark;
                rBtn.DataContext = reason;
                // The Checked handler is attached first, so checking the button whose reason ID is
                // 351 also raises Radio_Checked.
                if (351 == reason.ID)
                {
                    rBtn.IsChecked = true;
                   
                }
                this.Spl.Children.Add(rBtn);
            }
        }

        private void Radio_Checked(object sender, RoutedEventArgs e)
        {
        }
    }
}
