/*
 * Code-behind for a popup window; its only code is the constructor, which loads the content
 * declared in the XAML.
 */
using System.Windows;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Config;
using MessageBox = LorveZo.WpfClient.UI.CustomCotrols.MessageBox;

namespace WpfClient.Moudlues.OrderManagement.View
{
    /// <summary>
    /// 外卖情况弹窗（点击【外卖状态】跳出弹窗）
    /// </summary>
    public partial class TakeAwayOrderInfoByInProgressWin
    {
        public TakeAwayOrderInfoByInProgressWin()
        {
            InitializeComponent();
        }
    }
}
