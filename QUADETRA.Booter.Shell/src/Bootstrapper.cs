/*
 * Starts the Prism client on a MEF container, builds the main window and wires two hardware jobs
 * to the event bus. Prism calls these overrides in its own order: the catalog is filled first,
 * then the container is built over it, region behaviors are registered, and the shell is created
 * and shown. Before the window is shown, InitAggregator registers the container's event aggregator
 * with a shared repository and subscribes handlers for network printing and the customer display.
 * Print jobs run on a background task and report their result as a NetPrintSuccessed event.
 */
namespace LorveZo.WpfClient.Booter.Shell
{
    using Microsoft.Practices.Prism.MefExtensions;
    using System;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.ComponentModel.Composition.Primitives;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using LorveZo;
    using LorveZo.Tool;
    using LorveZo.Tool.Common;
    using LorveZo.Tool.MefTool;
    using LorveZo.Tool.MefTool.EventDefine;
    using LorveZo.Tool.TraceManager;
    using LorveZo.WpfClient.Booter.Shell.ViewModel;
    using MiviDor.DCB;
    using MiviDor.Printer;
    public class Bootstrapper : MefBootstrapper
    {
        /// <summary>
        /// The main window is resolved from the container, so its own imports are satisfied when it
        /// is composed.
        /// </summary>
        protected override DependencyObject CreateShell()
        {
            return base.Container.GetExportedValue<ArtMainWindow>();
        }
        protected override void InitializeShell()
        {
            base.InitializeShell();
            this.InitAggregator();
            // The subscriptions are made before the window is shown, so messages sent by the first
            // view already find their handlers.
            Application.Current.MainWindow = (System.Windows.Window)base.Shell;
            Application.Current.MainWindow.Show();
        }
        protected override void ConfigureAggregateCatalog()
        {
            base.ConfigureAggregateCatalog();
            // Each assembly catalog makes that assembly's exports visible to the container,
            // including this shell's views and view models.
            base.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(RegionNavigationScopedContentLoader).Assembly));
            base.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(base.GetType().Assembly));
            base.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(global::WpfClient.Modules.CommonWindow.DefaultCommonModel).Assembly));
            base.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(ElemeLib.Init.ElemeInit).Assembly));
            base.AggregateCatalog.Catalogs.Add(new AggregateCatalog());
            // The path is relative to the current working directory, and DirectoryCatalog throws
            // on a missing directory, so a missing Modules folder just means no plug-in modules
            // are loaded.
            if (!Directory.Exists("./Modules"))
            {
                return;
            }
            base.AggregateCatalog.Catalogs.Add(new DirectoryCatalog("./Modules"));
        }

        protected override Microsoft.Practices.Prism.Regions.IRegionBehaviorFactory ConfigureDefaultRegionBehaviors()
        {
            var factory = base.ConfigureDefaultRegionBehaviors();
            // The behavior is registered under this key only if no behavior already uses it, so a
            // prior registration wins.
            factory.AddIfMissing("AutoPopulateExportedViewsBehavior",
                typeof (AutoPopulateExportedViewsBehavior));
            return factory;
        }
        private void InitAggregator()
        {
            var eventAggregator = Container.GetExportedValue<Microsoft.Practices.Prism.Events.IEventAggregator>();
            // The shared repository gets the same aggregator instance, so code outside the
            // container publishes on the same bus.
            EventAggregatorRepository.Instance.InitialEventAggregator(eventAggregator);
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                "NetPrint", (WpfClientMessageEventArg a) =>
                {
                    try
                    {
                        // Printing runs off the publishing thread, so a slow network printer does
                        // not block the caller.
                        Task.Factory.StartNew(() =>
                        {
                            var printed = NetPrint(a.MessageData.PrintData, a.MessageData.Ip);
                            // The event carries the result NetPrint returns, so subscribers
                            // learn whether the job was printed.
                            eventAggregator.GetEvent<NetPrintSuccessed>().Publish(printed);
                        });
                    }
                    catch
                    {
                    }
                }, true);
            eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe(
                "CustomerShow", (WpfClientMessageEventArg a) =>
                {
                    try
                    {
                        // The message supplies the amount, serial port and display type, so the
                        // default display type of 3 is not used here.
                        CustomerShow(a.MessageData.Money, a.MessageData.PortName, a.MessageData.DisplayType);
                    }
                    catch
                    {
                    }
                }, true);
        }

        protected override CompositionContainer CreateContainer()
        {
            // The second argument makes the container thread-safe, which matters because the print
            // handler runs on a worker thread.
            return new CompositionContainer(base.AggregateCatalog, true, new ExportProvider[0]);
        }
        private bool NetPrint(string printData, string ip)
        {
            var result = new PrintNetService().PrintByNet(printData, ip);
            // The pause delays the return, and so the success event, by 100 ms after each print
            // job.
            Thread.Sleep(100);
            return result;
        }
        private void CustomerShow(string money, string portName, int displayType = 3)
        {
            MiviDor.CustomerShow.CustomerDisplay cDisplay = new MiviDor.CustomerShow.CustomerDisplay(portName);
            // Data is sent only when the display check on that port passes; otherwise the call
            // does nothing.
            if (cDisplay.IsKxExist())
            {
                cDisplay.DisplayData(money, displayType);
            }
        }
    }
}
