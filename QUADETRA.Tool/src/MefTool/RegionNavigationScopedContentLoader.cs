using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;

namespace LorveZo.Tool.MefTool
{
    /// <summary>
    /// 区域导航内容加载器：按视图名取出区域中的视图，没有时从容器中取出并加入区域；
    /// 视图带 ScopedRegionManager 特性(CreateRegionManagerScope 为 true)时，视图得到自己的区域管理器作用域
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class RegionNavigationScopedContentLoader
    {
        private readonly IServiceLocator serviceLocator;

        /// <summary>
        /// The loader is Shared, so one instance serves every region in the container.
        /// </summary>
        [ImportingConstructor]
        public RegionNavigationScopedContentLoader(IServiceLocator serviceLocator)
        {
            this.serviceLocator = serviceLocator;
        }

        /// <summary>
        /// 加载区域中名为 viewName 的视图
        /// </summary>
        public object LoadContent(IRegion region, string viewName)
        {
            // Reusing the view already in the region keeps repeated navigation from adding a
            // second copy.
            var view = region.GetView(viewName);
            if (view != null)
            {
                return view;
            }
            // The view name is used as the lookup key, so the view must be exported under exactly
            // that name.
            view = serviceLocator.GetInstance<object>(viewName);
            // Added under viewName so the GetView lookup above finds it next time.
            region.Add(view, viewName);
            var scopeInfo = view.GetType().GetCustomAttributes(true).OfType<IProvideRegionScopeInfo>().FirstOrDefault();
            var dependencyObject = view as DependencyObject;
            // Views that are not DependencyObjects, or whose attribute does not ask for a scope,
            // share the parent region manager.
            if (scopeInfo != null && scopeInfo.CreateRegionManagerScope && dependencyObject != null)
            {
                // A separate RegionManager lets regions inside this view reuse region names
                // without clashing with other views.
                RegionManager.SetRegionManager(dependencyObject, new RegionManager());
            }
            return view;
        }
    }
}
