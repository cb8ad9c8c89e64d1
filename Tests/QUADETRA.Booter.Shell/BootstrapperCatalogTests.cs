using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using System.Reflection;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.Booter.Shell;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.ServiceLocation;
using WpfClient.Modules.CommonWindow;
using Xunit;

namespace QUADETRA.Tests.BooterShell
{
    /// <summary>
    /// The catalogs that the shell's bootstrapper names (tool assembly, shell, common windows, Eleme and the ./Modules
    /// folder that the shell's build fills) composed without showing a window. WPF does not run on Mono, so only
    /// the types of those assemblies that load here take part in the composition.
    /// </summary>
    [Collection("Working directory")]
    public class BootstrapperCatalogTests
    {
        [Fact]
        public void Catalogs_HoldToolShellCommonWindowsAndTheModulesFolder_WithTheirModuleExports()
        {
            // The shell's build copies the module assemblies into Modules\ of its output and of this test's output.
            var previous = Environment.CurrentDirectory;
            List<ComposablePartCatalog> catalogs;
            try
            {
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                catalogs = ConfigureAggregateCatalog(new Bootstrapper()).Catalogs.ToList();
            }
            finally
            {
                Environment.CurrentDirectory = previous;
            }

            var assemblies = catalogs.OfType<AssemblyCatalog>().Select(c => c.Assembly.GetName().Name).ToList();
            Assert.Equal(new[] { "QUADETRA.Tool", "QUADETRA.Booter.Shell", "QUADETRA.CommonWindow", "ElemeLib" }, assemblies);
            var modules = catalogs.OfType<DirectoryCatalog>().Single();
            Assert.Contains(modules.LoadedFiles, f => Path.GetFileName(f) == "QUADETRA.Modules.LogInMoudule.dll");

            // The login module: its assembly is in ./Modules and its module class is exported as an IModule. (The class
            // has WPF-typed members, so Mono cannot compose it; its export is read from the metadata.)
            var login = Assembly.LoadFrom(modules.LoadedFiles.Single(f => Path.GetFileName(f) == "QUADETRA.Modules.LogInMoudule.dll"))
                .GetType("LorveZo.WpfClient.Moudlues.LogInMoudule.DefaultLoginModule", true);
            var loginExport = CustomAttributeData.GetCustomAttributes(login).Single(a => a.AttributeType == typeof(ModuleExportAttribute));
            Assert.Equal(login, loginExport.ConstructorArguments[0].Value);
            Assert.Contains(CustomAttributeData.GetCustomAttributes(login.GetConstructors().Single()), a => a.AttributeType == typeof(ImportingConstructorAttribute));

            // The module exports that compose here are created and initialised as Bootstrapper.Run does.
            var container = new CompositionContainer(new AggregateCatalog(catalogs.Select(LoadableParts)));
            container.ComposeExportedValue<IEventAggregator>(new EventAggregator());
            container.ComposeExportedValue<IServiceLocator>(new MefServiceLocator(container));
            var common = container.GetExports<IModule, IDictionary<string, object>>()
                .Single(m => (string)m.Metadata["ModuleName"] == typeof(DefaultCommonModel).Name);
            common.Value.Initialize();
            Assert.IsType<DefaultCommonModel>(common.Value);
            // The Eleme start that the shell takes after login.
            Assert.NotNull(container.GetExportedValue<ElemeLib.Init.ElemeInit>());
        }

        /// <summary>The first step of Bootstrapper.Run: a new aggregate catalog filled by ConfigureAggregateCatalog.</summary>
        private static AggregateCatalog ConfigureAggregateCatalog(Bootstrapper bootstrapper)
        {
            var catalog = new AggregateCatalog();
            typeof(MefBootstrapper).GetProperty("AggregateCatalog", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(bootstrapper, catalog);
            typeof(Bootstrapper).GetMethod("ConfigureAggregateCatalog", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bootstrapper, null);
            return catalog;
        }

        /// <summary>The parts of a catalog's assemblies whose types (and their members) load on this runtime.</summary>
        private static ComposablePartCatalog LoadableParts(ComposablePartCatalog catalog)
        {
            var assemblyCatalog = catalog as AssemblyCatalog;
            if (assemblyCatalog != null)
            {
                return LoadableParts(assemblyCatalog.Assembly);
            }
            var directoryCatalog = catalog as DirectoryCatalog;
            if (directoryCatalog != null)
            {
                return new AggregateCatalog(directoryCatalog.LoadedFiles.Select(f => LoadableParts(Assembly.LoadFrom(f))));
            }
            return catalog;
        }

        private static ComposablePartCatalog LoadableParts(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            var parts = new List<ComposablePartCatalog>();
            foreach (var type in types)
            {
                try
                {
                    var part = new TypeCatalog(type);
                    foreach (var definition in part.Parts)
                    {
                        definition.ExportDefinitions.ToList();
                        definition.ImportDefinitions.ToList();
                    }
                    parts.Add(part);
                }
                catch (Exception)
                {
                    // a type that needs WPF
                }
            }
            return new AggregateCatalog(parts);
        }
    }
}
