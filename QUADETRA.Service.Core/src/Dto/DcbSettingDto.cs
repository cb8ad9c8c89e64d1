/*
 * Data contract that holds Serial_port as text plus three integer switches, Auto_start_dcb,
 * Auto_order_print and Checkout_order, each read as 0 for false and 1 for true. Because they are
 * integers, values other than 0 and 1 can be stored, and callers must decide how to treat them.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    /// <summary>
    /// c_dcb_setting表
    /// </summary> 
    [DataContract]
    public class DcbSettingDto
    {
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// 串口端口号
        /// </summary> 
        [DataMember]
        public string Serial_port { get; set; }

        /// <summary>
        /// 是否自动启用DCB，0:false,1:true(默认)
        /// </summary> 
        [DataMember]
        public int Auto_start_dcb { get; set; }

        /// <summary>
        /// 是否自动打印订单，0:false,1:true(默认)
        /// </summary> 
        [DataMember]
        public int Auto_order_print { get; set; }

        /// <summary>
        /// 是否结账自动打印订单，0:false,1:true(默认)
        /// </summary> 
        [DataMember]
        public int Checkout_order { get; set; }
    }
}
