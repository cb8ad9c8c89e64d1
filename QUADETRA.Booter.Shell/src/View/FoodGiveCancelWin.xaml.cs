/*
 * Window with two item lists, one of goods to give and one of given goods to cancel;
 * DataSource.ShowSend decides which list the select-all and unselect-all buttons act on. For each
 * row, the buttons find the first NewFoodControl inside the row's generated container. They update
 * that control and the row's HistoryGoodDTOViewModel together, so the screen and the data stay in
 * step. VisualTreeExHelper does the recursive visual-tree search that locates those controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DtoMapDtoModel;
using LorveZo.WpfClient.Booter.Shell.ViewModel;
using LorveZo.WpfClient.UI.CustomCotrols;

namespace LorveZo.WpfClient.Booter.Shell.View
{
    /// <summary>
    /// FoodGiveCancelWin.xaml 的交互逻辑
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class FoodGiveCancelWin : Window
    {
        [Import]
        public FoodGiveCancelWinViewModel DataSource
        {
            get { return DataContext as FoodGiveCancelWinViewModel; }
            set { DataContext = value; }
        }

        public FoodGiveCancelWin()
        {
            InitializeComponent();
            this.Loaded += FoodGiveCancelWin_Loaded;
        }


        void FoodGiveCancelWin_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model wires its event aggregator only after the window has loaded, not at
            // construction.
            DataSource.InitEventAggregator();
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            // ShowSend true means the give list is acted on. Otherwise the cancel-give list is.
            if (DataSource.ShowSend)
            {
                for (int i = 0; i < itemsControlGive.Items.Count; i++)
                {
                    // ContainerFromIndex returns null for rows whose container has not been
                    // generated. The helper then returns an empty list, and that row is left
                    // unchanged.
                    var containItem = itemsControlGive.ItemContainerGenerator.ContainerFromIndex(i) as ContentPresenter;
                    var tempNFControlList = VisualTreeExHelper.FindVisualChildren<NewFoodControl>(containItem);

                    foreach (var item in tempNFControlList)
                    {
                        (itemsControlGive.Items[i] as HistoryGoodDTOViewModel).IsGive = item.IsChecked = true;
                        (itemsControlGive.Items[i] as HistoryGoodDTOViewModel).IsCancelGive = false;
                        // Selecting gives the whole quantity. With Number "3", FoodGiveNumber and
                        // CurrentNumber become "3" and FoodAvilableNumber becomes "0".
                        item.FoodGiveNumber = (itemsControlGive.Items[i] as HistoryGoodDTOViewModel).CurrentNumber =
                            (itemsControlGive.Items[i] as HistoryGoodDTOViewModel).Number;
                        item.FoodAvilableNumber = "0";
                        // Only the first NewFoodControl found in the row is updated.
                        break;
                    }

                }
            }
            else
            {
                // Mirrors the give branch for the cancel-give list, setting IsCancelGive and
                // clearing IsGive instead.
                for (int i = 0; i < itemsControlReturn.Items.Count; i++)
                {
                    var containItem = itemsControlReturn.ItemContainerGenerator.ContainerFromIndex(i) as ContentPresenter;
                    var tempNFControlList = VisualTreeExHelper.FindVisualChildren<NewFoodControl>(containItem);

                    foreach (var item in tempNFControlList)
                    {
                        (itemsControlReturn.Items[i] as HistoryGoodDTOViewModel).IsCancelGive = item.IsChecked = true;
                        (itemsControlReturn.Items[i] as HistoryGoodDTOViewModel).IsGive = false;
                        item.FoodGiveNumber = (itemsControlReturn.Items[i] as HistoryGoodDTOViewModel).CurrentNumber =
                            (itemsControlReturn.Items[i] as HistoryGoodDTOViewModel).Number;
                        item.FoodAvilableNumber = "0";
                        break;
                    }

                }
            }
        }

        /// <summary>
        /// 全取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            // Unselecting clears both flags on every row in the active list, whichever list that
            // is.
            if (DataSource.ShowSend)
            {
                for (int i = 0; i < itemsControlGive.Items.Count; i++)
                {
                    var containItem = itemsControlGive.ItemContainerGenerator.ContainerFromIndex(i) as ContentPresenter;
                    var tempNFControlList = VisualTreeExHelper.FindVisualChildren<NewFoodControl>(containItem);

                    foreach (var item in tempNFControlList)
                    {
                        (itemsControlGive.Items[i] as HistoryGoodDTOViewModel).IsGive = item.IsChecked = false;
                        (itemsControlGive.Items[i] as HistoryGoodDTOViewModel).IsCancelGive = false;
                        // Reverses a selection: with Number "3", the given and current counts
                        // become "0" and the available count goes back to "3".
                        item.FoodGiveNumber = (itemsControlGive.Items[i] as HistoryGoodDTOViewModel).CurrentNumber = "0";
                        item.FoodAvilableNumber = (itemsControlGive.Items[i] as HistoryGoodDTOViewModel).Number;
                        break;
                    }

                }
            }
            else
            {
                for (int i = 0; i < itemsControlReturn.Items.Count; i++)
                {
                    var containItem = itemsControlReturn.ItemContainerGenerator.ContainerFromIndex(i) as ContentPresenter;
                    var tempNFControlList = VisualTreeExHelper.FindVisualChildren<NewFoodControl>(containItem);

                    foreach (var item in tempNFControlList)
                    {
                        (itemsControlReturn.Items[i] as HistoryGoodDTOViewModel).IsCancelGive = item.IsChecked = false;
                        (itemsControlReturn.Items[i] as HistoryGoodDTOViewModel).IsGive = false;
                        // Same reset as the give branch, applied to the cancel-give list.
                        item.FoodGiveNumber = (itemsControlReturn.Items[i] as HistoryGoodDTOViewModel).CurrentNumber = "0";
                        item.FoodAvilableNumber = (itemsControlReturn.Items[i] as HistoryGoodDTOViewModel).Number;
                        break;
                    }

                }
            }
        }

    }
    #region 消除消除不掉赠送和退菜按钮问题
    /// <summary>
    /// 用于查找所有组件的类型
    /// </summary>
    public static class VisualTreeExHelper
    {
        /// <summary>
        /// Collects matching descendants depth-first, each parent before its own descendants. A
        /// null root gives an empty list, never null.
        /// </summary>
        public static List<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            List<T> list = new List<T>();
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject obj2 = VisualTreeHelper.GetChild(depObj, i);
                    // The "is T" test already rules out null, so the null check adds nothing to
                    // the result.
                    if ((obj2 != null) && (obj2 is T))
                    {
                        list.Add((T)obj2);
                    }
                    // Recursion goes into every child, including children that are not T, so
                    // matches nested under other elements are still found.
                    List<T> list2 = FindVisualChildren<T>(obj2);
                    if ((list2 != null) && (list2.Count() > 0))
                    {
                        foreach (T item in list2)
                        {
                            list.Add(item);
                        }
                    }
                }
            }
            return list;
        }
    }
    #endregion
}
