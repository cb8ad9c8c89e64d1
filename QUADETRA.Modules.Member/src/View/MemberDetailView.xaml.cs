/*
 * Code-behind for the member detail view, exported under the contract name MemberDetailView as a
 * non-shared part, with its view model imported into DataContext. Switching tabs triggers setup
 * for the chosen tab. The recharge and withhold tab view models rebuild their payment types. The
 * recharge-record, consume and point-record tabs commit any pending row edit in their grid. Those
 * grids are reached through each tab view's static Instance field.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using LorveZo.Service.Core;
using System.Windows.Media.Animation;
using WpfClient.Modules.Member.ViewModel.Tabs;
using WpfClient.Modules.Member.View.Tabs;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.Member.ViewModel;

namespace WpfClient.Modules.Member.View
{
    /// <summary>
    /// MemberDetailView.xaml 的交互逻辑
    /// </summary>
    [Export("MemberDetailView", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class MemberDetailView : UserControl
    {
        public MemberDetailView()
        {
            InitializeComponent();
        }

        [Import]
        public MemberDetailViewModel DataResource
        {
            get
            {
                return this.DataContext as MemberDetailViewModel;
            }
            set
            {
                this.DataContext = value;
            }
        }

        #region tabControl将编辑的数据保存
        /// <summary>
        /// Tab items are view models, so the type of the selected item picks the branch. A type not
        /// listed here leads to no action.
        /// </summary>
        private void Tab_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.tab.SelectedItem is MemberRechargeViewModel)
                {
                    var vm = this.tab.SelectedItem as MemberRechargeViewModel;
                    vm.PreparePayTypes();
                }
                else if (this.tab.SelectedItem is MemberWithholdViewModel)
                {
                    var vm = this.tab.SelectedItem as MemberWithholdViewModel;
                    vm.PreparePayTypes();
                }
                else if (this.tab.SelectedItem is RechargeRecordViewModel)
                {
                    //将充值记录栏进行提交，以防某些情况下修改读取
                    var tabview = this.tab.SelectedItem as RechargeRecordViewModel;
                    // Instance and its grid are checked first because the static field stays null
                    // until that tab view has been constructed. CommitEdit with Row and true
                    // commits the whole edited row and leaves edit mode.
                    if (RechargeRecordView.Instance != null && RechargeRecordView.Instance.dgRechargeRecord != null)
                        RechargeRecordView.Instance.dgRechargeRecord.CommitEdit(DataGridEditingUnit.Row, true);
                }
                else if (this.tab.SelectedItem is ConsumeViewModel)
                {
                    var tabview = this.tab.SelectedItem as ConsumeViewModel;
                    if (ConsumeView.Instance != null && ConsumeView.Instance.dgConsumeRecord != null)
                        ConsumeView.Instance.dgConsumeRecord.CommitEdit(DataGridEditingUnit.Row, true);
                }
                else if (this.tab.SelectedItem is PointRecordViewModel)
                {
                    var tabview = this.tab.SelectedItem as PointRecordViewModel;
                    if (PointRecordView.Instance != null && PointRecordView.Instance.dgPointRecord != null)
                        PointRecordView.Instance.dgPointRecord.CommitEdit(DataGridEditingUnit.Row, true);
                }
            }
            catch (Exception ex)
            {
                // Any exception from setup or committing is logged and swallowed, so a tab change
                // never throws out of this handler.
                LogHelper.Instance.LogError("设置会员tabcontrol错误", ex);
            }
        }
        #endregion
    }
}
