/*
 * Holds one store status change as a JSON object: the store key, the new status code, who made the
 * change, why, and when. Every property is a plain get/set that Newtonsoft.Json binds through the
 * JsonProperty key.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.MeiDa.Models.Order
{
    public class MeidaPoiStatus
    {
        #region ePoiId 门店自定义的唯一标识
        private string _ePoiId;
        [JsonProperty("ePoiId")]
        public string EPoiId
        {
            get => _ePoiId;
            set => _ePoiId = value;
        }
        #endregion

        #region poiStatus  poi状态:1-营业中，2-暂停营业，3-门店审核中
        /// <summary>
        /// A raw int; any code outside 1, 2 and 3 is stored unchanged.
        /// </summary>
        private int _poiStatus;
        [JsonProperty("poiStatus")]
        public int PoiStatus
        {
            get => _poiStatus;
            set => _poiStatus = value;
        }
        #endregion

        #region 操作员
        private string _operateUser;
        [JsonProperty("operateUser")]
        public string OperateUser
        {
            get => _operateUser;
            set => _operateUser = value;
        }
        #endregion

        #region 操作原因
        private string _reason;
        [JsonProperty("reason")]
        public string Reason
        {
            get => _reason;
            set => _reason = value;
        }
        #endregion

        #region 操作时间
        /// <summary>
        /// A long timestamp; its unit is not stated in this class, so check it before converting.
        /// </summary>
        private long _operateTime;
        [JsonProperty("operateTime")]
        public long OperateTime
        {
            get => _operateTime;
            set => _operateTime = value;
        }
        #endregion
    }

}
