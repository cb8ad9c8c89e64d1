/*
 * Declares the handler signature for routed events that carry CancelRoutedEventArgs.
 */
namespace LorveZo.WpfClient.UI.CustomCotrols.Wizard
{
    public delegate void CancelRoutedEventHandler(object sender, CancelRoutedEventArgs e);
}
