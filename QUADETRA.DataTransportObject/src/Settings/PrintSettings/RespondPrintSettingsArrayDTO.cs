/*
 * Maps the printer list response. The outer "list" holds entries that each pair a CPrinter object
 * with its CPrinterSetting object, so both halves are read from one element. Only DataMember
 * properties cross the wire.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    [DataContract]
    public class RespondPrintSettingsArrayDTO
    {
        [DataMember(Name = "list")]
        public ObservableCollection<RespondPrintSettingsArrayArrayDTO> PrintSettingsList { get; set; }
    }
    [DataContract]
    public class RespondPrintSettingsArrayArrayDTO
    {
        /// <summary>
        /// Either half stays null when the server omits its key, so reads through an entry need a
        /// null check.
        /// </summary>
        [DataMember(Name = "CPrinter")]
        public RespondPrintSettingsArrayCPrinterDTO CPrinter { get; set; }
        [DataMember(Name = "CPrinterSetting")]
        public RespondPrintSettingsArrayCPrinterCPrinterSettingDTO CPrinterSetting { get; set; }
    }
    [DataContract]
    public class RespondPrintSettingsArrayCPrinterDTO
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }
        [DataMember(Name = "ip")]
        public string Ip { get; set; }
        [DataMember(Name = "mark")]
        public string Mark { get; set; }
        /// <summary>
        /// Active is a string, while PrintActive in the setting object is a bool, so the two flags
        /// can't be compared directly.
        /// </summary>
        [DataMember(Name = "active")]
        public string Active { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "brand")]
        public string Brand { get; set; }
        [DataMember(Name = "type")]
        public string Type { get; set; }
        /// <summary>
        /// Id and Times are ints here, whereas the edit response's Id is a string.
        /// </summary>
        [DataMember(Name = "times")]
        public int Times { get; set; }   
    }    
    [DataContract]
    public class RespondPrintSettingsArrayCPrinterCPrinterSettingDTO
    {
        [DataMember(Name = "print_cut_type")]
        public string PrintCutType { get; set; }
        [DataMember(Name = "print_active")]
        public bool PrintActive { get; set; }
      

        /// <summary>
        /// IgnoreDataMember keeps BtnName out of both reading and writing, so it holds only what
        /// local code assigns.
        /// </summary>
        [IgnoreDataMember]
        public string BtnName { get; set; }
    }

}
