/*
 * Holds one user's account and session record as a plain bag of values with no logic. Every public
 * property reads and writes exactly one private field, and nothing validates the values or links
 * one to another. Both serialization attributes are applied, so an instance can be persisted field
 * by field through the runtime serialization path or as a data contract through its properties. No
 * call order is needed: an object made with the empty constructor has null strings, zero numbers
 * and DateTime.MinValue until its properties are set.
 */
using System;

namespace lannotor.Model
{
    /// <summary>
    /// Serializable lets field-based formatters such as BinaryFormatter persist the private fields
    /// under their field names. DataContract switches DataContractSerializer to opt-in mode, where
    /// only members marked DataMember are written, and for that serializer the data contract takes
    /// precedence over Serializable.
    /// </summary>
    [Serializable()]
    [System.Runtime.Serialization.DataContract()]
    public class UserInfo
    {

        /// <summary>
        /// It sets nothing, so each field keeps its CLR default. DataContractSerializer builds
        /// instances without running any constructor, so setup logic added here would not apply to
        /// deserialized objects.
        /// </summary>
        public UserInfo()
        {
        }

        /// <summary>
        /// These are the backing fields, one per property. Their names are what field-based
        /// serialization stores, so renaming one changes the persisted shape on that path even
        /// though the public property keeps its name.
        /// </summary>
        private int id;
        private string email;
        private string pwd;
        /// <summary>
        /// The Is_ flags are plain ints with no range check. Any integer a caller or payload
        /// supplies is stored as is, and an unset flag reads 0.
        /// </summary>
        private int is_remember;
        private int is_autologin;
        /// <summary>
        /// Unset, this is DateTime.MinValue. Its Kind is whatever the setter or the deserializer
        /// supplies, because nothing here converts between time zones.
        /// </summary>
        private DateTime last_login_time;
        private string device_sid;
        private string master_id;
        private string name;
        private string support_tel;
        private string cmerchant_name;
        private string merchant_name;
        private string industry_id;
        private string token;
        private string cmerchant_tel;
        private int is_logout;
        private string user_id;
        private string domain;
        /// <summary>
        /// A bare number rather than a DateTime, so unlike last_login_time it has no time-zone
        /// handling and reads 0 when unset.
        /// </summary>
        private long update_time;
        private int is_login;
        private string shop;
        /// <summary>
        /// This is the only short field, holding -32768 to 32767. Unlike the int flags beside it,
        /// an int can only be assigned through a cast, which wraps in an unchecked context, so
        /// (short)40000 stores 40000 - 65536 = -25536.
        /// </summary>
        private short is_seat_active_change;
        private string ip;

        /// <summary>
        /// DataMember is given no Name or Order, so the element name is the property name (Id here)
        /// and DataContractSerializer writes the members alphabetically. Renaming a property breaks
        /// reading data stored or exchanged under the old name.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember()]
        public int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// Like every string member, this reads null until set and accepts null or empty without
        /// complaint.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember()]
        public string Email
        {
            get
            {
                return this.email;
            }
            set
            {
                this.email = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public string Pwd
        {
            get
            {
                return this.pwd;
            }
            set
            {
                this.pwd = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public int Is_remember
        {
            get
            {
                return this.is_remember;
            }
            set
            {
                this.is_remember = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public int Is_autologin
        {
            get
            {
                return this.is_autologin;
            }
            set
            {
                this.is_autologin = value;
            }
        }

        /// <summary>
        /// DateTime is a value type, so this never reads null. When a payload lacks this member,
        /// deserialization leaves it at DateTime.MinValue, because no constructor runs to set
        /// anything else.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember()]
        public DateTime Last_login_time
        {
            get
            {
                return this.last_login_time;
            }
            set
            {
                this.last_login_time = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public string Device_sid
        {
            get
            {
                return this.device_sid;
            }
            set
            {
                this.device_sid = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public string Master_id
        {
            get
            {
                return this.master_id;
            }
            set
            {
                this.master_id = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public string Support_tel
        {
            get
            {
                return this.support_tel;
            }
            set
            {
                this.support_tel = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public string Cmerchant_name
        {
            get
            {
                return this.cmerchant_name;
            }
            set
            {
                this.cmerchant_name = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public string Merchant_name
        {
            get
            {
                return this.merchant_name;
            }
            set
            {
                this.merchant_name = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public string Industry_id
        {
            get
            {
                return this.industry_id;
            }
            set
            {
                this.industry_id = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public string Token
        {
            get
            {
                return this.token;
            }
            set
            {
                this.token = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public string Cmerchant_tel
        {
            get
            {
                return this.cmerchant_tel;
            }
            set
            {
                this.cmerchant_tel = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public int Is_logout
        {
            get
            {
                return this.is_logout;
            }
            set
            {
                this.is_logout = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public string User_id
        {
            get
            {
                return this.user_id;
            }
            set
            {
                this.user_id = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public string Domain
        {
            get
            {
                return this.domain;
            }
            set
            {
                this.domain = value;
            }
        }

        /// <summary>
        /// The setter accepts any long, including negative values and 0, which is also what an
        /// unset object reports.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember()]
        public long Update_time
        {
            get
            {
                return this.update_time;
            }
            set
            {
                this.update_time = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public int Is_login
        {
            get
            {
                return this.is_login;
            }
            set
            {
                this.is_login = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public string Shop
        {
            get
            {
                return this.shop;
            }
            set
            {
                this.shop = value;
            }
        }

        [global::System.Runtime.Serialization.DataMember()]
        public short Is_seat_active_change
        {
            get
            {
                return this.is_seat_active_change;
            }
            set
            {
                this.is_seat_active_change = value;
            }
        }

        /// <summary>
        /// This is the last member declared, but because members are written alphabetically, a
        /// property added after it will not necessarily come last in the serialized output.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember()]
        public string Ip
        {
            get
            {
                return this.ip;
            }
            set
            {
                this.ip = value;
            }
        }
    }
}
