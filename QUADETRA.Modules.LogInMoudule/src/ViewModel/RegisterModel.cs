/*
 * Holds the registration form that the register view model fills and posts, checks its fields for
 * WPF binding through IDataErrorInfo, and provides a service that loads the province, city and
 * district lists. RegisterModel keeps a dictionary of the fields that currently fail validation,
 * and it updates that dictionary each time the binding asks the indexer about a column.
 * RegisterService builds each URL from the shared base path, sends the request and converts the
 * returned JSON text into the matching list model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using LorveZo.DataTransportObject;
using DtoMapDtoModel;
using Newtonsoft.Json.Linq;
using LorveZo.WpfClient.Transport.ClientService;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.DataTransportObject.UrlPath;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel
{
    /// <summary>
    /// 注册 实体
    /// </summary>
    public class RegisterModel : NotifyObject, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// The form does not fill this in; it is set from the server's reply after a successful
        /// registration and then passed on to SubmitRegisterToOMS.
        /// </summary>
        [SerializerJosn("user_id", true)]
        public string user_id { get; set; }
        /// <summary>
        /// 域名[合作商]
        /// </summary>
        [SerializerJosn("domain", true)]
        public string Domain { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        [SerializerJosn("email", true)]
        [Required(ErrorMessage = "请输入账号")]
        public string Email { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        [SerializerJosn("password", true)]
        [Required(ErrorMessage = "请输入密码")]
        public string Password { get; set; }
        /// <summary>
        /// 确认密码
        /// </summary>
        [SerializerJosn("cpassword", true)]
        [Required(ErrorMessage = "请再次输入密码")]
        public string CPassword { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        [SerializerJosn("name", true)]
        [Required(ErrorMessage = "请输入联系人")]
        public string Name { get; set; }
        /// <summary>
        /// 商户名称
        /// </summary>
        [SerializerJosn("merchantName", true)]
        [Required(ErrorMessage = "请输入商户名")]
        public string MerchantName { get; set; }
        /// <summary>
        /// 手机号码
        /// </summary>
        [SerializerJosn("tel", true)]
        [Required(ErrorMessage = "请输入手机号")]
        public string Tel { get; set; }
        /// <summary> 商户类型 </summary>
        [SerializerJosn("industry_id", true)]
        public string IndustryID { get; set; }
        /// <summary> 所在省ID </summary>
        [SerializerJosn("province_id", true)]
        public string ProvinceId { get; set; }
        /// <summary> 所在市ID </summary>
        [SerializerJosn("city_id", true)]
        public string CityId { get; set; }
        /// <summary> 所在区域ID </summary>
        [SerializerJosn("distric_id", true)]
        public string DistrictId { get; set; }

        /// <summary>
        /// Object-level error text is always empty, so only the per-column messages from the
        /// indexer reach the view.
        /// </summary>
        public string Error
        {
            get { return ""; }
        }

        /// <summary>
        /// Maps a property name to its current validation message. The Lazy is created in the
        /// constructor, and the dictionary itself is built only on first use in the indexer.
        /// </summary>
        public System.Lazy<Dictionary<string, string>> ErrorDics;
        public bool HasError = false;
        public string this[string columnName]
        {
            get
            {
                // Runs the data annotation checks for this one property: an empty Email yields its
                // Required message, and a valid value yields an empty string.
                string ErrorText = DtoMapDtoModel.ValidationExtension.ValidateProperty<RegisterModel>(this,columnName);
                // A column is added only when it fails and is not yet present, so a column that
                // stays invalid keeps the message it was first stored with.
                if (!ErrorDics.Value.ContainsKey(columnName) && ErrorText != "")
                {
                    ErrorDics.Value.Add(columnName, ErrorText);
                }
                // Once the property validates again, its entry is removed; for example, typing
                // into an empty Tel removes the Tel key.
                if (ErrorDics.Value.ContainsKey(columnName) && ErrorText == "")
                {
                    ErrorDics.Value.Remove(columnName);
                }
                return ErrorText;
            }
        }

        public RegisterModel()
        {
            ErrorDics = new Lazy<Dictionary<string, string>>();
        }
    }
    /// <summary>
    /// 注册服务
    /// </summary>
    public class RegisterService
    {
        /// <summary>
        /// 获取省列表
        /// </summary>
        /// <returns>省列表</returns>
        public ProvinceModel GetProvinces()
        {
            // No request body is sent for provinces. The reply is turned back into text and parsed
            // into ProvinceModel, whose Data list may be null or empty.
            string apiUrl = UrlPathInfo.Instance.UrlBasePath + "PCD/getProvince";
            JObject result = HttpBaseHelper.Instance.GetRequestJObjectSync(apiUrl, "", 0);
            ProvinceModel models = SingleJsonConvertHelper.Instance.ConvertToJson<ProvinceModel>(result.ToString());
            return models;
        }

        /// <summary>
        /// 根据省ID获取该省下市列表
        /// </summary>
        /// <param name="provinceId">省ID</param>
        /// <returns>市列表</returns>
        public CityModel GetCities(int? provinceId)
        {
            // Concatenating a nullable int gives its plain digits, so 12 becomes province_id=12; a
            // null id leaves nothing after the equals sign.
            string requestBody = "province_id=" + provinceId;
            string apiUrl = UrlPathInfo.Instance.UrlBasePath + "PCD/getCity";
            JObject result = HttpBaseHelper.Instance.GetRequestJObjectSync(apiUrl, requestBody, 0);
            CityModel resultModel = SingleJsonConvertHelper.Instance.ConvertToJson<CityModel>(result.ToString());
            return resultModel;
        }

        /// <summary>
        /// 根据城市市ID获取该市下区域列表
        /// </summary>
        /// <param name="cityId">市ID</param>
        /// <returns>区域列表</returns>
        public DistrictModel GetDistricts(int? cityId)
        {
            // Same pattern as GetCities, keyed by city_id; the caller passes the Id of the city
            // selected in the view model.
            string requestBody = "city_id=" + cityId;
            string apiUrl = UrlPathInfo.Instance.UrlBasePath + "PCD/getDistrict";
            JObject result = HttpBaseHelper.Instance.GetRequestJObjectSync(apiUrl, requestBody, 0);
            DistrictModel resultModel = SingleJsonConvertHelper.Instance.ConvertToJson<DistrictModel>(result.ToString());
            return resultModel;
        }
    }  
}
