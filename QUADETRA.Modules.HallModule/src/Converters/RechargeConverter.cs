/*
 * Turns bound values into display text and visibility for WPF bindings. RechargeConverter shows a
 * number as a label ending in "折", and BoxAndDeliverPriceVisible turns a true/false value into
 * Visible or Collapsed. ConvertBack in both returns Binding.DoNothing, so these bindings only work
 * one way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using LorveZo.Tool.Config;

namespace WpfClient.Modules.HallModule.Converters
{
    public class RechargeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal balance;
            // A null value yields an empty string, which does not parse.
            bool flag = decimal.TryParse(System.Convert.ToString(value),
                                         out balance);
            if (flag)
            {
                // Zero and negative values both give the fixed label "免单" instead of a number.
                if(balance<=0) return "免单";
               return string.Format("{0}折", balance);
            }
            else
            {
                return "10折";
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    public class BoxAndDeliverPriceVisible : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                try
                {
                    bool bo;
                    // If parsing fails, bo stays false, so any text other than a case-insensitive
                    // "true" collapses.
                    bool.TryParse(value.ToString(), out bo);
                    return bo ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
                catch (Exception ex)
                {
                    SystemValue
                    .RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                    return System.Windows.Visibility.Collapsed;
                }
            }
            else return System.Windows.Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
