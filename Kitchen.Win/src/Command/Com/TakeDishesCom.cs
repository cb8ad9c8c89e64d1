/*
 * Toggles a per-row button flag in a takeout dish grid and opens the dish window for a given dish.
 * ActionCommand binds to the object overload of ClickEvent, which takes the DataGrid as its
 * parameter. The grid's Tag remembers the last dish whose ButVisi this handler set.
 */
using static Kitchen.View.UI.Datas;
using System.Windows.Input;
using System.Windows.Controls;
using Kitchen.Model.Dishes;
using Kitchen.Win.Wins;
using Microsoft.Expression.Interactivity.Core;
using System.Windows;
using Kitchen.Win.UIHande;

namespace Kitchen.Win.Command.Com
{
    public class TakeDishesCom
    {
        public ICommand ClickEventCom { private set; get; }
        public TakeDishesCom()
        {
            ClickEventCom = new ActionCommand(ClickEvent);
        }
        private void ClickEvent(object obj)
        {
            DataGrid dg = obj as DataGrid;
            if (dg.SelectedItem == null)
                return;
             // Only dishes whose OD_DishesState is "1" react; for any other state, flags and Tag
             // are left untouched.
             if ((dg.SelectedItem as TakeOutOrderDishes).OD_DishesState != "1")
                return;
            if (dg.Tag == null)
            {
                dg.Tag = dg.SelectedItem;
                (dg.SelectedItem as TakeOutOrderDishes).ButVisi = "1";
            }
            else
            {

                // Clicking the same dish again flips its ButVisi between "1" and "0". Clicking a
                // different dish clears the previous dish's flag, sets its own and becomes the new
                // Tag.
                if ((dg.Tag as TakeOutOrderDishes).OD_ID == (dg.SelectedItem as TakeOutOrderDishes).OD_ID)
                    if ((dg.SelectedItem as TakeOutOrderDishes).ButVisi == "0")
                        (dg.SelectedItem as TakeOutOrderDishes).ButVisi = "1";
                    else
                        (dg.SelectedItem as TakeOutOrderDishes).ButVisi = "0";
                else
                {
                    (dg.Tag as TakeOutOrderDishes).ButVisi = "0";
                    (dg.SelectedItem as TakeOutOrderDishes).ButVisi = "1";
                    dg.Tag = dg.SelectedItem;
                }


            }
        }
        /// <summary>
        /// 菜品名双击响应方法(传进来的本来是个行，为了方便我好直接判断故跟换成了实体菜品)
        /// </summary>
        public void ClickEvent(TakeOutOrderDishes _OrderDishes)
        {
            DishesWin.OpenDishesWin(_OrderDishes);
        }
    }
}
