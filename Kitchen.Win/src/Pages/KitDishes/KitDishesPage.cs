/*
 * Shows the dish types and rooms that this station displays, and writes each checkbox change back
 * through UIDate.SysuiData. The page is its own DataContext, so the two collection properties
 * raise PropertyChanged when replaced and the bindings pick up the new lists. Both lists are
 * fetched again on every Loaded event, and each click saves only the single item it belongs to.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Kitchen.Model.Dishes;
using static Kitchen.View.UI.Datas;

namespace Kitchen.Win.Pages.KitDishes
{
    /// <summary>
    /// KitDishesPage.xaml 的交互逻辑
    /// </summary>
    public partial class KitDishesPage : Page,INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for MTRDList; it is assigned only through the property, so the change
        /// notification always fires.
        /// </summary>
        private ObservableCollection<MDishesTypeRD> _MTRDList;

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public ObservableCollection<MDishesTypeRD> MTRDList
        {
            get { return _MTRDList; }
            set
            {
                _MTRDList = value;
                NotifyPropertyChanged("MTRDList");
            }
        }

        private ObservableCollection<RoomType> _roomList;

        public ObservableCollection<RoomType> RoomList
        {
            get { return _roomList; }
            set
            {
                _roomList = value;
                NotifyPropertyChanged("RoomList");
            }
        }

        public KitDishesPage()
        {
            InitializeComponent();
            this.DataContext = this;
            this.Loaded += (s1, e1) =>
            {
                // Runs on every Loaded, not only the first, so returning to the page replaces both
                // collections with fresh data.
                MTRDList = UIDate.SysuiData.GetMTRDList();
                RoomList = UIDate.SysuiData.GetRooms();
            };
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var ck = sender as CheckBox;
            // The checkbox's Tag carries the bound dish-type row whose flag this click changes.
            var mt = ck.Tag as MDishesTypeRD;

            // The flag is stored as the string "1" or "0" rather than a bool, and the row is
            // written back right after.
            mt.RD_IsRefinedDishes = ck.IsChecked.Value ? "1" : "0";

            UIDate.SysuiData.SetMtrd(mt);
        }

        private void RoomCheck_Click(object sender, RoutedEventArgs e)
        {
            var check = sender as CheckBox;
            if (check == null) return;

            // A null IsChecked (indeterminate) counts as unchecked and is saved as "0".
            var checkData = check.IsChecked.HasValue && check.IsChecked.Value ? "1" : "0";

            // The untyped Tag is passed as the room key, together with the "1"/"0" status.
            UIDate.SysuiData.UpdateRoomStatus(check.Tag, checkData);
        }
    }
}
