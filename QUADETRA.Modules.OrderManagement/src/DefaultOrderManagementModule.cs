/*
 * Registers the order management module with Prism through a MEF export; its Initialize step does
 * nothing.
 */
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;

namespace WpfClient.Moudlues.OrderManagement
{
    [ModuleExport(typeof(DefaultOrderManagementModule))]
    public class DefaultOrderManagementModule : IModule
    {
        public void Initialize()
        {
        }
    }
}
