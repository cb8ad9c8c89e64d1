/*
 * Drives the home window's top tab bar, which switches between the ordering (点菜) and packing (打包)
 * modes, and also provides page-up, page-down and clear-all actions for the news list. Each tab
 * Border keeps its parent StackPanel in Tag, and that StackPanel's Tag records the currently
 * selected Border. A click restyles the old and new selection, sets UIDate.IsPassDish, and resets
 * the NotCookingPage's inner list bar through ResetBar. It then reloads the shared cooking and
 * take lists and adjusts RecomPage columns before refreshing the main page. ResetBar reads
 * IsPassDish, so the mode has to be set before it runs.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Kitchen.View.UI;
using static Kitchen.View.UI.Datas;
using Kitchen.Win.Pages;
using Kitchen.Win.Pages.NotCooking;
using Kitchen.Win.Pages.RecomP;
using Kitchen.Win.UIHande;
using Kitchen.Win.Wins;
using Microsoft.Expression.Interactivity.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Kitchen.Win.Command.Com
{
    class HomeDishesState
    {
        public ICommand ClickEventCom { get; private set; }
        public ICommand DownFlipClickEventCom { get; private set; }
        public ICommand TopFlipClickEventCom { get; private set; }
        public ICommand AllNewsCleanCom { get; private set; }
        public HomeDishesState()
        {
            ClickEventCom = new ActionCommand(ClickEvent);
            DownFlipClickEventCom = new ActionCommand(DownFlipClickEvent);
            TopFlipClickEventCom = new ActionCommand(TopFlipClickEvent);
            AllNewsCleanCom = new ActionCommand(AllNewsCleanClickEvent);
        }

        /// <summary>
        /// Marks every news item read in storage, then empties the in-memory list and sets the
        /// count to 0 to match, without reloading.
        /// </summary>
        private void AllNewsCleanClickEvent(object obj)
        {
            UIDate.SysuiData.SetNewsAllIS1();
            UIDate.NewsList.Clear();
            UIDate.NewsCount = 0;
        }

        /// <summary>
        /// The command parameter is the ScrollViewer to scroll; PageUp and PageDown move it by one
        /// page.
        /// </summary>
        private void TopFlipClickEvent(object obj)
        {
            ScrollViewer col = obj as ScrollViewer;
            col.PageUp();
        }

        private void DownFlipClickEvent(object obj)
        {
            ScrollViewer col = obj as ScrollViewer;
            col.PageDown();
        }
        /// <summary> 按钮单击事件:切换点菜/打包 </summary>
        private void ClickEvent(object obj)
        {
            RecomPage.TextCode = string.Empty;
            Border bor = obj as Border;
            // A click on the tab that is already selected does nothing, so no data is reloaded.
            if ((bor.Tag as StackPanel).Tag == bor)
                return;
            // When no selection has been recorded yet, the first child is treated as the
            // highlighted tab and reset to the idle style; otherwise the recorded Border is reset.
            // In both cases the clicked Border gets the active colours and side borders and
            // becomes the recorded selection.
            if ((bor.Tag as StackPanel).Tag == null)
            {

                ((((bor.Tag as StackPanel).Children[0] as Border).Child as TextBlock)).Foreground = new SolidColorBrush(PublicHande.ToColor("#FFC4C1D2"));
                ((bor.Tag as StackPanel).Children[0] as Border).Background = new SolidColorBrush(PublicHande.ToColor("#00000000"));
                ((bor.Tag as StackPanel).Children[0] as Border).BorderThickness = new Thickness(0);

                (bor.Child as TextBlock).Foreground = new SolidColorBrush(PublicHande.ToColor("#FFFDC24C"));
                bor.Background = new SolidColorBrush(PublicHande.ToColor("#19000000"));
                bor.BorderThickness = new Thickness(1, 0, 1, 0);
                (bor.Tag as StackPanel).Tag = bor;
            }
            else if ((bor.Tag as StackPanel).Tag != bor)
            {
                (bor.Child as TextBlock).Foreground = new SolidColorBrush(PublicHande.ToColor("#FFFDC24C"));
                bor.Background = new SolidColorBrush(PublicHande.ToColor("#19000000"));
                bor.BorderThickness = new Thickness(1, 0, 1, 0);
                ((((bor.Tag as StackPanel).Tag as Border).Child as TextBlock)).Foreground = new SolidColorBrush(PublicHande.ToColor("#FFC4C1D2"));
                ((bor.Tag as StackPanel).Tag as Border).Background = new SolidColorBrush(PublicHande.ToColor("#00000000"));
                ((bor.Tag as StackPanel).Tag as Border).BorderThickness = new Thickness(0);
                (bor.Tag as StackPanel).Tag = bor;
            }

            // Uid "2" selects ordering mode and any other Uid selects packing mode. Both branches
            // clear the same collections and reload the same lists; they differ in IsPassDish,
            // which bar is shown and reset, RecomPage column visibility and NaviPageType.
            switch (bor.Uid)
            {
                case "2"://点菜
                    // This is set before ResetBar, which picks the list corner radius from
                    // IsPassDish.
                    UIDate.IsPassDish = "1";
                    (HomeMainWin.homeMainWin.Content_Frame.Content as NotCookingPage).Recom_Bor.Visibility = Visibility.Collapsed;
                    // Resets the inner bar to its Eat_Bor tab, which also points
                    // NotCookingFrameList at the matching list page and clears UIDate data.
                    ResetBar((HomeMainWin.homeMainWin.Content_Frame.Content as NotCookingPage).Eat_Bor);
                    // RecomDishes and TakeOrderDishes are cleared only when they are non-null.
                    if (UIDate.RecomDishes != null)
                        UIDate.RecomDishes.Clear();
                    if (UIDate.TakeOrderDishes != null)
                        UIDate.TakeOrderDishes.Clear();
                    // _Count is reset to 0 before GetData(false) on both shared list pages, after
                    // IsPassDish has already changed.
                    NotGroupingBackgroundCom.ISCooking._Count = 0;
                    NotGroupingBackgroundCom.ISCooking.GetData(false);
                    NotGroupingBackgroundCom.Take._Count = 0;
                    NotGroupingBackgroundCom.Take.GetData(false);
                    // Ordering mode hides AllBor and both waiting-time columns and shows the
                    // clear-dishes button; packing mode does the reverse.
                    RecomPage.Recom_Page.AllBor.Visibility = Visibility.Collapsed;
                    RecomPage.Recom_Page.WaitingTimeDis_Col.Visibility = Visibility.Collapsed;
                    RecomPage.Recom_Page.WaitingTimeTas_Col.Visibility = Visibility.Collapsed;
                    RecomPage.Recom_Page.BtnClearDishes.Visibility = Visibility.Visible;
                    UIDate.NaviPageType = NaviPageEnum.Hall; 
                    break;
                default://打包
                    UIDate.IsPassDish = "0";
                    (HomeMainWin.homeMainWin.Content_Frame.Content as NotCookingPage).Recom_Bor.Visibility = Visibility.Visible;
                    ResetBar((HomeMainWin.homeMainWin.Content_Frame.Content as NotCookingPage).Recom_Bor);
                    if (UIDate.RecomDishes != null)
                        UIDate.RecomDishes.Clear();
                    if (UIDate.TakeOrderDishes != null)
                        UIDate.TakeOrderDishes.Clear();
                    NotGroupingBackgroundCom.ISCooking._Count = 0;
                    NotGroupingBackgroundCom.ISCooking.GetData(false);
                    NotGroupingBackgroundCom.Take._Count = 0;
                    NotGroupingBackgroundCom.Take.GetData(false);
                    RecomPage.Recom_Page.AllBor.Visibility = Visibility.Visible;
                    RecomPage.Recom_Page.WaitingTimeDis_Col.Visibility = Visibility.Visible;
                    RecomPage.Recom_Page.WaitingTimeTas_Col.Visibility = Visibility.Visible;
                    RecomPage.Recom_Page.BtnClearDishes.Visibility = Visibility.Collapsed;
                    UIDate.NaviPageType = NaviPageEnum.Recom;
                    break;
            }
            // Runs once after either branch so the main page shows the new mode.
            Sys.RefreshMainPage();
        }
        /// <summary> 重置Bar </summary>
        private void ResetBar(object obj)
        {
            Border bor = obj as Border;
            if ((bor.Tag as StackPanel).Tag == null)
            {
                ((((bor.Tag as StackPanel).Children[0] as Border).Child as TextBlock)).Foreground = new SolidColorBrush(PublicHande.ToColor("#FFC4C1D2"));
                ((bor.Tag as StackPanel).Children[0] as Border).Background = new SolidColorBrush(PublicHande.ToColor("#00000000"));

                (bor.Child as TextBlock).Foreground = new SolidColorBrush(PublicHande.ToColor("#FF6A0002"));
                bor.Background = new SolidColorBrush(PublicHande.ToColor("#FFFFFFFF"));

                (bor.Tag as StackPanel).Tag = bor;
            }
            else if ((bor.Tag as StackPanel).Tag != bor)
            {
                (bor.Child as TextBlock).Foreground = new SolidColorBrush(PublicHande.ToColor("#FF6A0002"));
                bor.Background = new SolidColorBrush(PublicHande.ToColor("#FFFFFFFF"));

                ((((bor.Tag as StackPanel).Tag as Border).Child as TextBlock)).Foreground = new SolidColorBrush(PublicHande.ToColor("#FFC4C1D2"));
                ((bor.Tag as StackPanel).Tag as Border).Background = new SolidColorBrush(PublicHande.ToColor("#00000000"));

                (bor.Tag as StackPanel).Tag = bor;
            }
            HomeMainWin win = Window.GetWindow(bor) as HomeMainWin;
            NotCookingPage not = win.Content_Frame.Content as NotCookingPage;
            // CornerRadius values run top-left, top-right, bottom-right, bottom-left. For example,
            // Uid "3" with IsPassDish "0" gives (8,0,8,8), a square top-right corner, and Uid "2"
            // with IsPassDish "1" gives (0,8,8,8), a square top-left corner.
            switch (bor.Uid)
            {
                case "2":
                    if (UIDate.IsPassDish == "0")
                        not.ListBor.CornerRadius = new CornerRadius(8);
                    else
                        not.ListBor.CornerRadius = new CornerRadius(0, 8, 8, 8);
                    UIDate.NotCookingFrameList = NotGroupingBackgroundCom.ISCooking;
                    break;
                case "3":

                    if (UIDate.IsPassDish == "0")
                        not.ListBor.CornerRadius = new CornerRadius(8, 0, 8, 8);
                    else
                        not.ListBor.CornerRadius = new CornerRadius(8);
                    UIDate.NotCookingFrameList = NotGroupingBackgroundCom.Take;
                    break;
                default:
                    not.ListBor.CornerRadius = new CornerRadius(0,8,8, 8);
                    UIDate.NotCookingFrameList = NotGroupingBackgroundCom.Recom;
                    break;
            }
            // Clears UIDate data after the list switch. No page refresh or NaviPageType change
            // happens here, so the caller handles both.
            UIDate.DataClear();

        }
    }
}
