/*
 * Data contract for a call record that holds a C_call_count_id, answer and reply flags as
 * integers, and a talk length as text.
 */
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    [DataContract]
    public class CallRecordsDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Vcode { get; set; }

        [DataMember]
        public int C_call_count_id { get; set; }

        [DataMember]
        public int Is_answer { get; set; }

        [DataMember]
        public int Is_reply { get; set; }

        /// <summary>
        /// Talk_time_length is a string, so durations need parsing before any arithmetic or
        /// comparison.
        /// </summary>
        [DataMember]
        public string Talk_time_length { get; set; }

        [DataMember]
        public int Created { get; set; }

        [DataMember]
        public int Updated { get; set; }
    }
}
