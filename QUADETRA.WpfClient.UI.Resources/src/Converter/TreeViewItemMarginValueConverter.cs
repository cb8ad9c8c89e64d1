/*
 * Turns a TreeViewItem into a left margin that grows with its nesting depth, for indenting tree
 * rows. Indent and MarginLeft are set where the converter is declared.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;


namespace WpfClient.UI.Resources.Converter
{
    [ValueConversion(typeof (TreeViewItem), typeof (Thickness))]
    public sealed class TreeViewItemMarginValueConverter:IValueConverter
    {
        public double Indent
        {
            get;
            set;
        }
        public double MarginLeft
        {
            get;
            set;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var item = value as TreeViewItem;
            if (item == null)
                return new Thickness(0);

            // With MarginLeft 4 and Indent 19, a depth-2 item gets a left margin of 42. A value
            // that is not a TreeViewItem gets a zero margin.
            return new Thickness(MarginLeft + Indent*item.GetDepth(), 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
