/*
 * Provides a WPF value converter that maps a bool to one of two configured values of type T. Null
 * or non-bool values return Binding.DoNothing, which leaves the target unchanged.
 */
using System;
using System.Windows.Data;

namespace WpfClient.Modules.HallModule.View.OrderViewWindow
{
public class IfElseConverter<T> : IValueConverter
{
    /// <summary>
    /// If value is True
    /// </summary>
    public T IfValue { get; set; }
 
    /// <summary>
    /// If value is False
    /// </summary>
    public T ElseValue { get; set; }
 
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value != null && value is bool)
        {
            return (bool)value ? IfValue : ElseValue;
        }
        return Binding.DoNothing;
    }
 
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Converting back is not supported; returning DoNothing leaves the source property
        // untouched.
        return Binding.DoNothing;
    }
}
}
