/*
 * Payload for uploading or updating dishes: FoodUpdateFace serializes as an object with a "dishes"
 * array of FoodUpdateModel entries. Each entry carries a dish's full set of fields: box count and
 * box price, category, description, name, external code, shop id, sold-out flag, minimum order
 * count, picture, sort order, price, unit and its spec list. The JsonProperty names set the wire
 * format, so renaming a C# property leaves the JSON keys unchanged.
 */
using System.Collections.Generic;

namespace WpfClient.Modules.MeiDa.Models
{
    using Newtonsoft.Json;

    public class FoodUpdateFace
    {
        /// <summary>
        /// Written under the key "dishes"; each element is one dish to update.
        /// </summary>
        private FoodUpdateModel[] _foodUpdateModels;

        [JsonProperty("dishes")]
        public FoodUpdateModel[] FoodUpdateModels
        {
            get { return _foodUpdateModels; }
            set { _foodUpdateModels = value; }
        }
    }

    public class FoodUpdateModel
    {
        /// <summary>
        /// Box count and box price are floats, so fractional values are allowed and about seven
        /// significant digits are kept.
        /// </summary>
        private float _boxNum;

        [JsonProperty("boxNum")]
        public float BoxNum
        {
            get { return _boxNum; }
            set { _boxNum = value; }
        }


        private float _boxPrice;

        [JsonProperty("boxPrice")]
        public float BoxPrice
        {
            get { return _boxPrice; }
            set { _boxPrice = value; }
        }


        /// <summary>
        /// The dish's category is given by name rather than by id.
        /// </summary>
        private string _categoryName;

        [JsonProperty("categoryName")]
        public string CategoryName
        {
            get { return _categoryName; }
            set { _categoryName = value; }
        }


        private string _description;

        [JsonProperty("description")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }


        private string _dishName;

        [JsonProperty("dishName")]
        public string DishName
        {
            get { return _dishName; }
            set { _dishName = value; }
        }


        /// <summary>
        /// Unlike the camelCase keys around it, this key and "EpoiId" below are written with a
        /// capital first letter, exactly as set in JsonProperty.
        /// </summary>
        private string _eDishCode;
        /// <summary>
        /// 商品编码(英文首字母大写)
        /// </summary>
        [JsonProperty("EDishCode")]
        public string EDishCode
        {
            get { return _eDishCode; }
            set { _eDishCode = value; }
        }


        private string _ePoiId;
        /// <summary>
        /// 门店id
        /// </summary>
        [JsonProperty("EpoiId")]
        public string EpoiId
        {
            get { return _ePoiId; }
            set { _ePoiId = value; }
        }


        /// <summary>
        /// An int rather than a bool, so it is written as 1 or 0 as described above.
        /// </summary>
        private int _isSoldOut;
        /// <summary>
        /// 是否售完; 1:售完  0:未售完 
        /// </summary>
        [JsonProperty("isSoldOut")]
        public int IsSoldOut
        {
            get { return _isSoldOut; }
            set { _isSoldOut = value; }
        }


        /// <summary>
        /// An int with default 0 when not set.
        /// </summary>
        private int _minOrderCount;
        /// <summary>
        /// 起购数量
        /// </summary>
        [JsonProperty("minOrderCount")]
        public int MinOrderCount
        {
            get { return _minOrderCount; }
            set { _minOrderCount = value; }
        }


        private string _picture;

        [JsonProperty("picture")]
        public string Picture
        {
            get { return _picture; }
            set { _picture = value; }
        }

        private int _sequence;
        /// <summary>
        /// 分类排序，门店内唯一
        /// </summary>
        [JsonProperty("sequence")]
        public int Sequence
        {
            get { return _sequence; }
            set { _sequence = value; }
        }

        /// <summary>
        /// A float price: values such as 12.5 are exact, while others keep only about seven
        /// significant digits.
        /// </summary>
        private float _price;

        [JsonProperty("price")]
        public float Price
        {
            get { return _price; }
            set { _price = value; }
        }

        /// <summary>
        /// The unit of sale is sent as free text.
        /// </summary>
        private string _unit;

        [JsonProperty("unit")]
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// The per-spec entries of the dish, sent under "skus".
        /// </summary>
        private IList<FoodUpdateSku> _skus;

        [JsonProperty("skus")]
        public IList<FoodUpdateSku> Skus
        {
            get { return _skus; }
            set { _skus = value; }
        }
    }
}
