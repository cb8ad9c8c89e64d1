/*
 * Code-behind for a queue-area screen that MEF exports as one shared instance, both by type and as
 * object under the contract name "QueueAreaByArranging". MEF fills DataSource with the imported
 * view model, which becomes the control's DataContext for the XAML bindings.
 */
using System.Windows;
using System.Windows.Controls;
using WpfClient.Moudlues.QueueAreaMoudlue.ViewModel;
using System.ComponentModel.Composition;
using LorveZo.Tool.MefTool;
using System.Windows.Threading;
using LorveZo.Tool;
using LorveZo.WpfClient.UI.CustomCotrols;

namespace WpfClient.Moudlues.QueueAreaMoudlue.View
{
    //Screen:QueueAreaByArranging
    [Export]
    [Export("QueueAreaByArranging", typeof (object))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class QueueAreaByArranging : UserControl
    {
        public QueueAreaByArranging()
        {
            InitializeComponent();
        }

        [Import]
        public QueueAreaByArrangingViewModel DataSource
        {
            get { return this.DataContext as QueueAreaByArrangingViewModel; }
            set { this.DataContext = value; }
        }
    }
}
