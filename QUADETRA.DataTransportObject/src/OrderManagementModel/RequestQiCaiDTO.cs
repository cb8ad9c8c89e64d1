/*
 * Sends a goods string under goods_json, a version, a seat id and an int staff id, marked only
 * with SerializerJosn keys.
 */
namespace LorveZo.DataTransportObject.OrderManagementModel
{
    public class RequestQiCaiDTO
    {
        [SerializerJosn("goods_json")]
        public string Goods_Json { get; set; }
        [SerializerJosn("version")]
        public string Version { get; set; }
        [SerializerJosn("seat_id")]
        public string Seat_Id { get; set; }
        [SerializerJosn("staff_id")]
        public int StaffId { get; set; }
    }
}
