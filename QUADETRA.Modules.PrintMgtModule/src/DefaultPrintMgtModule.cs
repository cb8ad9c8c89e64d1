/*
 * Registers the print management module with Prism through MEF. Initialize does nothing, so the
 * module's only effect is the view model import MEF fills during composition.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using WpfClient.Modules.PrintMgtModule.View;
using WpfClient.Modules.PrintMgtModule.ViewModel;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.ViewTool;

namespace WpfClient.Modules.PrintMgtModule
{
    /// 打印系统
    [ModuleExport(typeof(DefaultPrintMgtModule))]
    public class DefaultPrintMgtModule : IModule
    {
        
        /// <summary>
        /// Filled by MEF during composition; the view model is exported as shared, so the view
        /// receives this same instance.
        /// </summary>
        [Import]
        public PrintMgtViewModel DataSource
        {
            get;
            set;
        }

        ///模块启动
        public void Initialize()
        {
        }

    }
}
