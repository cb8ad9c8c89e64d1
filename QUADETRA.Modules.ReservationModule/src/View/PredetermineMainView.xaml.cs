/*
 * MEF composes this navigation target and exports it as Shared, so there is one instance per
 * container. After the constructor has run InitializeComponent, MEF sets the setter-only
 * DataSource import, which makes that view model the DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.ReservationModule.ViewModel;

namespace WpfClient.Modules.ReservationModule.View
{
    /// <summary>
    /// 预订主界面，主窗口按 ViewName "PredetermineMainView" 导航到这里
    /// </summary>
    [NavigateExport(ViewName = "PredetermineMainView"), PartCreationPolicy(CreationPolicy.Shared)]
    public partial class PredetermineMainView : UserControl, INavigatorView
    {
        public PredetermineMainView()
        {
            InitializeComponent();
        }

        [Import]
        public PredetermineMainViewModel DataSource
        {
            set { DataContext = value; }
        }
    }
}
