/*
 * Request body whose properties are each tagged with SerializerJosn under a snake_case key.
 * RequestModifyCookroomPrintDTO reuses this whole type as its ModifyValue, so any change here
 * alters both the add and the modify requests.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    public class RequestAddNewCookroomPrintDTO
    {
        [SerializerJosn("ip", true)]
        public string IP { get; set; }
        [SerializerJosn("mark", true)]
        public string Mark { get; set; }
        [SerializerJosn("print_cut_type", true)]
        public string PrintCutType { get;  set; }

        /// <summary>
        /// PrintRange, PrintArea, Cate and Goods are single strings here, but
        /// RespondPrintSettingsForModifyCookroomPrintInfoDTO returns range, area, cate and goods as
        /// lists, so those lists have to be turned into strings before they are sent back.
        /// </summary>
        [SerializerJosn("print_range", true)]
        public string PrintRange { get;  set; }

        [SerializerJosn("print_area", true)]
        public string PrintArea { get;  set; }
        [SerializerJosn("print_goods_type", true)]
        public string PrintGoodsType { get;  set; }
        [SerializerJosn("cate", true)]
        public string Cate { get;  set; }
        [SerializerJosn("goods", true)]
        public string Goods { get;  set; }
        [SerializerJosn("name", true)]
        public string Name { get; set; }
        [SerializerJosn("times", true)]
        public int Times { get; set; }
        [SerializerJosn("type", true)]
        public string Type { get; set; }
        [SerializerJosn("brand", true)]
        public string Brand { get; set; }
        /// <summary>
        /// Paper height and width travel as strings under paper_height and paper_width, the same
        /// string form the response types use.
        /// </summary>
        [SerializerJosn("paper_height", true)]
        public string Height { get; set; }
        [SerializerJosn("paper_width", true)]
        public string Width { get; set; }
        [SerializerJosn("is_print_code", true)]
        public string IsPrintCode { get; set; }
        /// <summary>
        /// IsPrintLabel is an int here but a byte in the edit response, so only 0 to 255 fits both.
        /// </summary>
        [SerializerJosn("is_print_label", true)]
        public int IsPrintLabel { get; set; }
    }
}
