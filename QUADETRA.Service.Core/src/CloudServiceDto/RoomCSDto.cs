/*
 * Groups a room type, its service price and a Stats block into one RoomCSDto, and every nested
 * field is a string.
 */
namespace LorveZo.Service.Core.CloudServiceDto
{
    public class RoomCSDto
    {
        public RoomType CRoomType { get; set; }
        public RoomServicePrice CRoomServicePrice { get; set; }
        public Stats stats { get; set; }
    }
    
    public class RoomType
    {
        public string name { get; set; }
        public string user_id { get; set; }
        /// <summary>
        /// minimum and is_billing arrive as strings, so numeric comparisons or flag checks need
        /// explicit parsing first.
        /// </summary>
        public string minimum { get; set; }
        public string id { get; set; }
        public string is_billing { get; set; }
        public string updated { get; set; }
        public string now_time { get; set; }
    }

    public class RoomServicePrice
    {
       public string id { get; set; }
       public string c_room_type_id { get; set; }
       public string service_type { get; set; }
       /// <summary>
       /// value is text as well, so a price must be converted before it is used in billing
       /// arithmetic.
       /// </summary>
       public string value { get; set; }
    }

    public class Stats
    {
        /// <summary>
        /// count and the three active_* fields are strings, so they must be parsed before they are
        /// compared or added together.
        /// </summary>
        public string count { get; set; }
        public string active_idle { get; set; }
        public string active_book { get; set; }
        public string active_busy { get; set; }
    }
}
