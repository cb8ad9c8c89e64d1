/*
 * Code-behind for a checkout list dialog. A new window is composed for each import, and its data
 * context is set to the imported ArtMainViewModel. Both close handlers, the routed event and the
 * command, end in Close.
 */
namespace LorveZo.WpfClient.Booter.Shell.View
{
    using Microsoft.Practices.Prism.Commands;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using LorveZo.WpfClient.Booter.Shell.ViewModel;
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class AntiCheckoutList : Window
    {
        private void CloseWindow(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void CloseWindow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        public AntiCheckoutList()
        {
            InitializeComponent();
        }
        /// <summary>
        /// MEF calls this setter during composition, which binds the XAML to the main view model.
        /// </summary>
        [Import]
        ArtMainViewModel DataSource
        {
            set
            {
                this.DataContext = value;
            }
        }
    }
}
