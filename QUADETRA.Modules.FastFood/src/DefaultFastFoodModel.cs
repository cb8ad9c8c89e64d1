/*
 * Registers the fast-food assembly as a Prism module through MEF's ModuleExport; Initialize is
 * empty, so loading the module runs no setup code of its own.
 */
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.FastFood.View;

namespace WpfClient.Modules.FastFood
{
    [ModuleExport(typeof (DefaultFastFoodModel))]
    public class DefaultFastFoodModel : IModule
    {
        public void Initialize()
        {
        }
    }
}
