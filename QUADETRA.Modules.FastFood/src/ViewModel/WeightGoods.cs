/*
 * Holds one dish row of the weighing window, with name, unit price, typed weight, status, reminder
 * colour and amount, all kept as strings for binding. Setting Weight derives Status and
 * CurrentNumber from the weight and Price. Each bindable setter raises PropertyChanged so the view
 * refreshes.
 */
namespace WpfClient.Modules.FastFood.ViewModel
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.ComponentModel.Composition;

    using LorveZo.Tool.DataTool;
    using System.Windows;

    #endregion

    /// <summary>
    /// One row of the weighing list. The window reads Id, GoodsId and Weight from it when saving,
    /// and its Status decides whether Confirm is enabled.
    /// </summary>
    public class WeightGoods : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// 菜品名称
        /// </summary>
        private string _name;

        /// <summary>
        /// 状态
        /// </summary>
        private string _status;

        /// <summary>
        /// 提醒背景色
        /// </summary>
        private string _reminder_Status;

        /// <summary>
        /// 菜品单价
        /// </summary>
        private string _price;

        /// <summary>
        /// 重量
        /// </summary>
        private string _weight;

        /// <summary>
        /// 金额
        /// </summary>
        private string _currentNumber;

        /// <summary>
        /// 单位
        /// </summary>
        private string _unit;

        #endregion

        #region Properties

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                this._name = value;
                this.RaisePropertyChangedEvent("Name");
            }
        }

        public string Status
        {
            get
            {
                return this._status;
            }

            set
            {
                this._status = value;
                this.RaisePropertyChangedEvent("Status");
            }
        }

        public string Reminder_Status
        {
            get
            {
                return _reminder_Status;
            }

            set
            {
                _reminder_Status = value;
                this.RaisePropertyChangedEvent("Reminder_Status");
            }
        }

        public string Price
        {
            get
            {
                return _price;
            }

            set
            {
                _price = value;
                this.RaisePropertyChangedEvent("Price");
            }
        }

        public string Weight
        {
            get
            {
                return this._weight;
            }

            set
            {
                // Text that is empty, null, unparsable, zero or negative leaves tempdou at or
                // below 0, and the row is treated as not weighed.
                double tempdou = 0;
                double.TryParse(value, out tempdou);
                if (tempdou <= 0)
                {
                    Status = "未称重";
                    // Text starting with "0." is kept so that a decimal being typed, such as 0.35,
                    // is not reset partway through. So "0." and "0.0" stay as typed, while "",
                    // "abc" or "-2" become "0".
                    _weight = value != null && value.StartsWith("0.") ? value : "0";
                    CurrentNumber="0";

                }
                else
                {
                    // A positive weight marks the row as weighed, which is the status the window's
                    // Confirm check requires.
                    Status = "已称重";
                    this._weight = value;

                    // Price must be parsed before the first positive weight arrives, or this
                    // throws. The amount here uses two decimals, e.g. 0.35 × 28 gives "9.80", like
                    // the initial amount from the window.
                    CurrentNumber = ((tempdou*double.Parse(this.Price)).ToString("0.00"));
                }

                // Raised after Status and CurrentNumber are updated, so the view reads back the
                // normalized text, for example "0" after "-2" was typed.
                this.RaisePropertyChangedEvent("Weight");
            }
        }

        public string CurrentNumber
        {
            get { return _currentNumber; }
            set
            {
                _currentNumber = value;
                this.RaisePropertyChangedEvent("CurrentNumber");
            }
        }

        public string Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                this.RaisePropertyChangedEvent("Unit");
            }
        }

        /// <summary>
        /// These identifiers raise no change notification, unlike the properties above. InitData
        /// sets them when it builds the row.
        /// </summary>
        public string KindsId { get; set; }

        public string GoodsId { get; set; }

        public string Id { get; set; }

        public string Sn { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// 通知界面属性修改事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// 属性激活事件触发
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        protected virtual void RaisePropertyChangedEvent(string propertyName)
        {
            // Each setter calls this even when the value has not changed. The null check skips the
            // call while nothing is subscribed.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
