/*
 * Links one reservation id to one seat id and an order id as four plain int properties. A
 * reservation with several seats therefore needs several instances, and no id is looked up or
 * checked here.
 */
namespace LorveZo.Service.Core.Entity
{
    public class ReservationSeatEntity
    {
        private int _id;
        private int _reservation_id;
        private int _seat_id;
        private int _order_id;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int Reservation_id
        {
            set { _reservation_id = value; }
            get { return _reservation_id; }
        }
        public int Seat_id
        {
            set { _seat_id = value; }
            get { return _seat_id; }
        }
        public int Order_id
        {
            set { _order_id = value; }
            get { return _order_id; }
        }
    }
}
