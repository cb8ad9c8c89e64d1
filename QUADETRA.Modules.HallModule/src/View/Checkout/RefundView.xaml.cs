/*
 * Code-behind for the refund screen, a non-shared MEF part that binds to the same
 * CheckOutViewModel type. The constructor sends btnOther input to ClearZero. On load, two elements
 * are sized from the working-area height of the first screen.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace WpfClient.Modules.HallModule.View.Checkout
{
    /// <summary>
    /// RefundView.xaml 的交互逻辑
    /// </summary>
    [System.ComponentModel.Composition.Export("RefundView", typeof(object))]
    [System.ComponentModel.Composition.PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class RefundView : UserControl
    {
        [System.ComponentModel.Composition.Import]
        public ViewModel.CheckOutViewModel DataSource
        {
            get { return this.DataContext as ViewModel.CheckOutViewModel; }
            set { this.DataContext = value; }
        }

        public RefundView()
        {
            InitializeComponent();

            this.Loaded += CheckOutView_Loaded;

            btnOther.ChangeFun += ((s) => { DataSource.ClearZero(s); });
        }

        private void CheckOutView_Loaded(object sender, RoutedEventArgs e)
        {
            // Both heights come from the first entry in AllScreens. For a working-area height of
            // 1040, BorderBottom becomes 540 and ScrollViewerOrderInfo becomes 850.
            BorderBottom.Height = System.Windows.Forms.Screen.AllScreens[0].WorkingArea.Height  - 500;
            ScrollViewerOrderInfo.Height = System.Windows.Forms.Screen.AllScreens[0].WorkingArea.Height - 190;
        }
    }
}
