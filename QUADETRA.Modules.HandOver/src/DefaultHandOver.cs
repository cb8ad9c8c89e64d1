/*
 * Prism module exported through MEF. Prism builds it with the region manager and then calls
 * Initialize, which attaches the opening hand-over view to the content region.
 */
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using WpfClient.Modules.HandOver.View;

namespace WpfClient.Modules.HandOver
{
    [ModuleExport(typeof(DefaultHandOver))]
    public class DefaultHandOver : IModule
    {
        private readonly IRegionManager regionManager;
        [ImportingConstructor]
        public DefaultHandOver(IRegionManager regionManager)
        {
            this.regionManager = regionManager;
        }
        public void Initialize()
        {
            // Prism creates HandOverTodayBriefUC when this region appears, not at the moment of
            // this call.
            regionManager.RegisterViewWithRegion("HandoverContentRegion", typeof(HandOverTodayBriefUC));
        }
    }
}
