/*
 * Holds an id plus int Type, Content and Typeface values and a default flag with its string value,
 * all as DataContract members.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class PrintTypeContentCondDto: PageCondDto
    {
        #region 字段

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public int Content { get; set; }

        [DataMember]
        public int Typeface { get; set; }

        /// <summary>
        /// Serialized under its exact name, since the DataMember sets no Name.
        /// </summary>
        [DataMember]
        public sbyte IsDEFAULT { get; set; }

        [DataMember]
        public string DEFAULTValue { get; set; }
        
        #endregion
    }
}
