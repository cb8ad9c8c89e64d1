/*
 * Contract exposing only the name of a view.
 */
using System.ComponentModel.Composition;

namespace LorveZo.Tool.MefTool
{
    public interface IViewInfo
    {
        string ViewName { get; }
    }
}
