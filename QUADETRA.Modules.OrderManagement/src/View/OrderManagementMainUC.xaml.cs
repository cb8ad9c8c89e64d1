/*
 * Navigation view tagged with the name OrderManagementMainUC and shared as a single instance; its
 * DataContext comes from an imported OrderManagementMainViewModel.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WpfClient.Moudlues.OrderManagement.ViewModel;
using LorveZo.Tool.MefTool;

namespace WpfClient.Moudlues.OrderManagement.View
{
    /// <summary>
    /// OrderManagementMainUC.xaml 的交互逻辑
    /// </summary>
    [NavigateExport(ViewName = "OrderManagementMainUC")]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class OrderManagementMainUC : UserControl, INavigatorView
    {
        public OrderManagementMainUC()
        {
            InitializeComponent();
            
        }
        #region DataSource
        /// <summary>
        /// MEF composes non-public members, so this private, setter-only property still receives
        /// the import.
        /// </summary>
        [Import]
        OrderManagementMainViewModel DataSource
        {
            set { this.DataContext = value; }
        }

        #endregion
    }
}
