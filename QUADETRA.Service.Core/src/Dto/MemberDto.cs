/*
 * Carries one member's full record through data-contract serialization: identity and contact
 * details, solar and lunar birthdays, level and its expiry, stored-value and point balances, and
 * counters for notices and activity. Every property except MemberEditLog is a data member. Each
 * wire name defaults to the property name, so casing such as member_level_expired is what appears
 * in serialized output.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
     [DataContract]
    public class MemberDto 
    {
         [DataMember]
         public int Id { get; set; }
         [DataMember]
         public string Sid { get; set; }
         [DataMember]
         public string Name { get; set; }
         [DataMember]
         public string Mobile { get; set; }
         [DataMember]
         public string Gender { get; set; }
         /// <summary>
         /// Non-nullable, so a member with no birthday set carries DateTime.MinValue rather than
         /// null; the same holds for member_level_expired and Lunar_birthday.
         /// </summary>
         [DataMember]
         public DateTime Birthday { get; set; }
         /// <summary>
         /// A DateTime here, while MemberInfo.Member_level_expired is a string, so moving the value
         /// between the two needs parsing or formatting.
         /// </summary>
         [DataMember]
         public DateTime member_level_expired { get; set; }
         [DataMember]
         public int member_level_valid_range { get; set; }
         /// <summary>
         /// An int flag paired with Lunar_birthday; nothing in this class ties the two together.
         /// </summary>
         [DataMember]
         public int Is_lunar_birthday { get; set; }
         [DataMember]
         public DateTime Lunar_birthday { get; set; }
         [DataMember]
         public decimal Account_amount { get; set; }
         [DataMember]
         public decimal Count_amount { get; set; }
         [DataMember]
         public int Total_point { get; set; }
         [DataMember]
         public int Count_point { get; set; }
         [DataMember]
         public int Done_point { get; set; }
         [DataMember]
         public int Member_level_id { get; set; }
         [DataMember]
         public string LevelPointName { get; set; }
         [DataMember]
         public string Cid { get; set; }
         [DataMember]
         public string Job { get; set; }
         [DataMember]
         public string Address { get; set; }
         [DataMember]
         public string Mark { get; set; }
         [DataMember]
         public int Inviter_id { get; set; }
         [DataMember]
         public int User_id { get; set; }
         /// <summary>
         /// Time fields such as Created, Updated and Last_consume_time are plain ints, not
         /// DateTime.
         /// </summary>
         [DataMember]
         public int Created { get; set; }
         [DataMember]
         public int Level_by_point { get; set; }
         [DataMember]
         public int Active { get; set; }
         [DataMember]
         public int Updated { get; set; }
         [DataMember]
         public int Method { get; set; }
         [DataMember]
         public int Qd_time { get; set; }
         [DataMember]
         public int Member_inviter_id { get; set; }
         /// <summary>
         /// A bool here, whereas other DTOs in this namespace hold Is_del as an int.
         /// </summary>
         [DataMember]
         public bool Is_del { get; set; }
         [DataMember]
         public int Last_notice_year { get; set; }
         [DataMember]
         public int Last_consume_time { get; set; }
         [DataMember]
         public int Notice_times { get; set; }
         [DataMember]
         public int Last_notice_time { get; set; }
         [DataMember]
         public int Task_id { get; set; }
         [DataMember]
        public string   Password { get; set; }
         [DataMember]
         public int Staff_id { get; set; }
         [DataMember]
         public string Serial_number { get; set; }
        /// <summary>
        /// Typed as object and lacking [DataMember], so data-contract serialization skips it.
        /// </summary>
        public object MemberEditLog { get; set; }
    }
}
