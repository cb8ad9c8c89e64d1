/*
 * Models for reading dish mappings in bulk: each DishMapping links an external dish code to the
 * platform's numeric dish id and carries WaiMaiDishSkuMapping entries that do the same for each
 * spec code, so local codes can be matched to platform ids at both dish and spec level.
 */
using System.Collections.Generic;

namespace WpfClient.Modules.MeiDa.Models
{
    using Newtonsoft.Json;

    /// <summary>
    /// 获取菜品映射，批量
    /// </summary>
    public class DishMapping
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
        /// A long holds platform ids beyond the int range; a missing key leaves 0.
        /// </summary>
        private long _dishId;
        /// <summary>
        /// 美团菜品Id
        /// </summary>
        [JsonProperty("dishId")]
        public long DishId
        {
            get { return _dishId; }
            set { _dishId = value; }
        }

        /// <summary>
        /// One entry per spec of the dish; null when the JSON omits the key.
        /// </summary>
        private IList<WaiMaiDishSkuMapping> _waiMaiDishSkuMappings;

        [JsonProperty("waiMaiDishSkuMappings")]
        public IList<WaiMaiDishSkuMapping> WaiMaiDishSkuMappings
        {
            get { return _waiMaiDishSkuMappings; }
            set { _waiMaiDishSkuMappings = value; }
        }
    }

    public class WaiMaiDishSkuMapping
    {
        private string _eDishSkuCode;
        /// <summary>
        /// 外部单品规格编码
        /// </summary>
        [JsonProperty("eDishSkuCode")]
        public string EDishSkuCode
        {
            get { return _eDishSkuCode; }
            set { _eDishSkuCode = value; }
        }

        /// <summary>
        /// The platform's numeric spec id that matches EDishSkuCode above.
        /// </summary>
        private long _dishSkuId;
        /// <summary>
        /// 美团单品SKU
        /// </summary>
        [JsonProperty("dishSkuId")]
        public long DishSkuId
        {
            get { return _dishSkuId; }
            set { _dishSkuId = value; }
        }
    }
}
