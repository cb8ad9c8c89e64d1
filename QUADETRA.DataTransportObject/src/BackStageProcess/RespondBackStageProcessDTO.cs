/*
 * Data contract that maps a reply's JSON "status" string onto Status.
 */
using System.Runtime.Serialization;
namespace LorveZo.DataTransportObject.BackStageProcess
{
    [DataContract]
    public class RespondBackStageProcessDTO
    {
        [DataMember(Name = "status")]
        public string Status { get; set; }
    }
}
