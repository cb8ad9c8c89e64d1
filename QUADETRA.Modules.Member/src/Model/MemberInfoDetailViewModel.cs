/*
 * Holds one member's detail record as bindable properties. Each property is backed by a private
 * field and announced through the inherited OnPropertyChanged when its value actually changes.
 * Most setters simply store what they are given, but two also fill in display values. Assigning
 * Gender writes a label into Sex. Assigning Active writes LossBtnTitle, MemberState and
 * IsBtnEnable together. Those derived properties stay publicly settable, so a direct assignment
 * lasts only until the next Gender or Active assignment, and SelectTabIndex is the one property
 * here that raises no notification.
 */
using System.Windows;

namespace WpfClient.Modules.Member.Model
{
    /// <summary>
    /// Every setter compares the incoming value with its field first, so repeating a value raises
    /// no event. Only Active departs from this: it refreshes its derived labels on every
    /// assignment, even an unchanged one.
    /// </summary>
    public class MemberInfoDetailViewModel : BindableBase
    {
        private int _id;
        private string _sid;
        private string _name;
        private string _mobile;
        private string _gender;
        private string _sex;
        private string _expiryDate;
        /// <summary>
        /// Unlike its neighbours this field has no leading underscore. The notification text must
        /// match the property name Member_level_valid_range, not this field name.
        /// </summary>
        private int member_level_valid_range;
        /// <summary>
        /// Defaults to Visibility.Visible, the enum's zero member, so the property reads as Visible
        /// until Collapsed or Hidden is assigned.
        /// </summary>
        private Visibility _showExpireDate;
        private string _birthday;
        private int _is_lunar_birthday;
        private string _lunar_birthday;
        private decimal _account_amount;
        private decimal _count_amount;
        private int _total_point;
        private int _count_point;
        private int _done_point;
        private int _member_level_id;
        private string _cid;
        private string _job;
        private string _address;
        private string _mark;
        private int _inviter_id;
        private int _user_id;
        private string _created;
        private int _level_by_point;
        private string _level_point_name;
        private int _active;
        /// <summary>
        /// Written by the Active setter along with _lossBtnTitle and _isBtnEnable. It stays null
        /// until Active is first assigned.
        /// </summary>
        private string _memberState;
        private int _updated;
        private string _method;

        private int _qd_time;
        private int _member_inviter_id;
        private int _is_del;
        private int _last_notice_year;
        private string _last_consume_time;

        private int _notice_times;
        private int _last_notice_time;
        private int _task_id;
        private string _password;
        private int _staff_id;
        private string _serial_number;
        private string _lossBtnTitle;
        private bool _isBtnEnable;

