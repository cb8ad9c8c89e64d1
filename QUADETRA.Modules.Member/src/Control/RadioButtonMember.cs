/*
 * Adds two BitmapImage dependency properties, IcoChecked and IcoNotChecked, to a RadioButton; they
 * are registered without metadata, so both start null with no change callback, and the class
 * itself never reads them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace WpfClient.Modules.Member.Control
{
    public class RadioButtonMember : RadioButton
    {
        public RadioButtonMember()
        {
        }

        public static readonly DependencyProperty IcoCheckedProperty =
            DependencyProperty.Register("IcoChecked", typeof(BitmapImage),
                typeof(RadioButtonMember));

        public BitmapImage IcoChecked
        {
            get { return (BitmapImage)GetValue(IcoCheckedProperty); }
            // XAML and bindings write through SetValue directly, so any logic added to this setter
            // would be skipped by them.
            set { SetValue(IcoCheckedProperty, value); }
        }


        public static readonly DependencyProperty IcoNotCheckedProperty =
            DependencyProperty.Register("IcoNotChecked", typeof(BitmapImage),
                typeof(RadioButtonMember));

        public BitmapImage IcoNotChecked
        {
            get { return (BitmapImage)GetValue(IcoNotCheckedProperty); }
            set
            {
                SetValue(IcoNotCheckedProperty, value);
            }
        }
    }
}
