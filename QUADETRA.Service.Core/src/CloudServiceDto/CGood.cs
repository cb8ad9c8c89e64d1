/*
 * Plain property bag for a goods record in which every field is a string, including sell_price and
 * is_retail, so callers must parse numeric or flag values themselves.
 */
namespace LorveZo.Service.Core.CloudServiceDto
{
    public class CGood
    {
        public string goods_id { get; set; }
        public string name { get; set; }
        public string sell_price { get; set; }
        public string id { get; set; }
        public string unit_id { get; set; }
        public string retail_unit_id { get; set; }
        public string good_sn { get; set; }
        public string is_retail { get; set; }
        public string category_id { get; set; }
    }
}
