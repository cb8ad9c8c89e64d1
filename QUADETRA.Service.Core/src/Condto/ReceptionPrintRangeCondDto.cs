/*
 * Names one range under a reception print setting, linked by CReceptionPrintSettingId, with alias,
 * name and creation time.
 */
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class ReceptionPrintRangeCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Holds an int id naming the reception print setting this range belongs to.
        /// </summary>
        [DataMember]
        public int CReceptionPrintSettingId { get; set; }

        /// <summary>
        /// 英文简称
        /// </summary>
        [DataMember]
        public string Alias { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Created { get; set; }
        
        #endregion
    }
}
