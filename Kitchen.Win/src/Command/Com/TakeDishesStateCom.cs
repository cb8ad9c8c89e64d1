/*
 * Marks the selected dish as passed or not passed, and prints a slip when passing. ClickEvent
 * takes the DataGrid from a Border's Tag and stores the new state through UIDate.PutDishesData. It
 * then recomputes the overtime count on the RecomPage inside HomeMainWin and shows a prompt. When
 * online, it also posts the state to the ordering service before refreshing the main page.
 * PrintDish builds the slip in the line order that PrintDriveService.Print_Content lays out.
 */
using Kitchen.Model.Dishes;
using static Kitchen.View.UI.Datas;
using Kitchen.Win.Pages;
using Kitchen.Win.Pages.NotCooking;
using Kitchen.Win.UIHande;
using Kitchen.Win.Wins;
using Microsoft.Expression.Interactivity.Core;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Kitchen.Win.Command.Com
{
   public class TakeDishesStateCom
    {
       /// <summary>
       /// Static, so all instances share it; it becomes the first line of every printed slip.
       /// </summary>
       public static  string Table_Name="";
        public ICommand ClickEventCom { private set; get; }
        public TakeDishesStateCom()
        {
            ClickEventCom = new ActionCommand(ClickEvent);
        }
        /// <summary>
        /// 菜品状态改变
        /// </summary>
        private void ClickEvent(object obj)
        {

            if (obj == null)
                return;
            // obj is expected to be a Border whose Tag holds the dish DataGrid. If the Border is
            // not inside a HomeMainWin, the call ends.
            Border bo = obj as Border;
            DataGrid dg = bo.Tag as DataGrid;
            HomeMainWin hmw = Window.GetWindow(bo) as HomeMainWin;

            if (dg.SelectedItem == null || hmw == null)
                return;
            TakeOutOrderDishes _OrderDishes = dg.SelectedItem as TakeOutOrderDishes;
            int intPass = 0;
            string strPass;
            // A dish already passed ("1") is sent state 0. Any other value sends 1 and prints
            // first, so the slip goes out before the database write.
            if (_OrderDishes.OD_IsPassDish == "1")
            {
                intPass = 0;
                strPass = "取消传菜";

            }
            else
            {
                intPass = 1;
                strPass = "已传菜";
            
                PrintDish(dg.SelectedItem as TakeOutOrderDishes);//点击传菜
            }
            UIDate.PutDishesData.UpdateDishesState((dg.SelectedItem as TakeOutOrderDishes).OD_ID, intPass);//将菜品数据传向数据库
            //点击已经传菜，修改红色灯笼
            string strOrderID = (dg.SelectedItem as TakeOutOrderDishes).Order_ID;
            string stackSpecsID= (dg.SelectedItem as TakeOutOrderDishes).OD_SpecsID;
            string stackRemark = (dg.SelectedItem as TakeOutOrderDishes).OD_DishesRemarks;
         
        ((hmw.Content_Frame.Content as NotCookingPage).Content_Frame.Content as RecomPage).OvertimeDishesNameCount =
             UIDate.SysuiData.OvertimeDishesNameCount(strOrderID, 2, UIDate.IsKichenSQL,stackSpecsID,stackRemark);
            hmw.OpenPrompt(strPass + (dg.SelectedItem as TakeOutOrderDishes).OD_DishesName, "#CCFF0000");

            string dishesCode = RecomPage.TextCode;
            string dishid=(dg.SelectedItem as TakeOutOrderDishes).OD_ID;

            string odspecsid = (dg.SelectedItem as TakeOutOrderDishes).OD_SpecsID;
            string oddishesremark = (dg.SelectedItem as TakeOutOrderDishes).OD_DishesRemarks;
            if (UIDate.IsOnline)
            {
                //点击传菜，修改菜单中菜品状态
                //非单机版记录传菜数据
                if (UIDate.IS.UpdateDishesState(UIDate.Address, "updateDishStatus", dishid, intPass.ToString(), "id", odspecsid, oddishesremark) == 0)
                {
                    throw new Exception("向点餐系统提交菜品状态后，服务器返回失败。");
                }
            }
            Sys.RefreshMainPage();
        }

        /// <summary>
        /// 传菜时打印
        /// </summary>
        /// <param name="dishes"></param>
        private void PrintDish(TakeOutOrderDishes dishes)
        {
            // No configured printer name means no slip.
            if (string.IsNullOrEmpty(UIDate.PrinterName))
                return;

            if (dishes == null)
                return;

            // The lines are table name, dish line, remark and time, joined with
            // Environment.NewLine, which is \r\n on Windows. Print_Content wraps the dish line
            // after 12 characters and prints the time small. An empty remark leaves a blank line,
            // which the split drops.
            string strContent = string.Format("{1}{0}菜品：{2}{3}{4}{5}{0}{6}{0}{7}",
                                           Environment.NewLine,
                                           Table_Name,
                                           dishes.OD_DishesName,
                                           dishes.OD_Specs,
                                           dishes.OD_DishesMeasure,
                                           dishes.OD_DishesMeasurement,
                                           string.IsNullOrEmpty(dishes.OD_DishesRemarks) ? "" : "备注：" + dishes.OD_DishesRemarks,
                                           DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            //开始打印
            PrintDriveService.Instance.PrintByDriver(strContent, UIDate.PrinterName);
        }


        /// <summary>
        /// Lets other code run the private handler on a given instance.
        /// </summary>
        public static void ClickEvents(Border bor, TakeDishesStateCom tds)
        {
            tds.ClickEvent(bor);
        }
    }
}
