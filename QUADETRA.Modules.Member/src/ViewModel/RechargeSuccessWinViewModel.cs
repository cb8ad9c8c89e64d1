using LorveZo.Tool.DataTool;
using LorveZo.Service.Core.Helpers;
using System.ComponentModel.Composition;
using System.Windows;

namespace WpfClient.Modules.Member.ViewModel
{
    /// <summary>
    /// 充值成功提醒弹窗ViewModel
    /// </summary>
    public class RechargeSuccessWinViewModel : ScViewModelBase
    {
        #region Properties
        /// <summary>
        /// 充值标题（充值成功，还款成功）
        /// </summary>
        public string TitleName { get; set; }

        /// <summary>
        /// 支付类型名称（现金，支付宝，微信支付，微支民生）
        /// </summary>
        public string PayTypeName { get; set; }

        /// <summary>
        /// 充值或者还款金额
        /// </summary>
        public string RechargeValue { get; set; }

        /// <summary>
        /// 实际获取金额
        /// </summary>
        public string RealGetValue { get; set; }

        /// <summary>
        /// 当前余额或者授信余额
        /// </summary>
        public string Balance { get; set; }

        /// <summary>
        /// 当前积分
        /// </summary>
        public string CurrentPoint { get; set; }

        /// <summary>
        /// 获得赠送金额是否显示
        /// </summary>
        public Visibility IsRecharge { get; set; }


        /// <summary>
        /// 次卡是否显示
        /// </summary>
        public Visibility IsWithhod { get; set; }
        #endregion

    }
}
