/*
 * Wraps one seat record under the CSeat property of SeatCSDto; the CSeatJson fields, maximum,
 * is_del and the time values included, are strings. CSeatJson repeats the CSeat field set and adds
 * code, is_del, updated, short_url_id, seat_url and now_time.
 */
namespace LorveZo.Service.Core.CloudServiceDto
{
    /// <summary>
    /// Seat
    /// </summary>
    public class SeatCSDto
    {
        public CSeatJson CSeat { get; set; }

    }
    /// <summary>
    /// CSeat
    /// </summary>
    public class CSeatJson
    {
        public string id { get; set; }
        public string user_id { get; set; }
        public string no { get; set; }
        public string qrcode_random { get; set; }
        public string maximum { get; set; }
        public string c_room_type_id { get; set; }
        public string active { get; set; }
        public string reservation_id { get; set; }
        public string code { get; set; }
        public string is_del { get; set; }
        public string updated { get; set; }
        public string short_url_id { get; set; }
        public string seat_url { get; set; }
        public string now_time { get; set; }
    }
}
