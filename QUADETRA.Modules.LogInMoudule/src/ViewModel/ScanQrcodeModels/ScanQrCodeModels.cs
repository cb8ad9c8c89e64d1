/*
 * Describes the Json.NET shape of a QR-scan response: top-level msg, result and data, where data
 * holds a status and an account with an email and a password.
 */
using Newtonsoft.Json;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.ScanQrcodeModels
{
    public class ScanAccount
    {
        [JsonProperty("email")]
        public string Email { get; set; }


        [JsonProperty("password")]
        public string Password { get; set; }
    }
    public class ScanDataModel
    {
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("account")]
        public ScanAccount Account { get; set; }
    }

    public class ScanNormalModel
    {
        [JsonProperty("msg")]
        public string Msg { get; set; }
        /// <summary>
        /// Typed as string, unlike the result flags read as bool in AdministratorViewModel.
        /// </summary>
        [JsonProperty("result")]
        public string Result { get; set; }
        [JsonProperty("data")]
        public ScanDataModel Data { get; set; }
    }
}
