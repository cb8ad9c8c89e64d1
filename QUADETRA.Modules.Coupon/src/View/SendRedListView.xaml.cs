/*
 * Code-behind for a non-shared MEF-exported user control whose data comes from
 * SendRedListViewModel. Each time it is loaded it calls SearchDatas(1), so showing the view again
 * starts from the first page.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.Coupon.ViewModel;

namespace WpfClient.Modules.Coupon.View
{
    /// <summary>
    /// SendRedListView.xaml 的交互逻辑
    /// </summary>
    [Export("SendRedListView", typeof(object)), Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SendRedListView : UserControl
    {
        public SendRedListView()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(SendRedListView_Loaded);
        }

        void SendRedListView_Loaded(object sender, RoutedEventArgs e)
        {
            DataSource.SearchDatas(1);
        }

        [Import]
        public SendRedListViewModel DataSource { get { return DataContext as SendRedListViewModel; } set { DataContext = value; } }

    }
}
