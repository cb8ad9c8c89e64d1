/*
 * Keeps a ComboBox placeholder in step with its selection: the placeholder is refreshed when the
 * placeholder changes, when the selection changes and when focus is lost, each time with a
 * predicate that is true while SelectedItem is null.
 */
using System.Windows;
using System.Windows.Controls;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
    internal class ComboBoxPlaceholderProvider : PlaceholderProviderBase
    {
        public override void OnPlaceholderChanged(Control control)
        {
            if (control is ComboBox c)
            {
                // Detaching first stops repeated placeholder changes from stacking handlers;
                // OnUnload removes it again.
                c.SelectionChanged -= ComboBox_SelectionChanged;
                c.SelectionChanged += ComboBox_SelectionChanged;
                RefershPlaceholder(this, c, p => { return (p.SelectedItem == null); });
            }
        }

        public override void OnUnload(Control control)
        {
            if (control is ComboBox c)
                c.SelectionChanged -= ComboBox_SelectionChanged;
        }

        public override void OnLostFocus(Control control)
        {
            if (control is ComboBox)
            {
                RefershPlaceholder(this, control as ComboBox, p => { return (p.SelectedItem == null); });
            }
        }

        void ComboBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            RefershPlaceholder(this, sender as ComboBox, p => { return (p.SelectedItem == null); });
        }
    }
}
