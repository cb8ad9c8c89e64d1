/*
 * Reusable printer shop panel with an IsTagPrinter dependency property that bindings can set.
 * PrinterButtonNameConverter turns that boolean into the purchase button caption and picks the
 * tag-printer wording when it is true. Two text links open the setup help page, and the buy button
 * opens ShowShopWin modally.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using System.Diagnostics;
using LorveZo.Tool.Config;
using MiviDor.Printer;

namespace WpfClient.Modules.SettingsModule.View.PrintSettingsUC
{
    /// <summary>
    /// PrinterShopingControl.xaml 的交互逻辑
    /// </summary>
    public partial class PrinterShopingControl : UserControl
    {

        #region 属性

        public bool IsTagPrinter
        {
            get { return (bool)GetValue(IsTagPrinterProperty); }
            set { SetValue(IsTagPrinterProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsTagPrinter.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsTagPrinterProperty =
            DependencyProperty.Register("IsTagPrinter", typeof(bool), typeof(PrinterShopingControl), new PropertyMetadata(false));
          
        #endregion

        #region 初始化

        public PrinterShopingControl()
        {
            InitializeComponent();
        }

        #endregion

        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("https://help.example/printer-setup");
        }
        //解决问题按钮事件
        private void TextBlockIP_MouseDown(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("https://help.example/printer-setup");
        }

        ///购买打印机
        private void btnGoToShop_Click(object sender, RoutedEventArgs e)
        {
            var w = new ShowShopWin();
            w.ShowDialog();
        }

    }

    public class PrinterButtonNameConverter : IValueConverter
    {
        /// <summary>
        /// A boxed true gives the tag printer caption and false keeps the default. Null or a
        /// non-bool value makes the cast throw, and the catch turns that into the default caption.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = "购买打印机";
            try
            {
                if ((bool)value)
                {
                    result = "购买标签打印机";
                }
            }
            catch (Exception)
            {
                result = "购买打印机";
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter is one-way only, so binding a value back to the source throws.
            throw new NotSupportedException();
        }
    }
}
