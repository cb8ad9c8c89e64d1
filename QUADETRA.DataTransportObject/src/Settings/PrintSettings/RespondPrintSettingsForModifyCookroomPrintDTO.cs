/*
 * Outer wrapper of the edit response: the printer's details sit under "info" and are null if that
 * key is absent.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    [DataContract]
    public class RespondPrintSettingsForModifyCookroomPrintDTO
    {
        [DataMember(Name = "info")]
        public RespondPrintSettingsForModifyCookroomPrintInfoDTO Info { get; set; }
    }
}
