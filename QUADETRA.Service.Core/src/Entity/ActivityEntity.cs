/*
 * Plain data holder for an activity: an integer id, a name, start and end times and a type string,
 * each a property over its own private field with no checks.
 */
using System;

namespace LorveZo.Service.Core.Entity
{
    public class ActivityEntity
    {
        private int _id;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private DateTime _start_time;

        public DateTime Start_time
        {
            get { return _start_time; }
            set { _start_time = value; }
        }
        private DateTime _end_time;

        public DateTime End_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }
        private string _active_type;

        /// <summary>
        /// Active_type accepts any string, including null, and no setter here validates or converts
        /// its value.
        /// </summary>
        public string Active_type
        {
            get { return _active_type; }
            set { _active_type = value; }
        }
    }
}
