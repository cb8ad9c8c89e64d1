/*
 * Code-behind for the verification-log user control, exported to MEF both by type and by its
 * contract name, with a new instance for each import. The view model arrives through the
 * DataSource import.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.Coupon.ViewModel;

namespace WpfClient.Modules.Coupon.View
{
    [Export]
    [Export("CancelAfterVerificationLogsUC", typeof(object)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class CancelAfterVerificationLogsUC : UserControl
    {
        public CancelAfterVerificationLogsUC()
        {
            InitializeComponent();
        }

        [Import]
        public CancelAfterVerificationLogsViewModel DataSource
        {
            // The as-cast returns null while DataContext holds anything else.
            get { return this.DataContext as CancelAfterVerificationLogsViewModel; }
            set
            {
                this.DataContext = value;
            }
        }
    }
}
