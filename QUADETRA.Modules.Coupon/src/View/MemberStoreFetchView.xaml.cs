/*
 * Code-behind for the member store-fetch window. Its view model is taken through a MEF import and
 * used as the data context.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Config;
using WpfClient.Modules.Coupon.ViewModel;

namespace WpfClient.Modules.Coupon.View
{
    /// <summary>
    /// MemberStoreFetchView.xaml 的交互逻辑
    /// </summary>
    public partial class MemberStoreFetchView : Window
    {
        [Import]
        public MemberStoreFetchViewModel DataSource
        {
            // The as-cast yields null when DataContext holds another type.
            get { return this.DataContext as MemberStoreFetchViewModel; }
            set
            {
                this.DataContext = value;
            }
        }

        public MemberStoreFetchView()
        {
            InitializeComponent();
        }

        private void TxtSerialNum_OnKeyDown(object sender, KeyEventArgs e)
        {
        }


        #region 过滤时间控件输入

        private void DpkBirth_OnCalendarClosed(object sender, RoutedEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                // A failure here is recorded with its stack trace and message through SystemValue
                // instead of being thrown to WPF.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
            }
        }


        #endregion

    }
}
