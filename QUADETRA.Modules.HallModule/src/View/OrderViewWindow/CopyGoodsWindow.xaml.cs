/*
 * A view created anew for each request under its export name, whose injected view model becomes
 * the control's data context.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;

namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
    /// <summary>
    /// CopyGoodsWindow.xaml 的交互逻辑
    /// </summary>
    [Export("CopyGoodsWindow", typeof(object)), PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class CopyGoodsWindow : UserControl {
        public CopyGoodsWindow() {
            InitializeComponent();
        }

        /// <summary>
        /// The property is write-only and only sets DataContext, so bindings have a source once
        /// composition assigns it.
        /// </summary>
        [Import]
        public CopyGoodsViewModel DataSource
        {
            set { this.DataContext = value; }
        }
    }
}
