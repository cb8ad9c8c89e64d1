/*
 * Maps a status value to a hex colour string for binding: null, "正常" or "在线" give white
 * ("#ffffff"), and any other value gives red ("#ff0000").
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WpfClient.Modules.PrintMgtModule.Converters
{
    /// 状态颜色
    public class StatusColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value counts as normal and short-circuits before ToString is called on it.
            if (value == null || value.ToString().Equals("正常") || value.ToString().Equals("在线"))
            {
                return "#ffffff";
            }

            return "#ff0000";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
