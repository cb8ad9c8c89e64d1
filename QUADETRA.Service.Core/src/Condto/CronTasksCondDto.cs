/*
 * Data contract deriving from PageCondDto that describes a job with a type, a title, a data
 * payload, four DateTime stamps (Created, Notbefore, Fetched, Completed), a failure count and
 * message, a worker key, an interval and a status.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class CronTasksCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Jobtype { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Data { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public DateTime Created { get; set; }
        /// <summary>
        /// The DateTime members are non-nullable, so a stamp that was never set deserializes as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime Notbefore { get; set; }
        [DataMember]
        public DateTime Fetched { get; set; }
        [DataMember]
        public DateTime Completed { get; set; }
        [DataMember]
        public int Failed { get; set; }
        [DataMember]
        public string FailureMessage { get; set; }
        [DataMember]
        public string Workerkey { get; set; }
        /// <summary>
        /// Interval and Status are ints, and this class defines no unit or value set for either.
        /// </summary>
        [DataMember]
        public int Interval { get; set; }
        [DataMember]
        public int Status { get; set; }

    }
}
