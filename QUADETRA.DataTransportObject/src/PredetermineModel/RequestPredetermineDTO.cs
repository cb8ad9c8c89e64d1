/*
 * Carries a reservation request: each property with a SerializerJosn attribute is paired with a
 * lowercase key, and the Required attributes let standard DataAnnotations validation reject the
 * request early. Every value, including the deposit and the diner count, is a string.
 */
using System.ComponentModel.DataAnnotations;

namespace LorveZo.DataTransportObject.PredetermineModel
{
   public class RequestPredetermineDTO
    {
         [SerializerJosn("name",true)]
        public string Name { get; set; }
         /// <summary>
         /// With AllowEmptyStrings false, RequiredAttribute rejects null, empty and whitespace-only
         /// text, so a mobile of " " fails with its message. Earnest, Number and SeatNo behave the
         /// same way.
         /// </summary>
         [SerializerJosn("mobile",true)]
         [Required(AllowEmptyStrings = false, ErrorMessage = "请输入手机号")]
        public string Mobile { get; set; }
        [SerializerJosn("ontime", true)]
        public string OnTime { get; set; }
        [SerializerJosn("earnest", true)]
        [Required(AllowEmptyStrings = false, ErrorMessage = "请输入订金")]
        public string Earnest { get; set; }
        [SerializerJosn("number", true)]
        [Required(AllowEmptyStrings = false, ErrorMessage = "请输入就餐人数")]
        public string Number { get; set; }
        [SerializerJosn("seat_ids", true)]
        public string SeatID { get; set; }
        [SerializerJosn("staff_id",true)]
        public string StaffId { get; set; }
        [SerializerJosn("seat_name", true)]
        [Required(AllowEmptyStrings = false, ErrorMessage = "请输入座位号")]
        public string SeatNo { get; set; }
        [SerializerJosn("mark", true)]
        public string Mark { get; set; }

        [SerializerJosn("use", true)]
        public string Use { get; set; }

        /// <summary>
        /// DetailedTime is the only property here without a SerializerJosn attribute.
        /// </summary>
        public string DetailedTime { get; set; }
    }
}
