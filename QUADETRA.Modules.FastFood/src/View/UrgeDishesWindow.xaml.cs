/*
 * MEF exports this control under the contract name "UrgeDishesWindow" as object, creating a new
 * instance for each request, and sets the imported UrgeDishesViewModel as its DataContext.
 */
using System.ComponentModel.Composition;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.FastFood.ViewModel;
using System.Windows.Controls;

namespace WpfClient.Modules.FastFood.View
{
    /// <summary>
    /// UrgeDishesWindow.xaml 的交互逻辑
    /// </summary>
    [Export("UrgeDishesWindow", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class UrgeDishesWindow : UserControl
    {
        public UrgeDishesWindow()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// The property has only a setter, so the view model is reachable afterwards only through
        /// DataContext.
        /// </summary>
        [Import]
        public UrgeDishesViewModel DataSource
        {
            set { this.DataContext = value; }
        }
    }
}
