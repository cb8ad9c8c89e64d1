/*
 * Holds one member record: identity and contact fields, birthdays, balance and spend, points,
 * level, referral ids, reminder state, password and serial number. Id is marked as the key with
 * DatabaseGeneratedOption.None, so a store using these annotations will not generate it, and every
 * new row needs its Id set beforehand. All other members are plain get/set pairs over private
 * fields with no checks. Nothing keeps related values consistent, such as the point totals or the
 * two birthday fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorveZo.Service.Core.Entity
{
    public class MemberEntity
    {
        /// <summary>
        /// Backs the key property Id. Because the key is not database-generated, two members left
        /// at the default 0 would have the same key.
        /// </summary>
        private int _id;

        /// <summary>
        /// id
        /// </summary>
        [Key] 
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _sid;

        /// <summary>
        /// 商家会员编号
        /// </summary>
        public string Sid
        {
            get { return _sid; }
            set { _sid = value; }
        }
        private string _name;
       
        /// <summary>
        /// 名字
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _mobile;

        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }
        private string _gender;

        public string Gender
        {
            get { return _gender; }
            set { _gender = value; }
        }
        /// <summary>
        /// Birthday and Lunar_birthday are DateTime values and read DateTime.MinValue until set.
        /// Is_lunar_birthday is a separate int, and the class does not choose one birthday based on
        /// it.
        /// </summary>
        private DateTime _birthday;

        /// <summary>
        /// 阳历生日
        /// </summary>
        public DateTime Birthday
        {
            get { return _birthday; }
            set { _birthday = value; }
        }
        /// <summary>
        /// The property member_level_expired is spelled in lower case, unlike the others, so any
        /// code or mapping that goes by property name must use that exact spelling.
        /// </summary>
        private DateTime _member_level_expired;

        /// <summary>
        /// 会员等级有效期
        /// </summary>
        public DateTime member_level_expired
        {
            get { return _member_level_expired; }
            set { _member_level_expired = value; }
        }
        private int _is_lunar_birthday;

        /// <summary>
        /// 农历生日
        /// </summary>
        public int Is_lunar_birthday
        {
            get { return _is_lunar_birthday; }
            set { _is_lunar_birthday = value; }
        }
        private DateTime _lunar_birthday;

        public DateTime Lunar_birthday
        {
            get { return _lunar_birthday; }
            set { _lunar_birthday = value; }
        }
        /// <summary>
        /// Account_amount and Count_amount are decimals, so amounts such as 12.50 are held exactly;
        /// neither is updated when the other changes.
        /// </summary>
        private decimal _account_amount;

        /// <summary>
        /// 余额
        /// </summary>
        public decimal Account_amount
        {
            get { return _account_amount; }
            set { _account_amount = value; }
        }
        private decimal _count_amount;

        /// <summary>
        /// 消费金额
        /// </summary>
        public decimal Count_amount
        {
            get { return _count_amount; }
            set { _count_amount = value; }
        }
        /// <summary>
        /// Total_point, Count_point and Done_point are independent ints. Raising Done_point from 30
        /// to 50 leaves Count_point as it was, so if Total is to equal Count plus Done (for example
        /// 120 = 90 + 30), the caller has to adjust both.
        /// </summary>
        private int _total_point;

        /// <summary>
        /// 总积分
        /// </summary>
        public int Total_point
        {
            get { return _total_point; }
            set { _total_point = value; }
        }
        private int _count_point;

        /// <summary>
        /// 可用积分
        /// </summary>
        public int Count_point
        {
            get { return _count_point; }
            set { _count_point = value; }
        }
        private int _done_point;

        /// <summary>
        /// 已使用积分
        /// </summary>
        public int Done_point
        {
            get { return _done_point; }
            set { _done_point = value; }
        }
        /// <summary>
        /// Member_level_id is an int, and no level is loaded or checked here, so it can name a
        /// level that does not exist.
        /// </summary>
        private int _member_level_id;

        public int Member_level_id
        {
            get { return _member_level_id; }
            set { _member_level_id = value; }
        }
       
        private string _cid;

        /// <summary>
        /// 身份证号
        /// </summary>
        public string Cid
        {
            get { return _cid; }
            set { _cid = value; }
        }
        private string _job;

        /// <summary>
        /// 工作
        /// </summary>
        public string Job
        {
            get { return _job; }
            set { _job = value; }
        }
        private string _address;

        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        private string _mark;

        /// <summary>
        /// 备注
        /// </summary>
        public string Mark
        {
            get { return _mark; }
            set { _mark = value; }
        }
        /// <summary>
        /// Inviter_id and Member_inviter_id are separate ints that each read 0 when unset, and the
        /// class does not require that only one of them be filled.
        /// </summary>
        private int _inviter_id;

        /// <summary>
        /// 员工(推广人)ID
        /// </summary>
        public int Inviter_id
        {
            get { return _inviter_id; }
            set { _inviter_id = value; }
        }
        private int _user_id;

        /// <summary>
        /// 顾客ID
        /// </summary>
        public int User_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        /// <summary>
        /// Created, Updated, Qd_time, Last_consume_time and Last_notice_time are all ints, not
        /// DateTime, so this class applies no time zone or format to them.
        /// </summary>
        private int _created;

        /// <summary>
        /// 创建时间
        /// </summary>
        public int Created
        {
            get { return _created; }
            set { _created = value; }
        }
        private int _level_by_point;

        /// <summary>
        /// 积分升等级
        /// </summary>
        public int Level_by_point
        {
            get { return _level_by_point; }
            set { _level_by_point = value; }
        }
        private int _active;

        public int Active
        {
            get { return _active; }
            set { _active = value; }
        }
        private int _updated;

        public int Updated
        {
            get { return _updated; }
            set { _updated = value; }
        }
        private int _method;

        /// <summary>
        /// 会员办卡方式，wechat=微信办卡，电话办卡POS=刷卡,分公司= COMPANY
        /// </summary>
        public int Method
        {
            get { return _method; }
            set { _method = value; }
        }
        private int _qd_time;

        /// <summary>
        /// 期待同步时间
        /// </summary>
        public int Qd_time
        {
            get { return _qd_time; }
            set { _qd_time = value; }
        }
        private int _member_inviter_id;

        /// <summary>
        /// 会员（推广人）ID
        /// </summary>
        public int Member_inviter_id
        {
            get { return _member_inviter_id; }
            set { _member_inviter_id = value; }
        }
        /// <summary>
        /// Is_del is a bool, unlike the int flags Active and Is_lunar_birthday, so it has just two
        /// states and defaults to false.
        /// </summary>
        private bool _is_del;

        /// <summary>
        /// 是否已经删除
        /// </summary>
        public bool Is_del
        {
            get { return _is_del; }
            set { _is_del = value; }
        }
        /// <summary>
        /// Last_notice_year, Notice_times and Last_notice_time are plain values. Nothing here
        /// increments Notice_times or resets it when Last_consume_time changes.
        /// </summary>
        private int _last_notice_year;

        /// <summary>
        /// 最后生日提醒年份
        /// </summary>
        public int Last_notice_year
        {
            get { return _last_notice_year; }
            set { _last_notice_year = value; }
        }
        private int _last_consume_time;

        /// <summary>
        /// 最后消费时间
        /// </summary>
        public int Last_consume_time
        {
            get { return _last_consume_time; }
            set { _last_consume_time = value; }
        }
        private int _notice_times;

        /// <summary>
        /// 未消费提醒次数
        /// </summary>
        public int Notice_times
        {
            get { return _notice_times; }
            set { _notice_times = value; }
        }
        private int _last_notice_time;

        /// <summary>
        /// 最后（未消费）提醒时间
        /// </summary>
        public int Last_notice_time
        {
            get { return _last_notice_time; }
            set { _last_notice_time = value; }
        }
        /// <summary>
        /// Task_id reads 0 when no task is set, the default for int.
        /// </summary>
        private int _task_id;

        /// <summary>
        /// 使用中任务ID
        /// </summary>
        public int Task_id
        {
            get { return _task_id; }
            set { _task_id = value; }
        }
        private string _password;

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        private int _staff_id;

        /// <summary>
        /// 经办人id
        /// </summary>
        public int Staff_id
        {
            get { return _staff_id; }
            set { _staff_id = value; }
        }
        /// <summary>
        /// Serial_number is a string separate from the string Sid, and this class checks neither
        /// for uniqueness.
        /// </summary>
        private string _serial_number;

        /// <summary>
        /// 序列号
        /// </summary>
        public string Serial_number
        {
            get { return _serial_number; }
            set { _serial_number = value; }
        }

    }
}
