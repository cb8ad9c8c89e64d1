/*
 * A takeaway order view that MEF creates for each request, with its view model injected through
 * DataSource into DataContext. The constructor sets a year-month-day short date pattern on the
 * current thread. A key filter on the keyword box lets only digit keys and a few editing keys
 * through, so typing in the box yields numbers only.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using LorveZo.WpfClient.UI.CustomCotrols;
using LorveZo.SqlServiceHelper.Services;
using LorveZo.Tool;
using WpfClient.Moudlues.OrderManagement.ViewModel;
using System.Threading;
using System.Globalization;
using MiviDor;

namespace WpfClient.Moudlues.OrderManagement.View
{
    //"TakeawayOrder"：命名名称
    //PartCreationPolicy(CreationPolicy.NonShared)：每次请求时创建
    [Export, Export("TakeawayOrder", typeof(Object)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TakeawayOrder : UserControl
    {
        public TakeawayOrder()
        {
            InitializeComponent();
            // The culture is cloned first because the thread's culture object may be read-only;
            // the change stays in force for the thread.
            Thread.CurrentThread.CurrentCulture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
        }

        #region 导入
        /// <summary>
        /// 数据源
        /// </summary>
        [Import]
        public TakAwayOrderViewModel DataSource
        {
            get
            {
                return this.DataContext as TakAwayOrderViewModel;
            }
            set
            {
                this.DataContext = value;
            }
        }
        #endregion

        #region GridControl
        private void tbxKeyword_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var modifiers = System.Windows.Input.Keyboard.Modifiers;
            var shift = (modifiers & ModifierKeys.Shift) != 0;

            // Shift is checked first because Shift with a digit key types a symbol; this also
            // swallows Shift+Tab.
            if (shift)
            {
                e.Handled = true;
            }
            else
            {
                // Allowed keys are top-row and numpad digits, Delete, Backspace, Tab and Enter;
                // for example, the letter A or a minus sign is marked handled and never reaches
                // the box.
                if (!((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || (
                    e.Key == Key.Delete || (e.Key == Key.Back) || (e.Key == Key.Tab) || (e.Key == Key.Return))))
                {
                    e.Handled = true;
                }
            }
        }
        #endregion
    }
}
