/*
 * JSON helper used through one lazily created instance. Responses are read as objects with a
 * boolean "result", an optional "msg" and a "data" payload: CheckJsonResult reads result and msg,
 * and CheckAndReturnJsonResult then deserializes "data" through ConvertToJson, which runs
 * DataContractJsonSerializer over the UTF-8 bytes of the text. Serialization goes the other way
 * into a UTF-8 string, and two reflection methods turn properties marked with
 * SerializerJosnAttribute into name=value pairs joined by &. Deserialization errors, and any
 * exception in the first CheckAndReturnJsonResult, are logged as errors through SysLogsManager.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject;
using LorveZo.Tool.TraceManager;

namespace LorveZo.Tool.JsonConvertTool
{
    /// <summary>
    /// JSON数据转换工具
    /// </summary>
    public class SingleJsonConvertHelper
    {
        /// <summary>
        /// Shared instance, created on the first read of Instance.
        /// </summary>
        private static SingleJsonConvertHelper _instance;
        private static readonly object ObjRoot = new object();

        private SingleJsonConvertHelper()
        {
        }

        public static SingleJsonConvertHelper Instance
        {
            get
            {
                // Checked outside the lock to avoid locking once the instance exists, and again
                // inside so two threads that both pass the first check create only one instance.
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

        /// <summary>
        /// Returns true only when "result" is true and a "data" token exists; result can still be
        /// null after true, because ConvertToJson logs and returns null when deserialization fails.
        /// </summary>
        public bool CheckAndReturnJsonResult<TClassType>(JObject jObj, out TClassType result)
            where TClassType : class
        {
            result = default(TClassType);

            try
            {
                string errorMessage;
                if (CheckJsonResult(jObj, out errorMessage))
                {
                    var json = jObj["data"];

                    if (json != null)
                    {
                        result = ConvertToJson<TClassType>(json.ToString());

                        return true;
                    }
                }

                return false;
            }
            catch
            {
                // Any exception, such as a "result" token that cannot be cast to bool, is logged
                // with the raw JSON and reported as false.
                SysLogsManager.Instance.AddError("【CheckAndReturnJsonResult 异常】 JSON：<br/>" + jObj, "");

                return false;
            }
        }

        /// <summary>
        /// Same check as above but without the try/catch, so exceptions reach the caller, and the
        /// "msg" text is passed out through errorMessage.
        /// </summary>
        public bool CheckAndReturnJsonResult<TClassType>(JObject jObj, out TClassType result, out string errorMessage)
            where TClassType : class
        {
            result = default(TClassType);

            if (CheckJsonResult(jObj, out errorMessage))
            {
                var json = jObj["data"];

                if (json != null)
                {
                    result = ConvertToJson<TClassType>(json.ToString());

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 返回JSON结果是否成功，可通过errorMsg参数获取结果
        /// </summary>
        public bool CheckJsonResult(JObject jObj, out string errorMsg)
        {
            // errorMsg stays empty for a null object and is only replaced by "msg" when that key
            // exists.
            errorMsg = "";
            if (jObj == null)
            {
                return false;
            }

            var jtokenResult = jObj["result"];
            if (jtokenResult == null)
            {
                errorMsg = "jObj[\"result\"] IS NULL";
                return false;
            }

            var jtokenErrorMsg = jObj["msg"];
            if (jtokenErrorMsg != null)
            {
                errorMsg = jtokenErrorMsg.ToString();
            }

            // The explicit cast converts the token to bool; a false result with a "msg" returns
            // false together with that message.
            return (bool)jtokenResult;
        }

        /// <summary>
        /// JSON反序列化  
        /// </summary>
        public TClassType ConvertToJson<TClassType>(string jsonString) where TClassType : class
        {
            // Null or empty text returns null before any serializer is created.
            if (string.IsNullOrEmpty(jsonString))
            {
                return null;
            }

            //实例化DataContractJsonSerializer对象，需要待序列化的对象类型    
            var serializer = new DataContractJsonSerializer(typeof(TClassType));

            //把Json传入内存流中保存  
            byte[] jsonBytes = Encoding.UTF8.GetBytes(jsonString);
            using (var stream = new MemoryStream(jsonBytes))
            {
                try
                {
                    //使用ReadObject方法反序列化成对象  
                    object obj = serializer.ReadObject(stream);

                    // as gives null instead of throwing when the read object is not a TClassType.
                    return obj as TClassType;
                }
                catch (Exception ex)
                {
                    // Parse errors are logged with the exception message, the raw JSON and the
                    // target type name, and then null is returned.
                    SysLogsManager.Instance.AddError(string.Format("JSON转换报错：{0}<br/>JSON：{1}<br/>类名：{2}", ex.Message, jsonString, typeof(TClassType).Name), "");
                }
            }

            return null;
        }

        /// <summary>
        /// 序列化JSON  
        /// </summary>
        public string ConvertToJsonString<TClassType>(TClassType obj) where TClassType : class
        {
            // A null object and a failed serialization both give an empty string.
            var jsonString = string.Empty;
            if (obj == null)
                return jsonString;
            //创建一个DataContractJsonSerializer对象，需要制定待序列化的类型  
            var ser = new DataContractJsonSerializer(typeof(TClassType));

            using (var stream = new MemoryStream())
            {
                try
                {
                    //都已经准备好，进行序列化的操作  
                    ser.WriteObject(stream, obj);

                    //序列化完毕从流stream中读取出 Json的结果  
                    jsonString = Encoding.UTF8.GetString(stream.ToArray());
                }
                catch
                {
                    jsonString = string.Empty;
                }
            }

            return jsonString;
        }

        /// <summary>
        /// 序列化JSON  
        /// </summary>
        public string ConvertToJobject<TClassType>(TClassType instanceObj)
        {
            // Same steps as ConvertToJsonString but with no null check or class constraint; the
            // serializer is built for TClassType, and a failure gives an empty string.
            string jsonResult;
            //创建一个DataContractJsonSerializer对象，需要制定待序列化的类型  
            var ser = new DataContractJsonSerializer(typeof(TClassType));
            using (var stream = new MemoryStream())
            {
                try
                {
                    //都已经准备好，进行序列化的操作  
                    ser.WriteObject(stream, instanceObj);

                    //序列化完毕从流stream中读取出 Json的结果  
                    jsonResult = Encoding.UTF8.GetString(stream.ToArray());
                }
                catch
                {
                    jsonResult = string.Empty;
                }
            }

            return jsonResult;
        }

        /// <summary> 
        /// 单层对象转换成字符串,采用名值对形式 如: id=110110&name=test&..... 
        /// </summary> 
        public string ConvertToStringForObject(object instanceObj)
        {
            var sb = new StringBuilder();

            if (instanceObj == null)
                return sb.ToString();

            // GetProperties returns the public properties; for each one only the first
            // SerializerJosnAttribute decides what is written, because of the break after it.
            var pis = instanceObj.GetType().GetProperties();
            foreach (var pi in pis)
            {
                var attrs = pi.GetCustomAttributes(false);
                foreach (object attr in attrs)
                {
                    if (!(attr is SerializerJosnAttribute))
                    {
                        continue;
                    }

                    var myAttr = attr as SerializerJosnAttribute;
                    object value = pi.GetValue(instanceObj, null);
                    // IsSeekMember flattens the value's own marked properties into this string,
                    // followed by &; a null value adds only the &.
                    if (myAttr.IsSeekMember)
                    {
                        sb.Append(ConvertToStringForObject(value));
                        sb.Append("&");
                    }
                    else
                    {
                        if (myAttr.SerializerIt)
                        {
                            if (value != null)
                            {
                                // For example, ProteryName "id" with value 110 appends "id=110&";
                                // a null value appends "id=" only when EmptyHasIt is set.
                                sb.AppendFormat("{0}={1}&", myAttr.ProteryName, value);
                            }
                            else
                            {
                                if (myAttr.EmptyHasIt)
                                {
                                    sb.AppendFormat("{0}={1}&", myAttr.ProteryName, "");
                                }
                            }
                        }
                    }

                    break;
                }
            }
            // TrimEnd removes every trailing &, including several left by empty nested parts.
            return sb.ToString().TrimEnd('&');
        }

        /// <summary> 
        /// 将标记为可序列化的对象序列化成名值对字符串 
        /// </summary> 
        /// <typeparam name="TClassType">对象</typeparam> 
        /// <param name="instanceObj"></param> 
        /// <returns>名值对字符串</returns> 
        public string ConvertToString<TClassType>(TClassType instanceObj)
            where TClassType : class
        {
            if (instanceObj == null)
                return string.Empty;

            var sb = new StringBuilder();
            var pis = instanceObj.GetType().GetProperties();
            foreach (var pi in pis)
            {
                // There is no IsSeekMember nesting here, and the break means only the first
                // SerializerJosnAttribute of each property counts, even when its SerializerIt is
                // false.
                var attrs = pi.GetCustomAttributes(false).OfType<SerializerJosnAttribute>();
                foreach (var attr in attrs)
                {
                    if (attr.SerializerIt)
                    {
                        object value = pi.GetValue(instanceObj, null);
                        if (value != null)
                        {
                            // Booleans are written as 1 or 0, so true with ProteryName "active"
                            // becomes "active=1".
                            if (pi.PropertyType.Name == "Boolean")
                            {
                                value = (bool)value ? "1" : "0";
                            }

                            sb.AppendFormat("{0}={1}&", attr.ProteryName, value);
                        }
                        else
                        {
                            if (attr.EmptyHasIt)
                            {
                                sb.AppendFormat("{0}={1}&", attr.ProteryName, "");
                            }
                        }
                    }
                    break;
                }
            }

            if (sb.Length > 0)
            {
                // Shortening by one removes the single trailing & that every appended pair ends
                // with.
                sb.Length--;
            }

            return sb.ToString();
        }
    }
}
