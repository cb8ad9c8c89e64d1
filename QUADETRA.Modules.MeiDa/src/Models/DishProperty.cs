/*
 * JSON models for a dish's attributes: DishProperty links an external dish code to an array of
 * DishPropertyDetail entries, each pairing a property name with the list of values it may take.
 */
namespace WpfClient.Modules.MeiDa.Models
{
    using Newtonsoft.Json;

    public class DishPropertyDetail
    {
        /// <summary>
        /// 属性名
        /// </summary>
        [JsonProperty("propertyName")]
        public string PropertyName { get; set; }

        /// <summary>
        /// 属性值
        /// </summary>
        [JsonProperty("values")]
        public string[] PropertyValues { get; set; }
    }

    public class DishProperty
    {
        private string _eDishCode;
        /// <summary>
        /// 外部单品编码
        /// </summary>
        [JsonProperty("eDishCode")]
        public string EDishCode
        {
            get { return _eDishCode; }
            set { _eDishCode = value; }
        }

        /// <summary>
        /// Serialized under "properties"; null when the key is absent.
        /// </summary>
        private DishPropertyDetail[] _dishProperties;
        /// <summary>
        /// 商品属性列表
        /// </summary>
        [JsonProperty("properties")]
        public DishPropertyDetail[] DishProperties
        {
            get { return _dishProperties; }
            set { _dishProperties = value; }
        }        
    }
}
