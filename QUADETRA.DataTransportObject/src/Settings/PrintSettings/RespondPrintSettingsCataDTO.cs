/*
 * Maps one category row: id, name, sort and display_flg come from the server. IsSelect is excluded
 * by IgnoreDataMember and is false after reading.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    [DataContract]
    public class RespondPrintSettingsCataDTO
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "sort")]
        public int Sort { get; set; }
        [DataMember(Name = "display_flg")]
        public bool DisplayFlg { get; set; }
        [IgnoreDataMember]
        public bool IsSelect { get; set; }
    }
}
