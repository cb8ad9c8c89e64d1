/*
 * A user control exported to MEF under the contract name "ApplyPayUC", with a new instance for
 * each import; its only logic is the imported CheckOutViewModel, which it keeps as its
 * DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using WpfClient.Modules.HallModule.ViewModel;
using WpfClient.Modules.CommonWindow.View;
using System.Windows.Threading;
using AForge.Controls;

namespace WpfClient.Modules.HallModule.View.Checkout
{
    /// <summary>
    /// Interaction logic for ApplyPayUC.xaml
    /// </summary>
    [Export("ApplyPayUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ApplyPayUC : UserControl
    {

        public ApplyPayUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The getter uses as, so it returns null when DataContext holds something other than a
        /// CheckOutViewModel.
        /// </summary>
        [Import]
        public CheckOutViewModel DataSource
        {
            get { return DataContext as CheckOutViewModel; }
            set { DataContext = value; }
        }
    }
}
