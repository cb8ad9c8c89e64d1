/*
 * Exports a view class to MEF as object, with the given view name as contract name; ViewName reads
 * that contract name back and, with RegionName, forms the IViewRegionRegistration metadata.
 */
using System;
using Microsoft.Practices.Prism.Regions;
using System.ComponentModel.Composition;

namespace LorveZo.Tool.MefTool
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    [MetadataAttribute]
    public sealed class ViewExportAttribute : ExportAttribute, IViewRegionRegistration
    {
public ViewExportAttribute() : base(typeof(object))
{
}
 
public ViewExportAttribute(string viewName) : base(viewName, typeof(object))
{
}
 
public string ViewName
{
    get { return this.ContractName; }
}

        public string RegionName { get; set; }
    }
}
