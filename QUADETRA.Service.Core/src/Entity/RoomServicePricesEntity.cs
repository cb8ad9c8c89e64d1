/*
 * Holds one priced service for a room type: an int C_room_type_id, a Service_type string and a
 * decimal Value, all plain pass-throughs. The class does not check that a room type has only one
 * price for each service type.
 */
namespace LorveZo.Service.Core.Entity
{
    public class RoomServicePricesEntity
    {
        private int _id;
        private int _c_room_type_id;
        private string _service_type;
        private decimal _value;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int C_room_type_id
        {
            set { _c_room_type_id = value; }
            get { return _c_room_type_id; }
        }
        public string Service_type
        {
            set { _service_type = value; }
            get { return _service_type; }
        }
        public decimal Value
        {
            set { _value = value; }
            get { return _value; }
        }
    }
}
