/*
 * Holds one process-wide MEF composition container in a static field.
 */
using System.ComponentModel.Composition.Hosting;
namespace LorveZo.Tool.MefTool
{

    public static class ContainerTool
    {
        public static CompositionContainer Container = new CompositionContainer();
    }

}
