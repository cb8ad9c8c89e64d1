/*
 * Bundles an order, a seat-order record and a seat into one object.
 */
namespace LorveZo.Service.Core.CloudServiceDto
{
    public class Seat_order
    {
        public COrderJson COrder { get; set; }
        public CSeatOrder CSeatOrder { get; set; }
        public CSeat CSeat { get; set; }
    }
}
