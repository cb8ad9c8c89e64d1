/*
 * Describes one spec of a food item. Each property is bound by JsonProperty to the matching
 * snake_case key, so the JSON shape is fixed here rather than by the property names.
 */
using Newtonsoft.Json;

namespace ElemeLib.Models
{
   public class FoodSpec
    {
        private int spec_id;
        private string name;
        private float price;
        private string tp_food_id;
        /// <summary>
        /// Stock and Max_stock are independent ints; nothing here keeps Stock at or below
        /// Max_stock.
        /// </summary>
        private int max_stock;
        private int stock;
        /// <summary>
        /// Packing_fee is an int here while Food holds it as a float, so copying from Food needs an
        /// explicit cast that drops any fraction, turning 1.5 into 1.
        /// </summary>
        private int packing_fee;
        private int on_shelf;

        [JsonProperty("spec_id")]
        public int Spec_id
        {
            get { return spec_id; }
            set { spec_id = value; }
        }
        [JsonProperty("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        [JsonProperty("price")]
        public float Price
        {
            get { return price; }
            set { price = value; }
        }
        [JsonProperty("tp_food_id")]
        public string Tp_food_id
        {
            get { return tp_food_id; }
            set { tp_food_id = value; }
        }
        [JsonProperty("max_stock")]
        public int Max_stock
        {
            get { return max_stock; }
            set { max_stock = value; }
        }
        [JsonProperty("stock")]
        public int Stock
        {
            get { return stock; }
            set { stock = value; }
        }
        [JsonProperty("packing_fee")]
        public int Packing_fee
        {
            get { return packing_fee; }
            set { packing_fee = value; }
        }
        [JsonProperty("on_shelf")]
        public int On_shelf
        {
            get { return on_shelf; }
            set { on_shelf = value; }
        }
    }
}
