/*
 * Describes one selectable item of a recharge activity, linking it to an activity and a discount
 * and giving it a multiple and a rate. Every property, including the IsSelect flag, keeps its
 * value in a private field. Each assignment raises a change notification through the NotifyObject
 * base, even when the value is unchanged, so observers of that base can track selection and edits.
 */
using DtoMapDtoModel;
using LorveZo.DataTransportObject;
namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// 充值活动子项 
    /// </summary>
    public class RechargeActivityItem : NotifyObject
    {
        /// <summary>
        /// Backing fields for the properties below. Only the setters write them, so assigning a
        /// field directly would skip the notification.
        /// </summary>
        private int id;
        private string name;
        private int activityId;
        private int discountId;
        private decimal multiple;
        private decimal rate;
        /// <summary>
        /// Defaults to false, so a new item starts unselected.
        /// </summary>
        private bool isSelect;

        public bool IsSelect
        {
            get { return isSelect; }
            set
            {
                // Stored before raising, so a handler that reads IsSelect gets the new value.
                isSelect = value;
                RaisePropertyChangedEvent("IsSelect");
            }
        }
        /// <summary>
        /// 编号
        /// </summary>
        public int Id
        {
            get { return id; }
            set
            {
                id = value;
                // The raised string must match the property name exactly, here and in each setter
                // below.
                RaisePropertyChangedEvent("Id");
            }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChangedEvent("Name");
            }
        }
        /// <summary>
        /// 活动编号
        /// </summary>
        public int ActivityId
        {
            get { return activityId; }
            set
            {
                activityId = value;
                RaisePropertyChangedEvent("ActivityId");
            }
        }
        /// <summary>
        /// 优惠券编号
        /// </summary>
        public int DiscountId
        {
            get { return discountId; }
            set
            {
                discountId = value;
                RaisePropertyChangedEvent("DiscountId");
            }
        }

        /// <summary>
        /// 倍数
        /// </summary>
        public decimal Multiple
        {
            get { return multiple; }
            // Multiple and Rate are decimal and stay 0 until set.
            set
            {
                multiple = value;
                RaisePropertyChangedEvent("Multiple");
            }
        }
        /// <summary>
        /// 充值比例
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                RaisePropertyChangedEvent("Rate");
            }
        }
    }
}
