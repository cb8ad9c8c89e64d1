/*
 * Wraps one virtual seat record under the CVirtualSeat key, and its id, no, is_del and timestamps
 * are all strings.
 */
namespace LorveZo.Service.Core.CloudServiceDto
{
    public class VirtualSeatCSDto
    {
        public VirtualSeat CVirtualSeat { get; set; }
    }

    public class VirtualSeat
    {
        public string id { get; set; }
        public string user_id { get; set; }
        public string no { get; set; }
        public string is_del { get; set; }
        public string updated { get; set; }
        public string now_time { get; set; }
    }
}
