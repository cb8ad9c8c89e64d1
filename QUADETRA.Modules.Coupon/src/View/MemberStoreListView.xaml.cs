/*
 * Code-behind for a MEF-exported user control that lists stored-goods records in a data grid. The
 * view model is injected through the DataSource import and becomes the DataContext. A mouse-down
 * on a row opens or closes that row's details panel. A button inside a row passes that row's item
 * to the view model for takeout. When a nested details grid first loads, it binds to the record's
 * takeout collection and asks the view model's row-click command to load it.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LorveZo.DataTransportObject.Member;
using LorveZo.Tool.Extension;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.Transport.ClientService;
using WpfClient.Modules.Coupon.ViewModel;

namespace WpfClient.Modules.Coupon.View
{
    /// <summary>
    /// MemberStoreListView.xaml 的交互逻辑
    /// </summary>
    [Export("MemberStoreListView", typeof(object)), Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class MemberStoreListView : UserControl
    {
        public MemberStoreListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The setter stores the injected view model as DataContext. The getter returns null if
        /// DataContext holds anything else, so the handlers below rely on the import having been
        /// satisfied.
        /// </summary>
        [Import]
        public MemberStoreListViewModel DataSource { get { return DataContext as MemberStoreListViewModel; } set { DataContext = value; } }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            DataGridRow dr = sender as DataGridRow;
            if (dr != null)
            {
                // A press that starts inside a button in the row leaves the details panel as it
                // is.
                Button bu = (e.OriginalSource as DependencyObject).FindVisualAncestor<Button>();
                if (bu != null)
                    return;
                // An open panel is closed only when the row's item is the view model's
                // LastSelectStoreRecord, while a closed panel is always opened. Clicking an open
                // row that is not the last selected record therefore keeps it open.
                if (dr.DetailsVisibility == Visibility.Visible)
                {
                    if (dr.Item == DataSource.LastSelectStoreRecord)
                    {
                        dr.DetailsVisibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    dr.DetailsVisibility = Visibility.Visible;
                }
            }
        }

        private void btnFetch_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                DataGridRow row = button.FindVisualAncestor<DataGridRow>();

                if (row != null)
                    DataSource.TakeoutStoreGoods(row.Item);//存的一行的记录，领用
            }
            // Marking the preview event handled also marks the bubbling mouse-down that follows as
            // handled. Later handlers for this press, such as the row's, then do not run.
            e.Handled = true;
        }

        /// <summary>
        /// dgDetails加载时，赋值相应的数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgDetails_Loaded(object sender, RoutedEventArgs e)
        {
            var dg = sender as DataGrid;
            // Checking for a null ItemsSource means binding and loading happen only on this grid's
            // first Loaded, even if the details panel is shown again.
            if (dg != null && dg.ItemsSource == null)
            {
                // The record is the item of the row enclosing the event source, cast to
                // StoreRecord.
                var sr = (StoreRecord)((DependencyObject)e.OriginalSource).FindVisualAncestor<DataGridRow>().Item;
                if (sr != null)
                {
                    if (sr.TakeoutRecords == null)
                        sr.TakeoutRecords = new System.Collections.ObjectModel.ObservableCollection<TakeoutRecord>();
                    dg.ItemsSource = sr.TakeoutRecords;

                    //加载领用详情
                    DataSource.RowClickCommand.Execute(sr);
                }
            }
        }
    }
}
