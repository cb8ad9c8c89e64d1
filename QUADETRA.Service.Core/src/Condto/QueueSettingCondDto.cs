/*
 * Carries queue settings for a server and user: the auto-clear value and clear time, voice
 * playback repeats and interval, lost-number name handling, SMS notice options, online and earnest
 * values, and separate enable, WeChat, SMS and voice switches plus text for arranging and recall
 * notices. Every property is a DataMember, so all of them are serialized.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class QueueSettingCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int ServerId { get; set; }

        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public int AutoClear { get; set; }

        /// <summary>
        /// ClearTime is a TimeSpan, the only time value in this type not held as an int; System is
        /// imported for it.
        /// </summary>
        [DataMember]
        public TimeSpan ClearTime { get; set; }

        /// <summary>
        /// PlayRepeats is a plain int with no range kept by the property.
        /// </summary>
        [DataMember]
        public int PlayRepeats { get; set; }

        /// <summary>
        /// 语音播报间隔1-6,小于1设置为1,大于6设置为6
        /// </summary>
        [DataMember]
        public int PlayInterval { get; set; }

        /// <summary>
        /// 过号后名字处理;0:原样播报；1:隐藏姓；2:隐藏除手机尾数四位之外部分
        /// </summary>
        [DataMember]
        public string LostFunc { get; set; }

        /// <summary>
        /// SmsNotice is an int, while the Weixin, Sms and Voice notice members below are sbyte.
        /// </summary>
        [DataMember]
        public int SmsNotice { get; set; }

        /// <summary>
        /// 叫号前多久短信通知
        /// </summary>
        [DataMember]
        public int NoticeBefore { get; set; }

        /// <summary>
        /// SmsContent is free text stored exactly as given.
        /// </summary>
        [DataMember]
        public string SmsContent { get; set; }

        [DataMember]
        public int Updated { get; set; }

        [DataMember]
        public int UseClient { get; set; }

        /// <summary>
        /// IsOnline is an sbyte that reads 0 when unset.
        /// </summary>
        [DataMember]
        public sbyte IsOnline { get; set; }

        /// <summary>
        /// Earnest is decimal, so amounts keep exact base-10 precision.
        /// </summary>
        [DataMember]
        public decimal Earnest { get; set; }

        /// <summary>
        /// 派位通知是否启动
        /// </summary>
        [DataMember]
        public sbyte IsArranging { get; set; }

        /// <summary>
        /// 派位通知微信
        /// </summary>
        [DataMember]
        public sbyte ArrangingNoticeWeixin { get; set; }

        /// <summary>
        /// 派位通知短信
        /// </summary>
        [DataMember]
        public sbyte ArrangingNoticeSms { get; set; }

        /// <summary>
        /// 派位通知语音
        /// </summary>
        [DataMember]
        public sbyte ArrangingNoticeVoice { get; set; }

        /// <summary>
        /// 派位通知内容
        /// </summary>
        [DataMember]
        public string ArrangingNoticeContent { get; set; }

        /// <summary>
        /// 召回通知是否启动
        /// </summary>
        [DataMember]
        public sbyte IsCall { get; set; }

        /// <summary>
        /// 召回通知微信
        /// </summary>
        [DataMember]
        public sbyte CallNoticeWeixin { get; set; }

        /// <summary>
        /// 召回通知短信
        /// </summary>
        [DataMember]
        public sbyte CallNoticeSms { get; set; }

        /// <summary>
        /// 召回通知语音
        /// </summary>
        [DataMember]
        public sbyte CallNoticeVoice { get; set; }

        /// <summary>
        /// 召回通知内容
        /// </summary>
        [DataMember]
        public string CallNoticeContent { get; set; }

        /// <summary>
        /// 叫号提前m个人
        /// </summary>
        [DataMember]
        public int CallAdvanceNumber { get; set; }
        
        #endregion
    }
}
