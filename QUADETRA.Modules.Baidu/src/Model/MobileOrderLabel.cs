/*
 * JSON model of a label, with name and color kept as plain strings.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.Baidu.Model
{
   public class MobileOrderLabel
   {
       private string name;
       [JsonProperty("name")]
       public string Name
       {
           get { return name; }
           set { name = value; }
       }

       private string color;
       [JsonProperty("color")]
       public string Color
       {
           get { return color; }
           set { color = value; }
       }
   }
}
