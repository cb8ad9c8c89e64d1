/*
 * Wraps the "data" array of a store-info reply into a list of ShopInfo, bound by Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace WpfClient.Modules.MeiDa.Models
{
    public class ShopBasic
    {
        #region data门店基础信息
        /// <summary>
        /// Json.NET creates a List&lt;ShopInfo&gt; for this interface type. It stays null when
        /// "data" is missing.
        /// </summary>
        private IList<ShopInfo> _data;
        [JsonProperty("data")]
        public IList<ShopInfo> Data
        {
            get => _data;
            set => _data = value;
        }
        #endregion

    }
}
