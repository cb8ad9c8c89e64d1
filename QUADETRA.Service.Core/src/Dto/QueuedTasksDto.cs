/*
 * Describes one queued job as a serializable contract: a Jobtype, a string Data payload, Group and
 * Reference, the Created, Notbefore, Fetched and Completed times, a Progress value, and the
 * Failed, Failure_message and Workerkey fields.
 */
using System;
using System.Runtime.Serialization;


namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class QueuedTasksDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Jobtype { get; set; }
        [DataMember]
        public string Data { get; set; }
        [DataMember]
        public string Group { get; set; }
        [DataMember]
        public string Reference { get; set; }
        /// <summary>
        /// These DateTime members are not nullable, so one that was never set reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime Created { get; set; }
        [DataMember]
        public DateTime Notbefore { get; set; }
        [DataMember]
        public DateTime Fetched { get; set; }
        /// <summary>
        /// Progress is a float, which is precise to about seven significant digits.
        /// </summary>
        [DataMember]
        public float Progress { get; set; }
        [DataMember]
        public DateTime Completed { get; set; }
        [DataMember]
        public int Failed { get; set; }
        [DataMember]
        public string Failure_message { get; set; }
        [DataMember]
        public string Workerkey { get; set; }
    }
}
