/*
 * Generic envelope that pairs a payload with a numeric code and a message.
 */
namespace WpfClient.Modules.Meituan.Model
{
    public class MeituanReturn<T>
    {
        public T Data { get; set; }

        public int Code { get; set; }

        public string Msg { get; set; }
    }
}
