/*
 * Code-behind for the other-settings view, exported to MEF under a string contract and created
 * anew for each import.
 */
using System.ComponentModel.Composition;
using WpfClient.Modules.SettingsModule.ViewModel.Other;
using WpfClient.Modules.CommonWindow;

namespace WpfClient.Modules.SettingsModule.View.Other
{
    /// <summary>
    /// 其他设置界面UC
    /// </summary>
    [Export("OtherSettingsUC", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class OtherSettingsUC 
    {
        /// <summary>
        /// Write-only: MEF sets this after construction, and bindings then read the view model
        /// through DataContext.
        /// </summary>
        [Import]
        public OtherSettingsViewModel DataSource
        {
            set { this.DataContext = value; }
        }
        public OtherSettingsUC()
        {
            InitializeComponent();
        }
    }
}
