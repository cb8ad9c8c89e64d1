/*
 * Holds process-wide static settings and caches for the Eleme client: credentials, a changeable
 * base URL, restaurant identifiers, a shared system-parameter dictionary, and lists of categories
 * and brief maps with boolean flags beside them. Every member is a public static field, so any
 * code in the program can read or replace these values.
 */
namespace ElemeLib
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using ElemeLib.ElemeInterfaces;
    using ElemeLib.Models;

    public static class ElemeConfigHelper
    {
        public static int restaurant_id;
        /// <summary>
        /// 该餐厅的id
        /// </summary>
        public static string tp_restaurant_id;
        public static string consumer_key;
        public static string consumer_secret;
        public static string timestamp;
        public static string BASE_URL = "http://v2.openapi.ele.me/";
        public const string ImageFolderName = "FoodImages";
        public static bool isRestaurantIdBinded = false;
        public static Dictionary<string, string> _SysParamsDic = new Dictionary<string, string>();
        public static ElemFuncs elemeFuncs;
        public static List<Food_Category> AllElemeCategories = new List<Food_Category>();
        public static bool isCategoriesInitialized = false;
        public static List<ElemeBriefMap> ElemeBriefMaps = new List<ElemeBriefMap>();

        /// <summary>
        /// The master id is appended directly after "master_id=".
        /// </summary>
        public const string GET_FOOD_WITH_IMAGEURL = "http://www.shop.example/rest/AndroidApp/getGoods/?master_id=";
    }
}
