/*
 * Holds the amounts of one non-operating expenditure entry: an overall total, cash and bank
 * figures as hand-over elements, and a separate custom element under the key "custom".
 */
namespace LorveZo.DataTransportObject.HandOver
{
    using System.Runtime.Serialization;

    [DataContract]
    public class RespondHandOverInfoNonoperatingExpendItemDTO
    {
        [DataMember(Name = "total")]
        public RespondHandOverElementDTO Total { get; set; }

        [DataMember(Name = "cash")]
        public RespondHandOverElementDTO Cash { get; set; }

        [DataMember(Name = "bank")]
        public RespondHandOverElementDTO Bank { get; set; }

        [DataMember(Name = "custom")]
        public RespondCustomElementDTO Custom { get; set; }
    }
}
