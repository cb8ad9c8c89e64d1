/*
 * Holds one recharge record as bindable properties, each kept in a private field and announced
 * through the inherited OnPropertyChanged only on a real change. The Created setter turns the
 * integer Created value into a readable CreateTime string using Util.ConvertIntDateTime from the
 * imported helpers, so assigning Created fills both. CreateTime can still be set on its own.
 * RechargeId is a plain auto-property that raises no notification.
 */
using LorveZo.Service.Core.Helpers;

namespace WpfClient.Modules.Member.Model
{
    public class MemberRechargeRecordExViewModel:BindableBase
    {
        private int _id;
        private int _member_id;
        private int _staff_id;
        private string _pay_type;
        private int _is_done;
        private int _custom_id;
        private decimal _value;
        private int _created;
        private string _createTime;
        private decimal _balance;
        private string _mark;
        private string _OperatorName;
        private decimal _finalPrice;

        public int Id
        {
            get
            {
                return _id;
            }

            set
            {
                if (_id != value)
                {
                    _id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }

        public int Member_id
        {
            get
            {
                return _member_id;
            }

            set
            {
                if (_member_id != value)
                {
                    _member_id = value;
                    this.OnPropertyChanged("Member_id");
                }
            }
        }

        public int Staff_id
        {
            get
            {
                return _staff_id;
            }

            set
            {
                if (_staff_id != value)
                {
                    _staff_id = value;
                    this.OnPropertyChanged("Staff_id");
                }
            }
        }

        public string Pay_type
        {
            get
            {
                return _pay_type;
            }

            set
            {
                if (_pay_type != value)
                {
                    _pay_type = value;
                    this.OnPropertyChanged("Pay_type");
                }
            }
        }

        public int Is_done
        {
            get
            {
                return _is_done;
            }

            set
            {
                if (_is_done != value)
                {
                    _is_done = value;
                    this.OnPropertyChanged("Is_done");
                }
            }
        }

        public int Custom_id
        {
            get
            {
                return _custom_id;
            }

            set
            {
                if (_custom_id != value)
                {
                    _custom_id = value;
                    this.OnPropertyChanged("Custom_id");
                }
            }
        }

        /// <summary>
        /// decimal != ignores scale, so assigning 5.00m over 5.0m is treated as unchanged: the
        /// field keeps 5.0m and nothing is announced. The same holds for Balance and FinalPrice.
        /// </summary>
        public decimal Value
        {
            get
            {
                return _value;
            }

            set
            {
                if (_value != value)
                {
                    _value = value;
                    this.OnPropertyChanged("Value");
                }
            }
        }

        public int Created
        {
            get
            {
                return _created;
            }

            set
            {
                // Because of this guard, assigning 0 to a new object does nothing and CreateTime
                // stays null. Only a value different from the stored one triggers the conversion.
                if (_created != value)
                {
                    _created = value;
                    // CreateTime is written before Created is announced, so listeners see
                    // CreateTime change first. In the format, "HH" is a 24-hour clock and ':' is
                    // the current culture's time separator, while '-' is a literal.
                    this.CreateTime = Util.ConvertIntDateTime(value).ToString("yyyy-MM-dd HH:mm:ss");
                    this.OnPropertyChanged("Created");
                }
            }
        }

        /// <summary>
        /// Setting CreateTime directly does not update Created. The two disagree until Created
        /// changes again.
        /// </summary>
        public string CreateTime
        {
            get
            {
                return _createTime;
            }

            set
            {
                if (_createTime != value)
                {
                    _createTime = value;
                    this.OnPropertyChanged("CreateTime");
                }
            }
        }

        /// <summary>
        /// Balance, Value and FinalPrice are independent decimals; nothing in this class computes
        /// one from the others.
        /// </summary>
        public decimal Balance
        {
            get
            {
                return _balance;
            }

            set
            {
                if (_balance != value)
                {
                    _balance = value;
                    this.OnPropertyChanged("Balance");
                }
            }
        }

        public string Mark
        {
            get
            {
                return _mark;
            }

            set
            {
                if (_mark != value)
                {
                    _mark = value;
                    this.OnPropertyChanged("Mark");
                }
            }
        }

        public string OperatorName
        {
            get
            {
                return _OperatorName;
            }

            set
            {
                if (_OperatorName != value)
                {
                    _OperatorName = value;
                    this.OnPropertyChanged("OperatorName");
                }
            }
        }

        public decimal FinalPrice
        {
            get
            {
                return _finalPrice;
            }

            set
            {
                if (_finalPrice != value)
                {
                    _finalPrice = value;
                    this.OnPropertyChanged("FinalPrice");
                }
            }
        }

        /// <summary>
        /// Auto-property without change notification. It is a string while Id is an int, and this
        /// class does not relate the two.
        /// </summary>
        public string RechargeId { get; set; }
    }
}
