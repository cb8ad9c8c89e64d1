/*
 * A goods item with DataField-keyed fields, a normalised selling price and display sizes read from
 * configuration on each access. It also has a notifying quantity and a GoodsAttri holder. GoodsNum
 * is the only property that raises a change event.
 */
using DtoMapDtoModel;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;

namespace LorveZo.SqlServiceHelper.Model
{
    public class GoodsModel : NotifyObject
    {
       
        public GoodsModel()
        {
            // Each new instance gets its own GoodsAttri with all three counts at -1, so GoodsAttri
            // is non-null unless it is later replaced with null.
            GoodsAttri = new GoodsAttri { KindCount = -1, RemarkCount = -1, ComponentCount = -1 };
        }

        [DataField("id")]
        public int Id { get; set; }

        [DataField("name")]
        public string Name { get; set; }

        [DataField("category_id")]
        public int CategoryId { get; set; }

        [DataField("category_name")]
        public string CategoryName { get; set; }

        [DataField("kitchen_sort")]
        public int KitchenSort { get; set; }

        [DataField("total")]
        public string Total { get; set; }

        [DataField("cost")]
        public string Cost { get; set; }

        private string _sellPrice;

     

        [DataField("sell_price")]
        public string SellPrice
        {
            get { return _sellPrice; }
            // Parses the value, formats it to two decimals, then strips ".00". So "12" becomes
            // "12.00" and then "12", while "12.5" becomes "12.50" and stays that way. float.Parse
            // throws on null or non-numeric text. Both steps use the current culture, so the strip
            // only matches where the decimal separator is a dot.
            set { _sellPrice = float.Parse(value).ToString("F2").Replace(".00",string.Empty); }
        }

        [DataField("unit")]
        public string Unit { get; set; }

        [DataField("good_sn")]
        public string GoodSn { get; set; }

        private bool joinStore;
        /// <summary>
        /// 是否参与库存统计
        /// </summary>
        [DataField("join_store")]
        public bool JoinStore
        {
            get { return joinStore; }
            set { joinStore = value; }
        }

        [DataField("pynumber")]
        public string Pynumber { get; set; }

        [DataField("good_sort")]
        public string GoodSort { get; set; }

        [DataField("detail")]
        public string Detail { get; set; }

        [DataField("goods_type")]
        public string Goods_type { get; set; }

        /// <summary>
        /// 会员价类型
        /// </summary>
        [DataField("member_price_type")]
        public string MemberPriceType { get; set; }

        /// <summary>
        /// 是否包含时价
        /// </summary>
        [DataField("has_disabled")]
        public bool HasDisabled { get; set; }

        /// <summary>
        /// 是否是套餐
        /// </summary>
        [DataField("has_component")]
        public bool HasComponent { get; set; }

        /// <summary>
        /// 是否临时菜
        /// </summary>
        [DataField("is_temp_goods")]
        public bool IsTempDish { get; set; }

        /// <summary>
        /// 套餐是否需要选择
        /// </summary>
        [DataField("is_component_choose")]
        public bool IsComponentChoose { get; set; }

        public int IconHeight
        {
            // Read from ConfigManager on every get with no caching. No change event is raised, so
            // a later configuration change shows only when the getter is read again.
            get { return ConfigManager.Instance.Config.GoodsSize.IconHeight; }
        }

        /// <summary>
        /// 图标的宽度
        /// </summary>
        public int IconWidth
        {
            get { return ConfigManager.Instance.Config.GoodsSize.IconWidth; }
        }

        /// <summary>
        /// 字体大小
        /// </summary>
        public int IconFontSize
        {
            get { return ConfigManager.Instance.Config.GoodsSize.IconFontSize; }
        }

        private int _goodsNum;
        public int GoodsNum
        {
            get
            {
                return _goodsNum;
            }
            set
            {
                _goodsNum = value;
                // Raises the event on every set, even for an unchanged value.
                RaisePropertyChangedEvent("GoodsNum");
            }
        }

        public GoodsAttri GoodsAttri { get; set; }
    }

    /// <summary>
    /// A plain holder of three counts with no change notification. GoodsModel sets each count to -1
    /// when it creates one.
    /// </summary>
    public class GoodsAttri
    {
        /// <summary>
        /// 起选数量
        /// </summary>
        public int KindCount { get; set; }
        /// <summary>
        /// 起选备注数量
        /// </summary>
        public int RemarkCount { get; set; }

        /// <summary>
        /// 起选套餐数量
        /// </summary>
        public int ComponentCount { get; set; }

    }
}
