/*
 * Request and response shapes for the recharge reprint. RechargeReprintModel sends the token,
 * device SID and an id. RechargeReprintReturn nests PrintContent, which nests CMemberRecharge
 * holding the print text, the restaurant user id and the total price, all as strings. Each
 * property carries a SerializerJosn and a DataMember attribute with the same key.
 */
using System.Runtime.Serialization;
using LorveZo.DataTransportObject;
namespace LorveZo.SqlServiceHelper.Model
{
    [DataContract]
    public class RechargeReprintModel
    {

        /// <summary>
        /// 令牌{需要加密}
        /// </summary>
        [SerializerJosn("token", true)]
        [DataMember(Name = "token")]
        public string Token { get; set; }
        /// <summary>
        /// 设备SID{需要加密}
        /// </summary>
        [SerializerJosn("device_sid", true)]
        [DataMember(Name = "device_sid")]
        public string DeviceSid { get; set; }

        /// <summary>
        /// Id{需要加密}
        /// </summary>
        [SerializerJosn("id", true)]
        [DataMember(Name = "id")]
        public string Id { get; set; }
    }


    /// <summary>
    /// A missing print_content key leaves PrintContent null, so callers reach CMemberRecharge
    /// through two levels that may each be null.
    /// </summary>
    [DataContract]
    public class RechargeReprintReturn
    {

        
        /// <summary>
        /// 打印值
        /// </summary>
        [SerializerJosn("print_content", true)]
        [DataMember(Name = "print_content")]
        public PrintContent PrintContent { get; set; }

        
        /// <summary>
        /// 标题
        /// </summary>
        [SerializerJosn("title", true)]
        [DataMember(Name = "title")]
        public string Title { get; set; }
        
    }


    /// <summary>
    /// The key CMemberRecharge keeps its capital letters, unlike the snake_case keys elsewhere, and
    /// the key must match the response exactly.
    /// </summary>
    [DataContract]
    public class PrintContent
    {
        
        /// <summary>
        /// 实体
        /// </summary>
        [SerializerJosn("CMemberRecharge", true)]
        [DataMember(Name = "CMemberRecharge")]
        public CMemberRecharge CMemberRecharge { get; set; }
    }


    /// <summary>
    /// Amounts and ids arrive as strings, so arithmetic on TotalPrice needs a parse that can fail
    /// on text that is not a number.
    /// </summary>
    [DataContract]
    public class CMemberRecharge
    {

        
        /// <summary>
        /// 打印值
        /// </summary>
        [SerializerJosn("print_content", true)]
        [DataMember(Name = "print_content")]
        public string PrintContent { get; set; }

        
        /// <summary>
        /// 餐厅编号
        /// </summary>
        [SerializerJosn("user_id", true)]
        [DataMember(Name = "user_id")]
        public string UserId { get; set; }

        
        /// <summary>
        /// 充值金额
        /// </summary>
        [SerializerJosn("total_price", true)]
        [DataMember(Name = "total_price")]
        public string TotalPrice { get; set; }
    }
}
