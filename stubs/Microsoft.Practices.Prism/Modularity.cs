// Stand-in for Prism 4's Microsoft.Practices.Prism.Modularity (IModule) and
// Microsoft.Practices.Prism.MefExtensions.Modularity (ModuleExportAttribute).
namespace Microsoft.Practices.Prism.Modularity
{
    /// <summary>A module that the bootstrapper initializes once the shell is up.</summary>
    public interface IModule
    {
        void Initialize();
    }
}

namespace Microsoft.Practices.Prism.MefExtensions.Modularity
{
    using System;
    using System.ComponentModel.Composition;
    using Microsoft.Practices.Prism.Modularity;

    /// <summary>Exports a class as an IModule, with its type and name as metadata.</summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ModuleExportAttribute : ExportAttribute
    {
        public ModuleExportAttribute(Type moduleType) : base(typeof(IModule))
        {
            if (moduleType == null)
            {
                throw new ArgumentNullException("moduleType");
            }
            this.ModuleType = moduleType;
            this.ModuleName = moduleType.Name;
        }

        public string ModuleName { get; private set; }

        public Type ModuleType { get; private set; }
    }
}
