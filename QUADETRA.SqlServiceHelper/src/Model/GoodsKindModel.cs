/*
 * A goods kind entry whose text fields carry DataField keys. It adds a current quantity string and
 * a selection flag, and both raise change events.
 */
using DtoMapDtoModel;
using LorveZo.Tool.Common;

namespace LorveZo.SqlServiceHelper.Model
{
    public class GoodsKindModel : NotifyObject
    {
        private string _currentNumber;
        private bool _isSelected;
        public GoodsKindModel()
        {
            // Goes through the setter, so a new instance starts at "0" and raises one change
            // event.
            CurrentNumber = "0";
        }

        [DataField("id")]
        public string Id { get; set; }

        [DataField("sub_code")]
        public string SubCode { get; set; }

        [DataField("price")]
        public string Price { get; set; }

        [DataField("member_price_type")]
        public string MemberPriceType { get; set; }

        [DataField("number")]
        public string Number { get; set; }

        [DataField("attr_name")]
        public string AttrName { get; set; }

        [DataField("goods_id")]
        public string GoodsId { get; set; }

        public string CurrentNumber
        {
            get { return _currentNumber; }
            set
            {
                // Null or empty input becomes "0" and also clears IsSelected. Any other text,
                // numeric or not, is stored as given, so assigning "0" directly keeps the
                // selection.
                if (string.IsNullOrEmpty(value))
                {
                    _currentNumber = "0";
                    IsSelected = false;
                }
                else
                {
                    _currentNumber = value;
                }
                RaisePropertyChangedEvent("CurrentNumber");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChangedEvent("IsSelected");
            }
        }
    }
}
