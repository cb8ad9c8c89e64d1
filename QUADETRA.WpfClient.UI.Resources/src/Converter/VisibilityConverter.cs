/*
 * Converts a value to Visibility by reading it as a boolean. True gives Visible; false, null, or
 * anything System.Convert.ToBoolean rejects gives Collapsed.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;


namespace WpfClient.UI.Resources.Converter
{
    public class VisibilityConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, 
            CultureInfo culture)
        {
            if (value == null) return Visibility.Collapsed;  //不可见
                    bool isVisible = true;
                    try
                    {
                        // Strings match "True" or "False" in any letter case, and numbers are true
                        // when non-zero. So "true" or 1 shows the element, while a string like
                        // "yes" throws and is caught below.
                        isVisible = System.Convert.ToBoolean(value);
                    }
                    catch
                    {
                       return Visibility.Collapsed;
                    }
                    Visibility result;
                    if (isVisible) result = Visibility.Visible;
                    else result = Visibility.Collapsed;
                    return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
