/*
 * Defines the payloads of the ordering-device staff login. The request carries the worker number
 * and password through SerializerJosn, and the response's "CStaff" object maps to StaffDetail
 * through Json.NET. It also adds a Distinct overload that keeps the first item for each key.
 */
using System;
using System.Collections.Generic;
using LorveZo.DataTransportObject;
using Newtonsoft.Json;

namespace LorveZo.WpfClient.Booter.Shell.DCB
{
    /// <summary>
    /// 点菜宝员工登录请求
    /// </summary>
    public class LoginRequestModel
    {
        /// <summary>
        /// 工号
        /// </summary>
        [SerializerJosn("worker_num", true)]
        public string WorkerNum { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        [SerializerJosn("password", true)]
        public string Password { get; set; }
    }

    /// <summary>
    /// 点菜宝员工登录返回
    /// </summary>
    public class StaffInfo
    {
        /// <summary>
        /// 登录的员工
        /// </summary>
        [JsonProperty("CStaff")]
        public StaffDetail Staff { get; set; }
    }

    /// <summary>
    /// 员工信息
    /// </summary>
    public class StaffDetail
    {
        /// <summary>
        /// 员工ID
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// 员工姓名
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// 工号
        /// </summary>
        [JsonProperty("worker_num")]
        public string WorkerNum { get; set; }
    }

    /// <summary>
    /// 集合扩展
    /// </summary>
    public static class EnumerableExtension
    {
        /// <summary>
        /// 按键去重，保留每个键第一次出现的元素
        /// </summary>
        public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            // Keys use the default equality comparer for TKey. Because the method is an iterator,
            // the set is built anew each time the result is enumerated.
            var keys = new HashSet<TKey>();
            foreach (var item in source)
            {
                // HashSet.Add returns false for a key already seen, so later duplicates are
                // skipped and order is kept: keys A, B, A yield the first A and then B.
                if (keys.Add(keySelector(item)))
                {
                    yield return item;
                }
            }
        }
    }
}
