/*
 * Declares the queue-area Prism module so MEF can discover it through ModuleExport; its Initialize
 * is empty, so loading the module registers no views or services itself.
 */
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Primitives;
using WpfClient.Moudlues.QueueAreaMoudlue.View;
using Microsoft.Practices.ServiceLocation;
using LorveZo.Tool.MefTool;


namespace WpfClient.Moudlues.QueueAreaMoudlue
{
    [ModuleExport(typeof(DefaultQueueAreaModule))]
    public class DefaultQueueAreaModule : IModule
    {
        public void Initialize()
        {
        }
    }
}
