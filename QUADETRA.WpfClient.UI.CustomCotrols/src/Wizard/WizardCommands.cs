/*
 * Five RoutedCommand instances with no logic or gestures of their own. Executing one does
 * something only when a Wizard above the source has bound it; elsewhere the command's CanExecute
 * is false.
 */
using System.Windows.Input;

namespace LorveZo.WpfClient.UI.CustomCotrols.Wizard
{
    /// <summary>
    /// 向导的命令，Wizard 处理它们；未指定目标时从有焦点的元素向上路由到 Wizard
    /// </summary>
    public static class WizardCommands
    {
        public static readonly RoutedCommand Back = new RoutedCommand("Back", typeof(WizardCommands));
        public static readonly RoutedCommand Next = new RoutedCommand("Next", typeof(WizardCommands));
        public static readonly RoutedCommand Finish = new RoutedCommand("Finish", typeof(WizardCommands));
        public static readonly RoutedCommand Cancel = new RoutedCommand("Cancel", typeof(WizardCommands));
        public static readonly RoutedCommand Help = new RoutedCommand("Help", typeof(WizardCommands));
    }
}
