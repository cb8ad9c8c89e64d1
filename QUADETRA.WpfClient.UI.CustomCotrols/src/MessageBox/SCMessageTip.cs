/*
 * A window that shows a message: its look comes from a style resource looked up by key, and its
 * text is a bindable StrMessage dependency property.
 */
using System.Windows;

namespace LorveZo.WpfClient.UI.CustomCotrols.MessageBox
{
    public class SCMessageTip : Window
    {
        public SCMessageTip()
        {
            // The as-cast yields null when the key is missing or is not a Style.
            Style = TryFindResource("SCMessageTipStyle") as Style;
        }

        public string StrMessage
        {
            get { return (string)GetValue(StrMessageProperty); }
            set { SetValue(StrMessageProperty, value); }
        }

        public static readonly DependencyProperty StrMessageProperty =
            DependencyProperty.Register("StrMessage", typeof(string), typeof(SCMessageTip));
    }
}
