/*
 * Code-behind for the printer template settings view in physical-goods mode. MEF creates a new
 * instance per import and injects its view model as the data context, and no calls are made at
 * load time.
 */
using System.ComponentModel.Composition;
using WpfClient.Modules.SettingsModule.ViewModel.PrintSettings;
using WpfClient.Modules.CommonWindow;

namespace WpfClient.Modules.SettingsModule.View.PrintSettingsUC
{
    /// <summary>
    ///设置打印机--实物模式 打印机打印模板设置
    /// </summary>
    [Export("PrintSettingsByPrintTemplateUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PrintSettingsByPrintTemplateUC
    {
        public PrintSettingsByPrintTemplateUC()
        {
            InitializeComponent();
        }

        [Import]
        public PrintSettingsByPrintTemplateViewModel DataSource
        {
            set { this.DataContext = value; }
        }
    }
}
