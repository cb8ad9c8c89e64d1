/*
 * Edits this station's settings: the IsKichen mode flag, the ticket printer and clearing the
 * stored IP. The printer list is built on the dispatcher after load and preselects the saved
 * printer without triggering a save. Toggling the mode persists it, mirrors it into
 * UIDate.IsKichen, then clears the cached dish lists and refreshes the main page.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using static Kitchen.View.UI.Datas;

namespace Kitchen.Win.Pages.SetUp
{
    /// <summary>
    /// DefaultIpSetPage.xaml 的交互逻辑
    /// </summary>
    public partial class DefaultIpSetPage : Page
    {
        public DefaultIpSetPage()
        {
            InitializeComponent();
            this.Loaded += (s1, e1) =>
            {
                // The checkbox state reflects the stored configuration string, checked only when
                // it equals "1".
                IsKichen_CK.IsChecked = UIDate.SysuiData.GetConfigure("IsKichen") == "1";
                LoadPrints();
            };
        }

        private void LoadPrints()
        {
            // Queued on the dispatcher, so the printer list is filled after the Loaded handler has
            // returned.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                // The list starts with a blank entry ahead of the installed printers.
                var printers = new List<string> { "" };
                printers.AddRange(PrinterSettings.InstalledPrinters.Cast<string>());
                ComboBoxPrinters.ItemsSource = printers;

                var printerName = UIDate.SysuiData.GetPrintConfigure();
                // The saved name goes into UIDate.PrinterName even when it matches no installed
                // printer.
                UIDate.PrinterName = printerName;

                for (int i = 0; i < printers.Count; i++)
                {
                    if (printers[i] == printerName)
                    {
                        // The handler is detached while selecting the saved printer, so the
                        // preselection does not write the configuration back.
                        ComboBoxPrinters.SelectionChanged -= ComboBoxPrinters_OnSelectionChanged;
                        ComboBoxPrinters.SelectedIndex = i;
                        ComboBoxPrinters.SelectionChanged += ComboBoxPrinters_OnSelectionChanged;
                    }
                }
            })
            );
        }

        private void ComboBoxPrinters_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each user selection is stored immediately under the "printer" key and used by the
            // test print.
            var printerName = ComboBoxPrinters.SelectedValue.ToString();
            UIDate.PrinterName = printerName;
            UIDate.SysuiData.UpdateConfigure("printer", printerName);
        }

        private void ButtonTestPrint_Click(object sender, RoutedEventArgs e)
        {
            var content = "测试传菜打印小票\r\n" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            Command.Com.PrintDriveService.Instance.PrintByDriver(content, UIDate.PrinterName);
        }

        private void Clean_But_Click(object sender, RoutedEventArgs e)
        {
            // UpdateConfigure returns a count; 1 or more is reported as success.
            if (UIDate.SysuiData.UpdateConfigure("IP", "") >= 1)
            {
                MessageBox.Show("清理成功");
            }
            else
            {
                MessageBox.Show("清理失败");
            }
        }

        /// <summary>
        /// Only checking the box calls UserKitchenSys; both handlers persist the flag before
        /// rebuilding the data.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            UIDate.SysuiData.UpdateConfigure("IsKichen", "1");
            UIDate.IsKichen = "1";
            UIDate.SysuiData.UserKitchenSys();
            Arrangement();
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            UIDate.SysuiData.UpdateConfigure("IsKichen", "0");
            UIDate.IsKichen = "0";
            Arrangement();
        }

        /// <summary>
        /// Clears both cached dish collections when they exist, then rearranges overtime data and
        /// refreshes the main page so it reloads in the new mode.
        /// </summary>
        private void Arrangement()
        {
            if (UIDate.RecomDishes != null) UIDate.RecomDishes.Clear();
            if (UIDate.TakeOrderDishes != null) UIDate.TakeOrderDishes.Clear();
            UIDate.SysuiData.ArrangementOvertimeData();
            UIHande.Sys.RefreshMainPage();
        }
    }
}
