/*
 * Code-behind for the print management view. MEF creates a new instance for each request and
 * injects the shared view model as its DataContext. Each Loaded event refreshes the printer list
 * and the first page of logs.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WpfClient.Modules.PrintMgtModule.ViewModel;

namespace WpfClient.Modules.PrintMgtModule.View
{
    [Export("PrintMgtUC",typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PrintMgtUC
	{
        public PrintMgtUC()
	    {
	        InitializeComponent();
            Loaded += this.OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            DataSource.RefreshTabItemData("0");
        }

        [Import]
        public PrintMgtViewModel DataSource
        {
            get { return DataContext as PrintMgtViewModel; }
            set { DataContext = value; }
        }
	}
}
