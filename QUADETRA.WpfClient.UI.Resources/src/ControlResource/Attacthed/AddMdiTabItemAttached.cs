/*
 * Declares five attached properties that XAML can set on any element: a Prism region manager, a
 * region name, a region, a view object and an integer key. Each has a static Get and Set pair that
 * reads or writes the value on the given DependencyObject, casting to the registered type. Only
 * RegionManager registers a change callback, OnChanged. Defaults are null for the object-typed
 * properties, an empty string for the name and 0 for the key.
 */
namespace WpfClient.UI.Resources.ControlResource.Attacthed
{
    using System.Windows;
    using Microsoft.Practices.Prism.Regions;

    public class AddMdiTabItemAttached
    {
        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(AddMdiTabItemAttached), new PropertyMetadata(null, OnChanged));

        /// <summary>
        /// With string.Empty as the default, GetRegionName returns an empty string rather than null
        /// when the name was never set.
        /// </summary>
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(AddMdiTabItemAttached), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Typed as Prism's IRegion, so XAML or code can attach a region object directly, not just
        /// its name.
        /// </summary>
        public static readonly DependencyProperty RegionProperty = DependencyProperty.RegisterAttached("Region", typeof(IRegion), typeof(AddMdiTabItemAttached), new PropertyMetadata(null));

        /// <summary>
        /// Typed as object, so any view instance can be stored, and GetView returns it without a
        /// cast.
        /// </summary>
        public static readonly DependencyProperty ViewProperty = DependencyProperty.RegisterAttached("View", typeof(object), typeof(AddMdiTabItemAttached), new PropertyMetadata(null));

        /// <summary>
        /// An unset key reads as 0, the same as a key explicitly set to 0.
        /// </summary>
        public static readonly DependencyProperty KeyIDProperty = DependencyProperty.RegisterAttached("KeyID", typeof(int), typeof(AddMdiTabItemAttached), new PropertyMetadata(0));

        /// <summary>
        /// Calling any getter or setter with a null obj throws NullReferenceException, because
        /// GetValue and SetValue are called on it directly.
        /// </summary>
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
            return (IRegion)obj.GetValue(RegionProperty);
        }

        public static void SetRegion(DependencyObject obj, IRegion value)
        {
            obj.SetValue(RegionProperty, value);
        }

        public static object GetView(DependencyObject obj)
        {
            return obj.GetValue(ViewProperty);
        }

        public static void SetView(DependencyObject obj, object value)
        {
            obj.SetValue(ViewProperty, value);
        }

        public static int GetKeyID(DependencyObject obj)
        {
            // The unboxing cast cannot fail, because WPF only stores int values for a property
            // registered as int.
            return (int)obj.GetValue(KeyIDProperty);
        }

        public static void SetKeyID(DependencyObject obj, int value)
        {
            obj.SetValue(KeyIDProperty, value);
        }
    }
}
