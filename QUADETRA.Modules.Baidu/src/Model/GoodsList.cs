/*
 * JSON model for one goods line. Number is its only integer field, and the prices stay as strings.
 * Nested ext data goes into an Ext object.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.Baidu.Model
{
   public class GoodsList
   {
        private string name;
        [JsonProperty("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// An absent number leaves 0.
        /// </summary>
        private int number;
        [JsonProperty("number")]
        public int Number
        {
            get { return number; }
            set { number = value; }
        }
        /// <summary>
        /// None of the price strings are converted, so any comparison or sum needs parsing first,
        /// and an absent key leaves null.
        /// </summary>
        private string orig_price;
        [JsonProperty("orig_price")]
        public string OrigPrice
        {
            get { return orig_price; }
            set { orig_price = value; }
        }
        private string shop_price;
        [JsonProperty("shop_price")]
        public string ShopPrice
        {
            get { return shop_price; }
            set { shop_price = value; }
        }
        private string orig_unit_price;
        [JsonProperty("orig_unit_price")]
        public string OrigUnitPrice
        {
            get { return orig_unit_price; }
            set { orig_unit_price = value; }
        }
        private string shop_unit_price;
        [JsonProperty("shop_unit_price")]
        public string ShopUnitPrice
        {
            get { return shop_unit_price; }
            set { shop_unit_price = value; }
        }
        private string customer_price;
        [JsonProperty("customer_price")]
        public string CustomerPrice
        {
            get { return customer_price; }
            set { customer_price = value; }
        }
        /// <summary>
        /// ext stays null when the key is absent, so callers must check it before reading Ext
        /// fields.
        /// </summary>
        private Ext ext;
        [JsonProperty("ext")]
        public Ext Ext
        {
            get { return ext; }
            set { ext = value; }
        }
    }
}
