/*
 * Newtonsoft.Json model for extra item data. JsonProperty maps each snake_case key to a property.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.Baidu.Model
{
   public class Ext
   {
       private string attr;
       [JsonProperty("attr")]
       public string Attr
       {
           get { return attr; }
           set { attr = value; }
       }

       /// <summary>
       /// The discount amounts and descriptions are kept as the raw JSON strings and are never
       /// parsed here, so a caller doing arithmetic must parse them first.
       /// </summary>
       private string shop_total_discount;
       [JsonProperty("shop_total_discount")]
       public string ShopTotalDiscount
       {
           get { return shop_total_discount; }
           set { shop_total_discount = value; }
       }

       private string customer_total_discount;
       [JsonProperty("customer_total_discount")]
       public string CustomerTotalDiscount
       {
           get { return customer_total_discount; }
           set { customer_total_discount = value; }
       }

       private string discount_desc;
       [JsonProperty("discount_desc")]
       public string DiscountDesc
       {
           get { return discount_desc; }
           set { discount_desc = value; }
       }

       private string cart_id;
       [JsonProperty("cart_id")]
       public string CartId
       {
           get { return cart_id; }
           set { cart_id = value; }
       }

       /// <summary>
       /// is_combo is the only numeric field; an absent key leaves 0, while absent string keys
       /// leave null.
       /// </summary>
       private int is_combo;
       [JsonProperty("is_combo")]
       public int IsCombo
       {
           get { return is_combo; }
           set { is_combo = value; }
       }
   }
}
