using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition;
using LorveZo.Tool.Config;
using LorveZo.Tool.Common;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.MefTool.EventDefine;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

using System.Windows;

namespace LorveZo.Tool.MefTool
{
    /// <summary>
    /// A wrapper class implementing <see cref="IServiceLocator"/> to adapt
    /// a MEF <see cref="ExportProvider"/> to the Common Service Locator.
    /// </summary>
    public class MefServiceLocator : ServiceLocatorImplBase
    {
        /// <summary>
        /// The provider used to look up instances matching requested service type and key.
        /// </summary>
        private ExportProvider provider;

        public MefServiceLocator(ExportProvider provider)
        {
            this.provider = provider;
        }

        /// <summary>
        /// Without a key, the type's contract name is used; with a key, the key alone is the
        /// contract, so serviceType plays no part.
        /// </summary>
        protected override object DoGetInstance(Type serviceType, string key)
        {
            if (key == null)
            {
                key = AttributedModelServices.GetContractName(serviceType);
            }

            var export = this.provider.GetExports<object>(key).ToArray();
            if (export.Any())
            {
                // With several matching exports the first is returned and the others are never
                // created. With none, ActivationException is thrown.
                return export.First().Value;
            }
            else
            {
                throw new ActivationException(String.Format("key：{0}，没有注册到mef", key));
            }
            
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            // Always looked up by the type's contract name. An empty sequence comes back when
            // nothing matches.
            return this.provider.GetExportedValues<object>(AttributedModelServices.GetContractName(serviceType));
        }
    }
}
