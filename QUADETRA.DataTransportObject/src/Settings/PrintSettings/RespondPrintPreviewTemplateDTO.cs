/*
 * Receives one template string from the "template" key; it is null when the key is absent.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    [DataContract]
    public class RespondPrintPreviewTemplateDTO
    {
        [DataMember(Name = "template")]
        public string Template { get; set; }

    }
}
