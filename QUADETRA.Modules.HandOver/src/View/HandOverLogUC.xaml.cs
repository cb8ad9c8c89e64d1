/*
 * Log list control exported by its own type and as object under "HandOverLogUC", with a new
 * instance per request. MEF sets its HandOverLogViewModel as DataContext through DataSource, and
 * loading the control fetches the first page.
 */
using System.ComponentModel.Composition;
using LorveZo.Tool.MefTool;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.HandOver.ViewModule;
using LorveZo.DataTransportObject.PagingModel;
namespace WpfClient.Modules.HandOver.View
{
     [Export]
    [Export("HandOverLogUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class HandOverLogUC : UserControl
    {
        public HandOverLogUC()
        {
            this.InitializeComponent();
            this.Loaded += OnLoaded;
        }

        /// <summary>
        /// This runs on every Loaded event, so re-adding the control to the visual tree reloads
        /// page 1 with 20 rows per page.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            RequestPagingDTO model = new RequestPagingDTO()
            {
                Limit = 20,
                Page = 1
            };
            DataSource.LoadLogsDatas(model);
        }
        [Import]
        public HandOverLogViewModel DataSource
        {
            set
            {
                DataContext = value;
            }
            get
            {
                return DataContext as HandOverLogViewModel;
            }
        }
    }
}
