/*
 * Prism module exported to MEF by its own type. Prism discovers it through that export and calls
 * Initialize once at load.
 */
using System.Windows;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;

namespace WpfClient.Modules.Coupon {
    [ModuleExport(typeof(DefaultCouponModule))]
    public class DefaultCouponModule : IModule
    {
        /// <summary>
        /// 该菜单模块初始化的入口
        /// </summary>
        public void Initialize()
        {
            
        }
    }
}
