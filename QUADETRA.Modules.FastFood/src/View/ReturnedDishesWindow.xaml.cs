/*
 * MEF exports this control under the contract name "ReturnedDishesWindow" as object, creating a
 * new instance for each request, and sets the imported ReturnedDishesViewModel as its DataContext.
 */
using System.ComponentModel.Composition;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.FastFood.ViewModel;
using System.Windows.Controls;

namespace WpfClient.Modules.FastFood.View
{
    /// <summary>
    /// ReturnedDishesWindow.xaml 的交互逻辑
    /// </summary>
    [Export("ReturnedDishesWindow", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ReturnedDishesWindow : UserControl
    {
        public ReturnedDishesWindow()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// The property has only a setter, so the view model is reachable afterwards only through
        /// DataContext.
        /// </summary>
        [Import]
        public ReturnedDishesViewModel DataSource
        {
            set { this.DataContext = value; }
        }
    }
}
