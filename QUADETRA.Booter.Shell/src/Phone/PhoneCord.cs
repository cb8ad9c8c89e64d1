using System;

namespace LorveZo.WpfClient.Booter.Shell.Phone
{
    /// <summary>
    /// 用户电话信息
    /// </summary>
    [Serializable]
    public class PhoneCord
    {
        /// <summary>
        /// id
        /// </summary>
        private int _id;
        /// <summary>
        /// 电话号码
        /// </summary>
        private string _phone_number;
        /// <summary>
        /// 用户是不是会员
        /// </summary>
        private bool _member_flg = false;
        /// <summary>
        /// 会员名字
        /// </summary>
        private string _member_name = "";
        /// <summary>
        /// 打入时间
        /// </summary>
        private DateTime? _call_date;
        /// <summary>
        /// 本次通话次数
        /// </summary>
        private int _call_times = 0;
        /// <summary>
        /// 打入结束时间
        /// </summary>
        private DateTime? _hang_date;

        /// <summary>
        /// 构造函数
        /// </summary>
        public PhoneCord() { }
        /// <summary>
        /// id
        /// </summary>
        public int id
        {
            // The two dates below stay null until a call is recorded or hung up. call_times starts
            // at 0.
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// 用户是不是会员
        /// </summary>
        public bool member_flg
        {
            get { return _member_flg; }
            set { _member_flg = value; }
        }
        /// <summary>
        /// 会员名字
        /// </summary>
        public string member_name
        {
            get { return _member_name; }
            set { _member_name = value; }
        }
        /// <summary>
        /// 电话号码
        /// </summary>
        public string phone_number
        {
            get { return _phone_number; }
            set { _phone_number = value; }
        }
        /// <summary>
        /// 打入时间
        /// </summary>
        public DateTime? call_date
        {
            get { return _call_date; }
            set { _call_date = value; }
        }
        /// <summary>
        /// 本次通话次数
        /// </summary>
        public int call_times
        {
            get { return _call_times; }
            set { _call_times = value; }
        }
        /// <summary>
        /// 打入结束时间
        /// </summary>
        public DateTime? hang_date
        {
            get { return _hang_date; }
            set { _hang_date = value; }
        }
    }
}
