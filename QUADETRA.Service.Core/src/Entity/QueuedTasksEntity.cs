/*
 * Describes one queued task. It holds a job type, a data string, group and reference strings, four
 * DateTime stamps, a float progress, an int Failed and a worker key. The properties are plain
 * pass-throughs, so the class never moves a task between states. Fetched, Completed and Failed
 * hold only what a caller wrote.
 */
using System;

namespace LorveZo.Service.Core.Entity
{
    public class QueuedTasksEntity
    {
        private int _id;
        private string _jobtype;
        private string _data;
        private string _group;
        private string _reference;
        private DateTime _created;
        /// <summary>
        /// Notbefore is not checked against Created, and any unset DateTime here reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime _notbefore;
        private DateTime _fetched;
        /// <summary>
        /// Progress is a float, so fractional values are kept; no range, such as 0 to 1 or 0 to
        /// 100, is enforced.
        /// </summary>
        private float _progress;
        private DateTime _completed;
        private int _failed;
        private string _failure_message;
        /// <summary>
        /// Workerkey is free text and is not compared to anything here.
        /// </summary>
        private string _workerkey;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string Jobtype
        {
            set { _jobtype = value; }
            get { return _jobtype; }
        }
        public string Data
        {
            set { _data = value; }
            get { return _data; }
        }
        public string Group
        {
            set { _group = value; }
            get { return _group; }
        }
        public string Reference
        {
            set { _reference = value; }
            get { return _reference; }
        }
        public DateTime Created
        {
            set { _created = value; }
            get { return _created; }
        }
        public DateTime Notbefore
        {
            set { _notbefore = value; }
            get { return _notbefore; }
        }
        public DateTime Fetched
        {
            set { _fetched = value; }
            get { return _fetched; }
        }
        public float Progress
        {
            set { _progress = value; }
            get { return _progress; }
        }
        public DateTime Completed
        {
            set { _completed = value; }
            get { return _completed; }
        }
        public int Failed
        {
            set { _failed = value; }
            get { return _failed; }
        }
        public string Failure_message
        {
            set { _failure_message = value; }
            get { return _failure_message; }
        }
        public string Workerkey
        {
            set { _workerkey = value; }
            get { return _workerkey; }
        }
    }
}
