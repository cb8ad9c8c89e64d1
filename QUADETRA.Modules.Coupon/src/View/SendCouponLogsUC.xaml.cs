/*
 * Code-behind for a user control that shows sent-coupon records. It is exported both under a
 * contract name and under its own type as a non-shared MEF part, so every import gets a new
 * control. Its data comes from the SendCouponLogsViewModel injected as DataContext through
 * DataSource.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using LorveZo.DataTransportObject.Coupon;
using LorveZo.Tool.Config;
using LorveZo.Tool.Extension;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.UI.CustomCotrols;
using WpfClient.Modules.Coupon.ViewModel;

namespace WpfClient.Modules.Coupon.View
{
    /// <summary>
    /// 发放的记录
    /// </summary>
    [Export("SendCouponLogsUC", typeof(object)), Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SendCouponLogsUC : UserControl
    {
        public SendCouponLogsUC()
        {
            InitializeComponent();
        }

        [Import]
        public SendCouponLogsViewModel DataSource { get { return DataContext as SendCouponLogsViewModel; } set { DataContext = value; } }

    }
}
