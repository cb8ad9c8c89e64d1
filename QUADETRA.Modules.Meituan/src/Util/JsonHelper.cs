/*
 * Thin wrappers over Newtonsoft JsonConvert with default settings, for reading JSON into a type
 * and writing an object as JSON.
 */
using Newtonsoft.Json;

namespace WpfClient.Modules.Meituan.Util
{
    /// <summary>
    /// Json辅助器
    /// </summary>
    public static class JsonHelper
    {
        public static T DeserializeToObject<T>(this string json)
        {
            // Null input throws; the JSON text 'null' gives null for a reference type T.
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// 序列化到Json
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static string SerializeToJson<T>(T t)
        {
            return JsonConvert.SerializeObject(t);
        }

        public static string GetJsonValue(string json, string key)
        {
            return string.Empty;
        }
    }
}
