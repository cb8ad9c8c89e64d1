/*
 * Reservation window that makes the picked grid row the current order on the injected main view
 * model. Its close button just closes the window.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using LorveZo.WpfClient.Booter.Shell.ViewModel;

namespace LorveZo.WpfClient.Booter.Shell.View
{
    /// <summary>
    /// ReservationList.xaml 的交互逻辑
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ReservationList : Window
    {
        public ReservationList()
        {
            InitializeComponent();
        }

        [Import]
        ArtMainViewModel DataSource
        {
            // The property is private, but MEF still fills it, and the value lives only as the
            // DataContext.
            get { return DataContext as ArtMainViewModel; }
            set { DataContext = value; }
        }

        private void ReservationGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var mItemsSource = ReservationGrid.ItemsSource as List<ReservationRecordModel>;
            // The handler works only when ItemsSource is a List<ReservationRecordModel>. Index -1
            // means nothing is selected, so cleared selections are ignored.
            if(mItemsSource != null && ReservationGrid.SelectedIndex >= 0)
            {
                //设置选中的行为当前订单
                DataSource.SetSelectOrder(mItemsSource[ReservationGrid.SelectedIndex]);
            }
        }

        private void BtnClose_OnClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
