/*
 * MEF exports this control as a non-shared part and sets the imported KcGdListViewModel as its
 * DataContext; selecting grid rows passes the first selected item to the view model's SetGoods.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.FastFood.ViewModel;

namespace WpfClient.Modules.FastFood.View
{
    /// <summary>
    /// KcGdListView.xaml 的交互逻辑
    /// </summary>
    [Export("KcGdListView", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class KcGdListView : UserControl
    {
        public KcGdListView()
        {
            this.InitializeComponent();
        }

        [Import]
        public KcGdListViewModel DataSource
        {
            get { return this.DataContext as KcGdListViewModel; }
            set{this.DataContext=value;}
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With several rows selected only the first goes to SetGoods, and an empty selection,
            // as after the grid is cleared, is ignored.
            var items = gdList.SelectedItems;
            if (items.Count == 0) 
            {
                return;
            }
            DataSource.SetGoods(items[0]);
        }

    }
}
