/*
 * A non-shared view that is also exported under the contract name "SoundSettingsUC"; the imported
 * SoundSettingsViewModel is stored in and read back from DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Moudlues.Message.ViewModel;


namespace WpfClient.Moudlues.Message.View
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export("SoundSettingsUC", typeof(object))]
    public partial class SoundSettingsUC : UserControl
    {
        public SoundSettingsUC()
        {
            InitializeComponent();

        }

        [Import]
        public SoundSettingsViewModel DataSource
        {
            get
            {
                // Returns null when DataContext holds anything other than a
                // SoundSettingsViewModel.
                return DataContext as SoundSettingsViewModel;

            }
            set
            {
                DataContext = value;

            }
        }
    }
}
