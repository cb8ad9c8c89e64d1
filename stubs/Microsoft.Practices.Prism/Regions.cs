// Stand-in for Prism 4's Microsoft.Practices.Prism.Regions: region manager (with the RegionName and
// RegionManager attached properties), regions over ContentControl / Selector / ItemsControl hosts, their views,
// activation, navigation by view name, view registration and region behaviours.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.codeplex.com/prism", "Microsoft.Practices.Prism.Regions")]

namespace Microsoft.Practices.Prism.Regions
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using Microsoft.Practices.ServiceLocation;

    /// <summary>Holds the regions of a window and places views in them.</summary>
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        /// <summary>Navigates the named region to the view named by the last segment of <paramref name="source"/>.</summary>
        void RequestNavigate(string regionName, Uri source);

        /// <summary>Shows a view of <paramref name="viewType"/> in the named region, now or when the region appears.</summary>
        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);
    }

    /// <summary>The regions of a region manager, by name.</summary>
    public interface IRegionCollection : IEnumerable<IRegion>
    {
        IRegion this[string regionName] { get; }

        void Add(IRegion region);

        bool Remove(string regionName);

        bool ContainsRegionWithName(string regionName);
    }

    /// <summary>A live list of views.</summary>
    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
        bool Contains(object value);
    }

    /// <summary>A named place in the UI that shows views.</summary>
    public interface IRegion
    {
        string Name { get; set; }

        IViewsCollection Views { get; }

        IViewsCollection ActiveViews { get; }

        IRegionManager RegionManager { get; set; }

        IRegionManager Add(object view);

        IRegionManager Add(object view, string viewName);

        void Remove(object view);

        void Activate(object view);

        void Deactivate(object view);

        object GetView(string viewName);

        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback);

        void RequestNavigate(string target, Action<NavigationResult> navigationCallback);
    }

    /// <summary>The target of one navigation request.</summary>
    public class NavigationContext
    {
        public NavigationContext(IRegion region, Uri uri)
        {
            this.Region = region;
            this.Uri = uri;
        }

        public IRegion Region { get; private set; }

        public Uri Uri { get; private set; }
    }

    /// <summary>How a navigation request ended: Result true on success, false with Error on failure.</summary>
    public class NavigationResult
    {
        public NavigationResult(NavigationContext context, bool? result)
        {
            this.Context = context;
            this.Result = result;
        }

        public NavigationResult(NavigationContext context, Exception error)
        {
            this.Context = context;
            this.Error = error;
            this.Result = false;
        }

        public NavigationContext Context { get; private set; }

        public Exception Error { get; private set; }

        public bool? Result { get; private set; }
    }

    /// <summary>Extra logic attached to every region when it is created.</summary>
    public interface IRegionBehavior
    {
        IRegion Region { get; set; }

        void Attach();
    }

    /// <summary>Base of region behaviours: Attach sets up the behaviour once its Region is set.</summary>
    public abstract class RegionBehavior : IRegionBehavior
    {
        private IRegion region;

        public IRegion Region
        {
            get
            {
                return this.region;
            }
            set
            {
                if (this.IsAttached)
                {
                    throw new InvalidOperationException("The Region property cannot be set after the behavior is attached.");
                }
                this.region = value;
            }
        }

        public bool IsAttached { get; private set; }

        public void Attach()
        {
            if (this.region == null)
            {
                throw new InvalidOperationException("The Region property must be set before the behavior is attached.");
            }
            this.IsAttached = true;
            this.OnAttach();
        }

        protected abstract void OnAttach();
    }

    /// <summary>The behaviour types, by key, that every new region gets.</summary>
    public interface IRegionBehaviorFactory : IEnumerable<string>
    {
        void AddIfMissing(string behaviorKey, Type behaviorType);

        bool ContainsKey(string behaviorKey);

        IRegionBehavior CreateFromKey(string key);
    }

    /// <summary>Creates registered behaviours through the service locator.</summary>
    public class RegionBehaviorFactory : IRegionBehaviorFactory
    {
        private readonly IServiceLocator serviceLocator;
        private readonly List<KeyValuePair<string, Type>> registeredBehaviors = new List<KeyValuePair<string, Type>>();

        public RegionBehaviorFactory(IServiceLocator serviceLocator)
        {
            this.serviceLocator = serviceLocator;
        }

        public void AddIfMissing(string behaviorKey, Type behaviorType)
        {
            if (behaviorKey == null)
            {
                throw new ArgumentNullException("behaviorKey");
            }
            if (behaviorType == null)
            {
                throw new ArgumentNullException("behaviorType");
            }
            if (!typeof(IRegionBehavior).IsAssignableFrom(behaviorType))
            {
                throw new ArgumentException(string.Format("Type {0} does not implement IRegionBehavior.", behaviorType), "behaviorType");
            }
            lock (this.registeredBehaviors)
            {
                if (!this.ContainsKey(behaviorKey))
                {
                    this.registeredBehaviors.Add(new KeyValuePair<string, Type>(behaviorKey, behaviorType));
                }
            }
        }

        public bool ContainsKey(string behaviorKey)
        {
            lock (this.registeredBehaviors)
            {
                return this.registeredBehaviors.Any(b => b.Key == behaviorKey);
            }
        }

        public IRegionBehavior CreateFromKey(string key)
        {
            Type behaviorType;
            lock (this.registeredBehaviors)
            {
                var found = this.registeredBehaviors.FirstOrDefault(b => b.Key == key);
                if (found.Key == null)
                {
                    throw new ArgumentException(string.Format("No behavior is registered with the key {0}.", key), "key");
                }
                behaviorType = found.Value;
            }
            return (IRegionBehavior)this.serviceLocator.GetInstance(behaviorType);
        }

        public IEnumerator<string> GetEnumerator()
        {
            lock (this.registeredBehaviors)
            {
                return this.registeredBehaviors.Select(b => b.Key).ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>Read-only, observable view of a region's view list.</summary>
    internal sealed class ViewsCollection : IViewsCollection
    {
        private readonly ObservableCollection<object> items = new ObservableCollection<object>();

        public ViewsCollection()
        {
            this.items.CollectionChanged += (s, e) =>
            {
                var handler = this.CollectionChanged;
                if (handler != null)
                {
                    handler(this, e);
                }
            };
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public bool Contains(object value)
        {
            return this.items.Contains(value);
        }

        internal void AddItem(object item)
        {
            this.items.Add(item);
        }

        internal void RemoveItem(object item)
        {
            this.items.Remove(item);
        }

        public IEnumerator<object> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>
    /// A region: its views by name, the active ones, and navigation. A single-active region (content or
    /// selector host) keeps one view active; an all-active region (items host) activates every view it gets.
    /// </summary>
    public class Region : IRegion
    {
        private readonly ViewsCollection views = new ViewsCollection();
        private readonly ViewsCollection activeViews = new ViewsCollection();
        private readonly Dictionary<object, string> viewNames = new Dictionary<object, string>();
        private readonly List<IRegionBehavior> behaviors = new List<IRegionBehavior>();
        private readonly bool singleActive;

        /// <summary>
        /// A plain Region built here keeps a single active view. Prism's base Region lets several
        /// views be active at once and leaves single activation to SingleActiveRegion.
        /// </summary>
        public Region() : this(true)
        {
        }

        internal Region(bool singleActive)
        {
            this.singleActive = singleActive;
        }

        public string Name { get; set; }

        public IViewsCollection Views
        {
            get { return this.views; }
        }

        public IViewsCollection ActiveViews
        {
            get { return this.activeViews; }
        }

        public IRegionManager RegionManager { get; set; }

        public IRegionManager Add(object view)
        {
            return this.Add(view, null);
        }

        public IRegionManager Add(object view, string viewName)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }
            if (this.views.Contains(view))
            {
                throw new InvalidOperationException("The view is already in the region.");
            }
            if (viewName != null && this.GetView(viewName) != null)
            {
                throw new InvalidOperationException(string.Format("A view named {0} is already in the region {1}.", viewName, this.Name));
            }
            this.viewNames[view] = viewName;
            this.views.AddItem(view);
            if (!this.singleActive)
            {
                this.activeViews.AddItem(view);
            }
            return this.RegionManager;
        }

        public void Remove(object view)
        {
            if (!this.views.Contains(view))
            {
                throw new ArgumentException("The view is not in the region.", "view");
            }
            this.activeViews.RemoveItem(view);
            this.views.RemoveItem(view);
            this.viewNames.Remove(view);
        }

        public void Activate(object view)
        {
            if (!this.views.Contains(view))
            {
                throw new ArgumentException("The view is not in the region.", "view");
            }
            if (this.activeViews.Contains(view))
            {
                return;
            }
            if (this.singleActive)
            {
                foreach (var active in this.activeViews.ToList())
                {
                    this.activeViews.RemoveItem(active);
                }
            }
            this.activeViews.AddItem(view);
        }

        /// <summary>
        /// This removes the view from the active list even in an all-active region, where it stays
        /// in Views but is no longer active. Prism's AllActiveRegion throws
        /// InvalidOperationException on Deactivate instead.
        /// </summary>
        public void Deactivate(object view)
        {
            this.activeViews.RemoveItem(view);
        }

        public object GetView(string viewName)
        {
            if (string.IsNullOrEmpty(viewName))
            {
                throw new ArgumentException("The view name must not be empty.", "viewName");
            }
            return this.viewNames.Where(v => v.Value == viewName).Select(v => v.Key).FirstOrDefault();
        }

        public void RequestNavigate(string target, Action<NavigationResult> navigationCallback)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            this.RequestNavigate(new Uri(target, UriKind.RelativeOrAbsolute), navigationCallback);
        }

        /// <summary>
        /// Activates the view that the last segment of the target names: a view of this region whose type
        /// (short or full) name or region name is that name, else a new one resolved from the service locator
        /// under that name and added. The callback gets the outcome.
        /// </summary>
        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback)
        {
            if (navigationCallback == null)
            {
                throw new ArgumentNullException("navigationCallback");
            }
            var context = new NavigationContext(this, target);
            try
            {
                // This stub matches views by type name, full type name or the name given to Add.
                // Unlike Prism, it consults no INavigationAware or IConfirmNavigationRequest hook
                // and keeps no navigation journal.
                var contract = GetContractFromUri(target);
                var view = this.views.FirstOrDefault(v => v.GetType().Name == contract || v.GetType().FullName == contract
                                                          || this.viewNames[v] == contract);
                if (view == null)
                {
                    view = ServiceLocator.Current.GetInstance<object>(contract);
                    this.Add(view);
                }
                this.Activate(view);
                navigationCallback(new NavigationResult(context, true));
            }
            catch (Exception ex)
            {
                navigationCallback(new NavigationResult(context, ex));
            }
        }

        internal void AttachBehavior(IRegionBehavior behavior)
        {
            behavior.Region = this;
            this.behaviors.Add(behavior);
            behavior.Attach();
        }

        private static string GetContractFromUri(Uri uri)
        {
            var text = uri.IsAbsoluteUri ? uri.AbsolutePath : uri.OriginalString;
            var queryStart = text.IndexOf('?');
            if (queryStart >= 0)
            {
                text = text.Substring(0, queryStart);
            }
            return text.Trim('/').Split('/').Last();
        }
    }

    /// <summary>
    /// The regions of one region manager; adding a region fills it with the views registered for its name. A lookup
    /// first creates the regions of marked elements that can now find their region manager.
    /// </summary>
    internal sealed class RegionCollection : IRegionCollection
    {
        private readonly RegionManager owner;
        private readonly List<IRegion> regions = new List<IRegion>();

        public RegionCollection(RegionManager owner)
        {
            this.owner = owner;
        }

        public IRegion this[string regionName]
        {
            get
            {
                RegionManager.UpdateRegions();
                var region = this.Find(regionName);
                if (region == null)
                {
                    throw new KeyNotFoundException(string.Format("The region manager does not contain the {0} region.", regionName));
                }
                return region;
            }
        }

        public void Add(IRegion region)
        {
            if (region == null)
            {
                throw new ArgumentNullException("region");
            }
            if (region.Name == null)
            {
                throw new InvalidOperationException("A region without a name cannot be added to the region manager.");
            }
            if (this.Find(region.Name) != null)
            {
                throw new ArgumentException(string.Format("Region with the given name is already registered: {0}", region.Name));
            }
            this.regions.Add(region);
            region.RegionManager = this.owner;
            // The region is filled with the views registered for its name at the moment it is
            // added. Prism does this through its AutoPopulateRegionBehavior and an
            // IRegionViewRegistry, not in the region collection.
            this.owner.AddRegisteredViews(region);
        }

        public bool Remove(string regionName)
        {
            var region = this.Find(regionName);
            if (region == null)
            {
                return false;
            }
            this.regions.Remove(region);
            region.RegionManager = null;
            return true;
        }

        public bool ContainsRegionWithName(string regionName)
        {
            RegionManager.UpdateRegions();
            return this.Find(regionName) != null;
        }

        public IEnumerator<IRegion> GetEnumerator()
        {
            return this.regions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private IRegion Find(string regionName)
        {
            return this.regions.FirstOrDefault(r => r.Name == regionName);
        }
    }

    /// <summary>
    /// The region manager. The attached property RegionName marks a ContentControl, Selector or ItemsControl as
    /// a region; the region is created (and its behaviours attached) once a RegionManager is found on the element
    /// or one of its ancestors, on Loaded or when <see cref="UpdateRegions"/> runs.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(OnRegionNameChanged));

        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached(
            "RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null));

        private static readonly List<WeakReference> pendingHosts = new List<WeakReference>();

        private readonly RegionCollection regions;
        private readonly List<KeyValuePair<string, Type>> registeredViews = new List<KeyValuePair<string, Type>>();

        public RegionManager()
        {
            this.regions = new RegionCollection(this);
        }

        public IRegionCollection Regions
        {
            get { return this.regions; }
        }

        public static string GetRegionName(DependencyObject regionTarget)
        {
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public static IRegionManager GetRegionManager(DependencyObject target)
        {
            return (IRegionManager)target.GetValue(RegionManagerProperty);
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager value)
        {
            target.SetValue(RegionManagerProperty, value);
        }

        /// <summary>Creates the regions of every marked element that can now find its region manager.</summary>
        public static void UpdateRegions()
        {
            List<DependencyObject> hosts;
            lock (pendingHosts)
            {
                hosts = pendingHosts.Select(w => w.Target as DependencyObject).Where(h => h != null).ToList();
            }
            foreach (var host in hosts)
            {
                TryCreateRegion(host);
            }
        }

        public void RequestNavigate(string regionName, Uri source)
        {
            if (!this.regions.ContainsRegionWithName(regionName))
            {
                return;
            }
            this.regions[regionName].RequestNavigate(source, result => { });
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            lock (this.registeredViews)
            {
                this.registeredViews.Add(new KeyValuePair<string, Type>(regionName, viewType));
            }
            if (this.regions.ContainsRegionWithName(regionName))
            {
                this.regions[regionName].Add(ServiceLocator.Current.GetInstance(viewType));
            }
            return this;
        }

        internal void AddRegisteredViews(IRegion region)
        {
            List<Type> types;
            lock (this.registeredViews)
            {
                types = this.registeredViews.Where(r => r.Key == region.Name).Select(r => r.Value).ToList();
            }
            foreach (var type in types)
            {
                region.Add(ServiceLocator.Current.GetInstance(type));
            }
        }

        private static void OnRegionNameChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(element) || e.NewValue == null)
            {
                return;
            }
            if (TryCreateRegion(element))
            {
                return;
            }
            lock (pendingHosts)
            {
                pendingHosts.Add(new WeakReference(element));
            }
            var frameworkElement = element as FrameworkElement;
            if (frameworkElement != null)
            {
                frameworkElement.Loaded += OnHostLoaded;
            }
        }

        private static void OnHostLoaded(object sender, RoutedEventArgs e)
        {
            TryCreateRegion((DependencyObject)sender);
        }

        private static bool TryCreateRegion(DependencyObject host)
        {
            var manager = FindRegionManager(host);
            if (manager == null)
            {
                return false;
            }
            lock (pendingHosts)
            {
                pendingHosts.RemoveAll(w => w.Target == null || w.Target == host);
            }
            var frameworkElement = host as FrameworkElement;
            if (frameworkElement != null)
            {
                frameworkElement.Loaded -= OnHostLoaded;
            }
            var regionName = GetRegionName(host);
            if (manager.Regions.ContainsRegionWithName(regionName))
            {
                return true;
            }
            var region = RegionAdapters.CreateRegion(host, regionName);
            var behaviorFactory = ServiceLocator.Current.GetInstance<IRegionBehaviorFactory>();
            foreach (var key in behaviorFactory)
            {
                region.AttachBehavior(behaviorFactory.CreateFromKey(key));
            }
            manager.Regions.Add(region);
            return true;
        }

        private static IRegionManager FindRegionManager(DependencyObject element)
        {
            while (element != null)
            {
                var manager = GetRegionManager(element);
                if (manager != null)
                {
                    return manager;
                }
                var parent = LogicalTreeHelper.GetParent(element);
                if (parent == null && (element is Visual || element is System.Windows.Media.Media3D.Visual3D))
                {
                    parent = VisualTreeHelper.GetParent(element);
                }
                element = parent;
            }
            return null;
        }
    }

    /// <summary>Builds a region over its host control and keeps the control showing the region's views.</summary>
    internal static class RegionAdapters
    {
        /// <summary>
        /// The adapter is chosen by checking the host against ContentControl, then Selector, then
        /// ItemsControl, in that fixed order. Prism picks it through RegionAdapterMappings, which a
        /// bootstrapper can extend with further host types.
        /// </summary>
        public static Region CreateRegion(DependencyObject host, string regionName)
        {
            if (host is ContentControl)
            {
                return AdaptContentControl((ContentControl)host, regionName);
            }
            if (host is Selector)
            {
                return AdaptSelector((Selector)host, regionName);
            }
            if (host is ItemsControl)
            {
                var itemsControl = (ItemsControl)host;
                // This stub overwrites any ItemsSource the control has and ignores items already
                // in it. Prism's items-control adapter refuses a control whose ItemsSource is set
                // and moves existing items into the region.
                var allActive = new Region(false) { Name = regionName };
                itemsControl.ItemsSource = allActive.Views;
                return allActive;
            }
            throw new InvalidOperationException(string.Format("No region adapter for the host type {0} of the region {1}.", host.GetType(), regionName));
        }

        private static Region AdaptContentControl(ContentControl host, string regionName)
        {
            // Content already set on the host is simply replaced once a view becomes active.
            // Prism's content-control adapter throws InvalidOperationException when the host
            // already has content.
            var region = new Region(true) { Name = regionName };
            region.ActiveViews.CollectionChanged += (s, e) => host.Content = region.ActiveViews.FirstOrDefault();
            region.Views.CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add && !region.ActiveViews.Any())
                {
                    region.Activate(e.NewItems[0]);
                }
            };
            return region;
        }

        private static Region AdaptSelector(Selector host, string regionName)
        {
            var region = new Region(true) { Name = regionName };
            host.ItemsSource = region.Views;
            region.ActiveViews.CollectionChanged += (s, e) =>
            {
                var active = region.ActiveViews.FirstOrDefault();
                if (active != null && !Equals(host.SelectedItem, active))
                {
                    host.SelectedItem = active;
                }
            };
            region.Views.CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add && !region.ActiveViews.Any())
                {
                    region.Activate(e.NewItems[0]);
                }
            };
            host.SelectionChanged += (s, e) =>
            {
                if (e.OriginalSource != host)
                {
                    return;
                }
                foreach (var added in e.AddedItems)
                {
                    if (region.Views.Contains(added))
                    {
                        region.Activate(added);
                    }
                }
            };
            return region;
        }
    }
}
