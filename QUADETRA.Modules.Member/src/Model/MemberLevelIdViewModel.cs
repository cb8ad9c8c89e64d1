/*
 * Holds one member level as bindable properties: an id, an owner id, a level number, a name and
 * several integer settings. Each is stored in a private field and announced through the inherited
 * OnPropertyChanged only when the assigned value differs from the stored one. No setter validates,
 * derives or links values, so Rebate, Point_rate, Sort and the flags accept any int, including
 * zero and negatives.
 */
namespace WpfClient.Modules.Member.Model
{
    /// <summary>
    /// Fields start at 0, and _name at null, so a fresh instance reads as level 0 with no name
    /// until it is filled.
    /// </summary>
    public class MemberLevelIdViewModel : BindableBase
    {
        private int _id;
        private int _user_id;
        private int _level;
        private string _name;
        private int _rebate;
        private int _point_rate;
        private int _is_default;
        private int _tongyi;
        private int _is_pay;
        private int _sort;
        private int _prev_open_card_default;

        public int Id
        {
            get
            {
                return _id;
            }

            set
            {
                // An equal assignment skips the update and the notification, so reloading
                // identical data fires no change events.
                if (_id != value)
                {
                    _id = value;
                    this.OnPropertyChanged("Id");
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

        public int Level
        {
            get
            {
                return _level;
            }

            set
            {
                if (_level != value)
                {
                    _level = value;
                    this.OnPropertyChanged("Level");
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
                // Names compare by content, ordinally. Changing null to "" counts as a change and
                // notifies.
                if (_name != value)
                {
                    _name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        public int Rebate
        {
            get
            {
                return _rebate;
            }

            set
            {
                if (_rebate != value)
                {
                    _rebate = value;
                    this.OnPropertyChanged("Rebate");
                }
            }
        }

        public int Point_rate
        {
            get
            {
                return _point_rate;
            }

            set
            {
                if (_point_rate != value)
                {
                    _point_rate = value;
                    this.OnPropertyChanged("Point_rate");
                }
            }
        }

        /// <summary>
        /// Is_default, Is_pay and Prev_open_card_default are ints, not bools, and the class does
        /// not restrict them to 0 and 1.
        /// </summary>
        public int Is_default
        {
            get
            {
                return _is_default;
            }

            set
            {
                if (_is_default != value)
                {
                    _is_default = value;
                    this.OnPropertyChanged("Is_default");
                }
            }
        }

        /// <summary>
        /// Same compare-then-notify pattern. The literal passed to OnPropertyChanged must match the
        /// property name exactly, including case, or listeners will not match it.
        /// </summary>
        public int Tongyi {
            get
            {
                return _tongyi;
            }

            set
            {
                if (_tongyi != value)
                {
                    _tongyi = value;
                    this.OnPropertyChanged("Tongyi");
                }
            }
        }

        public int Is_pay
        {
            get
            {
                return _is_pay;
            }

            set
            {
                if (_is_pay != value)
                {
                    _is_pay = value;
                    this.OnPropertyChanged("Is_pay");
                }
            }
        }

        public int Sort
        {
            get
            {
                return _sort;
            }

            set
            {
                if (_sort != value)
                {
                    _sort = value;
                    this.OnPropertyChanged("Sort");
                }
            }
        }

        public int Prev_open_card_default
        {
            get
            {
                return _prev_open_card_default;
            }

            set
            {
                if (_prev_open_card_default != value)
                {
                    _prev_open_card_default = value;
                    this.OnPropertyChanged("Prev_open_card_default");
                }
            }
        }
    }
}
