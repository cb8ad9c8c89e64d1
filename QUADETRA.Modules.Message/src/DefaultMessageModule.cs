/*
 * Exposes the message module to Prism through a MEF module export; the constructor and Initialize
 * are both empty, so loading the module performs no setup of its own.
 */
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using WpfClient.Moudlues.Message.View;

namespace WpfClient.Moudlues.Message
{
    /// <summary>
    ///     DefaultModule module.
    /// </summary>
    [ModuleExport(typeof(DefaultMessageModule))]
    public class DefaultMessageModule : IModule
    {
        [ImportingConstructor]
        public DefaultMessageModule()
        {
        }

        public void Initialize()
        {
        }
    }

}
