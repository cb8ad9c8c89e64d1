/*
 * Registers an empty Prism module through a MEF export; Initialize does no work when the module
 * loads.
 */
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.MefExtensions.Modularity;

namespace WpfClient.Modules.SettingsModule
{
    [ModuleExport(typeof(DefaultSettingsModule))]
    public class DefaultSettingsModule : IModule
    {
        public void Initialize()
        {
        }
    }
}
