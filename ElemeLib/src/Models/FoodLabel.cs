/*
 * Holds the four label values of a food item as nullable ints bound to their JSON keys, so a
 * missing value stays null instead of becoming 0.
 */
using Newtonsoft.Json;

namespace ElemeLib.Models
{
  public class FoodLabel
    {
        private int? is_new;
        private int? is_featured;
        /// <summary>
        /// Is_gum alone starts at 0, so it reads 0 when its key is absent and becomes null only
        /// when the JSON supplies null.
        /// </summary>
        private int? is_gum=0;
        private int? is_spicy;

        [JsonProperty("is_new")]
        public int? Is_new
        {
            get { return is_new; }
            set { is_new = value; }
        }
        [JsonProperty("is_featured")]
        public int? Is_featured
        {
            get { return is_featured; }
            set { is_featured = value; }
        }
        [JsonProperty("is_gum")]
        public int? Is_gum
        {
            get { return is_gum; }
            set { is_gum = value; }
        }
        [JsonProperty("is_spicy")]
        public int? Is_spicy
        {
            get { return is_spicy; }
            set { is_spicy = value; }
        }
    }
}
