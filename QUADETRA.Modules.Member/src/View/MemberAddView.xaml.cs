/*
 * Code-behind for the member-add form. The constructor stores each new instance in the static
 * Instance field, so other code reaches the most recently built form. When the birth date picker's
 * calendar closes, the picked text is cut at its last space and copied into the Birthday of the
 * view model's member detail.
 */
using System;
using System.Linq;
using System.Windows.Input;
using LorveZo.Tool;
using System.ComponentModel.Composition;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using WpfClient.Modules.Member.ViewModel;

namespace WpfClient.Modules.Member.View
{
    /// <summary>
    /// MemberAddView.xaml 的交互逻辑
    /// </summary>
    public partial class MemberAddView
    {
        public static MemberAddView Instance;
        public MemberAddView()
        {
            this.InitializeComponent();
            Instance = this;
        }
        private void TxtSerialNum_OnKeyDown(object sender, KeyEventArgs e)
        {
          
        }
        //查询下拉框 选择项 只获取days
        private void DpkBirth_OnCalendarClosed(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(this.dpkBirth.Text))
                {
                    // Only text containing a space is copied, and only the part before the last
                    // space is kept: "1990-05-12 00:00" becomes "1990-05-12". Text without a space
                    // leaves Birthday unchanged.
                    if (this.dpkBirth.Text.Contains(' '))
                    {
                        var daysIndex = this.dpkBirth.Text.LastIndexOf(' ');
                        var vm = this.DataContext as MemberAddViewModel;
                        if (vm != null)
                        {
                            vm.MemberInfoDetailViewModelObj.Birthday = this.dpkBirth.Text.Substring(0, daysIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here is written to the alert log and swallowed, so closing the
                // calendar never throws.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
            }
        }
    }
}
