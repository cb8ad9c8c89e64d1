using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using System.ComponentModel.Composition;
using WpfClient.Modules.ReservationModule.View;

namespace WpfClient.Modules.ReservationModule
{
    /// <summary>
    /// Prism 通过 MEF 发现并载入该模块；预订界面是 ReservationRegion 的第一个视图
    /// </summary>
    [ModuleExport(typeof(DefaultReservationModule))]
    public class DefaultReservationModule : IModule
    {
        private readonly IRegionManager regionManager;

        [ImportingConstructor]
        public DefaultReservationModule(IRegionManager regionManager)
        {
            this.regionManager = regionManager;
        }

        /// <summary>
        /// 该模块初始化的入口
        /// </summary>
        public void Initialize()
        {
            regionManager.RegisterViewWithRegion("ReservationRegion", typeof(PredetermineUC));
        }
    }
}
