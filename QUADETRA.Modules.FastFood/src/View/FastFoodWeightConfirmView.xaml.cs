/*
 * Code-behind for a borderless weight-entry window. When a scale port is configured, readings from
 * the DZCHandler singleton are converted to the selected grid row's unit and stored as that row's
 * Weight text, and the handler is closed along with the window. A text-changed guard also caps
 * typed weights at three decimal places.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using LorveZo.Tool.Config;
using LorveZo.WpfClient.UI.CustomCotrols;
using MiviDor.DZC;
using WpfClient.Modules.FastFood.ViewModel;

namespace WpfClient.Modules.FastFood.View
{
    /// <summary>
    /// FastFoodWeightConfirmView.xaml 的交互逻辑
    /// </summary>
    public partial class FastFoodWeightConfirmView
    {
        /// <summary>
        /// Index of the selected row in dgWeight; -1 means no row is selected, and scale readings
        /// are then dropped.
        /// </summary>
        private int intCurentIndex = -1;
        public FastFoodWeightConfirmView()
        {
            InitializeComponent();
            WindowStyle = WindowStyle.None;
            Loaded += (sender, args) =>
            {
                if (!string.IsNullOrEmpty(ConfigManager.Instance.Config.HardwarePort.DZCPort))
                {
                    // Removing before adding keeps a single subscription even if Loaded fires more
                    // than once.
                    DZCHandler.Instance.WeightFun -= SetGoodsWeight;
                    DZCHandler.Instance.WeightFun += SetGoodsWeight;
                    DZCHandler.Instance.OpenDzc();
                }
            };
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            DZCHandler.Instance.Close();
        }

        private void SetGoodsWeight(string weight)
        {
            if (intCurentIndex > -1)
            {
                var datas = this.dgWeight.ItemsSource as List<WeightGoods>;
                if (datas == null)
                    return;

                double weightVal;
                // A reading that does not parse leaves weightVal at 0, so the row shows "0.00".
                double.TryParse(weight, out weightVal);
                // The reading is scaled by the row's unit, "克" by 1000, "两" by 20 and "斤" by 2,
                // with any other unit left as read; a reading of 0.25 on a "两" row becomes "5.00".
                if (datas[intCurentIndex].Unit == "克")
                    weightVal = weightVal * 1000;
                else if (datas[intCurentIndex].Unit == "两")
                    weightVal = weightVal * 20;
                else if (datas[intCurentIndex].Unit == "斤")
                    weightVal = weightVal * 2;
                datas[intCurentIndex].Weight = weightVal.ToString("F2");
            }
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            intCurentIndex = dgWeight.SelectedIndex;
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txtBox = sender as TextBox;
            if (txtBox == null)
                return;

            var strWeight = txtBox.Text.Trim();
            var length = strWeight.Length;
            var tIndex = strWeight.IndexOf(".");
            // A point at index 0 is not checked; with more than three digits after the point the
            // last character is dropped and focus moves to btnSure, so "1.2345" becomes "1.234".
            if (tIndex > 0)
            {
                var lastIndex = length - tIndex - 1;
                if (lastIndex > 3)
                {
                    txtBox.Text = strWeight.Substring(0, length - 1);
                    e.Handled = true;
                    btnSure.Focus();
                }
            }
        }
    }
}
