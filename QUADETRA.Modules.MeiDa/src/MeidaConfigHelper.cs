/*
 * Holds fixed endpoints and mutable static settings for the takeaway open platform. The UISDK
 * values are used for store binding pages and API_BASEURL for API calls. SIGN_KEY is the secret
 * that MeidaHelper.GetSign puts in front of the text it hashes. EPOI_ID, EPOI_NAME and the two
 * full page urls start empty and are plain static fields that can be set at run time.
 */
namespace WpfClient.Modules.MeiDa {
    public static class MeidaConfigHelper {
        /// <summary>
        /// Ends with master_id=, so a master id appended to it completes the query.
        /// </summary>
        public const string GET_FOOD_WITH_IMAGEURL = @"http://www.pos-backend.example/rest/AndroidApp/getGoods/?master_id=";
        /// <summary>
        /// Same text as the folder name that MeidaHttphelper.HttpDownloadFile builds under the base
        /// directory.
        /// </summary>
        public const string ImageFolderName = "FoodImages";

        public static string UISDK_BASEURL = "https://open-erp.meituan.com"; //api接口域名
        /// <summary>
        /// 地图页地址
        /// </summary>
        public static string UISDK_PATH = "/storemap"; //门店配置UISDK的地址信息，系统参数跟开发文档统一
        /// <summary>
        /// 解绑页地址
        /// </summary>
        public static string UISDK_UNBOUND_PATH = "/releasebinding"; //门店配置UISDK的地址信息，系统参数跟开发文档统一
        /// <summary>
        /// 平台分配唯一开发者ID，跟各自的KEY绑定
        /// </summary>
        public static string DEVELOPER_ID = "YOUR_DEVELOPER_ID"; //开发者ID
        /// <summary>
        /// 签名key
        /// </summary>
        public static string SIGN_KEY = "YOUR_SIGN_KEY"; //签名key
        /// <summary>
        /// 美团app中的门店或美团后台erp中的门店id
        /// </summary>
        public static string EPOI_ID = "";
        /// <summary>
        /// 美团app中的门店或美团后台erp中的门店名称
        /// </summary>
        public static string EPOI_NAME = "";
        public static int BUSINESS_ID = 2; // 门店类目id

        public static string CALLBACK_URL = "http://www.pos-backend.example/rest/ApiThirdMeituan/userBack/test";
        public static string CHARSET = "utf-8"; //编码格式
        public static string API_BASEURL = "http://api.open.cater.meituan.com/waimai"; //api接口域名

        public static string Store_Map_Full_Url = ""; //地图绑定页全路径
        public static string Store_map_Unbound_Url = "";

        /// <summary>
        /// Picks between the bind page and the unbind page flow.
        /// </summary>
        public static bool IsBindOperation = true;//是否是绑定操作 true为绑定操作 false 为解绑操作
    }
}
