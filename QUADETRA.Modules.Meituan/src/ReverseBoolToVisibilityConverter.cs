/*
 * WPF converter that shows the element when the value is false and collapses it when true;
 * ConvertBack returns DoNothing, so two-way bindings never write back.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WpfClient.Modules.Meituan
{
    /// <summary>
    /// 逆向bool到可视性转换器
    /// </summary>
    public class ReverseBoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-bool input throws at this cast.
            return ((bool)value) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
