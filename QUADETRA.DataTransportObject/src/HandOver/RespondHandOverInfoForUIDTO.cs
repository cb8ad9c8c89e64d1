/*
 * Holds the hand-over report reshaped for display, with each section as an ObservableCollection so
 * a bound list view refreshes when rows are added or removed.
 */
using System.Collections.ObjectModel;

namespace LorveZo.DataTransportObject.HandOver
{
    /// <summary>
    /// Debt is a collection of strings, while every other section holds RespondHandOverElementDTO
    /// rows. No collection is created here, so each one stays null until it is assigned. Replacing
    /// a whole collection is not announced to bindings, because the class raises no property-change
    /// events.
    /// </summary>
    public class RespondHandOverInfoForUIDTO
    {     
        /// <summary>
        /// 营业流水结【金额】
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTO> Confluence { get; set; }

        /// <summary>
        /// 前厅业务统计【数量】
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTO> FrontBusiness { get; set; }
        
        /// <summary>
        /// 会员卡充值【金额】
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTO> MemberRecharge { get; set; }

        /// <summary>
        /// 押金收支【金额】
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTO> Deposit { get; set; }
        
        /// <summary>
        /// 押金收支【餐桌外押金退订】
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTO> DepositUnsubscribe { get; set; }
        
        /// <summary>
        /// 内部挂账统计表【数量】
        /// </summary>
        public ObservableCollection<string> Debt { get; set; }

        /// <summary>
        /// 退单退菜统计【金额】
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTO> Refund { get; set; }

        /// <summary>
        /// 非营业(收入项目)
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTO> NonoperatingIncome { get; set; }

        /// <summary>
        /// 非营业(支出项目)
        /// </summary>
        public ObservableCollection<RespondHandOverElementDTO> NonoperatingExpend { get; set; }
    }
}
