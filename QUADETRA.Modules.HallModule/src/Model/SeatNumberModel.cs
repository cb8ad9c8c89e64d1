/*
 * Holds five seat counters that a view binds to, one per state labelled in the Chinese comments,
 * each raising PropertyChanged through Prism's lambda overload. Unlike the other models here, the
 * setters have no equality check, so every assignment notifies even when the number is unchanged.
 */
using Microsoft.Practices.Prism.ViewModel;

namespace WpfClient.Modules.HallModule.Model
{
    /// <summary>
    /// 餐位数实体
    /// </summary>
    public class SeatNumberModel : NotificationObject
    {
        /// <summary>
        /// 全部
        /// </summary>
        private int totalAll;

        /// <summary>
        /// 等位
        /// </summary>
        private int totalWaiting;

        /// <summary>
        /// 已等
        /// </summary>
        private int totalWaitted;

        /// <summary>
        /// 就餐
        /// </summary>
        private int totalEating;

        /// <summary>
        /// 已结
        /// </summary>
        private int totalEatted;

        /// <summary>
        /// 全部
        /// </summary>
        public int TotalAll
        {
            get { return totalAll; }
            set
            {
                // No comparison with the old value: setting 5 over 5 still raises PropertyChanged
                // and refreshes every bound control.
                totalAll = value;
                // The expression supplies the name "TotalAll", so renaming the property keeps the
                // notification in step.
                RaisePropertyChanged(() => TotalAll);
            }
        }

        /// <summary>
        /// 等位
        /// </summary>
        public int TotalWaiting
        {
            get { return totalWaiting; }
            set
            {
                // Same unconditional notify as TotalAll; the remaining counters repeat this
                // pattern.
                totalWaiting = value;
                RaisePropertyChanged(() => TotalWaiting);
            }
        }

        /// <summary>
        /// 已等
        /// </summary>
        public int TotalWaitted
        {
            get { return totalWaitted; }
            set
            {
                totalWaitted = value;
                RaisePropertyChanged(() => TotalWaitted);
            }
        }

        /// <summary>
        /// 就餐
        /// </summary>
        public int TotalEating
        {
            get { return totalEating; }
            set
            {
                totalEating = value;
                RaisePropertyChanged(() => TotalEating);
            }
        }

        /// <summary>
        /// 已结
        /// </summary>
        public int TotalEatted
        {
            get { return totalEatted; }
            set
            {
                totalEatted = value;
                RaisePropertyChanged(() => TotalEatted);
            }
        }

    }
}
