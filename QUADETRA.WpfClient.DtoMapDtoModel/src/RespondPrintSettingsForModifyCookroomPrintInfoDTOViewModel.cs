/*
 * Holds the editable print configuration of one cookroom printer: identity and address strings,
 * cut, goods and label options, a Times count, paper Height and Width, the selected Cate and Goods
 * lists and the available PrinterBrands. Every setter stores its value and then raises a change
 * event carrying the property name. The constructor creates ViewTag and empty Cate and Goods
 * lists. PrintRange, PrintArea and PrinterBrands start null, so code that reads those three must
 * handle null until a caller assigns them.
 */
using System;
using System.Collections.Generic;
using LorveZo.DataTransportObject.Settings.PrintSettings;

namespace DtoMapDtoModel
{
    public class RespondPrintSettingsForModifyCookroomPrintInfoDTOViewModel : NotifyObject
    {
        public RespondPrintSettingsForModifyCookroomPrintInfoDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();
            // Cate and Goods are plain List instances, so adding or removing items raises no
            // notification. A bound view sees a change only when a new list is assigned through
            // the property setter.
            this.cate = new List<RespondPrintSettingsForModifyCookroomPrintCateDTOViewModel>();
            this.goods = new List<RespondPrintSettingsForModifyCookroomPrintGoodsDTOViewModel>();
        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        private string id;
        public string Id
        {
            get { return this.id; }
            set { this.id = value; RaisePropertyChangedEvent("Id"); }
        }
        /// <summary>
        /// Ip is kept as a string with no format check, so any text assigned is stored as is.
        /// </summary>
        private string ip;
        public string Ip
        {
            get { return this.ip; }
            set { this.ip = value; RaisePropertyChangedEvent("Ip"); }
        }
        private string mark;
        public string Mark
        {
            get { return this.mark; }
            set { this.mark = value; RaisePropertyChangedEvent("Mark"); }
        }
        private string printcuttype;
        public string PrintCutType
        {
            get { return this.printcuttype; }
            set { this.printcuttype = value; RaisePropertyChangedEvent("PrintCutType"); }
        }
        /// <summary>
        /// PrintRange and PrintArea are lists of raw strings; this class gives their entries no
        /// meaning and does not validate them.
        /// </summary>
        private List<string> printrange;
        public List<string> PrintRange
        {
            get { return this.printrange; }
            set { this.printrange = value; RaisePropertyChangedEvent("PrintRange"); }
        }
        private string printgoodstype;
        public string PrintGoodsType
        {
            get { return this.printgoodstype; }
            set { this.printgoodstype = value; RaisePropertyChangedEvent("PrintGoodsType"); }
        }
        private List<string> printarea;
        public List<string> PrintArea
        {
            get { return this.printarea; }
            set { this.printarea = value; RaisePropertyChangedEvent("PrintArea"); }
        }
        private List<RespondPrintSettingsForModifyCookroomPrintCateDTOViewModel> cate;
        public List<RespondPrintSettingsForModifyCookroomPrintCateDTOViewModel> Cate
        {
            get { return this.cate; }
            set { this.cate = value; RaisePropertyChangedEvent("Cate"); }
        }
        private List<RespondPrintSettingsForModifyCookroomPrintGoodsDTOViewModel> goods;
        public List<RespondPrintSettingsForModifyCookroomPrintGoodsDTOViewModel> Goods
        {
            get { return this.goods; }
            set { this.goods = value; RaisePropertyChangedEvent("Goods"); }
        }
        /// <summary>
        /// Times is an int that defaults to 0, and its setter stores any int, including a negative
        /// one.
        /// </summary>
        private int times;
        public int Times
        {
            get { return this.times; }
            set { this.times = value; RaisePropertyChangedEvent("Times"); }
        }
        private string name;
        public string Name
        {
            get { return this.name; }
            set { this.name = value; RaisePropertyChangedEvent("Name"); }
        }
        private string type;
        public string Type
        {
            get { return this.type; }
            set { this.type = value; RaisePropertyChangedEvent("Type"); }
        }
        private string brand;
        public string Brand
        {
            get { return this.brand; }
            set { this.brand = value; RaisePropertyChangedEvent("Brand"); }
        }
        /// <summary>
        /// Height and Width are strings, so no numeric range or unit is enforced; callers
        /// converting them must handle text that isn't a number.
        /// </summary>
        private string height;
        public string Height
        {
            get { return this.height; }
            set { this.height = value; RaisePropertyChangedEvent("Height"); }
        }
        private string width;
        public string Width
        {
            get { return this.width; }
            set { this.width = value; RaisePropertyChangedEvent("Width"); }
        }
        /// <summary>
        /// IsPrintCode is a string while IsPrintLabel is a byte, so these two flags are set and
        /// compared using different types.
        /// </summary>
        private string isprintcode;
        public string IsPrintCode
        {
            get { return this.isprintcode; }
            set { this.isprintcode = value; RaisePropertyChangedEvent("IsPrintCode"); }
        }
        private byte isprintlabel;
        public byte IsPrintLabel
        {
            get { return this.isprintlabel; }
            set { this.isprintlabel = value; RaisePropertyChangedEvent("IsPrintLabel"); }
        }
        private List<PrinterBrand> printerbrands;
        public List<PrinterBrand> PrinterBrands
        {
            get { return this.printerbrands; }
            set { this.printerbrands = value; RaisePropertyChangedEvent("PrinterBrands"); }
        }
    }
}
