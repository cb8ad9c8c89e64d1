/*
 * A one-way binding converter that turns a path or web address into an image source. Web addresses
 * load through BitmapImage, and other paths are opened as a bitmap frame that prefers its embedded
 * thumbnail.
 */
namespace LorveZo.WpfClient.UI.CustomCotrols
{
    using System;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;

    public class PathToImage : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BitmapSource img = null;
            try
            {
                // A null value throws here, and the exception is rethrown to the caller.
                var path = value.ToString();
                if (path.StartsWith("http://") || path.StartsWith("https://"))
                {
                    img = new BitmapImage(new Uri(path));

                }
                else
                {
                    var frame = BitmapFrame.Create(new Uri(path, UriKind.RelativeOrAbsolute),BitmapCreateOptions.DelayCreation, BitmapCacheOption.Default);
                    // Files that carry a smaller preview image return that image instead of the
                    // full frame.
                    img = frame.Thumbnail == null ? frame : frame.Thumbnail;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return img;
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Images cannot be turned back into paths, so a two-way binding fails here.
            throw new NotImplementedException();
        }
    }
}
