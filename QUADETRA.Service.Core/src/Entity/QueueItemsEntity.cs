/*
 * Represents one queue item as nineteen pass-through properties, each backed by its own private
 * field, with no validation and no derived values. The System import supplies the Int64 type of
 * Vcode. A new instance holds zero in every numeric field and null in the two strings, Tel and
 * From, until a caller assigns them.
 */
using System;

namespace LorveZo.Service.Core.Entity
{
    public class QueueItemsEntity
    {
        private int _id;
        private int _server_id;
        private int _index;
        private int _queue_id;
        /// <summary>
        /// Tel is text, so leading zeros and separators are kept exactly as given, and nothing here
        /// checks its format.
        /// </summary>
        private string _tel;
        /// <summary>
        /// Is_pass, Is_syn, Is_delete, Is_order and Active are plain ints rather than bools, so any
        /// integer can be stored; nothing here limits them to 0 or 1.
        /// </summary>
        private int _is_pass;
        private int _created;
        /// <summary>
        /// Vcode is a 64-bit integer, so a value such as 3000000000 fits here even though it
        /// exceeds 2147483647, the int maximum of the other numeric fields.
        /// </summary>
        private Int64 _vcode;
        private int _notice_time;
        private int _is_syn;
        private int _is_delete;
        /// <summary>
        /// Queue_web_id is only an int; nothing here looks up or checks the record it names.
        /// </summary>
        private int _queue_web_id;
        private int _reserve_code;
        private int _person_number;
        private int _active;
        private string _from;
        private int _is_order;
        private int _call_number;
        private int _pass_time;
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
        public int Index
        {
            set { _index = value; }
            get { return _index; }
        }
        public int Queue_id
        {
            set { _queue_id = value; }
            get { return _queue_id; }
        }
        public string Tel
        {
            set { _tel = value; }
            get { return _tel; }
        }
        public int Is_pass
        {
            set { _is_pass = value; }
            get { return _is_pass; }
        }
        public int Created
        {
            set { _created = value; }
            get { return _created; }
        }
        public Int64 Vcode
        {
            set { _vcode = value; }
            get { return _vcode; }
        }
        public int Notice_time
        {
            set { _notice_time = value; }
            get { return _notice_time; }
        }
        public int Is_syn
        {
            set { _is_syn = value; }
            get { return _is_syn; }
        }
        public int Is_delete
        {
            set { _is_delete = value; }
            get { return _is_delete; }
        }
        public int Queue_web_id
        {
            set { _queue_web_id = value; }
            get { return _queue_web_id; }
        }
        public int Reserve_code
        {
            set { _reserve_code = value; }
            get { return _reserve_code; }
        }
        public int Person_number
        {
            set { _person_number = value; }
            get { return _person_number; }
        }
        public int Active
        {
            set { _active = value; }
            get { return _active; }
        }
        public string From
        {
            set { _from = value; }
            get { return _from; }
        }
        public int Is_order
        {
            set { _is_order = value; }
            get { return _is_order; }
        }
        public int Call_number
        {
            set { _call_number = value; }
            get { return _call_number; }
        }
        public int Pass_time
        {
            set { _pass_time = value; }
            get { return _pass_time; }
        }
    }
}
