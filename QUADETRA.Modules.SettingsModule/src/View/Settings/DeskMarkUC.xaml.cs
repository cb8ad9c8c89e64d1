/*
 * A non-shared MEF view that takes an imported SnackMarkViewModel as its DataContext and asks it
 * to load the mark types each time the control is loaded.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Modules.SettingsModule.ViewModel.Settings;

namespace WpfClient.Modules.SettingsModule.View.Settings
{
    /// <summary>
    /// DeskMarkUC.xaml 的交互逻辑
    /// </summary>
    [Export("DeskMarkUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class DeskMarkUC : UserControl
    {
        public DeskMarkUC()
        {
            InitializeComponent();
            Loaded += DeskMarkUC_Loaded;
        }

        private void DeskMarkUC_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // This runs on every Loaded event, so re-adding the control to the tree reloads the
            // types, and it needs the import to have set DataContext first.
            DataSource.LoadMarkTypes();
        }
        [Import]
        public SnackMarkViewModel DataSource
        {
            get { return DataContext as SnackMarkViewModel; }
            set { this.DataContext = value; }
        }
    }
}
