/*
 * Switches the inner list bar of NotCookingPage between three list pages held in static fields:
 * cooking queue, recommended dishes and finished orders. These pages are created once per process
 * and shared with HomeDishesState, which resets and reloads them. A click restyles the selected
 * tab through the StackPanel.Tag record, assigns the chosen page to UIDate.NotCookingFrameList,
 * and sets NaviPageType and the ListBor corner radius. It then clears UIDate data and refreshes
 * the main page.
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
using System.Windows.Media;
using System.Windows.Input;

namespace Kitchen.Win.Command.Com
{
    public class NotGroupingBackgroundCom
    {
        /// <summary> 灶台订单集合 </summary>
        public static ISCookingListPage ISCooking = new ISCookingListPage();
        /// <summary> 推荐菜集合 </summary>
        public static RecomListPage Recom = new RecomListPage();
        /// <summary> 已完成订单 </summary>
        public static TakeListPage Take = new TakeListPage();
        public ICommand ClickEventCom { get; private set; }
        public NotGroupingBackgroundCom()
        {
            ClickEventCom = new ActionCommand(ClickEvent);
        }

        /// <summary> 按钮单击事件:切换列表 </summary>
        public void ClickEvent(object obj)
        {
            // Every switch clears TextCode and the selected order ID so nothing carries over from
            // the previous list. The order ID is cleared only when Recom_Page exists.
            RecomPage.TextCode = string.Empty;
            if (RecomPage.Recom_Page != null)
                RecomPage.Recom_Page.OrderID = "";
            Border bor = obj as Border;
            // A click on the selected tab returns before anything is reset.
            if ((bor.Tag as StackPanel).Tag == bor)
                return;
            // On the first click, the first child is treated as the highlighted tab and reset;
            // later clicks reset the Border recorded in StackPanel.Tag. The clicked tab then
            // becomes the record.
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
            // Uid "2" maps to ISCooking and Hall, "3" to Take and Takeout, and anything else to
            // Recom and Recom. The corner radius follows the same IsPassDish rule as
            // HomeDishesState.ResetBar, but NaviPageType is also set here.
            switch (bor.Uid)
            {
                case "2":
                    if (UIDate.IsPassDish == "0")
                        not.ListBor.CornerRadius = new CornerRadius(8);
                    else
                        not.ListBor.CornerRadius = new CornerRadius(0, 8, 8, 8);
                    UIDate.NotCookingFrameList = ISCooking;
                    UIDate.NaviPageType = NaviPageEnum.Hall;
                    break;
                case "3":
                    if (UIDate.IsPassDish == "0")
                        not.ListBor.CornerRadius = new CornerRadius(8, 0, 8, 8);
                    else
                        not.ListBor.CornerRadius = new CornerRadius(8);
                    UIDate.NotCookingFrameList = Take;
                    UIDate.NaviPageType = NaviPageEnum.Takeout;
                    break;
                default:
                    not.ListBor.CornerRadius = new CornerRadius(0,8, 8, 8);
                    UIDate.NotCookingFrameList = Recom;
                    UIDate.NaviPageType = NaviPageEnum.Recom;
                    break;
            }
            // Clears UIDate data, then refreshes the main page. ResetBar does the same clear but
            // leaves the refresh to its caller.
            UIDate.DataClear();
            Sys.RefreshMainPage();
        }
    }
}
