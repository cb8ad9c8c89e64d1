/*
 * Plain table record linking an id and number to a room type id.
 */
namespace Kitchen.Model.Table
{
    public class MTable
    {
        public string id { get; set; }
        public string c_room_type_id { get; set; }
        public string no { get; set; }
    }
}
