/*
 * Maps a JSON reply about goods into Json.NET-bound classes. ImgResult is the outer envelope with
 * a result flag, a message and a data payload. Data carries a master id and a goods list. GoodInfo
 * groups one item's CGood, category, resource, disabled-state and unit records, plus an image
 * hash. Because ImgResult.Data and Data.GoodsList are typed object, Json.NET fills them with raw
 * JSON tokens, so a caller converts them step by step: first data to Data, then the goods list to
 * GoodInfo objects.
 */
using Newtonsoft.Json;

namespace ElemeLib.Models
{
    public class GoodInfo
    {
        private CGood cGood;
        private CGoodsCategory cGoodsCategory;
        private CGoodsResource cGoodsResource;
        private CGoodsDisabled cGoodsDisabled;
        private CMerchantUnit cMerchantUnit;
        private string imageHash;

        /// <summary>
        /// These JsonProperty names repeat the property names, so the nested records are written
        /// under keys spelled exactly CGood, CGoodsCategory and so on.
        /// </summary>
        [JsonProperty("CGood")]
        public CGood CGood
        {
            get { return cGood; }
            set { cGood = value; }
        }
        [JsonProperty("CGoodsCategory")]
        public CGoodsCategory CGoodsCategory
        {
            get { return cGoodsCategory; }
            set { cGoodsCategory = value; }
        }
        [JsonProperty("CGoodsResource")]
        public CGoodsResource CGoodsResource
        {
            get { return cGoodsResource; }
            set { cGoodsResource = value; }
        }
        [JsonProperty("CGoodsDisabled")]
        public CGoodsDisabled CGoodsDisabled
        {
            get { return cGoodsDisabled; }
            set { cGoodsDisabled = value; }
        }
        [JsonProperty("CMerchantUnit")]
        public CMerchantUnit CMerchantUnit
        {
            get { return cMerchantUnit; }
            set { cMerchantUnit = value; }
        }
        /// <summary>
        /// ImageHash has no JsonProperty, so it is written under its property name ImageHash.
        /// </summary>
        public string ImageHash
        {
            get { return imageHash; }
            set { imageHash = value; }
        }
    
    }
    public class Data
    {
        private string masterId;
        /// <summary>
        /// GoodsList is typed object as well, so a JSON array or object is kept untouched until a
        /// caller converts it.
        /// </summary>
        private object goodsList;

        [JsonProperty("master_id")]
        public string MasterId
        {
            get { return masterId; }
            set { masterId = value; }
        }
        [JsonProperty("goods_list")]
        public object GoodsList
        {
            get { return goodsList; }
            set { goodsList = value; }
        }
    }
    public class ImgResult
    {
        /// <summary>
        /// Data is typed object, so after Json.NET deserialization it holds a JObject, JArray or
        /// plain value rather than a Data instance. It must be converted, for example with
        /// ToObject, before use.
        /// </summary>
        private object data;
        private string msg;
        private bool result;

        [JsonProperty("data")]
        public object Data
        {
            get { return data; }
            set { data = value; }
        }
        [JsonProperty("msg")]
        public string Msg
        {
            get { return msg; }
            set { msg = value; }
        }
        [JsonProperty("result")]
        public bool Result
        {
            get { return result; }
            set { result = value; }
        }
    }
    public class CGood
    {
        private string id;
        private string categoryId;
        private string name;
        /// <summary>
        /// SellPrice, Total and RetailTotal arrive as strings, so arithmetic needs an explicit
        /// parse; a value like "12.50" stays text until then.
        /// </summary>
        private string sellPrice;
        /// <summary>
        /// IsRetail and JoinStore are non-nullable bools, so a JSON null for either makes Json.NET
        /// throw during deserialization instead of yielding false.
        /// </summary>
        private bool isRetail;
        private string total;
        private bool joinStore;
        private string isRecommend;
        private string goodsType;
        private string retailTotal;
        [JsonProperty("id")]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        [JsonProperty("category_id")]
        public string CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }
        [JsonProperty("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        [JsonProperty("sell_price")]
        public string SellPrice
        {
            get { return sellPrice; }
            set { sellPrice = value; }
        }
        [JsonProperty("is_retail")]
        public bool IsRetail
        {
            get { return isRetail; }
            set { isRetail = value; }
        }
        [JsonProperty("total")]
        public string Total
        {
            get { return total; }
            set { total = value; }
        }
        [JsonProperty("join_store")]
        public bool JoinStore
        {
            get { return joinStore; }
            set { joinStore = value; }
        }
        [JsonProperty("is_recommend")]
        public string IsRecommend
        {
            get { return isRecommend; }
            set { isRecommend = value; }
        }
        [JsonProperty("goods_type")]
        public string GoodsType
        {
            get { return goodsType; }
            set { goodsType = value; }
        }
        [JsonProperty("retail_total")]
        public string RetailTotal
        {
            get { return retailTotal; }
            set { retailTotal = value; }
        }
    }
    public class CGoodsCategory
    {
        private string id;
        private string name;
        [JsonProperty("id")]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        [JsonProperty("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
    public class CGoodsResource
    {
        private string url;
        [JsonProperty("url")]
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
    }
    public class CGoodsDisabled
    {
        /// <summary>
        /// Id and IsDone are typed object, so they accept any JSON shape: string, number or null.
        /// State is an int, and a missing key leaves it at 0.
        /// </summary>
        private object id;
        private object isDone;
        private int state;
        [JsonProperty("id")]
        public object Id
        {
            get { return id; }
            set { id = value; }
        }
        [JsonProperty("is_done")]
        public object IsDone
        {
            get { return isDone; }
            set { isDone = value; }
        }
        [JsonProperty("state")]
        public int State
        {
            get { return state; }
            set { state = value; }
        }
    }
    public class CMerchantUnit
    {
        private string name;
        [JsonProperty("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }

}
