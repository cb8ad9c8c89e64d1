/*
 * MEF exports this control under the contract name "FoodGiveWindow" as object, creating a new
 * instance for each request, and sets the imported FoodGiveViewModel as its DataContext.
 */
using System.ComponentModel.Composition;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.FastFood.ViewModel;
using System.Windows.Controls;

namespace WpfClient.Modules.FastFood.View
{
    /// <summary>
    /// FoodGiveWindow.xaml 的交互逻辑
    /// </summary>
    [Export("FoodGiveWindow", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class FoodGiveWindow : UserControl
    {
        public FoodGiveWindow()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// The property has only a setter, so the view model is reachable afterwards only through
        /// DataContext.
        /// </summary>
        [Import]
        public FoodGiveViewModel DataSource
        {
            set { this.DataContext = value; }
        }
    }
}
