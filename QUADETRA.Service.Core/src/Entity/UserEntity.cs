/*
 * A plain mutable model for a user account. Each private field backs one public property whose
 * getter and setter pass the value straight through, with no validation, change tracking or
 * serialization attributes. It holds login credentials and flags, device and account links,
 * merchant contact details, a token, and client version and kernel strings.
 */
using System;

namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 用戶表
    /// </summary>    
    public class UserEntity
    {
        #region Model

        /// <summary>
        /// Every field starts at its type's default (0, null or DateTime.MinValue) until it is set,
        /// because the class declares no constructor.
        /// </summary>
        private int _id;
        private string _email;
        private string _pwd;
        private int _is_remember;
        private int _is_autologin;
        /// <summary>
        /// The login time is a non-nullable DateTime, so an account that never logged in reports
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _last_login_time;
        private string _device_sid;
        /// <summary>
        /// The master id is a string while the main user id is an int, so comparing or converting
        /// between the two links is left to callers.
        /// </summary>
        private string _master_id;
        private int _engine_id;
        private int _main_user_id;
        private string _name;
        private string _support_tel;
        private string _cmerchant_name;
        private string _merchant_name;
        private string _industry_id;
        private string _token;
        private string _cmerchant_tel;
        private int _is_logout;
        private string _user_id;
        private string _domain;
        /// <summary>
        /// The update time is a long, unlike the DateTime login time, so it holds a numeric time
        /// value whose unit is not defined here.
        /// </summary>
        private long _update_time;
        private int _is_login;
        private string _shop;
        private int _is_seat_active_change;
        private string _ip;
        private int _is_merchant_free;
        private string _version;
        private string _kernel;

        /// <summary>
        /// Properties write straight to the fields, so two references to the same instance see each
        /// other's changes at once.
        /// </summary>
        public int Id { get { return _id; } set { _id = value; } }
        public string Email { get { return _email; } set { _email = value; } }
        /// <summary>
        /// Pwd stores whatever string is assigned, and this class does no hashing or checking.
        /// </summary>
        public string Pwd { get { return _pwd; } set { _pwd = value; } }
        /// <summary>
        /// 是否记住
        /// </summary>
        public int Is_remember { get { return _is_remember; } set { _is_remember = value; } }
        /// <summary>
        /// 自动登录
        /// </summary>
        public int Is_autologin { get { return _is_autologin; } set { _is_autologin = value; } }
        /// <summary>
        /// 最后登录时间
        /// </summary>
        public DateTime Last_login_time { get { return _last_login_time; } set { _last_login_time = value; } }
        /// <summary>
        /// 设备标识
        /// </summary>
        public string Device_sid { get { return _device_sid; } set { _device_sid = value; } }
        /// <summary>
        /// 主账户ID
        /// </summary>
        public string Master_id { get { return _master_id; } set { _master_id = value; } }
        /// <summary>
        /// 引擎ID
        /// </summary>
        public int Engine_id { get { return _engine_id; } set { _engine_id = value; } }
        /// <summary>
        /// 主账戶ID
        /// </summary>
        public int Main_user_id { get { return _main_user_id; } set { _main_user_id = value; } }
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// 店主联系电话
        /// </summary>
        public string Support_tel { get { return _support_tel; } set { _support_tel = value; } }
        /// <summary>
        /// 客服名称
        /// </summary>
        public string Cmerchant_name { get { return _cmerchant_name; } set { _cmerchant_name = value; } }
        /// <summary>
        /// 商家名称
        /// </summary>
        public string Merchant_name { get { return _merchant_name; } set { _merchant_name = value; } }
        /// <summary>
        /// 经营项目
        /// </summary>
        public string Industry_id { get { return _industry_id; } set { _industry_id = value; } }
        public string Token { get { return _token; } set { _token = value; } }
        /// <summary>
        /// 客服电话
        /// </summary>
        public string Cmerchant_tel { get { return _cmerchant_tel; } set { _cmerchant_tel = value; } }
        /// <summary>
        /// The Is_* members are ints, not bools, so values other than 0 and 1 are accepted and
        /// callers decide how to read them.
        /// </summary>
        public int Is_logout { get { return _is_logout; } set { _is_logout = value; } }
        public string User_id { get { return _user_id; } set { _user_id = value; } }
        public string Domain { get { return _domain; } set { _domain = value; } }
        /// <summary>
        /// Update_time returns the long field unchanged, with no conversion to a date.
        /// </summary>
        public long Update_time { get { return _update_time; } set { _update_time = value; } }
        public int Is_login { get { return _is_login; } set { _is_login = value; } }
        public string Shop { get { return _shop; } set { _shop = value; } }
        public int Is_seat_active_change { get { return _is_seat_active_change; } set { _is_seat_active_change = value; } }
        public string Ip { get { return _ip; } set { _ip = value; } }
        public int Is_merchant_free { get { return _is_merchant_free; } set { _is_merchant_free = value; } }
        /// <summary>
        /// Version and Kernel are free strings, and this class enforces no format on them.
        /// </summary>
        public string Version { get { return _version; } set { _version = value; } }
        public string Kernel { get { return _kernel; } set { _kernel = value; } }
        #endregion Model

    }
}
