/*
 * Provides JSON and query-string helpers through one shared instance. A reply is first checked by
 * CheckJsonResult, which reads the boolean result key and the msg key of a JObject. The
 * CheckAndReturnJsonResult overloads then turn the data key back into text and pass it to
 * ConvertToJson, which reads it with DataContractJsonSerializer into the requested class. Two
 * writers serialize objects back to JSON text the same way. Two more walk an object's public
 * properties by reflection and emit key=value pairs joined by '&' for each property marked with
 * SerializerJosnAttribute; the helper keeps no state beyond the singleton.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ElemeLib.Tools.JsonConvertTool
{
    /// <summary>
    /// 序列化JSON属性时的属性标识类 
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public class SerializerJosnAttribute : Attribute
    {
        /// <param name="proteryName">对应的JSON属性</param>
        /// <param name="emptyHasIt">属性的值为Null的时候是否在JSON中产生键值（值是空字符串）</param>
        public SerializerJosnAttribute(string proteryName, bool emptyHasIt = true)
        {
            // Marks an ordinary property to be written under proteryName. SerializerIt is switched
            // on here, so both string builders pick the property up.
            this.ProteryName = proteryName;
            this.EmptyHasIt = emptyHasIt;
            this.SerializerIt = true;
            this.IsSeekMember = false;
        }

        /// <param name="isSeekMember">是否需要下潜</param>
        public SerializerJosnAttribute(bool isSeekMember)
        {
            // This constructor leaves ProteryName null and both EmptyHasIt and SerializerIt false.
            // ConvertToStringForObject recurses into such a property because IsSeekMember is true,
            // but ConvertToString filters on SerializerIt and skips it entirely.
            this.IsSeekMember = isSeekMember;
        }

        /// <summary>
        /// JSON属性名称
        /// </summary>
        public string ProteryName { get; set; }

        /// <summary>
        /// 出属性在JSON串中Value为Null的时候，是否也应产生键值（值是空字符串）
        /// </summary>
        public bool EmptyHasIt { get; set; }

        /// <summary>
        /// 是否需要序列化
        /// </summary>
        public bool SerializerIt { get; set; }

        /// <summary>
        /// 是否还需要深度序列化成员属性
        /// </summary>
        public bool IsSeekMember { get; private set; }
    }


    /// <summary>
    /// 单例Json转换类
    /// </summary>
    public class SingleJsonConvertHelper
    {
        /// <summary>
        /// 单例对象
        /// </summary>
        private static SingleJsonConvertHelper _instance;

        /// <summary>
        /// 单例对象的同步根
        /// </summary>
        private static readonly object ObjRoot = new object();

        /// <summary>
        /// The private constructor makes Instance the only way to obtain an object of this class.
        /// </summary>
        private SingleJsonConvertHelper()
        {
        }

        #region 获得类的实例

        /// <summary>
        /// 获得类的实例
        /// </summary>
        public static SingleJsonConvertHelper Instance
        {
            get
            {
                // The outer check skips the lock once the instance exists. The inner check, inside
                // the lock, stops two threads that both saw null from each creating an instance.
                if (_instance == null)
                {
                    lock (ObjRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new SingleJsonConvertHelper();
                        }
                    }
                }
                return _instance;
            }
        }

        #endregion

        /// <summary>
        /// 检查JSON中的result字段是否为True,并返回目标类型的值（如果存在）
        /// </summary>
        /// <typeparam name="TClassType"></typeparam>
        /// <param name="jObj"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool CheckAndReturnJsonResult<TClassType>(JObject jObj, out TClassType result) where TClassType : class
        {
            // Result is set to null first, so every false return leaves it null.
            result = null;
            try
            {
                string error;
                // Returns true only when the reply says result true, has a data key, and that data
                // converts to TClassType. For example, {"result":true,"data":{...}} can succeed,
                // while {"result":true} or {"result":false,"data":{...}} returns false. A data key
                // holding JSON null is not C# null here; its token text is empty, so ConvertToJson
                // returns null and the method returns false.
                if (CheckJsonResult(jObj, out error) && jObj["data"] != null)
                {
                    // The data token is turned back into text and read again by
                    // DataContractJsonSerializer, so only what that serializer can bind ends up in
                    // result.
                    result = ConvertToJson<TClassType>(jObj["data"].ToString());
                    return result != null;
                }
                return false;
            }
            catch
            {
                // Any exception, such as a result value that cannot be cast to bool, becomes a
                // plain false, and the error text from CheckJsonResult is not returned.
                return false;
            }
        }

        /// <summary>
        /// 检查JSON中的result字段是否为True,并返回目标类型的值以及错误信息（如果存在）
        /// </summary>
        /// <typeparam name="TClassType"></typeparam>
        /// <param name="jObj"></param>
        /// <param name="result"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public bool CheckAndReturnJsonResult<TClassType>(JObject jObj, out TClassType result, out string errorMessage) where TClassType : class
        {
            result = null;
            string error;
            // There is no try/catch here, so an exception from the bool cast in CheckJsonResult
            // reaches the caller.
            if (CheckJsonResult(jObj, out error) && jObj["data"] != null)
            {
                result = ConvertToJson<TClassType>(jObj["data"].ToString());
                // errorMessage carries the msg text even on success, so a non-empty message does
                // not by itself mean failure.
                errorMessage = error;
                return result != null;
            }
            errorMessage = error;
            return false;
        }

        /// <summary>
        /// 检查JSON中的result字段并返回错误信息
        /// </summary>
        /// <param name="jObj"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public bool CheckJsonResult(JObject jObj, out string errorMsg)
        {
            errorMsg = "";
            // A null object returns false with errorMsg left empty.
            if (jObj == null) return false;
            if (jObj["result"] == null)
            {
                errorMsg = @"jObj[""result""] IS NULL";
                return false;
            }
            // msg is copied whenever present, whether result is true or false.
            if (jObj["msg"] != null) errorMsg = jObj["msg"].ToString();
            // The explicit JToken-to-bool cast accepts a JSON boolean; a value that cannot convert
            // throws. The first CheckAndReturnJsonResult overload catches that exception and the
            // second does not.
            return (bool)jObj["result"];
        }

        #region 将JSON转换为类

        /// <summary>
        /// 将JSON字符串转换为类
        /// </summary>
        /// <typeparam name="TClassType">目标类型</typeparam>
        /// <param name="jsonString">JSON串</param>
        /// <returns></returns>
        public TClassType ConvertToJson<TClassType>(string jsonString) where TClassType : class
        {
            // Null or empty input returns null before any serializer is built.
            if(string.IsNullOrEmpty(jsonString)) return null;

            // A new serializer is built per call for TClassType. Types without data-contract
            // attributes bind their public read/write properties by exact, case-sensitive name,
            // and [Serializable] types bind their fields.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(TClassType));
            byte[] buffer = Encoding.UTF8.GetBytes(jsonString);
            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                try
                {
                    // The as cast yields null when the JSON is the literal null; both that case
                    // and any parse error fall through to the null return.
                    var converObj = serializer.ReadObject(memoryStream) as TClassType;
                    if (converObj != null)
                    {
                        return converObj;
                    }
                }
                catch (Exception e)
                {
                    // The exception is only written to the console, so a null return is the
                    // caller's only sign of a parse error.
                    Console.Write(e);
                }
                return null;
            }
        }

        /// <summary>
        /// 将对象序列化为JSON字符串
        /// </summary>
        /// <typeparam name="TClassType"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string ConvertToJsonString<TClassType>(TClassType  obj) where TClassType : class
        {
            var result = String.Empty;
            // Null input gives an empty string, the same value returned when writing fails.
            if (obj == null) return result;

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(TClassType));
            using (MemoryStream memoryStream = new MemoryStream())
            {
                try
                {
                    serializer.WriteObject(memoryStream,obj);
                    // MemoryStream.ToArray returns only the written bytes, which are decoded as
                    // UTF-8, the encoding DataContractJsonSerializer writes by default.
                    result = Encoding.UTF8.GetString(memoryStream.ToArray());
                }
                catch
                {
                    result = String.Empty;
                }
            }
            return result;
        } 

        /// <summary>
        /// 把一个类序列化成JSON字符串
        /// </summary>
        /// <param name="instanceObj"></param>
        /// <returns></returns>
        public string ConvertToJobject<TClassType>(TClassType instanceObj)
        {
            string resultJson;
            // Unlike ConvertToJsonString, there is no class constraint or null check, and the
            // serializer is built for the declared type TClassType rather than the instance's
            // runtime type.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(TClassType));
            using (MemoryStream memoryStream = new MemoryStream())
            {
                try
                {
                    serializer.WriteObject(memoryStream, instanceObj);
                    resultJson = Encoding.UTF8.GetString(memoryStream.ToArray());
                }
                catch
                {
                    // Any failure yields an empty string instead of an exception.
                    resultJson = string.Empty;
                }
            }
            return resultJson;
        } 
          

        #endregion

        /// <summary>
        /// 将对象序列化为键值对拼接的字符串
        /// </summary>
        /// <param name="instanceObj"></param>
        /// <returns></returns>
        public string ConvertToStringForObject(object instanceObj)
        {
            StringBuilder buiding = new StringBuilder();
            // Null input yields an empty string; a nested property whose value is null contributes
            // the same when recursion reaches it.
            if (instanceObj == null) return buiding.ToString();
            // Only public properties are visited, in the order GetProperties returns them.
            PropertyInfo[] pis = instanceObj.GetType().GetProperties();
            foreach (PropertyInfo proInfo in pis)
            {
                foreach (var pj in proInfo.GetCustomAttributes(false))
                {
                    // Attributes of other types are skipped. The break at the end of the loop body
                    // means at most one SerializerJosnAttribute per property is used.
                    if (!(pj is SerializerJosnAttribute)) continue;
                    var json = pj as SerializerJosnAttribute;
                    var proValue = proInfo.GetValue(instanceObj, null);
                    if (json.IsSeekMember)
                    {
                        // Recursion flattens the nested object's pairs into the same string and
                        // adds a separator after them.
                        buiding.Append(ConvertToStringForObject(proValue));
                        buiding.Append("&");
                    }
                    else
                    {
                        // SerializerIt is true for every attribute made with the name constructor,
                        // so this test only drops attributes whose flag was set false, for example
                        // by a named argument.
                        if (json.SerializerIt)
                        {
                            if (proValue != null)
                            {
                                // Values are written with their default ToString under the current
                                // culture and are not URL-encoded; a ProteryName of shop_id with
                                // the value 12 adds "shop_id=12&".
                                buiding.AppendFormat("{0}={1}&", json.ProteryName, proValue);
                            }
                            else
                            {
                                // A null value still produces "key=&" when EmptyHasIt is true (the
                                // constructor's default), and nothing when it is false.
                                if (json.EmptyHasIt)
                                {
                                    buiding.AppendFormat("{0}={1}&", json.ProteryName, "");
                                }
                            }
                        }
                    }
                    break;
                }
            }
            // TrimEnd drops every trailing '&'. For example, a=1, b null with EmptyHasIt, and c
            // null without it build "a=1&b=&", which becomes "a=1&b=".
            return buiding.ToString().TrimEnd('&');
        }

        /// <summary>
        /// 将对象序列化为键值对拼接的字符串，依据别名
        /// </summary>
        /// <typeparam name="TClassType"></typeparam>
        /// <param name="instanceObj"></param>
        /// <returns></returns>
        public string ConvertToString<TClassType>(TClassType instanceObj)
            where TClassType : class
        {
            // Differs from ConvertToStringForObject in that it never recurses and writes booleans
            // as 1 or 0.
            if (instanceObj == null) return string.Empty;
            var result = new StringBuilder();
            foreach (var proInfo in instanceObj.GetType().GetProperties())
            {
                
                // Only attributes with SerializerIt true are considered, so those made with the
                // isSeekMember constructor are skipped.
                foreach (
                    var item in proInfo.GetCustomAttributes(false).OfType<SerializerJosnAttribute>().Where(item => item.SerializerIt))
                {
                    var proValue = proInfo.GetValue(instanceObj, null);
                    if (proValue != null)
                    {
                        // The check is by type name, so only a property declared as bool is mapped
                        // to "1" or "0". A bool? property reports the name Nullable`1 and is
                        // written as True or False.
                        if (proInfo.PropertyType.Name.Equals("Boolean"))
                        {
                            proValue = (bool) proValue ? "1" : "0";
                        }
                        result.AppendFormat("{0}={1}&", item.ProteryName, proValue);
                        // Each branch breaks after the first matching attribute, so one property
                        // adds at most one pair.
                        break;
                    }
                    if (item.EmptyHasIt)
                    {
                        result.AppendFormat("{0}={1}&", item.ProteryName, "");
                    }
                    break;
                }
            }
            if (result.Length > 0)
            {
                // Cutting one character removes the single trailing '&'; for example,
                // "id=5&open=1&" becomes "id=5&open=1".
                result.Length -= 1;
            }

            return result.ToString();
        }

    }
}
