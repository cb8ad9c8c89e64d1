/*
 * JSON model holding a coordinate pair, with both values kept as unparsed strings.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.Baidu.Model
{
    public class LocationShop
    {
        private string longitude;
        [JsonProperty("longitude")]
        public string Longitude
        {
            get { return longitude; }
            set { longitude = value; }
        }
        private string latitude;
        [JsonProperty("latitude")]
        public string Latitude
        {
            get { return latitude; }
            set { latitude = value; }
        }
    }
}
