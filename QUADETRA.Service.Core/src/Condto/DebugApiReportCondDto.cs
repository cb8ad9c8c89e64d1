/*
 * Data contract deriving from PageCondDto that stores a URL, a report text and a creation time.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class DebugApiReportCondDto : PageCondDto
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Url { get; set; }
        [DataMember]
        public string Report { get; set; }
        /// <summary>
        /// Created is a non-nullable DateTime, so it reads as DateTime.MinValue when absent.
        /// </summary>
        [DataMember]
        public DateTime Created { get; set; }

    }
}
