/*
 * A non-shared MEF view whose imported EScaleViewModel becomes its DataContext; the import
 * property has only a setter, so the model cannot be read back through it.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Modules.SettingsModule.ViewModel.Other;

namespace WpfClient.Modules.SettingsModule.View.Other
{
    /// <summary>
    /// EScaleUC.xaml 的交互逻辑
    /// </summary>
    [Export("EScaleUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class EScaleUC : UserControl
    {
        public EScaleUC()
        {
            InitializeComponent();
        }

        [Import]
        public EScaleViewModel DataSource
        {
            set { this.DataContext = value; }
        }
    }
}
