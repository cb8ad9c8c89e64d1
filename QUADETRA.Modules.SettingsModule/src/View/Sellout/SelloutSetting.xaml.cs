/*
 * A sellout settings view whose bound text boxes fall back to "0" when emptied, plus a converter
 * that hides elements whose sellout state is 1.
 */
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace WpfClient.Modules.SettingsModule.View.Sellout
{
    /// <summary>
    /// SelloutSetting.xaml 的交互逻辑
    /// </summary>
    [Export("SelloutSetting", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SelloutSetting : UserControl
    {
        public SelloutSetting()
        {
            InitializeComponent(); 
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var text = sender as TextBox;
            if (text == null)
                return;

            if (string.IsNullOrEmpty(text.Text))
            {
                // Writing "0" raises TextChanged again, but the text is then non-empty, so the
                // handler stops after one extra pass.
                text.Text = "0";
            }
        }
    }

    /// <summary>
    /// 沽清状态为1时隐藏，否则显示
    /// </summary>
    public class SelloutStateToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Visibility.Collapsed;

            // Null, and any value whose text is "1" (an int 1 or the string "1"), collapse the
            // element, and every other value shows it.
            if (value.ToString() == "1")
                return Visibility.Collapsed;
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning DoNothing leaves the source unchanged, so the binding works one-way only.
            return Binding.DoNothing;
        }
    }
}
