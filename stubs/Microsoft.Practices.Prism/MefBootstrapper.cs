// Stand-in for Prism 4's Microsoft.Practices.Prism.MefExtensions.MefBootstrapper: builds the MEF catalog and
// container, registers the default services (service locator, event aggregator, region manager, region
// behaviour factory) unless the catalog exports them, sets ServiceLocator, creates the shell and initializes
// every exported IModule.
namespace Microsoft.Practices.Prism.MefExtensions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;
    using System.Windows;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.Modularity;
    using Microsoft.Practices.Prism.Regions;
    using Microsoft.Practices.ServiceLocation;

    /// <summary>Starts a MEF-composed Prism application.</summary>
    public abstract class MefBootstrapper
    {
        protected AggregateCatalog AggregateCatalog { get; set; }

        protected CompositionContainer Container { get; set; }

        protected DependencyObject Shell { get; set; }

        /// <summary>Runs the whole start-up sequence.</summary>
        public void Run()
        {
            this.AggregateCatalog = new AggregateCatalog();
            this.ConfigureAggregateCatalog();
            this.RegisterDefaultTypesIfMissing();
            this.Container = this.CreateContainer();
            this.Container.ComposeExportedValue<CompositionContainer>(this.Container);
            this.Container.ComposeExportedValue<AggregateCatalog>(this.AggregateCatalog);
            var locator = this.Container.GetExportedValue<IServiceLocator>();
            ServiceLocator.SetLocatorProvider(() => locator);
            this.ConfigureDefaultRegionBehaviors();
            this.Shell = this.CreateShell();
            if (this.Shell != null)
            {
                RegionManager.SetRegionManager(this.Shell, this.Container.GetExportedValue<IRegionManager>());
                RegionManager.UpdateRegions();
                this.InitializeShell();
            }
            // Every exported IModule is initialized here in the order the container returns them.
            // In Prism, a module manager does this through the module catalog, which orders
            // modules by their dependencies and leaves on-demand modules uninitialized.
            foreach (var module in this.Container.GetExportedValues<IModule>())
            {
                module.Initialize();
            }
        }

        /// <summary>Adds the catalogs whose parts make up the application.</summary>
        protected virtual void ConfigureAggregateCatalog()
        {
        }

        protected virtual CompositionContainer CreateContainer()
        {
            return new CompositionContainer(this.AggregateCatalog);
        }

        /// <summary>Returns the factory of the behaviours that every region gets; overrides add their own.</summary>
        protected virtual IRegionBehaviorFactory ConfigureDefaultRegionBehaviors()
        {
            // This stub returns the factory without adding any behaviours, so new regions get none
            // by default. In Prism, this method registers the standard region behaviours, such as
            // auto-populate and active-aware.
            return this.Container.GetExportedValue<IRegionBehaviorFactory>();
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }

        private void RegisterDefaultTypesIfMissing()
        {
            var defaults = new Dictionary<Type, Type>
            {
                { typeof(IServiceLocator), typeof(MefServiceLocatorAdapter) },
                { typeof(IEventAggregator), typeof(MefEventAggregator) },
                { typeof(IRegionManager), typeof(MefRegionManager) },
                { typeof(IRegionBehaviorFactory), typeof(MefRegionBehaviorFactory) },
            };
            var exported = new HashSet<string>(this.AggregateCatalog.Parts.SelectMany(p => p.ExportDefinitions).Select(e => e.ContractName));
            var missing = defaults.Where(d => !exported.Contains(AttributedModelServices.GetContractName(d.Key))).Select(d => d.Value).ToArray();
            if (missing.Length > 0)
            {
                this.AggregateCatalog.Catalogs.Add(new TypeCatalog(missing));
            }
        }
    }

    /// <summary>IServiceLocator over the MEF container: by type contract, or by the key as contract name.</summary>
    [Export(typeof(IServiceLocator))]
    internal sealed class MefServiceLocatorAdapter : ServiceLocatorImplBase
    {
        private readonly CompositionContainer container;

        [ImportingConstructor]
        public MefServiceLocatorAdapter(CompositionContainer container)
        {
            this.container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            var exports = key == null
                ? this.container.GetExports(serviceType, null, null).ToArray()
                : this.container.GetExports<object>(key).ToArray();
            if (exports.Length > 0)
            {
                return exports[0].Value;
            }
            throw new ActivationException(this.FormatActivationExceptionMessage(new CompositionException("Export not found"), serviceType, key));
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return this.container.GetExports(serviceType, null, null).Select(e => e.Value).ToList();
        }
    }

    [Export(typeof(IEventAggregator))]
    internal sealed class MefEventAggregator : EventAggregator
    {
    }

    [Export(typeof(IRegionManager))]
    internal sealed class MefRegionManager : RegionManager
    {
    }

    [Export(typeof(IRegionBehaviorFactory))]
    internal sealed class MefRegionBehaviorFactory : RegionBehaviorFactory
    {
        [ImportingConstructor]
        public MefRegionBehaviorFactory(IServiceLocator serviceLocator) : base(serviceLocator)
        {
        }
    }
}
