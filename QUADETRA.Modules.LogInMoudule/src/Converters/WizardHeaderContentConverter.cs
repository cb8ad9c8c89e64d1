/*
 * Builds the image for one wizard header entry. It takes a list box, one of its item containers
 * and an on/off flag, and loads a numbered icon from this module's resources. The icon number
 * comes from the item's position, and a true flag adds an "_on" suffix to the file name.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.Converters
{
    public class WizardHeaderContentConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any other count or types of input return Binding.DoNothing, so the binding target
            // keeps its current value.
            if (values.Length == 3 && values[0] is ListBox && values[1] is ListBoxItem && values[2] is bool)
            {
                // IndexFromContainer is zero-based and returns -1 for a container the list box
                // does not own, so the first item maps to icon_1 and a foreign container maps to
                // icon_0.
                int index = ((ListBox)values[0]).ItemContainerGenerator.IndexFromContainer((DependencyObject)values[1]) + 1;

                var uriTemplate = "pack://application:,,,/QUADETRA.Modules.LogInMoudule;component/Resources/Images/icon_{0}{1}.png";
                // For example, the third item with the flag true gives icon_3_on.png, and with the
                // flag false gives icon_3.png.
                var uri = string.Format(uriTemplate, index, (bool)values[2] ? "_on" : string.Empty);

                return new System.Windows.Media.Imaging.BitmapImage(new Uri(uri, UriKind.RelativeOrAbsolute));
            }
            else
            {
                return Binding.DoNothing;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[0];
        }
    }
}
