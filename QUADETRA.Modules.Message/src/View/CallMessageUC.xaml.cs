/*
 * A non-shared view that MEF also exports under the contract name "CallMessageUC"; its imported
 * CallMessageViewModel becomes the DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Moudlues.Message.ViewModel;


namespace WpfClient.Moudlues.Message.View
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export("CallMessageUC", typeof(object))]
    public partial class CallMessageUC : UserControl
    {
        public CallMessageUC()
        {
            InitializeComponent();

        }

        [Import]
        public CallMessageViewModel DataSource
        {
            get
            {
                // Reads back through DataContext, so it yields null if something other than a
                // CallMessageViewModel has been assigned there.
                return DataContext as CallMessageViewModel;

            }
            set
            {
                DataContext = value;

            }
        }

    }
}
