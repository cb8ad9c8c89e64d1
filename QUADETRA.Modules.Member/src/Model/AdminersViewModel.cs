/*
 * Holds one administrator record as bindable properties for WPF views. Each setter stores the
 * value and raises PropertyChanged through BindableBase.OnPropertyChanged only when the new value
 * differs, so bindings refresh once per real change and not on repeated assignments of the same
 * value.
 */
namespace WpfClient.Modules.Member.Model
{
    /// <summary>
    /// Setters pass the property name as a string literal, so each literal must match its property
    /// name exactly or bound controls watching that property will not update.
    /// </summary>
    public class AdminersViewModel : BindableBase
    {
        private int _id;
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                // Strings are compared by value here, so assigning an equal string, or null over
                // null, raises no notification.
                if (_password != value)
                {
                    _password = value;
                    OnPropertyChanged("Password");
                }
            }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        private string _email;
        public string Email
        {
            get { return _email; }
            set
            {
                if (_email != value)
                {
                    _email = value;
                    OnPropertyChanged("Email");
                }
            }
        }

        private int _created;
        public int Created
        {
            get { return _created; }
            set
            {
                if (_created != value)
                {
                    _created = value;
                    OnPropertyChanged("Created");
                }
            }
        }

        private int _is_root;
        /// <summary>
        /// Is_root and Created are plain ints; the class applies no range or meaning to them and
        /// stores whatever the caller assigns.
        /// </summary>
        public int Is_root
        {
            get { return _is_root; }
            set
            {
                if (_is_root != value)
                {
                    _is_root = value;
                    OnPropertyChanged("Is_root");
                }

            }
        }

        private int _staff_id;
        public int Staff_id
        {
            get { return _staff_id; }
            set
            {
                if (_staff_id != value)
                {
                    _staff_id = value;
                    OnPropertyChanged("Staff_id");
                }
            }
        }
    }
}
