/*
 * MEF export attribute that publishes a class under the INavigatorView contract and carries its
 * ViewName as export metadata.
 */
using System;
using Microsoft.Practices.Prism.Regions;
using System.ComponentModel.Composition;

namespace LorveZo.Tool.MefTool
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    [MetadataAttribute]
    public class NavigateExportAttribute : ExportAttribute
    {
        public NavigateExportAttribute() : base(typeof(INavigatorView))
{
}
 
public string ViewName
{
    get;
    set;
}
    }
}
