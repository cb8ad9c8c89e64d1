/*
 * Code-behind for the member module's main view. It is exported for navigation under the name
 * MainMemberView and shared, so MEF supplies one instance. DataResource stores the imported view
 * model in DataContext, and the getter returns null if the context holds another type.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.Member.ViewModel;

namespace WpfClient.Modules.Member.View
{
    [NavigateExport(ViewName = "MainMemberView")]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class MainMemberView : UserControl, INavigatorView
    {
        public MainMemberView()
        {
            InitializeComponent();
        }

        [Import]
        public MainMemberViewModel DataResource
        {
            get
            {
                return this.DataContext as MainMemberViewModel;
            }
            set { this.DataContext = value; }
        }
    }
}
