/*
 * Holds the option lists the server returns for printer settings, plus fields the UI fills itself.
 * DataMember properties are read from snake_case keys, and every IgnoreDataMember property is
 * skipped by the serializer and holds only local values. Some lists are ObservableCollection,
 * which raises change notices on add or remove, while the others are plain List. The class itself
 * raises no property-change notices, so replacing a list or flag signals nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    [DataContract]
    public class RespondPrintSettingsDTO
    {
        [DataMember(Name = "print_cut_type")]
        public ObservableCollection<SettingsCommDTO> PrintCutType { get; set; }
        [DataMember(Name = "print_range")]
        public List<SettingsCommDTO> PrintRange { get; set; }
        [DataMember(Name = "print_area")]
        public ObservableCollection<RespondPrintSettingsPrintAreaDTO> PrintArea { get; set; }
        [DataMember(Name = "print_goods_type")]
        public List<SettingsCommDTO> PrintGoodsType { get; set; }
        [DataMember(Name = "cata")]
        public ObservableCollection<RespondPrintSettingsCataDTO> Cata { get; set; }
        [DataMember(Name = "goods")]
        public List<RespondPrintSettingsGoodDTO> Goods { get; set; }
        [DataMember(Name = "brand_arr")]
        public List<PrinterBrand> PrinterBrands { get; set; }
        [DataMember(Name = "paper_height")]
        public string Height { get; set; }
        [DataMember(Name = "paper_width")]
        public string Width { get; set; }
        /// <summary>
        /// Nothing here keeps PrintCutTypeForUI in step with PrintCutType; each is filled
        /// separately.
        /// </summary>
        [IgnoreDataMember]
        public List<string> PrintCutTypeForUI { get; set; }
        [IgnoreDataMember]
        public string UiIP { get; set; }
        [IgnoreDataMember]
        public string UiMark { get; set; }
        [IgnoreDataMember]
        public string UiCutType { get; set; }
        [IgnoreDataMember]
        public bool SelectSeatOrder { get; set; }
        [IgnoreDataMember]
        public bool SelectTakeAway { get; set; }
        [IgnoreDataMember]
        public bool SelectSnack { get; set; }
        [IgnoreDataMember]
        public string Name { get; set; }
        /// <summary>
        /// The pattern admits only digit strings with at least one non-zero digit. Times 3 becomes
        /// "3" and passes, 0 becomes "0" and fails, and -1 fails on the sign. The check runs only
        /// when validation is invoked.
        /// </summary>
        [RegularExpression("^[0-9]*[1-9][0-9]*$", ErrorMessage = "请输入数字")]
        [IgnoreDataMember]
        public int Times { get; set; }
        [IgnoreDataMember]
        public string Type { get; set; }
    }
}
