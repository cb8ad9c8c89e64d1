/*
 * Describes a queued job: job type, data, group and reference strings, creation, not-before, fetch
 * and completion times, progress, failure count and message, and worker key.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class QueuedTasksCondDto: PageCondDto
    {
        #region 字段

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
        /// These DateTime members are not nullable, so an unset time reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        [DataMember]
        public DateTime Created { get; set; }

        [DataMember]
        public DateTime Notbefore { get; set; }

        [DataMember]
        public DateTime Fetched { get; set; }

        /// <summary>
        /// Progress is a float, the only floating-point member here.
        /// </summary>
        [DataMember]
        public float Progress { get; set; }

        [DataMember]
        public DateTime Completed { get; set; }

        [DataMember]
        public int Failed { get; set; }

        [DataMember]
        public string FailureMessage { get; set; }

        [DataMember]
        public string Workerkey { get; set; }
        
        #endregion
    }
}
