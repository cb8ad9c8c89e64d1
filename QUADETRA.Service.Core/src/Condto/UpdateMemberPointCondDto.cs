/*
 * Data contract carrying one member-points change: the member, the amount, a note and the staff
 * member. It does not derive from PageCondDto.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Condto
{
    /// <summary>
    /// StaffId is a string here, although MemberId and Value are ints. Value defaults to 0 when not
    /// sent.
    /// </summary>
    [DataContract]
    public class UpdateMemberPointCondDto
    {
        #region 属性

        /// <summary>
        /// 会员ID
        /// </summary>
        [DataMember]
        public int MemberId { get; set; }
        /// <summary>
        /// 积分
        /// </summary>
        [DataMember]
        public int Value { get; set; }
        /// <summary>
        /// 变更说明
        /// </summary>
        [DataMember]
        public string Mark { get; set; }
        /// <summary>
        /// 变更人
        /// </summary>
        [DataMember]
        public string StaffId { get; set; }

        #endregion       
        }
}
