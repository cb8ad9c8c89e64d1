/*
 * Holds one order line as bindable properties, each setter storing its value and then calling
 * RaisePropertyChangedEvent with the matching property name. Identifiers, prices, counts and
 * weight are all kept as strings, while IsGive and IsTempChangePrice are bools that start false.
 * The string fields start null, and ViewTag starts as a new DynamicViewModel.
 */
namespace DtoMapDtoModel
{
    public class COrderGoodsItemDTOViewModel : NotifyObject
    {
        private object viewtag;

        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; this.RaisePropertyChangedEvent("ViewTag"); }
        }
        public COrderGoodsItemDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }
        private string id;

        public string ID
        {
            get { return this.id; }
            set { this.id = value; this.RaisePropertyChangedEvent("ID"); }
        }
        private string goodsid;

        public string GoodsID
        {
            get { return this.goodsid; }
            set { this.goodsid = value; this.RaisePropertyChangedEvent("GoodsID"); }
        }
        private string kindsid;

        public string KindsID
        {
            get { return this.kindsid; }
            set { this.kindsid = value; this.RaisePropertyChangedEvent("KindsID"); }
        }
        private bool isgive;

        /// <summary>
        /// The setter raises the notification on every assignment, including when the new value
        /// equals the old one.
        /// </summary>
        public bool IsGive
        {
            get { return this.isgive; }
            set { this.isgive = value; this.RaisePropertyChangedEvent("IsGive"); }
        }
        /// <summary>
        /// Price, RetailPrice, GoodsNum, RetailNumber and Weight are text with no parsing or range
        /// check, so any arithmetic on them has to convert first and handle null or non-numeric
        /// input itself.
        /// </summary>
        private string price;

        public string Price
        {
            get { return this.price; }
            set { this.price = value; this.RaisePropertyChangedEvent("Price"); }
        }
        private string retailprice;

        public string RetailPrice
        {
            get { return this.retailprice; }
            set { this.retailprice = value; this.RaisePropertyChangedEvent("RetailPrice"); }
        }
        private string goodsnum;

        public string GoodsNum
        {
            get { return this.goodsnum; }
            set { this.goodsnum = value; this.RaisePropertyChangedEvent("GoodsNum"); }
        }
        private string retailnumber;

        public string RetailNumber
        {
            get { return this.retailnumber; }
            set { this.retailnumber = value; this.RaisePropertyChangedEvent("RetailNumber"); }
        }
        private bool istempchangeprice;

        public bool IsTempChangePrice
        {
            get { return this.istempchangeprice; }
            set { this.istempchangeprice = value; this.RaisePropertyChangedEvent("IsTempChangePrice"); }
        }
        private string remark;

        public string Remark
        {
            get { return this.remark; }
            set { this.remark = value; this.RaisePropertyChangedEvent("Remark"); }
        }
        private string goods_type;

        /// <summary>
        /// The name passed to RaisePropertyChangedEvent keeps the underscore exactly as the
        /// property is spelled, so renaming one means renaming the other.
        /// </summary>
        public string Goods_type
        {
            get { return this.goods_type; }
            set { this.goods_type = value; this.RaisePropertyChangedEvent("Goods_type"); }
        }
        private string weight;

        public string Weight
        {
            get { return this.weight; }
            set { this.weight = value; this.RaisePropertyChangedEvent("Weight"); }
        }
    }
}
