/*
 * Holds one set of queue options for a Server_id and User_id as a serializable contract with no
 * logic. No ranges are checked here, so values such as Notice_before, Play_repeats or
 * Call_advance_number accept any int, negatives included.
 */
using System;
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class QueueSettingDto
    {
        [DataMember]
        public int Id { set; get; }
        [DataMember]
        public int Server_id { set; get; }
        [DataMember]
        public int User_id { set; get; }
        [DataMember]
        public int Auto_clear { set; get; }
        /// <summary>
        /// Clear_time is a TimeSpan, which DataContractSerializer writes as an XML duration; for
        /// example, 2 h 30 min becomes PT2H30M.
        /// </summary>
        [DataMember]
        public TimeSpan Clear_time { set; get; }
        [DataMember]
        public int Play_repeats { set; get; }
        [DataMember]
        public int Play_interval { set; get; }
        [DataMember]
        public string Lost_func { set; get; }
        [DataMember]
        public int Sms_notice { set; get; }
        [DataMember]
        public int Notice_before { set; get; }
        [DataMember]
        public string Sms_content { set; get; }
        [DataMember]
        public int Updated { set; get; }
        [DataMember]
        public int Use_client { set; get; }
        [DataMember]
        public int Is_online { set; get; }
        [DataMember]
        public decimal Earnest { set; get; }
        [DataMember]
        public int Is_arranging { set; get; }
        /// <summary>
        /// The Arranging_ and Call_ groups run in parallel: each pairs weixin, sms and voice ints
        /// with a string content, so adding a channel means adding a member to both groups.
        /// </summary>
        [DataMember]
        public int Arranging_notice_weixin { set; get; }
        [DataMember]
        public int Arranging_notice_sms { set; get; }
        [DataMember]
        public int Arranging_notice_voice { set; get; }
        [DataMember]
        public string Arranging_notice_content { set; get; }
        [DataMember]
        public int Is_call { set; get; }
        [DataMember]
        public int Call_notice_weixin { set; get; }
        [DataMember]
        public int Call_notice_sms { set; get; }
        [DataMember]
        public int Call_notice_voice { set; get; }
        [DataMember]
        public string Call_notice_content { set; get; }
        [DataMember]
        public int Call_advance_number { set; get; }
    }
}
