/*
 * Maps a Visibility to an image pack URI for an expand/collapse toggle. Visible gives the collapse
 * icon; null or any other Visibility gives the expand icon. Converting back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;


namespace WpfClient.UI.Resources.Converter
{
    public class ImgVisibilityConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, 
            CultureInfo culture)
        {
            var expandImage = "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/IMAGES/Order/sexpand16.png";

            if (value == null) return expandImage;

            // A non-null value that is not a Visibility makes this cast throw.
            if (((Visibility) value) == Visibility.Visible)
                return
                    "pack://application:,,,/QUADETRA.WpfClient.UI.Resources;component/IMAGES/Order/scollapse16.png";

           
            return expandImage;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
