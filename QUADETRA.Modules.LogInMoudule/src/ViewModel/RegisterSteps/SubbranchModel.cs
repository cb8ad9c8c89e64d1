/*
 * Holds one shared set of branch-store registration fields, reached through the Singleton base's
 * Instance. Each property maps to a snake_case key through Json.NET's JsonProperty, so serialized
 * output uses those keys instead of the property names.
 */
using Newtonsoft.Json;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.RegisterSteps
{
    public class SubbranchModel : Singleton<SubbranchModel>
    {

        [JsonProperty("merchant_name")]
        public string MerchantName
        {
            get;
            set;
        }

        [JsonProperty("province_id")]
        public string ProvinceId
        {
            get;
            set;
        }
        [JsonProperty("city_id")]
        public string CityId
        {
            get;
            set;
        }
        /// <summary>
        /// The key is spelled "distric_id", matching the DistricId property and the distric_id
        /// field in SubmitRegisterModel.
        /// </summary>
        [JsonProperty("distric_id")]
        public string DistricId
        {
            get;
            set;
        }
        [JsonProperty("address")]
        public string Address
        {
            get;
            set;
        }
        [JsonProperty("email")]
        public string Email
        {
            get;
            set;
        }
        [JsonProperty("password")]
        public string Password
        {
            get;
            set;
        }
        /// <summary>
        /// CPassword is sent under "cpassword", the same key used by AdministratorModel's
        /// CPassword.
        /// </summary>
        [JsonProperty("cpassword")]
        public string CPassword
        {
            get;
            set;
        }
        [JsonProperty("name")]
        public string Name
        {
            get;
            set;
        }

    }
}
