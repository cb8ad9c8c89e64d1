/*
 * Helpers for filling string dictionaries and flattening them into '&'-joined key=value text,
 * which HttpHelper sends as a form body or a query string; keys and values are written as given,
 * with no URL encoding.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WpfClient.Modules.Meituan.Util
{
    /// <summary>
    /// 字典工具
    /// </summary>
    public static class DictionaryExtension
    {
        /// <summary>
        /// 添加多个值对
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="dictionary"></param>
        /// <param name="pairs"></param>
        public static void AddAll<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        {
            foreach (var item in pairs)
            {
                // Add throws on a duplicate key, and the pairs before it stay added.
                dictionary.Add(item.Key, item.Value);
            }
        }

        public static void AddIfExist<TKey, TValue>(this IDictionary<TKey, TValue> destDictionary, IDictionary<TKey, TValue> srcDictionary, TKey key)
        {
            if (srcDictionary.ContainsKey(key))
            {
                // This still throws if the destination already holds the key.
                destDictionary.Add(key, srcDictionary[key]);
            }
        }

        /// <summary>
        /// 转换为http post请求的字符串
        /// </summary>
        /// <param name="pairs"></param>
        /// <returns></returns>
        public static string ToPoststring(this IDictionary<string, string> pairs)
        {
            // For example, {a:1,b:2} builds '&a=1&b=2', in the dictionary's enumeration order.
            string s = pairs.Aggregate(String.Empty, (string sum, KeyValuePair<string, string> p) =>
               sum + string.Format("&{0}={1}", p.Key, p.Value));

            // 开头多一个'&'，需要移除
            if (s.Length > 1)
            {
                // An empty dictionary yields an empty string and skips this step.
                s = s.Substring(1);
            }

            return s;
        }

        public static void AddEmptyKey(this IDictionary<string, string> dictionary, string key)
        {
            // ToPoststring then writes this key as 'key='.
            dictionary.Add(key, string.Empty);
        }
    }
}
