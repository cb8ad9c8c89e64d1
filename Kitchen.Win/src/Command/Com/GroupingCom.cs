/*
 * Exposes dish and order actions as WPF commands for data-bound buttons. Each ICommand wraps a
 * private handler that gets the command parameter as an object and casts it with as to the row
 * model it expects. Row clicks copy order or dish identifiers onto the shared RecomPage.Recom_Page
 * instance. Completing a dish toggles its passed state in the shared UIDate data and refreshes the
 * main page, and a name click reloads UIDate.DishesList for one dish. Two static methods let
 * code-behind that holds a GroupingCom and a DataGrid reach the private handlers.
 */
using Kitchen.Model.Dishes;
using Kitchen.Model.DishesGrouping;
using static Kitchen.ServiceView.DishesGrouping.Recom;
using Kitchen.View.UI;
using static Kitchen.View.UI.Datas;
using Kitchen.Win.Pages;
using Kitchen.Win.UIHande;
using Kitchen.Win.Wins;
using Microsoft.Expression.Interactivity.Core;
using System;
using System.Windows.Controls;
using System.Windows.Input;
namespace Kitchen.Win.Command.Com
{
    /// <summary> 分类事件 </summary>
    public class GroupingCom
    {
        public ICommand ClickEventCom { get; private set; }
        public ICommand NameClickEventCom { get; private set; }
        public ICommand CompleteClickEventCom { get; private set; }
        public ICommand ISCookingClickEventCom { get; private set; }
        public ICommand TakeClickEventCom { get; private set; }
        /// <summary>
        /// Each ActionCommand hands its CommandParameter to the handler as obj, so the bound
        /// parameter decides which model the handler sees.
        /// </summary>
        public GroupingCom()
        {
            ClickEventCom = new ActionCommand(ClickEvent);
            NameClickEventCom = new ActionCommand(NameClickEvent);
            CompleteClickEventCom = new ActionCommand(CompleteClickEvent);
            ISCookingClickEventCom = new ActionCommand(ISCookingClickEvent);
            TakeClickEventCom = new ActionCommand(TakeClickEvent);
        }
        /// <summary> 菜品完成 </summary>
        private void CompleteClickEvent(object obj)
        {
            MDishes model = obj as MDishes;
            int state = 0;
            string msg;
            // The state toggles: a dish marked "1" goes back to state 0 and any other value goes
            // to 1. For example, OD_IsPassDish "0" gives state 1 and the prompt reads 已传菜.
            if (model.OD_IsPassDish == "1")
            {
                state = 0; msg = "取消传菜";
            }
            else
            {
                state = 1;
                msg = "已传菜";
            }
            // The state is written before the recount so CookingStatusCuont includes this change;
            // the page refresh and the prompt come last.
            UIDate.PutDishesData.UpdateDishesState(model.OD_ID, state);
            UIDate.CookingStatusCuont = UIDate.SysuiData.GetOrederDishesCount(UIDate.IsKichenSQL);
            Sys.RefreshMainPage();
            HomeMainWin.homeMainWin.OpenPrompt(string.Format("{0} {1}", model.OD_DishesName, msg));
        }
        /// <summary> 菜品单击事件 </summary>
        private void ClickEvent(object obj)
        {
            RecomList model = obj as RecomList;
            // OrderType is copied for every row before the branch below picks which identifying
            // fields to set.
            RecomPage.Recom_Page.OrderType = model.Order_Type;
            RecomPage.TextCode = string.Empty;
            // Types "1" and "3" select by dish (spec, remarks and dish ID); all other types select
            // by table name and order ID. The fields of the branch not taken keep their previous
            // values.
            if (model.Order_Type == "1" || model.Order_Type == "3")
            {
                RecomPage.Recom_Page.OD_SpecsID = model.OD_SpecsID;
                RecomPage.Recom_Page.OD_DishesRemarks = model.Remarks;
                RecomPage.Recom_Page.OD_DishesID = model.OD_DishesID;
            }
            else
            {
                RecomPage.Recom_Page.Table_Name = model.Order_Name;
                RecomPage.Recom_Page.OrderID = model.Order_ID;
            }
        }
        /// <summary> 在烹调队列 </summary>
        private void ISCookingClickEvent(object obj)
        {
            RecomPage.TextCode = string.Empty;
            Model.DishesGrouping.IsCookingList imp = obj as Model.DishesGrouping.IsCookingList;
            // Cooking-queue rows always switch the page to order type "2" and select by table name
            // and order ID.
            RecomPage.Recom_Page.OrderType = "2";
            RecomPage.Recom_Page.Table_Name = imp.Table_Name;
            RecomPage.Recom_Page.OrderID = imp.Order_ID;
        }
        /// <summary> 完成出餐 </summary>
        private void TakeClickEvent(object obj)
        {
            RecomPage.TextCode = string.Empty;
            Model.DishesGrouping.TakeList imp = obj as Model.DishesGrouping.TakeList;
            // A parameter that is not a TakeList leaves the page as it is, apart from the TextCode
            // already cleared.
            if (imp == null)
                return;
            RecomPage.Recom_Page.OrderType = "2";
            // TakeList carries the table name in Order_Name rather than Table_Name.
            RecomPage.Recom_Page.Table_Name = imp.Order_Name;
            RecomPage.Recom_Page.OrderID = imp.Order_ID;
        }
        /// <summary> 菜品名称单击事件:切换做法 </summary>
        private void NameClickEvent(object obj)
        {
            MDishes model = obj as MDishes;
            // Reloads the shared dish list filtered by the current DishesState and this dish's ID,
            // spec and remarks, with ListGroupingHeightConut2 passed as a string.
            UIDate.DishesList = UIDate.DishesSeleData.SelectDishes(UIDate.DishesState, model.OD_DishesID, "0"
                                 , UIDate.ListGroupingHeightConut2.ToString(), model.OD_SpecsID, model.OD_DishesRemarks);
            // Counts matching rows for this dish ID under the current DishesState. The switch
            // formats that count as an integer inside a size and colour tagged label for states 2,
            // 3 and 4, and msg stays empty for any other state.
            double count = UIDate.RecomData.GetCount(CountType.OnlyDishes
                         , UIDate.NoCookingDataGridCount, new string[] { model.OD_DishesID,UIDate.DishesState.ToString() });
            string msg = "";
            switch (UIDate.DishesState)
            {
                case 2://烹饪
                    msg = string.Format("[size=16]正在烹饪[/size] [size=18][color=#FB4D4E]{0}[/color][/size]", Convert.ToInt32(count));
                    break;
                case 3:
                    msg = string.Format("[size=16]完成烹饪[/size] [size=18][color=#FB4D4E]{0}[/color][/size]", Convert.ToInt32(count));
                    break;
                case 4:
                    msg = string.Format("[size=16]无法制作[/size] [size=18][color=#FB4D4E]{0}[/color][/size]", Convert.ToInt32(count));
                    break;
            }
        }
        /// <summary> 分类单击事件:完成菜品 </summary>
        public static void CompleteClickEvents(GroupingCom gc, DataGrid dg)
        {
            // Needs a selected row; if its container is not generated, row is null and the dish is
            // completed without the animation.
            if (dg.SelectedItem == null) return;
            var row = (DataGridRow)dg.ItemContainerGenerator.ContainerFromIndex(dg.SelectedIndex);
            // A zero-length DoubleAnimation from 80 to 0 collapses the row height at once, and
            // with the default HoldEnd fill the row stays at height 0.
            var myDoubleAnimation = new System.Windows.Media.Animation.DoubleAnimation(80, 0,
           new System.Windows.Duration(TimeSpan.FromSeconds(0)));
            // Get the Model
            MDishes model = dg.SelectedItem as MDishes;
            // model is captured now, while the row is still selected, because the handler runs
            // later when the animation raises Completed.
            myDoubleAnimation.Completed += (s1, e1) =>
            {
                gc.CompleteClickEvent(model);
            };
            if (row == null)
                gc.CompleteClickEvent(model);
            else
                row.BeginAnimation(DataGridRow.HeightProperty, myDoubleAnimation);
        }
        /// <summary> 完成菜品名称单击事件 </summary>
        public static void CompleteNameClickEvent(GroupingCom gc, object obj)
        {
            // Static entry point to the private name-click handler for callers that hold a
            // GroupingCom instance.
            gc.NameClickEvent(obj);
        }
    }
}
