/*
 * Collects what a print-settings view works with. It holds option lists for cut type, range, goods
 * type, print areas, categories, goods and printer brands. It also holds scalar fields for size,
 * address, mark, selections, name, times and type. The constructor fills six of the eight
 * collection fields with empty collections so they can be enumerated at once; PrinterBrands and
 * PrintCutTypeForUI stay null until assigned. Each setter stores the value and calls
 * RaisePropertyChangedEvent with the property's name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondPrintSettingsDTOViewModel : NotifyObject
    {
        private object viewtag;
        /// <summary>
        /// PrintCutType, PrintArea and Cata are ObservableCollection fields, so Add or Remove on
        /// them raises collection-change events without going through the setter.
        /// </summary>
        private ObservableCollection<SettingsCommDTOViewModel> printcuttype;
        /// <summary>
        /// PrintRange, PrintGoodsType and Goods are plain List fields. Adding items to them raises
        /// nothing; only assigning a new list through the property calls RaisePropertyChangedEvent.
        /// </summary>
        private List<SettingsCommDTOViewModel> printrange;
        private ObservableCollection<RespondPrintSettingsPrintAreaDTOViewModel> printarea;
        private List<SettingsCommDTOViewModel> printgoodstype;
        private ObservableCollection<RespondPrintSettingsCataDTOViewModel> cata;
        private List<RespondPrintSettingsGoodDTOViewModel> goods;
        /// <summary>
        /// Holds PrinterBrand objects as they are, not view-model wrappers. It is not created in
        /// the constructor, so it reads null until assigned.
        /// </summary>
        private List<LorveZo.DataTransportObject.Settings.PrintSettings.PrinterBrand> printerbrands;
        /// <summary>
        /// Height and Width are held as text; no number parsing or range check happens here.
        /// </summary>
        private string height;
        private string width;
        /// <summary>
        /// A list of strings kept alongside PrintCutType; no code here fills it from PrintCutType
        /// or keeps the two in step.
        /// </summary>
        private List<string> printcuttypeforui;
        /// <summary>
        /// UiIP is free text; the class does not check it against any address format.
        /// </summary>
        private string uiip;
        private string uimark;
        private string uicuttype;
        /// <summary>
        /// The three Select flags are independent booleans; setting one does not clear the others.
        /// </summary>
        private bool selectseatorder;
        private bool selecttakeaway;
        private bool selectsnack;
        private string name;
        private int times;
        private string type;
        public object ViewTag
        {
            get
            {
                return viewtag;
            }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        public RespondPrintSettingsDTOViewModel()
        {
            // ViewTag goes through its property and so raises its event; the collections are
            // written to fields directly and raise none.
            ViewTag = new DynamicViewModel();
            printcuttype = new ObservableCollection<SettingsCommDTOViewModel>();
            printrange = new List<SettingsCommDTOViewModel>();
            printarea = new ObservableCollection<RespondPrintSettingsPrintAreaDTOViewModel>();
            printgoodstype = new List<SettingsCommDTOViewModel>();
            cata = new ObservableCollection<RespondPrintSettingsCataDTOViewModel>();
            goods = new List<RespondPrintSettingsGoodDTOViewModel>();
        }

        public ObservableCollection<SettingsCommDTOViewModel> PrintCutType
        {
            get
            {
                return printcuttype;
            }
            set
            {
                printcuttype = value;
                // Replacing the collection detaches this object from the old instance; later edits
                // to the old collection are not seen here.
                RaisePropertyChangedEvent("PrintCutType");
            }
        }

        public List<SettingsCommDTOViewModel> PrintRange
        {
            get
            {
                return printrange;
            }
            set
            {
                printrange = value;
                RaisePropertyChangedEvent("PrintRange");
            }
        }

        public ObservableCollection<RespondPrintSettingsPrintAreaDTOViewModel> PrintArea
        {
            get
            {
                return printarea;
            }
            set
            {
                printarea = value;
                RaisePropertyChangedEvent("PrintArea");
            }
        }

        public List<SettingsCommDTOViewModel> PrintGoodsType
        {
            get
            {
                return printgoodstype;
            }
            set
            {
                printgoodstype = value;
                RaisePropertyChangedEvent("PrintGoodsType");
            }
        }

        public ObservableCollection<RespondPrintSettingsCataDTOViewModel> Cata
        {
            get
            {
                return cata;
            }
            set
            {
                cata = value;
                RaisePropertyChangedEvent("Cata");
            }
        }

        public List<RespondPrintSettingsGoodDTOViewModel> Goods
        {
            get
            {
                return goods;
            }
            set
            {
                goods = value;
                RaisePropertyChangedEvent("Goods");
            }
        }

        public List<LorveZo.DataTransportObject.Settings.PrintSettings.PrinterBrand> PrinterBrands
        {
            get
            {
                return printerbrands;
            }
            set
            {
                printerbrands = value;
                RaisePropertyChangedEvent("PrinterBrands");
            }
        }

        public string Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
                RaisePropertyChangedEvent("Height");
            }
        }

        public string Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
                RaisePropertyChangedEvent("Width");
            }
        }

        public List<string> PrintCutTypeForUI
        {
            get
            {
                return printcuttypeforui;
            }
            set
            {
                printcuttypeforui = value;
                RaisePropertyChangedEvent("PrintCutTypeForUI");
            }
        }

        public string UiIP
        {
            get
            {
                return uiip;
            }
            set
            {
                uiip = value;
                RaisePropertyChangedEvent("UiIP");
            }
        }

        public string UiMark
        {
            get
            {
                return uimark;
            }
            set
            {
                uimark = value;
                RaisePropertyChangedEvent("UiMark");
            }
        }

        /// <summary>
        /// UiCutType is a single string and is not matched against the entries of PrintCutType
        /// here.
        /// </summary>
        public string UiCutType
        {
            get
            {
                return uicuttype;
            }
            set
            {
                uicuttype = value;
                RaisePropertyChangedEvent("UiCutType");
            }
        }

        public bool SelectSeatOrder
        {
            get
            {
                return selectseatorder;
            }
            set
            {
                selectseatorder = value;
                RaisePropertyChangedEvent("SelectSeatOrder");
            }
        }

        public bool SelectTakeAway
        {
            get
            {
                return selecttakeaway;
            }
            set
            {
                selecttakeaway = value;
                RaisePropertyChangedEvent("SelectTakeAway");
            }
        }

        public bool SelectSnack
        {
            get
            {
                return selectsnack;
            }
            set
            {
                selectsnack = value;
                RaisePropertyChangedEvent("SelectSnack");
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                RaisePropertyChangedEvent("Name");
            }
        }

        /// <summary>
        /// The pattern accepts only runs of digits that contain at least one non-zero digit.
        /// RegularExpressionAttribute matches the value's string form: 3 ("3") and 10 ("10") pass,
        /// while 0 ("0") and -2 ("-2", with its minus sign) fail. The setter does not check it; it
        /// takes effect only where data-annotation validation is run.
        /// </summary>
        [RegularExpression("^[0-9]*[1-9][0-9]*$",ErrorMessage="请输入数字")]
        public int Times
        {
            get
            {
                return times;
            }
            set
            {
                // Any int, including 0 or a negative, is stored and announced; rejecting it
                // depends on that validation.
                times = value;
                RaisePropertyChangedEvent("Times");
            }
        }

        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                // Type is free text; nothing here limits it to a set of values.
                type = value;
                RaisePropertyChangedEvent("Type");
            }
        }
    }
}
