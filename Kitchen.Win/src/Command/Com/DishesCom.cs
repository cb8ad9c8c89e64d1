/*
 * Marks one dish at a time in a dish DataGrid as showing its action button, and opens the dish
 * window for a given dish. Both grid handlers keep the last clicked dish in the grid's Tag and
 * flip the ButVisi flag between "1" and "0" on the current and previous dish. Only ClickEvent also
 * shows or hides the grid's last column to match.
 */
using System;
using System.Windows.Input;
using Kitchen.Model.Dishes;
using static Kitchen.View.UI.Datas;
using System.Windows.Controls;
using System.Windows;
using Kitchen.Win.Wins;
using Kitchen.Win.Pages.NotCooking;
using Kitchen.Win.Pages;
using UHandle = Kitchen.Win.UIHande;
using Kitchen.Win.UIHande;

namespace Kitchen.Win.Command.Com
{
    public class DishesCom
    {
        public ICommand ClickEventCom { get; private set; }
        public ICommand NocookingClickEventCom { get; private set; }

        public DishesCom()
        {
            // ActionCommand wraps each private handler so XAML can bind to it; the handler
            // receives the command parameter, expected to be the DataGrid itself.
            ClickEventCom = new Microsoft.Expression.Interactivity.Core.ActionCommand(new Action<object>(ClickEvent));
            NocookingClickEventCom = new Microsoft.Expression.Interactivity.Core.ActionCommand(new Action<object>(NocookingClickEvent));
        }

        private void ClickEvent(object obj)
        {
            DataGrid dataGrid = obj as DataGrid;
            if (dataGrid.SelectedItem == null)
                return;
            // Tag holds the dish clicked last. Example: clicking A sets A to "1"; clicking A again
            // sets it to "0"; clicking B then sets A to "0", B to "1" and Tag to B.
            if (dataGrid.Tag == null)
            {
                dataGrid.Tag = dataGrid.SelectedItem;
                (dataGrid.SelectedItem as MDishes).ButVisi = "1";
            }
            else if ((dataGrid.Tag as MDishes).OD_ID == (dataGrid.SelectedItem as MDishes).OD_ID)
            {
                if ((dataGrid.SelectedItem as MDishes).ButVisi == "0")
                    (dataGrid.SelectedItem as MDishes).ButVisi = "1";
                else
                    (dataGrid.SelectedItem as MDishes).ButVisi = "0";
            }
            else
            {
                (dataGrid.Tag as MDishes).ButVisi = "0";
                (dataGrid.SelectedItem as MDishes).ButVisi = "1";
                dataGrid.Tag = dataGrid.SelectedItem;
            }
            // For a dish whose OD_DishesState is "2" the last column is left as it was; otherwise
            // it is visible exactly when the current dish's ButVisi is "1".
            if ((dataGrid.SelectedItem as MDishes).OD_DishesState != "2")
                if ((dataGrid.SelectedItem as MDishes).ButVisi == "1")
                    dataGrid.Columns[dataGrid.Columns.Count - 1].Visibility = System.Windows.Visibility.Visible;
                else
                    dataGrid.Columns[dataGrid.Columns.Count - 1].Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Same selection toggling as ClickEvent, but no column is changed.
        /// </summary>
        private void NocookingClickEvent(object obj)
        {
            DataGrid dataGrid = obj as DataGrid;
            if (dataGrid.SelectedItem == null)
                return;
            if (dataGrid.Tag == null)
            {
                dataGrid.Tag = dataGrid.SelectedItem;
                (dataGrid.SelectedItem as MDishes).ButVisi = "1";
            }
            else if ((dataGrid.Tag as MDishes).OD_ID == (dataGrid.SelectedItem as MDishes).OD_ID)
            {
                if ((dataGrid.SelectedItem as MDishes).ButVisi == "0")
                    (dataGrid.SelectedItem as MDishes).ButVisi = "1";
                else
                    (dataGrid.SelectedItem as MDishes).ButVisi = "0";
            }
            else
            {
                (dataGrid.Tag as MDishes).ButVisi = "0";
                (dataGrid.SelectedItem as MDishes).ButVisi = "1";
                dataGrid.Tag = dataGrid.SelectedItem;
            }

        }

        /// <summary>
        /// 待做菜品列表 菜品信息 师傅操作区域 点击事件
        /// </summary>
        /// <param name="_Dishes"></param>
        public void NocookingClickEvent(MDishes _Dishes)
        {
            Wins.DishesWin.OpenDishesWin(_Dishes);
        }
    }
}
