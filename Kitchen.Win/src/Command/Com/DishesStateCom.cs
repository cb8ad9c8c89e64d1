/*
 * Carries out the kitchen's "passed" and "cancel passed" actions on dishes. Each handler updates
 * the dish state through UIDate.PutDishesData and refreshes the main page. When UIDate.IsOnline is
 * set, it then reports the same change to the ordering server through UIDate.IS.UpdateDishesState
 * with the "updateDishStatus" action. Commands are bound from XAML with a Border or a page as
 * parameter, and static wrappers let code-behind call the same handlers. Passing a dish can also
 * print a ticket on UIDate.PrinterName. Local updates run before the server call, so a server
 * result of 0 does not undo them.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using static Kitchen.View.UI.Datas;
using Kitchen.Win.Wins;
using UHandle = Kitchen.Win.UIHande;
using Kitchen.Win.Pages;
using Kitchen.Win.Pages.NotCooking;
using Kitchen.Model.Dishes;

namespace Kitchen.Win.Command.Com
{
    public class DishesStateCom
    {
        /// <summary>
        /// 菜品按钮 [已传菜 取消传菜]
        /// </summary>
        public ICommand ClickEventCom { get; private set; }

        /// <summary>
        /// 支持点菜系统传菜功能的    菜品按钮 [已传菜 取消传菜]
        /// </summary>
        public ICommand OrderClickEventCom { get; private set; }
        /// <summary>
        /// 菜品按钮 [获得焦点]
        /// </summary>
        public ICommand GotFocusEventCom { get; private set; }

        /// <summary>
        /// 菜品按钮 [全部传菜]
        /// </summary>
        public ICommand AllDishesIDCookingCom { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DishesStateCom()
        {
            ClickEventCom = new Microsoft.Expression.Interactivity.Core.ActionCommand(new Action<object>(ClickEvent));
            OrderClickEventCom = new Microsoft.Expression.Interactivity.Core.ActionCommand(new Action<object>(OrderClickEvent));
            GotFocusEventCom = new Microsoft.Expression.Interactivity.Core.ActionCommand(new Action<object>(GotFocusEventComEvent));
            AllDishesIDCookingCom = new Microsoft.Expression.Interactivity.Core.ActionCommand(new Action<object>(AllDishesIDCookingComEvent));
        }

        /// <summary>
        /// Passes every dish shown on a RecomPage in one step. OrderType "1" or "3" updates all
        /// entries of one dish (dish id, spec and remarks) and prints each item in
        /// UIDate.RecomDishes. Any other type updates the whole order by OrderID and prints
        /// UIDate.TakeOrderDishes. Each list is cleared after printing.
        /// </summary>
        private void AllDishesIDCookingComEvent(object obj)
        {
            var recomPage = obj as RecomPage;
            if (recomPage == null)
                return;
            HomeMainWin win;

            // 并桌菜品 
            if (recomPage.OrderType == "1" || recomPage.OrderType == "3")
            {
                if (String.IsNullOrEmpty(recomPage.OD_DishesID))
                {
                    // Without a dish id nothing is updated, printed or prompted.
                    return;
                }
                UIDate.PutDishesData.UpdateAllDishesState(recomPage.OD_DishesID, recomPage.OD_SpecsID, recomPage.OD_DishesRemarks);
                foreach (var dish in UIDate.RecomDishes)
                {
                    this.PrintDish(dish);
                }
                UIDate.RecomDishes.Clear();

                if (UIDate.IsOnline)//联网
                {
                    // The server is addressed by goods_id here. On a 0 result a failure prompt is
                    // shown and the method returns before the success prompt and the page refresh.
                    if (UIDate.IS.UpdateDishesState(UIDate.Address, "updateDishStatus",
                        recomPage.OD_DishesID, "1", "goods_id", recomPage.OD_SpecsID, recomPage.OD_DishesRemarks) == 0)
                    {
                        HomeMainWin homeMainWin = Window.GetWindow(recomPage) as HomeMainWin;
                        if (homeMainWin != null)
                        {
                            homeMainWin.OpenPrompt("传菜失败，服务器返回错误", "#CCFF0000");
                        }
                        return;
                    }
                }
            }
            else // 正常菜品
            {
                UIDate.PutDishesData.UpdateAllOrderState(recomPage.OrderID);
                foreach (var dish in UIDate.TakeOrderDishes)
                {
                    this.PrintTakeoutDish(dish);
                }
                UIDate.TakeOrderDishes.Clear();

                if (UIDate.IsOnline)//联网
                {
                    // The server is addressed by order_id here. A 0 result throws, so the success
                    // prompt and the refresh below are skipped.
                    if (UIDate.IS.UpdateDishesState(UIDate.Address, "updateDishStatus",
                                                         recomPage.OrderID, "1", "order_id", recomPage.OD_SpecsID, recomPage.OD_DishesRemarks) == 0)
                    {
                        throw new Exception("向点餐系统提交菜品状态后，服务器返回失败。");
                    }
                }
            }
            // Reached when the terminal is offline or the server accepted the change.
            win = Window.GetWindow(recomPage) as HomeMainWin;
            if (win != null)
            {
                win.OpenPrompt("传菜成功", "#CCFF0000");
            }
            UHandle.Sys.RefreshMainPage();
        }

        private void GotFocusEventComEvent(object obj)
        {
        }

        /// <summary>
        /// The Border's Uid selects the direction: "1" cancels the pass (state 0), and any other
        /// number passes the dish (state 1) and prints its ticket. The Border's Tag must be the
        /// DataGrid whose selected row is the dish, and any missing link returns silently.
        /// </summary>
        private void ClickEvent(object obj)
        {
            Border border = obj as Border;
            if (border == null)
                return;
            DataGrid dataGrid = border.Tag as DataGrid;
            if (dataGrid == null)
                return;
            MDishes dishes = dataGrid.SelectedItem as MDishes;
            if (dishes == null)
                return;
            if (dataGrid.SelectedIndex == -1)
                return;
            HomeMainWin win = Window.GetWindow(border) as HomeMainWin;
            if (win == null) return;

            int dishType;
            string messge;
            if (Convert.ToInt32(border.Uid) == 1)
            {
                dishType = 0;
                messge = "取消传菜";
            }
            else
            {
                dishType = 1;
                messge = "已传菜";
                PrintDish(dishes);
            }
            UIDate.PutDishesData.UpdateDishesState(dishes.OD_ID, dishType);

            // Recounts the cooking-status total after the local change, so the refresh below shows
            // the new number.
            UIDate.CookingStatusCuont = UIDate.SysuiData.GetOrederDishesCount(UIDate.IsKichenSQL);

            // The overtime count is only updated when the main window is showing the pending-dishes
            // page with its recommendation subpage.
            NotCookingPage page = win.Content_Frame.Content as NotCookingPage;
            RecomPage recom = page == null ? null : page.Content_Frame.Content as RecomPage;
            if (recom != null)
                recom.OvertimeDishesNameCount = UIDate.SysuiData.OvertimeDishesNameCount(dishes.OD_DishesID, 1, UIDate.IsKichenSQL, dishes.OD_SpecsID, dishes.OD_DishesRemarks);
            // Hides the row's action button once its state has changed.
            dishes.ButIsVisi = false;
            UHandle.Sys.RefreshMainPage();
            if (UIDate.IsOnline)//联网
            {
                if (UIDate.IS.UpdateDishesState(UIDate.Address, "updateDishStatus",
                                                     dishes.OD_ID, dishType.ToString(), "id", dishes.OD_SpecsID, dishes.OD_DishesRemarks) == 0)
                {
                    // Throwing here skips the prompt below, although the local state and the
                    // printed ticket remain.
                    throw new Exception("向点餐系统提交菜品状态后，服务器返回失败。");
                }
            }
            win.OpenPrompt(messge + dishes.OD_DishesName, "#CCFF0000");
        }

        /// <summary>
        /// 打印菜品出品单
        /// </summary>
        /// <param name="dishes"></param>
        private void PrintDish(MDishes dishes)
        {
            // 设置菜品出品单打印机是否生效
            if (string.IsNullOrEmpty(UIDate.PrinterName)) return;

            // 校验是否有菜品数据
            if (dishes == null) return;

            // 拼接语句
            string content = string.Format("桌号：{1}{0}菜品：{2}{3}{4}{5}{0}{6}{0}{7}",
                Environment.NewLine,
                dishes.Table_Name,
                dishes.OD_DishesName,
                dishes.OD_Specs,
                dishes.OD_DishesMeasure,
                dishes.OD_DishesMeasurement,
                string.IsNullOrEmpty(dishes.OD_DishesRemarks) ? "" : "备注：" + dishes.OD_DishesRemarks,
                System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            // 直通打印机语句
            PrintDriveService.Instance.PrintByDriver(content, UIDate.PrinterName);
        }

        /// <summary>
        /// 打印菜品出品单
        /// </summary>
        /// <param name="dishes"></param>
        private void PrintTakeoutDish(TakeOutOrderDishes dishes)
        {
            // 设置菜品出品单打印机是否生效
            if (string.IsNullOrEmpty(UIDate.PrinterName)) return;

            // 校验是否有菜品数据
            if (dishes == null) return;

            // 拼接语句
            string content = string.Format("{1}{0}菜品：{2}{3}{4}{5}{0}{6}{0}{7}",
                Environment.NewLine,
                dishes.Table_Name,
                dishes.OD_DishesName,
                dishes.OD_Specs,
                dishes.OD_DishesMeasure,
                dishes.OD_DishesMeasurement,
                string.IsNullOrEmpty(dishes.OD_DishesRemarks) ? "" : "备注：" + dishes.OD_DishesRemarks,
                System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            // 直通打印机语句
            PrintDriveService.Instance.PrintByDriver(content, UIDate.PrinterName);
        }

        /// <summary>
        /// 点菜系统菜品传菜
        /// </summary>
        /// <param name="obj"></param>
        private void OrderClickEvent(object obj)
        {
            // Called from the ordering window. Here the direction comes from the dish's own
            // OD_IsPassDish flag rather than the Border: "1" cancels (state 0), anything else
            // passes (state 1), and no ticket is printed.
            if (obj == null)
                return;

            Border border = obj as Border;
            DataGrid dataGrid = border.Tag as DataGrid;

            // The window must be an OrderDishesWin, because its Dispatcher, Data_Mask and
            // OpenPrompt are used below.
            var win = Window.GetWindow(border) as OrderDishesWin;

            if (dataGrid.SelectedItem == null)
                return;
            MDishes dishes = dataGrid.SelectedItem as MDishes;
            if (dishes == null)
                return;

            #region 设置菜品的状态

            int dishType = 0;
            string messge;
            if (dishes.OD_IsPassDish == "1")
            {
                dishType = 0;
                messge = "取消传菜";
            }
            else
            {
                dishType = 1;
                messge = "已传菜";
            }
            UIDate.PutDishesData.UpdateDishesState(dishes.OD_ID, dishType);
            UHandle.Sys.RefreshMainPage();

            #endregion

            #region 异步刷新菜品列表

            // The order id is copied out so the thread reloads UIDate.OrderDishes for this order.
            // The mask is shown and hidden through the window's Dispatcher because the worker
            // thread cannot touch the UI directly. The reload runs while the server call below
            // proceeds on the calling thread.
            var orderID = dishes.Order_ID;
            var exec = new Thread(() =>
                {
                    win.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            win.Data_Mask.Visibility = Visibility.Visible;
                        }));

                    // 刷新
                    UIDate.OrderDishes = UIDate.DishesSeleData.SelectOrderDishesList(orderID, UIDate.IsKichenSQL);

                    win.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            win.Data_Mask.Visibility = Visibility.Collapsed;
                        }));
                });
            exec.Name = string.Format("获取菜品：{0} 数据集", dishes.OD_DishesName);
            exec.SetApartmentState(System.Threading.ApartmentState.STA);
            // As a background thread it does not keep the process alive on exit.
            exec.IsBackground = true;
            exec.Start();

            #endregion

            #region 通知服务器菜品已传菜

            string id = dishes.OD_ID;
            string specid = dishes.OD_SpecsID;
            string desrem = dishes.OD_DishesRemarks;
            if (UIDate.IsOnline)//联网
            {
                if (UIDate.IS.UpdateDishesState(UIDate.Address, "updateDishStatus",
                                                     id, dishType.ToString(), "id", specid, desrem) == 0)
                {
                    throw new Exception("向点餐系统提交菜品状态后，服务器返回失败。");
                }
            }

            #endregion

            win.OpenPrompt(messge + "：" + dishes.OD_DishesName, "#CCFF0000");
        }

        /// <summary>
        /// click方式调用
        /// </summary>
        /// <param name="bor"></param>
        /// <param name="dsc"></param>
        public static void ClickEvents(Border bor, DishesStateCom dsc)
        {
            // Lets code-behind reach the private handler with a Border it already holds.
            dsc.ClickEvent(bor);
        }

        /// <summary>
        /// click方式调用
        /// </summary>
        /// <param name="bor"></param>
        /// <param name="dsc"></param>
        public static void OrderClickEvents(Border bor, DishesStateCom dsc)
        {
            dsc.OrderClickEvent(bor);
        }

        /// <summary>
        /// 直接传菜
        /// </summary>
        /// <param name="_d"></param>
        public static void ClickEvents(MDishes _d)
        {
            // Always marks the dish as passed (state 1); unlike the Border handler it prints
            // nothing.
            int dishType = 1;
            string messge = "已传菜";
            UIDate.PutDishesData.UpdateDishesState(_d.OD_ID, dishType);
            UIDate.CookingStatusCuont = UIDate.SysuiData.GetOrederDishesCount(UIDate.IsKichenSQL);
            UHandle.Sys.RefreshMainPage();
            var DishesID = _d.OD_DishesID;
            var SpecsID = _d.OD_SpecsID;
            var DishesRemarks = _d.OD_DishesRemarks;
            // Expects the static main window to show a NotCookingPage whose frame holds a
            // RecomPage. That page's overtime count is recomputed for this dish, spec and remarks.
            var recom = ((HomeMainWin.homeMainWin.Content_Frame.Content as NotCookingPage)
                         .Content_Frame.Content as RecomPage);
            recom.OvertimeDishesNameCount = UIDate.SysuiData.OvertimeDishesNameCount(
              DishesID, 1, UIDate.IsKichenSQL, SpecsID, DishesRemarks);
            // TextCode is read before the thread starts, so the background query uses the code in
            // effect at the moment of the click.
            string _code = RecomPage.TextCode;
            var exec = new Thread(() =>
            {
                // Reloads the recommendation list for the same dish, spec and remarks, with state
                // "0" and at most UIDate.NoCookingDataGridCount rows. An empty result keeps the
                // existing UIDate.RecomDishes.
                var ds = UIDate.DishesSeleData.SelectDishes(DishesID, "0",
                    UIDate.NoCookingDataGridCount.ToString(), UIDate.IsKichenSQL, _code, SpecsID, DishesRemarks);
                if (ds.Count < 1)
                    return;
                UIDate.RecomDishes = ds;
            });
            exec.Name = string.Format("获取菜品：{0} 数据集", _d.OD_DishesName);
            exec.SetApartmentState(System.Threading.ApartmentState.STA);
            exec.IsBackground = true;
            exec.Start();
            var id = _d.OD_ID;
            var specid = _d.OD_SpecsID;
            var desrem = _d.OD_DishesRemarks;
            if (UIDate.IsOnline)//联网
            {
                if (UIDate.IS.UpdateDishesState(UIDate.Address, "updateDishStatus",
                                                     id, dishType.ToString(), "id", specid, desrem) == 0)
                {
                    throw new Exception("向点餐系统提交菜品状态后，服务器返回失败。");
                }
            }
            // Shown only when offline or after the server accepted the change.
            HomeMainWin.homeMainWin.OpenPrompt(messge + _d.OD_DishesName, "#CCFF0000");
        }
    }
}
