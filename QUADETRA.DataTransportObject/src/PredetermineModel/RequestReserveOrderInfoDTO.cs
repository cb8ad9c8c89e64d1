/*
 * Request body that names one reservation order by its string id, under the key id.
 */
namespace LorveZo.DataTransportObject.PredetermineModel {
    public class RequestReserveOrderInfoDTO {
	      /// <summary>
        /// 订单ID
        /// </summary>
        [SerializerJosn("id", true)]
        public string ID { get; set; }
    }
}
