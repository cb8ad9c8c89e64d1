/*
 * Pairs one order-line item (COrderGoodsItems) with a goods record (CGoods). The constructor
 * creates both, so bindings that reach into either start on a non-null object.
 */
namespace DtoMapDtoModel
{
    public class COrderGoodsDTOViewModel : NotifyObject
    {
        private object viewtag;

        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; this.RaisePropertyChangedEvent("ViewTag"); }
        }
        public COrderGoodsDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            this.cordergoodsitems = new COrderGoodsItemDTOViewModel();
            this.cgoods = new CGoodsDTOViewModel();
        }
        private COrderGoodsItemDTOViewModel cordergoodsitems;

        /// <summary>
        /// Replacing the whole item raises a notification for COrderGoodsItems, while changes made
        /// inside the item are announced by the item itself, not by this class.
        /// </summary>
        public COrderGoodsItemDTOViewModel COrderGoodsItems
        {
            get { return this.cordergoodsitems; }
            set { this.cordergoodsitems = value; this.RaisePropertyChangedEvent("COrderGoodsItems"); }
        }
        private CGoodsDTOViewModel cgoods;

        public CGoodsDTOViewModel CGoods
        {
            get { return this.cgoods; }
            set { this.cgoods = value; this.RaisePropertyChangedEvent("CGoods"); }
        }
    }
}
