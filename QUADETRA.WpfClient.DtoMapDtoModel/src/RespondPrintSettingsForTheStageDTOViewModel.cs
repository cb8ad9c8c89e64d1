/*
 * Holds the data for the front-stage printer settings: observable lists of paper widths, print
 * ranges and printer brands, plus a PrinterName, a selected-range string and a Times count. The
 * constructor fills all three lists with empty collections, so bindings see empty lists rather
 * than null. Setters raise a change event named after the property.
 */
using System;
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
    public class RespondPrintSettingsForTheStageDTOViewModel : NotifyObject
    {
        public RespondPrintSettingsForTheStageDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();
            this.paperwidth = new ObservableCollection<RespondPrintSettingsForTheStagePaperWidthDTOViewModel>();
            this.range = new ObservableCollection<RespondPrintSettingsForTheStageRangeDTOViewModel>();
            // PrinterBrands holds the same item type as Range, so each brand entry carries Alias,
            // Name and IsSelect just like a range entry.
            this.printerbrands = new ObservableCollection<RespondPrintSettingsForTheStageRangeDTOViewModel>();
        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        private ObservableCollection<RespondPrintSettingsForTheStagePaperWidthDTOViewModel> paperwidth;
        public ObservableCollection<RespondPrintSettingsForTheStagePaperWidthDTOViewModel> PaperWidth
        {
            get { return this.paperwidth; }
            set { this.paperwidth = value; RaisePropertyChangedEvent("PaperWidth"); }
        }
        private ObservableCollection<RespondPrintSettingsForTheStageRangeDTOViewModel> range;
        public ObservableCollection<RespondPrintSettingsForTheStageRangeDTOViewModel> Range
        {
            get { return this.range; }
            set { this.range = value; RaisePropertyChangedEvent("Range"); }
        }
        private ObservableCollection<RespondPrintSettingsForTheStageRangeDTOViewModel> printerbrands;
        public ObservableCollection<RespondPrintSettingsForTheStageRangeDTOViewModel> PrinterBrands
        {
            get { return this.printerbrands; }
            set { this.printerbrands = value; RaisePropertyChangedEvent("PrinterBrands"); }
        }
        private string printername;
        public string PrinterName
        {
            get { return this.printername; }
            set { this.printername = value; RaisePropertyChangedEvent("PrinterName"); }
        }
        /// <summary>
        /// UISelectRange is a separate string. Selecting an item in Range does not update it here,
        /// and setting it does not change any IsSelect flag.
        /// </summary>
        private string uiselectrange;
        public string UISelectRange
        {
            get { return this.uiselectrange; }
            set { this.uiselectrange = value; RaisePropertyChangedEvent("UISelectRange"); }
        }
        /// <summary>
        /// Times defaults to 0, and the setter stores any int without a range check.
        /// </summary>
        private int times;
        public int Times
        {
            get { return this.times; }
            set { this.times = value; RaisePropertyChangedEvent("Times"); }
        }
    }
}
