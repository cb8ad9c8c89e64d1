/*
 * Triggers the grouping background click on Recom_Bor only on the first load of any instance,
 * because the guard flag is static and shared process-wide.
 */
using System.Windows.Controls;
using static Kitchen.View.UI.Datas;

namespace Kitchen.Win.Pages.NotCooking
{
    /// <summary>
    /// NotCookingPage.xaml 的交互逻辑
    /// </summary>
    public partial class NotCookingPage : Page
    {
        /// <summary>
        /// 初始化是允许刷新数据
        /// </summary>
        private static bool LoadedBo = false;

        public NotCookingPage()
        {
            InitializeComponent();
            this.Loaded += (s1, e1) =>
            {
                if (LoadedBo == false)
                {
                    GroupingBackgroundCom.ClickEvent(Recom_Bor);
                    LoadedBo = true;
                }
            };
        }
    }
}
