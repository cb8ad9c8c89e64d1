/*
 * Pairs one seat_id with one order_id, both kept as strings.
 */
namespace Kitchen.Model.Table
{
    public class SwitchSeat
    {
        public string seat_id { get; set; }
        public string order_id { get; set; }
    }
}
