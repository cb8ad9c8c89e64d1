/*
 * User control exported to MEF, with a new instance for each import; MEF hands it a
 * HallOrderViewModel, which becomes its DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WpfClient.Moudlues.OrderManagement.ViewModel;

namespace WpfClient.Moudlues.OrderManagement.View
{
    /// <summary>
    /// HallOrderUC.xaml 的交互逻辑
    /// </summary>
    [Export]
    [Export("HallOrderUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class HallOrderUC : UserControl
    {
        public HallOrderUC()
        {
            InitializeComponent();
            // The culture is cloned first because the thread's current culture can be read-only,
            // and changing its date format would then throw.
            System.Threading.Thread.CurrentThread.CurrentCulture //将线程设置一个当前语言下使用的读取模式 
                       = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
            // This holds for the whole constructing thread, so every later short-date format or
            // parse on it uses four-digit year, month and day joined by hyphens.
            System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern //将已选择的语言当前日期格式改为适合XML的格式 
                = "yyyy-MM-dd";
        }
        #region DataSource
        [Import]
        public HallOrderViewModel DataSource
        {
            set { this.DataContext = value; }
        }
        #endregion
    }
}
