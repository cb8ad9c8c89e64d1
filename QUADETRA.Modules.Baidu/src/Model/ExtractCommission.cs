/*
 * JSON model for one commission entry, mapping snake_case keys through JsonProperty.
 */
using Newtonsoft.Json;
using System;

namespace WpfClient.Modules.Baidu.Model
{
   public class ExtractCommission
   {
       private string title;
       [JsonProperty("title")]
       public string Title
       {
           get { return title; }
           set { title = value; }
       }

       /// <summary>
       /// commission_total is kept as a string, whereas detail_total below is an int.
       /// </summary>
       private string commission_total;
       [JsonProperty("commission_total")]
       public string CommissionTotal
       {
           get { return commission_total; }
           set { commission_total = value; }
       }

       /// <summary>
       /// Absent integer keys deserialize to 0, so a missing type cannot be told apart from an
       /// explicit 0.
       /// </summary>
       private int type;
       [JsonProperty("type")]
       public int Type
       {
           get { return type; }
           set { type = value; }
       }

       private string brief_desc;
       [JsonProperty("brief_desc")]
       public string BriefDesc
       {
           get { return brief_desc; }
           set { brief_desc = value; }
       }

       private int detail_total;
       [JsonProperty("detail_total")]
       public int DetailTotal
       {
           get { return detail_total; }
           set { detail_total = value; }
       }
   }
}
