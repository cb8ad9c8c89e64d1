/*
 * Contract giving a view's name and whether it gets its own region-manager scope.
 */
using System.ComponentModel.Composition;

namespace LorveZo.Tool.MefTool
{
    public interface IProvideRegionScopeInfo
    {
        string ViewName { get; }

        bool CreateRegionManagerScope { get; }
    }
}
