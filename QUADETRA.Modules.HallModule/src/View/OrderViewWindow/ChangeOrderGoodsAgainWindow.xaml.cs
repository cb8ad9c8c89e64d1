/*
 * A view created anew for each request under its export name, whose view model is injected by
 * composition and becomes the control's data context.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Modules.HallModule.ViewModel.OrderViewWindow;

namespace WpfClient.Modules.HallModule.View.OrderViewWindow {
    /// <summary>
    /// ChangeOrderGoodsAgainWindow.xaml 的交互逻辑
    /// </summary>
    [Export("ChangeOrderGoodsAgainWindow", typeof(object)), PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class ChangeOrderGoodsAgainWindow : UserControl {
        public ChangeOrderGoodsAgainWindow() {
            InitializeComponent();
        }

        /// <summary>
        /// The property is write-only and only sets DataContext, so the XAML bindings resolve
        /// against the imported view model once composition assigns it.
        /// </summary>
        [Import]
        public ChangeOrderGoodsAgainViewModel DataSource {
            set { this.DataContext = value; }
        }
    }
}
