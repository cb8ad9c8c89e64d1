using System.Collections.ObjectModel;
namespace LorveZo.DataTransportObject.HandOver
{
    /// <summary>
    /// 页面模块数据
    /// </summary>
    public class RespondHandOverTodayStatisticsInfoForUIDTO
    {
        /// <summary>
        /// 收银统计
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTO> Confluence { get; set; }

        /// <summary>
        /// 前台业务
        /// </summary>        
        public ObservableCollection<RespondHandOverElementDTO> FrontBusiness { get; set; }

        /// <summary>
        /// 会员充值
        /// </summary>        
        public ObservableCollection<RespondHandOverElementDTO> MemberRecharge { get; set; }

        /// <summary>
        /// 押金明细
        /// </summary>        
        public ObservableCollection<RespondHandOverElementDTO> Deposit { get; set; }

        /// <summary>
        /// 退还押金明细
        /// </summary>        
        public ObservableCollection<RespondHandOverElementDTO> DepositUnsubscribe { get; set; }

        /// <summary>
        /// 欠款明细
        /// </summary>        
        public ObservableCollection<RespondHandOverElementDTO> Debt { get; set; }

        /// <summary>
        /// 退款明细
        /// </summary>        
        public ObservableCollection<RespondHandOverElementDTO> Refund { get; set; }

        /// <summary>
        /// 营业外收入
        /// </summary>        
        public ObservableCollection<RespondHandOverElementDTO> NonoperatingIncome { get; set; }

        /// <summary>
        /// 营业外支出
        /// </summary>        
        public ObservableCollection<RespondHandOverElementDTO> NonoperatingExpend { get; set; }
    }
}
