/*
 * Declares three attached properties for elements: a Prism region manager, a region name and a
 * region. Each has a static Get and Set pair. They share names with those in AddMdiTabItemAttached
 * but are registered with this class as owner, so they are separate properties, and a value set
 * through one class is not seen through the other.
 */
namespace WpfClient.UI.Resources.ControlResource.Attacthed
{
    using System.Windows;
    using Microsoft.Practices.Prism.Regions;

    public class TabItemCloseButtonAttatched
    {
        /// <summary>
        /// Only this property registers a change callback; RegionName and Region have none.
        /// </summary>
        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(TabItemCloseButtonAttatched), new PropertyMetadata(null, OnChanged));

        /// <summary>
        /// When the name is unset, GetRegionName returns an empty string, not null.
        /// </summary>
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(TabItemCloseButtonAttatched), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty RegionProperty = DependencyProperty.RegisterAttached("Region", typeof(IRegion), typeof(TabItemCloseButtonAttatched), new PropertyMetadata(null));

        public static IRegionManager GetRegionManager(DependencyObject obj)
        {
            return (IRegionManager)obj.GetValue(RegionManagerProperty);
        }

        public static void SetRegionManager(DependencyObject obj, IRegionManager value)
        {
            obj.SetValue(RegionManagerProperty, value);
        }

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public static string GetRegionName(DependencyObject obj)
        {
            return (string)obj.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject obj, string value)
        {
            obj.SetValue(RegionNameProperty, value);
        }

        public static IRegion GetRegion(DependencyObject obj)
        {
            // Returns null when no region was attached to obj.
            return (IRegion)obj.GetValue(RegionProperty);
        }

        public static void SetRegion(DependencyObject obj, IRegion value)
        {
            obj.SetValue(RegionProperty, value);
        }
    }
}
