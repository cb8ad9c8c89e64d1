/*
 * Represents one goods line of an order as bindable string properties covering IDs, quantities,
 * prices, flags, weight and a goods type. Every value, including counts, prices and yes/no flags,
 * is stored as a string exactly as assigned, with no parsing, range check or link between fields.
 * Each setter writes its field and then calls RaisePropertyChangedEvent with the property's name.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// 订单货品数据[订单状态]
    /// </summary>
    public class RespondOrderDTOViewModel : NotifyObject
    {
        /// <summary>
        /// 显示标致
        /// </summary>
        private object viewtag;
        public object ViewTag
        {
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
            get { return viewtag; }
        }

        public RespondOrderDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }
        /// <summary>
        /// OBJECTID
        /// </summary>
        private string id;
        public string Id
        {
            set
            {
                id = value;
                RaisePropertyChangedEvent("Id");
            }
            get { return id; }
        }
        /// <summary>
        /// 货品ID
        /// </summary>
        private string goodsid;
        public string GoodsId
        {
            set
            {
                goodsid = value;
                RaisePropertyChangedEvent("GoodsId");
            }
            get { return goodsid; }
        }
        /// <summary>
        /// 订货数量
        /// </summary>
        private string number;
        /// <summary>
        /// Number is text, so a caller must parse it before arithmetic; adding "2" and "3" as
        /// strings gives "23", not 5.
        /// </summary>
        public string Number
        {
            set
            {
                number = value;
                RaisePropertyChangedEvent("Number");
            }
            get { return number; }
        }
        /// <summary>
        /// 实际销售价
        /// </summary>
        private string price;
        /// <summary>
        /// Price and Retail_price are separate fields, and setting one never updates the other. A
        /// line shows a sale price of "80" next to a retail price of "100" only because both were
        /// assigned.
        /// </summary>
        public string Price
        {
            set
            {
                price = value;
                RaisePropertyChangedEvent("Price");
            }
            get { return price; }
        }
        /// <summary>
        /// 类别ID
        /// </summary>
        private string kindsid;
        public string KindsId
        {
            set
            {
                kindsid = value;
                RaisePropertyChangedEvent("KindsId");
            }
            get { return kindsid; }
        }
        /// <summary>
        /// 是否厂家包赔 0:否 , 1:是
        /// </summary>
        private string is_huacai;
        /// <summary>
        /// The flag is the string "0" or "1", so a check such as == "1" is needed, and any other
        /// text is stored without complaint.
        /// </summary>
        public string Is_huacai
        {
            set
            {
                is_huacai = value;
                RaisePropertyChangedEvent("Is_huacai");
            }
            get { return is_huacai; }
        }
        /// <summary>
        /// 是否赠送 0不赠送 1赠送
        /// </summary>
        private string isgive;
        /// <summary>
        /// This follows the same string-flag rule as Is_huacai: "1" means given and "0" means not,
        /// and nothing stops other values.
        /// </summary>
        public string IsGive
        {
            set
            {
                isgive = value;
                RaisePropertyChangedEvent("IsGive");
            }
            get { return isgive; }
        }
        /// <summary>
        /// 活动ID
        /// </summary>
        private string event_id;
        public string Event_id
        {
            set
            {
                event_id = value;
                RaisePropertyChangedEvent("Event_id");
            }
            get { return event_id; }
        }
        /// <summary>
        /// 已零售数量
        /// </summary>
        private string retailnumber;
        /// <summary>
        /// RetailNumber is independent of Number, and nothing here keeps it at or below the ordered
        /// quantity.
        /// </summary>
        public string RetailNumber
        {
            set
            {
                retailnumber = value;
                RaisePropertyChangedEvent("RetailNumber");
            }
            get { return retailnumber; }
        }
        /// <summary>
        /// 实际零售价,可能来源：1、货品基本零售价或2、货品特价折扣价
        /// </summary>
        private string retail_price;
        /// <summary>
        /// Whichever of the two sources supplies it, only the resulting string is kept; which one
        /// applied is not recorded here.
        /// </summary>
        public string Retail_price
        {
            set
            {
                retail_price = value;
                RaisePropertyChangedEvent("Retail_price");
            }
            get { return retail_price; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        private string mark;
        public string Mark
        {
            set
            {
                mark = value;
                RaisePropertyChangedEvent("Mark");
            }
            get { return mark; }
        }
        /// <summary>
        /// 重量
        /// </summary>
        private string weight;
        /// <summary>
        /// Weight carries no unit, so parsing and unit handling lie with the caller.
        /// </summary>
        public string Weight
        {
            set
            {
                weight = value;
                RaisePropertyChangedEvent("Weight");
            }
            get { return weight; }
        }
        /// <summary>
        /// 0 定金 1 普通商品
        /// </summary>
        private string goods_type;
        /// <summary>
        /// The codes are the strings "0" and "1". A new instance reads null, which matches neither.
        /// </summary>
        public string Goods_type
        {
            set
            {
                goods_type = value;
                RaisePropertyChangedEvent("Goods_type");
            }
            get { return goods_type; }
        }
        
    }
}
