/*
 * Maps the stored settings of one printer returned for editing, using mostly the same keys the add
 * request sends. Range and area arrive as string lists, and categories and goods as lists of
 * single-field wrapper objects, while the request sends each of these as one string. brand_arr
 * brings the brand options along with the record.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    [DataContract]
    public class RespondPrintSettingsForModifyCookroomPrintInfoDTO
    {
        /// <summary>
        /// Id is a string here but an int in RespondPrintSettingsArrayCPrinterDTO, so matching a
        /// list entry to this record needs a conversion.
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }
        [DataMember(Name = "ip")]
        public string Ip { get; set; }
        [DataMember(Name = "mark")]
        public string Mark { get; set; }
        [DataMember(Name = "print_cut_type")]
        public string PrintCutType { get; set; }
        [DataMember(Name = "print_range")]
        public List<string> PrintRange { get; set; }
        [DataMember(Name = "print_goods_type")]
        public string PrintGoodsType { get; set; }
        [DataMember(Name = "print_area")]
        public List<string> PrintArea { get; set; }
        [DataMember(Name = "cate")]
        public List<RespondPrintSettingsForModifyCookroomPrintCateDTO> Cate { get; set; }
        [DataMember(Name = "goods")]
        public List<RespondPrintSettingsForModifyCookroomPrintGoodsDTO> Goods { get; set; }
        [DataMember(Name = "times")]
        public int Times { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "type")]
        public string Type { get; set; }
        [DataMember(Name = "brand")]
        public string Brand { get; set; }
        [DataMember(Name = "paper_height")]
        public string Height { get; set; }
        [DataMember(Name = "paper_width")]
        public string Width { get; set; }
        [DataMember(Name = "is_print_code")]
        public string IsPrintCode { get; set; }
        /// <summary>
        /// A byte holds only 0 to 255, while the add request sends this flag as an int.
        /// </summary>
        [DataMember(Name = "is_print_label")]
        public byte IsPrintLabel { get; set; }
        /// <summary>
        /// brand_arr also appears in RespondPrintSettingsDTO with the same element type.
        /// </summary>
        [DataMember(Name = "brand_arr")]
        public List<PrinterBrand> PrinterBrands { get; set; }
    }
}
