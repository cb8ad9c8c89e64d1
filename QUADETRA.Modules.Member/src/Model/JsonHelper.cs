/*
 * Converts objects to JSON text and back with DataContractJsonSerializer, encoding through UTF-8
 * via an in-memory stream; T must be a type that serializer can write and read.
 */
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;

namespace WpfClient.Modules.Member.Model
{
    public class JsonHelper
    {
        public static string JsonSerializer<T>(T t)
        {
            var ser = new DataContractJsonSerializer(typeof(T));
            var ms = new System.IO.MemoryStream();
            ser.WriteObject(ms, t);
            // ToArray copies the whole written buffer, whatever the stream position.
            string jsonString = Encoding.UTF8.GetString(ms.ToArray());
            ms.Close();
            return jsonString;
        }
        public static T JsonDeserialize<T>(string jsonString)
        {
            var ser = new DataContractJsonSerializer(typeof(T));
            var ms = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(jsonString));
            return (T)ser.ReadObject(ms);
        }
    }
}
