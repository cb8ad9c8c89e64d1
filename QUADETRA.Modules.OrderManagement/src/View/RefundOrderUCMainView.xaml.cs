/*
 * The main refund view, exported under a string contract typed as object and created anew for each
 * MEF request; the container injects its view model through DataSource, which lives in
 * DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Moudlues.OrderManagement.ViewModel;

namespace WpfClient.Moudlues.OrderManagement.View
{
    /// <summary>
    /// Interaction logic for RefundOrderUCMainView.xaml
    /// </summary>
    [Export, Export("RefundOrderUCMainView", typeof(object)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class RefundOrderUCMainView : UserControl
    {
        public RefundOrderUCMainView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting DataContext here is what lets the XAML bind to the imported view model.
        /// </summary>
        [Import]
        public RefundOrderUCMainViewModel DataSource
        {
            get
            {
                return this.DataContext as RefundOrderUCMainViewModel;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}
