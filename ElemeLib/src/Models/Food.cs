/*
 * Holds one food item as a flat set of read-write properties, each a plain wrapper over a private
 * field with no checks or conversions. The Is_ values such as Is_new, Is_spicy and Is_valid are
 * ints rather than bools, prices and fees are floats, and Food_id and Food_category_id are ints
 * while Tp_food_id is a string. No property carries a JsonProperty name, so Json.NET serialization
 * would write each one under its property name as spelled here, for example Food_id.
 */
using Newtonsoft.Json;

namespace ElemeLib.Models
{
  public  class Food
    {
        private int food_id;
        private string description;
        private int food_category_id;
        private string name;
        private int stock;
        private int max_stock;
        /// <summary>
        /// Price and Packing_fee are single-precision floats, so money values carry float rounding;
        /// 0.1 is stored as roughly 0.100000001.
        /// </summary>
        private float price;
        private string tp_food_id;
        private string image_hash;
        private int is_new;
        private int is_featured;
        /// <summary>
        /// Is_gum is the only nullable value here and starts at 0, so a new Food reports 0 rather
        /// than null. It becomes null only when null is assigned, for example from a JSON null,
        /// while the non-nullable ints default to 0 and cannot hold null.
        /// </summary>
        private int? is_gum=0;
        private int is_spicy;
        private float packing_fee;
        private int sort_order;
        private int is_valid;
        private string food_name;
        private string image_url;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public int Food_category_id
        {
            get { return food_category_id; }
            set { food_category_id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int Stock
        {
            get { return stock; }
            set { stock = value; }
        }

        public int Max_stock
        {
            get { return max_stock; }
            set { max_stock = value; }
        }

        public float Price
        {
            get { return price; }
            set { price = value; }
        }

        public string Tp_food_id
        {
            get { return tp_food_id; }
            set { tp_food_id = value; }
        }

        public string Image_hash
        {
            get { return image_hash; }
            set { image_hash = value; }
        }

        public int Is_new
        {
            get { return is_new; }
            set { is_new = value; }
        }

        public int Is_featured
        {
            get { return is_featured; }
            set { is_featured = value; }
        }

        public int? Is_gum
        {
            get { return is_gum; }
            set { is_gum = value; }
        }

        public int Is_spicy
        {
            get { return is_spicy; }
            set { is_spicy = value; }
        }

        public float Packing_fee
        {
            get { return packing_fee; }
            set { packing_fee = value; }
        }

        public int Sort_order
        {
            get { return sort_order; }
            set { sort_order = value; }
        }

        public int Food_id
        {
            get { return food_id; }
            set { food_id = value; }
        }

        public string Food_name
        {
            get { return food_name; }
            set { food_name = value; }
        }

        public string Image_url
        {
            get { return image_url; }
            set { image_url = value; }
        }

        public int Is_valid
        {
            get { return is_valid; }
            set { is_valid = value; }
        }

    }
}
