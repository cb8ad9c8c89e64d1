/*
 * MEF-shared user control, exported as object under the name "InitAppWindow". Its view model is
 * injected into DataContext through a write-only import, and it has no other logic.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using LorveZo.WpfClient.Booter.Shell.ViewModel;

namespace LorveZo.WpfClient.Booter.Shell.View
{
    /// <summary>
    /// InitAppWindow.xaml 的交互逻辑
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export("InitAppWindow", typeof(object))]
    public partial class InitAppWindow : UserControl
    {
        public InitAppWindow()
        {
            InitializeComponent();
        }

        [Import]
        public InitAppWindowViewModel DataSource
        {
            set { DataContext = value; }
        }
    }
}
