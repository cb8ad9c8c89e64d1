using System;
using System.Globalization;
using System.Windows.Data;

namespace WpfClient.Modules.PrintMgtModule.Converters
{
    /// 重打次数
    public class PrintConverter : IValueConverter
    {
        /// <summary>
        /// Value is the total print count; 1 or unparsable shows nothing. Example: 3 shows 重打2次. A
        /// null value shows nothing.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int times;
            int.TryParse(System.Convert.ToString(value), out times);
            if(times <= 1) return string.Empty;
            return  string.Format(CultureInfo.CurrentUICulture, "重打{0}次", times - 1);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
