/*
 * Data contract for a factory number string with an Update_time; that DateTime is non-nullable and
 * defaults to MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_dcb_factory_no表
    /// </summary> 
    [DataContract]
    public class DcbFactoryNoDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Factory_no { get; set; }

        [DataMember]
        public DateTime Update_time { get; set; }
    }
}
