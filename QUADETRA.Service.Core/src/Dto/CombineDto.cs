using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_combine表
    /// </summary> 
    [DataContract]
    public class CombineDto
    {
        /// <summary>
        /// Prices are decimal so no rounding drift appears between real, discount, zeroed and final
        /// amounts.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// 0合并中 1合并完成
        /// </summary> 
        [DataMember]
        public int Is_done { get; set; }

        /// <summary>
        /// 实际价格
        /// </summary> 
        [DataMember]
        public decimal Real_price { get; set; }

        /// <summary>
        /// 折扣
        /// </summary> 
        [DataMember]
        public decimal Diacount { get; set; }

        /// <summary>
        /// 抹零
        /// </summary> 
        [DataMember]
        public decimal Change_price { get; set; }

        /// <summary>
        /// 最终价格
        /// </summary> 
        [DataMember]
        public decimal Final_price { get; set; }
    }
}
