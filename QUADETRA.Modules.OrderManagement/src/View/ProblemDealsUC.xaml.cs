/*
 * User control exported to MEF, with a new instance for each import. DataSource passes the
 * imported ProblemDealsViewModel through to DataContext in both directions.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WpfClient.Moudlues.OrderManagement.ViewModel;

namespace WpfClient.Moudlues.OrderManagement.View
{
    /// <summary>
    /// ProblemDealsUC.xaml 的交互逻辑
    /// </summary>
    [Export]
    [Export("ProblemDealsUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ProblemDealsUC : UserControl
    {
        public ProblemDealsUC()
        {
            InitializeComponent();
        }
        #region DataSource
        [Import]
        public ProblemDealsViewModel DataSource
        {
            // Returns null when DataContext holds something other than a ProblemDealsViewModel.
            get { return this.DataContext as ProblemDealsViewModel; }
            set { this.DataContext = value; }
        }
        #endregion
    }
}
