/*
 * Describes one goods line of an order as bindable properties. Every setter writes its field and
 * then calls the inherited RaisePropertyChangedEvent with the property's name, with no check for
 * an unchanged value. The constructor sets ViewTag to a new DynamicViewModel, and all other
 * members keep their defaults: null for strings and false for IsGive and Is_Delete. Prices,
 * quantities and weight are strings, so this class does no arithmetic on them and does not tie
 * Total_Price to Price or GoodsNum.
 */
#region

using System.ComponentModel.DataAnnotations;

#endregion

namespace DtoMapDtoModel
{
    public class HallCOrderGoodItemsDTOViewModel : NotifyObject
    {
        #region

        private object viewtag;

        public object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        #endregion

        /// <summary>
        /// ViewTag is assigned through its property, so the change event fires once inside the
        /// constructor.
        /// </summary>
        public HallCOrderGoodItemsDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        private string id;

        private string goodsid;

        private string kindsid;

        /// <summary>
        /// isgive and is_delete are the only bool fields here, and both start false.
        /// </summary>
        private bool isgive;

        private string price;

        private string retailprice;

        private string goodsnum;

        private string retailnumber;

        private string istempchangeprice;

        private string remark;

        private string weight;

        private string goodstype;

        private string reminder_status;

        private string total_price;

        private bool is_delete;

        public string ID
        {
            get { return id; }
            set
            {
                id = value;
                RaisePropertyChangedEvent("ID");
            }
        }

        public string GoodsID
        {
            get { return goodsid; }
            set
            {
                goodsid = value;
                RaisePropertyChangedEvent("GoodsID");
            }
        }

        public string KindsID
        {
            get { return kindsid; }
            set
            {
                kindsid = value;
                RaisePropertyChangedEvent("KindsID");
            }
        }

        public bool IsGive
        {
            get { return isgive; }
            set
            {
                isgive = value;
                RaisePropertyChangedEvent("IsGive");
            }
        }

        /// <summary>
        /// Price and RetailPrice are separate strings; setting one leaves the other and Total_Price
        /// as they were.
        /// </summary>
        public string Price
        {
            get { return price; }
            set
            {
                price = value;
                RaisePropertyChangedEvent("Price");
            }
        }

        public string RetailPrice
        {
            get { return retailprice; }
            set
            {
                retailprice = value; 
                RaisePropertyChangedEvent("RetailPrice");
            }
        }

        /// <summary>
        /// GoodsNum accepts any string, including empty or non-numeric text, because nothing in
        /// this class parses it.
        /// </summary>
        public string GoodsNum
        {
            get { return goodsnum; }
            set
            {
                goodsnum = value;
                RaisePropertyChangedEvent("GoodsNum");
            }
        }

        public string RetailNumber
        {
            get { return retailnumber; }
            set
            {
                retailnumber = value; 
                RaisePropertyChangedEvent("RetailNumber");
            }
        }

        public string IsTempChangePrice
        {
            get { return istempchangeprice; }
            set
            {
                istempchangeprice = value;
                RaisePropertyChangedEvent("IsTempChangePrice"); 
            }
        }

        public string ReMark
        {
            get { return remark; }
            set
            {
                remark = value; 
                RaisePropertyChangedEvent("ReMark");
            }
        }

        public string Weight
        {
            get { return weight; }
            set
            {
                weight = value; 
                RaisePropertyChangedEvent("Weight");
            }
        }

        public string GoodsType
        {
            get { return goodstype; }
            set
            {
                goodstype = value;
                RaisePropertyChangedEvent("GoodsType"); 
            }
        }

        /// <summary>
        /// Reminder_Status, Total_Price and Is_Delete keep the underscore in both the property name
        /// and its event string, so the two must be changed together.
        /// </summary>
        public string Reminder_Status
        {
            get { return reminder_status; }
            set
            {
                reminder_status = value;
                RaisePropertyChangedEvent("Reminder_Status"); 
            }
        }

        public string Total_Price
        {
            get { return total_price; }
            set
            {
                total_price = value;
                RaisePropertyChangedEvent("Total_Price"); 
            }
        }

        /// <summary>
        /// Is_Delete is only stored and reported; setting it true does not remove this item from
        /// any collection that holds it.
        /// </summary>
        public bool Is_Delete
        {
            get { return is_delete; }
            set
            {
                is_delete = value;
                RaisePropertyChangedEvent("Is_Delete"); 
            }
        }
    }
}
