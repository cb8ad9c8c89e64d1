/*
 * Contract exposing the name of the region a view registers into.
 */
using System.ComponentModel.Composition;

namespace LorveZo.Tool.MefTool
{
    public interface IViewRegionRegistration
    {
        string RegionName { get; }
    }
}
