/*
 * Attribute implementing IProvideRegionScopeInfo that carries a ViewName and a
 * CreateRegionManagerScope flag, which starts true unless the attribute usage sets it false.
 */
using System;
using Microsoft.Practices.Prism.Regions;

namespace LorveZo.Tool.MefTool
{
    /// <summary>
    /// 作用域管理特性
    /// </summary>
    public class ScopedRegionManagerAttribute : Attribute, IProvideRegionScopeInfo
    {
        public ScopedRegionManagerAttribute()
        {
             //默认作用域为true
            this.CreateRegionManagerScope = true;
        }
        public string ViewName { get; set; }

        public bool CreateRegionManagerScope { get; set; }
    }
}
