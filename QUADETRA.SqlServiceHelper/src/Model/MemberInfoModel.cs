using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// DataContract serialization writes only members marked DataMember, and each Name is the exact
    /// wire key. Renaming a C# property is safe, but changing a Name breaks the exchange with the
    /// other side.
    /// </summary>
    [DataContract]
    public class MemberInfoModel
    {
        /// <summary>
        /// 会员Id
        /// </summary>
        [DataMember(Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// SID
        /// </summary>
        [DataMember(Name = "sid")]
        public string Sid { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 手机号码
        /// </summary>
        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        [DataMember(Name = "gender")]
        public string Gender { get; set; }

        /// <summary>
        /// 生日
        /// </summary>
        [DataMember(Name = "birthday")]
        public string Birthday { get; set; }

        /// <summary>
        /// 是否农历生日
        /// </summary>
        [DataMember(Name = "is_lunar_birthday")]
        public string IsLunarBirthday { get; set; }
        
        /// <summary>
        /// 农历生日
        /// </summary>
        [DataMember(Name = "lunar_birthday")]
        public string LunarBirthday { get; set; }

        /// <summary>
        /// 账户余额
        /// </summary>
        [DataMember(Name = "account_amount")]
        public double AccountAmount { get; set; }
        
        /// <summary>
        /// 累计消费
        /// </summary>
        [DataMember(Name = "count_amount")]
        public double CountAmount { get; set; }
        
        /// <summary>
        /// 积分总额
        /// </summary>
        [DataMember(Name = "total_point")]
        public int TotalPoint { get; set; }
        
        /// <summary>
        /// 剩余总积分
        /// </summary>
        [DataMember(Name = "count_point")]
        public int CountPoint { get; set; }
        
        /// <summary>
        /// 已使用积分
        /// </summary>
        [DataMember(Name = "done_point")]
        public int DonePoint { get; set; }

        /// <summary>
        /// 会员等级等级Id
        /// </summary>
        [DataMember(Name = "member_level_id")]
        public int MemberLevelId { get; set; }

        /// <summary>
        /// 身份证号
        /// </summary>
        [DataMember(Name = "cid")]
        public string Cid { get; set; }

        /// <summary>
        /// 职业
        /// </summary>
        [DataMember(Name = "job")]
        public string Job { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        [DataMember(Name = "address")]
        public string Address { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember(Name = "mark")]
        public string Mark { get; set; }

        /// <summary>
        /// 介绍人Id
        /// </summary>
        [DataMember(Name = "inviter_id")]
        public int InviterId { get; set; }

        /// <summary>
        /// 用户Id
        /// </summary>
        [DataMember(Name = "user_id")]
        public int UserId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember(Name = "created")]
        public string Created { get; set; }

        /// <summary>
        /// 积分等级
        /// </summary>
        [DataMember(Name = "level_by_point")]
        public int LevelByPoint { get; set; }

        /// <summary>
        /// 激活状态{1=已激活,2=未激活}
        /// </summary>
        [DataMember(Name = "active")]
        public int Active { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [DataMember(Name = "updated")]
        public string Updated { get; set; }

        /// <summary>
        /// 请求方式
        /// </summary>
        [DataMember(Name = "method")]
        public string Method { get; set; }

        /// <summary>
        /// 签到日期
        /// </summary>
        [DataMember(Name = "qd_time")]
        public string QdTime { get; set; }

        /// <summary>
        /// 会员介绍人Id
        /// </summary>
        [DataMember(Name = "member_inviter_id")]
        public int MemberInviterId { get; set; }

        /// <summary>
        /// 是否删除{true=已删除,false=未删除}
        /// </summary>
        [DataMember(Name = "is_del")]
        public bool IsDel { get; set; }

        /// <summary>
        /// 上次通知年份
        /// </summary>
        [DataMember(Name = "last_notice_year")]
        public string LastNoticeYear { get; set; }

        /// <summary>
        /// 最后一次消费时间
        /// </summary>
        [DataMember(Name = "last_consume_time")]
        public string LastConsumeTime { get; set; }

        /// <summary>
        /// 通知次数
        /// </summary>
        [DataMember(Name = "notice_times")]
        public string NoticeTimes { get; set; }

        /// <summary>
        /// 上次通知时间
        /// </summary>
        [DataMember(Name = "last_notice_time")]
        public string LastNoticeTime { get; set; }

        /// <summary>
        /// Wire key "task_id". It carries no summary, but it serializes like every other member.
        /// </summary>
        [DataMember(Name = "task_id")]
        public int TaskId { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        [DataMember(Name = "password")]
        public string Password { get; set; }

        /// <summary>
        /// 员工ID
        /// </summary>
        [DataMember(Name = "staff_id")]
        public string StaffId { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        [DataMember(Name = "serial_number")]
        public Object SerialNumber { get; set; }

        /// <summary>
        /// 是否授权
        /// </summary>
        [DataMember(Name = "open_member_password")]
        public bool OpenMemberPassword { get; set; }

        /// <summary>
        /// 地址信息集
        /// </summary>
        [DataMember(Name = "address_item")]
        public IList<AddressItem> AddressItem { get; set; }

        /// <summary>
        /// 会员等级ID
        /// </summary>
        [DataMember(Name = "level_id")]
        public int LevelId { get; set; }
		
        /// <summary>
        /// 实际可用金额
        /// </summary>
        [DataMember(Name = "actual_amount")]
        public double ActualAmount { get; set; }

        /// <summary>
        /// 授信金额
        /// </summary>
        [DataMember(Name = "credited_amount")]
        public double CreditedAmount { get; set; }

        /// <summary>
        /// 会员等级名称
        /// </summary>
        [DataMember(Name = "level_name")]
        public string LevelName { get; set; }
		
		/// <summary>
        /// 打印内容
        /// </summary>
        [DataMember(Name = "print")]
        public string Print { get; set; }

        


    }
}
