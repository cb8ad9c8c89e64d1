/*
 * Code-behind for the consume-record tab. Each construction stores the view in the static
 * Instance, which the detail view uses to reach the dgConsumeRecord grid.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.Member.ViewModel.Tabs;

namespace WpfClient.Modules.Member.View.Tabs
{
    public partial class ConsumeView : UserControl
    {
        public static ConsumeView Instance;
        public ConsumeView()
        {
            this.InitializeComponent();
            Instance = this;
        }
    }
}
