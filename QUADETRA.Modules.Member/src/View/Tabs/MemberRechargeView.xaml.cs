/*
 * Code-behind for the member recharge tab; its constructor only builds the XAML content.
 */
using System.Windows.Controls;
using WpfClient.Modules.Member.ViewModel.Tabs;

namespace WpfClient.Modules.Member.View.Tabs
{
    public partial class MemberRechargeView : UserControl
    {
        public MemberRechargeView()
        {
            InitializeComponent();
        }
    }
}
