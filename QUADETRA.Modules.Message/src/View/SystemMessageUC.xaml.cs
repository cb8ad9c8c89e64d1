/*
 * List view for system messages: on every Loaded event it asks its imported SystemMessageViewModel
 * to run LoadDatas, so the list is queried again each time the control is loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using WpfClient.Moudlues.Message.ViewModel;

namespace WpfClient.Moudlues.Message.View
{
    /// <summary>
    /// SystemMessageUC.xaml
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export("SystemMessageUC", typeof(object))]
    public partial class SystemMessageUC : UserControl
    {
        public SystemMessageUC()
        {
            InitializeComponent();

            Loaded += SystemMessageUC_Loaded;
                        
        }


        void SystemMessageUC_Loaded(object sender, RoutedEventArgs e)
        {
            // DataSource is null when DataContext is not a SystemMessageViewModel, and in that
            // case nothing is loaded.
            if (DataSource != null)
            {
                DataSource?.LoadDatas();
            }
        }


        [Import]
        public SystemMessageViewModel DataSource
        {
            get
            {
                return DataContext as SystemMessageViewModel;
            }
            set
            {
                DataContext = value;
            }
        }
    }
}
