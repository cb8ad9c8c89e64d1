/*
 * Code-behind for a MEF-exported window whose view model arrives through the DataSource import and
 * becomes its DataContext. The part is non-shared, so each export request creates a new window.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.Coupon.ViewModel;

namespace WpfClient.Modules.Coupon.View
{
    /// <summary>
    /// 寄存查询（已领用）
    /// </summary>
    [Export("MemberStoreSumView", typeof(object)),PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class MemberStoreSumView : Window
    {
        public MemberStoreSumView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The getter returns null until a MemberStoreSumViewModel has been set as DataContext.
        /// </summary>
        [Import]
        public MemberStoreSumViewModel DataSource { get { return DataContext as MemberStoreSumViewModel; } set { DataContext = value; } }
        /// <summary>
        /// 选择状态改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Tab_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

    }
}
