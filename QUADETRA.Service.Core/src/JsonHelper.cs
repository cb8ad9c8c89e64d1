/*
 * Converts between objects and JSON text with DataContractJsonSerializer, using UTF-8 bytes in a
 * MemoryStream as the go-between. In both directions the serializer is built from the type
 * argument T, not from the runtime type of the value.
 */
using System.IO;
using System.Text;
using System.Runtime.Serialization.Json;

namespace LorveZo.Service.Core
{
    public class JsonHelper
    {
        /// <summary>
        /// 将对象序列化为JSON格式
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static string JsonSerializer<T>(T t)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            MemoryStream ms = new MemoryStream();
            serializer.WriteObject(ms, t);
            // ToArray copies only the bytes written, so no unused buffer space ends up in the
            // string.
            string jsonString = Encoding.UTF8.GetString(ms.ToArray());
            ms.Close();
            return jsonString;
        }

        /// <summary>
        /// 把Json字符串转换回对象
        /// </summary>
        /// <param name="jsonString"></param>
        public static T JsonDeserialize<T>(string jsonString)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
            return (T)serializer.ReadObject(ms);
        }
    }
}
