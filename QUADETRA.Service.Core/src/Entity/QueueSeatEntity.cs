/*
 * Records a Number for one room type in one queue on one server as six int properties. Each
 * property reads and writes its own field, and all six hold zero until set.
 */
namespace LorveZo.Service.Core.Entity
{
    public class QueueSeatEntity
    {
        private int _id;
        private int _server_id;
        private int _queue_id;
        private int _room_type_id;
        /// <summary>
        /// Number is a signed int, so nothing here stops a negative value from being stored.
        /// </summary>
        private int _number;
        private int _created;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int Server_id
        {
            set { _server_id = value; }
            get { return _server_id; }
        }
        public int Queue_id
        {
            set { _queue_id = value; }
            get { return _queue_id; }
        }
        public int Room_type_id
        {
            set { _room_type_id = value; }
            get { return _room_type_id; }
        }
        public int Number
        {
            set { _number = value; }
            get { return _number; }
        }
        public int Created
        {
            set { _created = value; }
            get { return _created; }
        }
    }
}
