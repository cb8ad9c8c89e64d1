/*
 * View that only takes its view model from MEF, creating a fresh control for each import. The
 * property is write-only, so the import sets DataContext and this code never reads it back.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace WpfClient.Modules.SettingsModule.View.Laidianbao
{
    /// <summary>
    /// LaidianbaoUC.xaml 的交互逻辑
    /// </summary>
    [Export("LaidianbaoUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class LaidianbaoUC : UserControl
    {
        [Import]
        public ViewModel.Laidianbao.LaidianbaoViewModel DataSource
        {
            set { DataContext = value; }
        }

        public LaidianbaoUC()
        {
            InitializeComponent();
        }
    }
}
