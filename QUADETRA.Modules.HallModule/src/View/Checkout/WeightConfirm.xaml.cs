/*
 * Lets the user weigh goods listed in a grid. When a scale port is configured, each scale reading
 * is scaled to the selected row's unit and written into that row's weight as text with two
 * decimals. The grid's selected index decides which row a reading updates, and readings are
 * ignored while nothing is selected. Typed weights are cut back to three decimal places.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Config;

namespace WpfClient.Modules.HallModule.View.Checkout
{
	/// <summary>
	///称货页面
	/// </summary>
	public partial class WeightConfirm : Window
	{
		/// <summary>
		///称商品集合
		/// </summary>
		private List<WeightModel> _weightGoodsList;
		/// <summary>
		///当前选择索引
		/// </summary>
		private int intCurentIndex = -1;

		/// <summary>
		///构造
		/// </summary>
		public WeightConfirm()
		{
			this.InitializeComponent();
			WindowStyle = WindowStyle.None;
			Loaded +=WeightConfirm_Loaded;
		}

		/// <summary>
		///窗口加载
		/// </summary>
		/// <param name="sender">窗体</param>
		/// <param name="e">事件参数</param>
		void WeightConfirm_Loaded(object sender, RoutedEventArgs e)
		{
			if (!string.IsNullOrEmpty(ConfigManager.Instance.Config.HardwarePort.DZCPort))//打开地磅串口
			{
				//委托地磅消费对象用于更新界面数据
				MiviDor.DZC.DZCHandler.Instance.WeightFun -= SetGoodsWeight;
				// Removing the handler first keeps a single subscription if Loaded runs again.
				MiviDor.DZC.DZCHandler.Instance.WeightFun += SetGoodsWeight;
				MiviDor.DZC.DZCHandler.Instance.OpenDzc();
			}
			// This is null unless the caller set a List<WeightModel> as ItemsSource, in which case
			// every reading is dropped.
			_weightGoodsList = dgWeight.ItemsSource as List<WeightModel>;
		}

		/// <summary>
		///window关闭事件
		/// </summary>
		/// <param name="sender">窗体</param>
		/// <param name="e">事件参数</param>
		private void Window_Closed(object sender, EventArgs e)
		{
			MiviDor.DZC.DZCHandler.Instance.Close();
		}

		/// <summary>
		///依据地磅读数设置称重商品重量
		/// </summary>
		/// <param name="weight">读数</param>
		void SetGoodsWeight(string weight)
		{
			// A local copy makes the range check and the lookup use the same index.
			int index = intCurentIndex;
			if (index < 0 || _weightGoodsList==null) return;

			try
			{
				var row = _weightGoodsList[index];
				double dubLast;
				// An unparsable reading leaves 0, so the row shows "0.00".
				double.TryParse(weight, out dubLast);
				if (row.Unit == "克")
				{
					// For example, a reading of "1.5" becomes 1500 and is shown as "1500.00".
					dubLast = dubLast*1000;
				}
				else if (row.Unit == "两")
				{
					dubLast = dubLast*20;
				}
				else if (row.Unit == "斤")
				{
					dubLast = dubLast * 2;
				}
				// The row update is posted to the window's dispatcher thread.
				Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
					{
						row.GoodsWeight = dubLast.ToString("F2");
					}));
			}
			catch (Exception ex)
			{
				SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
			}
		}

		/// <summary>
		///选择项变化事件
		/// </summary>
		/// <param name="sender">窗体</param>
		/// <param name="e">事件参数</param>
		private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			intCurentIndex = dgWeight.SelectedIndex;
		}

		private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			var tb = sender as TextBox;
			if (tb == null) return;
			var text = tb.Text.Trim();
			int length = text.Length;
			int index = text.IndexOf(".");
			if (index > 0)
			{
				// For example, "1.2345" has length 6 with the dot at 1, so there are 4 digits and
				// the last character is removed, giving "1.234".
				int decimalDigits = (length - index) - 1;
				if (decimalDigits > 3)
				{
					tb.Text = text.Substring(0,length - 1);
					e.Handled = true;
					btnSure.Focus();
				}
			}
		}
	}
}
