/*
 * MEF exports this control under the contract name "ReprintKitchenWindow" as object, creating a
 * new instance for each request, and sets the imported ReprintKitchenViewModel as its DataContext.
 */
using System.ComponentModel.Composition;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.FastFood.ViewModel;
using System.Windows.Controls;

namespace WpfClient.Modules.FastFood.View
{
    /// <summary>
    /// ReprintKitchenWindow.xaml 的交互逻辑
    /// </summary>
    [Export("ReprintKitchenWindow", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ReprintKitchenWindow : UserControl
    {
        public ReprintKitchenWindow()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// The property has only a setter, so the view model is reachable afterwards only through
        /// DataContext.
        /// </summary>
        [Import]
        public ReprintKitchenViewModel DataSource
        {
            set { this.DataContext = value; }
        }
    }
}
