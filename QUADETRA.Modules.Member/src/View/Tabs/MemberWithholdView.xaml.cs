/*
 * Code-behind for the member withhold tab; its constructor only builds the XAML-defined content.
 */
using System.Windows.Controls;
using WpfClient.Modules.Member.ViewModel.Tabs;

namespace WpfClient.Modules.Member.View.Tabs
{
    public partial class MemberWithholdView : UserControl
    {
        public MemberWithholdView()
        {
            InitializeComponent();
        }
        
        
    }
}
