/*
 * Navigable queue-area main view whose DataContext is the imported QueueAreaMainViewModel. A new
 * instance is created for each request. Once the control has loaded, it asks the view model to
 * load queue data. Focus events on two text boxes tell the view model which input field is active.
 */
using WpfClient.Moudlues.QueueAreaMoudlue.ViewModel;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Modularity;
using LorveZo.Tool.MefTool;
using Newtonsoft.Json.Linq;

using System.Windows;
using System.Windows.Controls;





namespace WpfClient.Moudlues.QueueAreaMoudlue.View
{
    /// <summary>
    /// Interaction logic for QueueAreaMainUC.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [NavigateExport(ViewName = "QueueAreaMainUC")]
    public partial class QueueAreaMainUC : UserControl, INavigatorView
    {
        public QueueAreaMainUC()
        {
            InitializeComponent();
            this.Loaded += QueueAreaMainUC_Loaded;
        }

        /// <summary>
        /// MEF sets the DataSource property import after construction, so the view model is in
        /// place by the time Loaded fires. Hooking Loaded in the constructor makes each new
        /// instance load its own data.
        /// </summary>
        void QueueAreaMainUC_Loaded(object sender, RoutedEventArgs e)
        {
            DataSource.InitQueueData();

        }

        [Import]
        QueueAreaMainViewModel DataSource
        {
            get { return this.DataContext as QueueAreaMainViewModel; }
            set { this.DataContext = value; }
        }

        /// <summary>
        /// The view model gets the active field as an integer code: 1 from txtPerson here, and 2
        /// from txtPhone below.
        /// </summary>
        private void txtPerson_GotFocus(object sender, RoutedEventArgs e)
        {
            DataSource.SetFocus(1);
        }

        private void txtPhone_GotFocus(object sender, RoutedEventArgs e)
        {
            DataSource.SetFocus(2);
        }
    }
}