        /// <summary>
        /// Id shows the pattern every notifying property here follows: the getter returns the
        /// field, and the setter updates the field and calls OnPropertyChanged with the property's
        /// own name.
        /// </summary>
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
                    // The name is a string literal, so renaming the property without editing this
                    // text leaves listeners keyed on the new name without a notification.
                    this.OnPropertyChanged("Id");
                }
            }
        }

        public string Sid
        {
            get
            {
                return _sid;
            }

            set
            {
                // For strings, != compares content ordinally, so a different string instance with
                // the same text counts as unchanged, while null versus "" counts as a change.
                if (_sid != value)
                {
                    _sid = value;
                    this.OnPropertyChanged("Sid");
                }
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (_name != value)
                {
                    _name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        public string Mobile
        {
            get
            {
                return _mobile;
            }

            set
            {
                if (_mobile != value)
                {
                    _mobile = value;
                    this.OnPropertyChanged("Mobile");
                }
            }
        }

        public string Gender
        {
            get
            {
                return _gender;
            }

            set
            {
                // Sex is recomputed only when Gender really changes, so assigning the same gender
                // twice leaves a directly set Sex untouched.
                if (_gender != value)
                {
                    _gender = value;
                    this.OnPropertyChanged("Gender");
                    // Any value other than the exact, case-sensitive text "male" maps to "女"
                    // (female): "Male", "m", "" and null all yield "女". Sex is set after the
                    // Gender notification, so a listener reacting to Gender still sees the old
                    // Sex. Changing Gender from "male" to null yields "女". Assigning null to a
                    // fresh object is no change, so Sex stays null.
                    this.Sex = value == "male" ? "男" : "女";
                }
            }
        }

        /// <summary>
        /// Normally filled from Gender but still publicly settable. A direct assignment survives
        /// only until Gender next changes.
        /// </summary>
        public string Sex
        {
            get
            {
                return _sex;
            }

            set
            {
                if (_sex != value)
                {
                    _sex = value;
                    this.OnPropertyChanged("Sex");
                }
            }
        }

        public string ExpiryDate
        {
            get
            {
                return _expiryDate;
            }

            set
            {
                if (_expiryDate != value)
                {
                    _expiryDate = value;
                    this.OnPropertyChanged("ExpiryDate");
                }
            }
        }

        /// <summary>
        /// Stored and announced as given; nothing in this class uses it to compute ExpiryDate or
        /// ShowExpireDate.
        /// </summary>
        public int Member_level_valid_range
        {
            get
            {
                return member_level_valid_range;
            }

            set
            {
                if (member_level_valid_range != value)
                {
                    member_level_valid_range = value;
                    this.OnPropertyChanged("Member_level_valid_range");
                }
            }
        }

        /// <summary>
        /// ShowExpireDate is not linked to ExpiryDate here: clearing the date does not hide it, and
        /// setting a date does not make it visible.
        /// </summary>
        public Visibility ShowExpireDate
        {
            get
            {
                return _showExpireDate;
            }

            set
            {
                if (_showExpireDate != value)
                {
                    _showExpireDate = value;
                    this.OnPropertyChanged("ShowExpireDate");
                }
            }
        }

        public string Birthday
        {
            get
            {
                return _birthday;
            }

            set
            {
                if (_birthday != value)
                {
                    _birthday = value;
                    this.OnPropertyChanged("Birthday");
                }
            }
        }

        /// <summary>
        /// An int flag kept apart from Birthday and Lunar_birthday. No code in this class picks one
        /// date over the other based on it.
        /// </summary>
        public int Is_lunar_birthday
        {
            get
            {
                return _is_lunar_birthday;
            }

            set
            {
                if (_is_lunar_birthday != value)
                {
                    _is_lunar_birthday = value;
                    this.OnPropertyChanged("Is_lunar_birthday");
                }
            }
        }

        public string Lunar_birthday
        {
            get
            {
                return _lunar_birthday;
            }

            set
            {
                if (_lunar_birthday != value)
                {
                    _lunar_birthday = value;
                    this.OnPropertyChanged("Lunar_birthday");
                }
            }
        }

        public decimal Account_amount
        {
            get
            {
                return _account_amount;
            }

            set
            {
                // decimal != compares numeric value and ignores scale. Replacing 10.0m with 10.00m
                // therefore counts as no change: the field keeps 10.0m and no notification is
                // raised.
                if (_account_amount != value)
                {
                    _account_amount = value;
                    this.OnPropertyChanged("Account_amount");
                }
            }
        }

        public decimal Count_amount
        {
            get
            {
                return _count_amount;
            }

            set
            {
                if (_count_amount != value)
                {
                    _count_amount = value;
                    this.OnPropertyChanged("Count_amount");
                }
            }
        }

        /// <summary>
        /// Total_point, Count_point and Done_point are independent. No setter here checks or
        /// recomputes one from the others, so the class enforces no relation among them.
        /// </summary>
        public int Total_point
        {
            get
            {
                return _total_point;
            }

            set
            {
                if (_total_point != value)
                {
                    _total_point = value;
                    this.OnPropertyChanged("Total_point");
                }
            }
        }

        public int Count_point
        {
            get
            {
                return _count_point;
            }

            set
            {
                if (_count_point != value)
                {
                    _count_point = value;
                    this.OnPropertyChanged("Count_point");
                }
            }
        }

        public int Done_point
        {
            get
            {
                return _done_point;
            }

            set
            {
                if (_done_point != value)
                {
                    _done_point = value;
                    this.OnPropertyChanged("Done_point");
                }
            }
        }

        public int Member_level_id
        {
            get
            {
                return _member_level_id;
            }

            set
            {
                if (_member_level_id != value)
                {
                    _member_level_id = value;
                    this.OnPropertyChanged("Member_level_id");
                }
            }
        }

        public string Cid
        {
            get
            {
                return _cid;
            }

            set
            {
                if (_cid != value)
                {
                    _cid = value;
                    this.OnPropertyChanged("Cid");
                }
            }
        }

        public string Job
        {
            get
            {
                return _job;
            }

            set
            {
                if (_job != value)
                {
                    _job = value;
                    this.OnPropertyChanged("Job");
                }
            }
        }

        public string Address
        {
            get
            {
                return _address;
            }

            set
            {
                if (_address != value)
                {
                    _address = value;
                    this.OnPropertyChanged("Address");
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

        public int Inviter_id
        {
            get
            {
                return _inviter_id;
            }

            set
            {
                if (_inviter_id != value)
                {
                    _inviter_id = value;
                    this.OnPropertyChanged("Inviter_id");
                }
            }
        }

        public int User_id
        {
            get
            {
                return _user_id;
            }

            set
            {
                if (_user_id != value)
                {
                    _user_id = value;
                    this.OnPropertyChanged("User_id");
                }
            }
        }

        public string Created
        {
            get
            {
                return _created;
            }

            set
            {
                if (_created != value)
                {
                    _created = value;
                    this.OnPropertyChanged("Created");
                }
            }
        }

        public int Level_by_point
        {
            get
            {
                return _level_by_point;
            }

            set
            {
                if (_level_by_point != value)
                {
                    _level_by_point = value;
                    this.OnPropertyChanged("Level_by_point");
                }
            }
        }

        public string LevelPointName
        {
            get
            {
                return _level_point_name;
            }

            set
            {
                if (_level_point_name != value)
                {
                    _level_point_name = value;
                    this.OnPropertyChanged("LevelPointName");
                }
            }
        }

        /// <summary>
        /// Active selects between two fixed sets of button and state values: 0 selects one set, and
        /// any other value, negatives included, selects the other.
        /// </summary>
        public int Active
        {
            get
            {
                return _active;
            }

            set
            {
                // Only the Active notification sits behind the change check; the block below runs
                // on every assignment. Setting 0 on a fresh object, where _active is already 0,
                // raises no Active event but still fills in the labels and enables the button.
                if (_active != value)
                {
                    _active = value;
                    this.OnPropertyChanged("Active");
                }
                // Example: Active = 0 gives LossBtnTitle "挂失", MemberState "激活" and IsBtnEnable
                // true. Active = 1 or -1 gives "启用", "未激活" and false. Each derived setter notifies
                // only if its own value changed.
                if (value == 0)
                {
                    LossBtnTitle = "挂失";
                    MemberState = "激活";
                    IsBtnEnable = true;
                }
                else
                {
                    LossBtnTitle = "启用";
                    MemberState = "未激活";
                    IsBtnEnable = false;
                }
            }
        }

        /// <summary>
        /// Set by the Active setter and also directly. A direct assignment lasts until Active is
        /// next assigned, whatever value it gets.
        /// </summary>
        public string MemberState
        {
            get
            {
                return _memberState;
            }

            set
            {
                if (_memberState != value)
                {
                    _memberState = value;
                    this.OnPropertyChanged("MemberState");
                }
            }
        }

        public int Updated
        {
            get
            {
                return _updated;
            }

            set
            {
                if (_updated != value)
                {
                    _updated = value;
                    this.OnPropertyChanged("Updated");
                }
            }
        }

        public string Method
        {
            get
            {
                return _method;
            }

            set
            {
                if (_method != value)
                {
                    _method = value;
                    this.OnPropertyChanged("Method");
                }
            }
        }

        public int Qd_time
        {
            get
            {
                return _qd_time;
            }

            set
            {
                if (_qd_time != value)
                {
                    _qd_time = value;
                    this.OnPropertyChanged("Qd_time");
                }
            }
        }

        public int Member_inviter_id
        {
            get
            {
                return _member_inviter_id;
            }

            set
            {
                if (_member_inviter_id != value)
                {
                    _member_inviter_id = value;
                    this.OnPropertyChanged("Member_inviter_id");
                }
            }
        }

        /// <summary>
        /// An int flag stored as given; no other property in this class reacts to it.
        /// </summary>
        public int Is_del
        {
            get
            {
                return _is_del;
            }

            set
            {
                if (_is_del != value)
                {
                    _is_del = value;
                    this.OnPropertyChanged("Is_del");
                }
            }
        }

        public int Last_notice_year
        {
            get
            {
                return _last_notice_year;
            }

            set
            {
                if (_last_notice_year != value)
                {
                    _last_notice_year = value;
                    this.OnPropertyChanged("Last_notice_year");
                }
            }
        }

        public string Last_consume_time
        {
            get
            {
                return _last_consume_time;
            }

            set
            {
                if (_last_consume_time != value)
                {
                    _last_consume_time = value;
                    this.OnPropertyChanged("Last_consume_time");
                }
            }
        }

        public int Notice_times
        {
            get
            {
                return _notice_times;
            }

            set
            {
                if (_notice_times != value)
                {
                    _notice_times = value;
                    this.OnPropertyChanged("Notice_times");
                }
            }
        }

        public int Last_notice_time
        {
            get
            {
                return _last_notice_time;
            }

            set
            {
                if (_last_notice_time != value)
                {
                    _last_notice_time = value;
                    this.OnPropertyChanged("Last_notice_time");
                }
            }
        }

        public int Task_id
        {
            get
            {
                return _task_id;
            }

            set
            {
                if (_task_id != value)
                {
                    _task_id = value;
                    this.OnPropertyChanged("Task_id");
                }
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }

            set
            {
                if (_password != value)
                {
                    _password = value;
                    this.OnPropertyChanged("Password");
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

        public string Serial_number
        {
            get
            {
                return _serial_number;
            }

            set
            {
                if (_serial_number != value)
                {
                    _serial_number = value;
                    this.OnPropertyChanged("Serial_number");
                }
            }
        }

        /// <summary>
        /// Plain auto-property with no OnPropertyChanged call, so later assignments are never
        /// announced to listeners.
        /// </summary>
        public int SelectTabIndex { get; set; }

        /// <summary>
        /// Text chosen by the Active setter. It is null until Active is assigned, and a direct
        /// assignment is overwritten by the next Active assignment.
        /// </summary>
        public string LossBtnTitle
        {
            get
            {
                return _lossBtnTitle;
            }

            set
            {
                if (_lossBtnTitle != value)
                {
                    _lossBtnTitle = value;
                    this.OnPropertyChanged("LossBtnTitle");
                }
            }
        }

        /// <summary>
        /// True only after Active is set to 0. It is false for any other Active value, and false by
        /// default before Active is ever assigned.
        /// </summary>
        public bool IsBtnEnable
        {
            get
            {
                return _isBtnEnable;
            }

            set
            {
                if (_isBtnEnable != value)
                {
                    _isBtnEnable = value;
                    this.OnPropertyChanged("IsBtnEnable");
                }
            }
        }
    }
}
