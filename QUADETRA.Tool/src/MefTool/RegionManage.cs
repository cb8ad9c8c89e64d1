/*
 * Static helpers that load, preload, remove and query named views in named Prism regions. The
 * region manager and service locator are resolved once, in the static constructor, and shared by
 * all methods. A view is first looked up in the region by name and only created through the
 * locator when missing, so repeated calls reuse one instance per region.
 */
using System;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using LorveZo.Tool.Config;
namespace LorveZo.Tool.MefTool
{
    /// <summary>
    /// Region管理类
    /// </summary>
    public static class RegionManage
    {
        private static readonly IServiceLocator ServiceLocator;
        private static readonly IRegionManager RegionManager;

        static RegionManage()
        {
            // Runs on first use of the class, so ServiceLocator.Current must already be set; if
            // either lookup throws, the type initializer fails and every later use of this class
            // throws too.
            RegionManager = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<IRegionManager>();
            ServiceLocator = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<IServiceLocator>();
        }

        /// <summary>
        /// 加载指定区域的视图
        /// </summary>
        /// <param name="viewName"> </param>
        /// <param name="regionName"></param>
        public static void LoadRegionView(string viewName, string regionName)
        {
            try
            {
                // An unknown region name makes the Regions indexer throw; that and any
                // view-creation failure are caught and logged below instead of propagating.
                var region = RegionManager.Regions[regionName];
                var view = region.GetView(viewName);
                if (view == null)
                {
                    // The view name is the locator key; with the MEF-backed locator it becomes the
                    // contract name, matching classes exported with ViewExportAttribute(viewName).
                    view = ServiceLocator.GetInstance<object>(viewName);
                    region.Add(view, viewName);
                }
                region.Activate(view);
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace,ex.Message);
            }
        }
        public static void InitRegionView(string viewName, string regionName)
        {
            try
            {
                var region = RegionManager.Regions[regionName];
                var view = region.GetView(viewName);
                if (view == null)
                {
                    view = ServiceLocator.GetInstance<object>(viewName);
                    region.Add(view, viewName);
                }
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace,ex.Message);
            }
        }
        public static bool RemoveRegionView(string viewName, string regionName)
        {
            // Nothing is caught here, so an unknown region name throws to the caller; false means
            // no view was registered under viewName.
            var region = RegionManager.Regions[regionName];
            var view = region.GetView(viewName);
            if (view != null)
            {
                region.Remove(view);
                return true;
            }
            else
                return false;

        }
        /// <summary>
        /// 该界面是否是活动状态
        /// </summary>
        /// <param name="viewName"></param>
        /// <param name="regionName"></param>
        /// <returns></returns>
        public static bool IsRegionNameActivated(string viewName, string regionName)
        {
            var region = RegionManager.Regions[regionName];
            var view = region.GetView(viewName);
            if (view != null&&region.ActiveViews.Contains(view))
            {
                return true;
            }
            else
                return false;

        }
    }
}
