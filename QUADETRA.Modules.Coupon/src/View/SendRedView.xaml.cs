/*
 * Code-behind for a single shared user control with two panels, gdOne and gdTwo. Switching to
 * gdTwo hides gdOne and sets brOut's background to white. The SystemValue.ClickRed flag records
 * that the view has loaded before. The first load keeps the initial panel, while later loads
 * switch straight to gdTwo. After the panel choice, the view model's InitData runs.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.Coupon.ViewModel;

namespace WpfClient.Modules.Coupon.View
{
    /// <summary>
    /// SendRedView.xaml 的交互逻辑
    /// </summary>
    [Export("SendRedView", typeof(object)), PartCreationPolicy(CreationPolicy.Shared)]
    public partial class SendRedView : UserControl
    {
        public SendRedView()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SendRedView_Loaded);
        }

        void SendRedView_Loaded(object sender, RoutedEventArgs e)
        {
            // The work is queued on the dispatcher, so it runs after the Loaded handler has
            // returned.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (SystemValue.ClickRed)//点击过红包作为首个产生时，默认点击了它（第一次默认点击了收红包）
                {
                    brOut.Background = Brushes.White;
                    gdOne.Visibility = System.Windows.Visibility.Hidden;
                    gdTwo.Visibility = System.Windows.Visibility.Visible;
                }

                // The flag is set only after the check, so only the first load keeps the initial
                // panel.
                SystemValue.ClickRed = true;
                DataSource.InitData();
            }));
        }

        [Import]
        public SendRedViewModel DataSource { get { return DataContext as SendRedViewModel; } set { DataContext = value; } }

        /// <summary>
        /// Performs the same panel switch that later loads apply automatically.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            brOut.Background = Brushes.White;
            gdOne.Visibility = System.Windows.Visibility.Hidden;
            gdTwo.Visibility = System.Windows.Visibility.Visible;
        }
    }
}
