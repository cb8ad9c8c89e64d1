/*
 * Records sale figures for a goods item: a sale type, a number, a remaining number and a back
 * count, plus sync fields.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class GoodsSaleDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Goods_id { get; set; }
        [DataMember]
        public string Sale_type { get; set; }
        /// <summary>
        /// Number, Remain_number and Back_num are plain ints, and nothing here keeps Remain_number
        /// within Number.
        /// </summary>
        [DataMember]
        public int Number { get; set; }
        [DataMember]
        public int Remain_number { get; set; }
        [DataMember]
        public int Updated { get; set; }
        [DataMember]
        public int Back_num { get; set; }
        [DataMember]
        public int Is_serve { get; set; }
        [DataMember]
        public int Server_id { get; set; }
        [DataMember]
        public int Syn_data { get; set; }
        /// <summary>
        /// Syn_time is a string while Updated is an int, so the two time values use different forms
        /// and neither format is checked.
        /// </summary>
        [DataMember]
        public string Syn_time { get; set; }
    }
}
