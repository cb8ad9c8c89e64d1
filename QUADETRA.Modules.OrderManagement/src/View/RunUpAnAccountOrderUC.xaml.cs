/*
 * A user control whose view model MEF injects through DataSource and stores as DataContext. Its
 * constructor also changes the current thread's short date pattern to year-month-day, which
 * affects all later date formatting on that thread, not only this control.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool.Common;
using MiviDor;
using WpfClient.Moudlues.OrderManagement.ViewModel;
using System.Threading;
using System.Globalization;

namespace WpfClient.Moudlues.OrderManagement.View
{
    /// <summary>
    /// 欠账订单数据视图
    /// </summary>
    [ExportAttribute]
    [ExportAttribute("RunUpAnAccountOrderUC", typeof(object))]
    //PartCreationPolicy(CreationPolicy.NonShared)：每次请求时创建
    [PartCreationPolicyAttribute(CreationPolicy.NonShared)]								  
    public partial class RunUpAnAccountOrderUC : UserControl
    {
        public RunUpAnAccountOrderUC()
        {
            InitializeComponent();
            // The thread's culture object may be read-only, so it is cloned before the pattern is
            // changed, and the clone is then installed for the whole thread.
            Thread.CurrentThread.CurrentCulture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
        }

        /// <summary>
        /// 数据源
        /// </summary>
        [Import]
        public RunUpAnAccountOrderViewModel DataSource
        {
            get
            {
                return this.DataContext as RunUpAnAccountOrderViewModel;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}
