/*
 * Maps the stage printer options. Paper widths, ranges and brands arrive as observable
 * collections, and brands use the same element type as ranges.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    [DataContract]
    public class RespondPrintSettingsForTheStageDTO
    {
        [DataMember(Name = "paper_width")]
        public ObservableCollection<RespondPrintSettingsForTheStagePaperWidthDTO> PaperWidth { get; set; }
        [DataMember(Name = "range")]
        public ObservableCollection<RespondPrintSettingsForTheStageRangeDTO> Range { get; set; }
        [DataMember(Name = "brand")]
        public ObservableCollection<RespondPrintSettingsForTheStageRangeDTO> PrinterBrands { get; set; }
        [DataMember(Name = "name")]
        public string PrinterName { get; set; }
        /// <summary>
        /// UISelectRange is skipped by the serializer and holds only what local code assigns; the
        /// save request sends a range as one string.
        /// </summary>
        [IgnoreDataMember]
        public string UISelectRange { get; set; }
        [DataMember(Name = "times")]
        public int Times{get; set; }
    }
}
