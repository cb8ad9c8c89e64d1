/*
 * Navigation target registered by NavigateExportAttribute under the view name "HandOverMainUC". It
 * is shared, so navigation reuses one instance.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WpfClient.Modules.HandOver.ViewModule;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;

namespace WpfClient.Modules.HandOver.View
{
    [NavigateExportAttribute(ViewName = "HandOverMainUC")]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class HandOverMainUC : UserControl,INavigatorView
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public HandOverMainUC()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// MEF can satisfy imports on private properties, so HandOverMainViewModule still arrives
        /// here and becomes the DataContext.
        /// </summary>
        [Import]
        private HandOverMainViewModule DataSource
        {
            set
            {
                DataContext = value;
            }
        }
    }
}
