/*
 * Receives the default template as one string from the "template" key; null when the key is
 * missing.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    [DataContract]
    public class RespondPrintSettingsDefaultTemplateDTO
    {
        [DataMember(Name = "template")]
        public string Template { get; set; }
    }
}
