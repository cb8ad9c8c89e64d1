/*
 * Checks SingleJsonConvertHelper in both directions over the nested Goods type. Properties marked
 * with SerializerJosn are written as a name=value query string. A JObject reply shaped as result,
 * data and msg is read back into Goods through its DataMember names. A failed reply yields null
 * data plus the msg text, and malformed JSON yields null instead of an exception.
 */
using System.Runtime.Serialization;
using LorveZo.DataTransportObject;
using LorveZo.Tool.JsonConvertTool;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QUADETRA.Tests.Tool
{
    [Collection("LocalConfig")]
    public class SingleJsonConvertHelperTests
    {
        [DataContract]
        public class Goods
        {
            [SerializerJosn("goods_id")]
            [DataMember(Name = "goods_id")]
            public int Id { get; set; }

            [SerializerJosn("name")]
            [DataMember(Name = "name")]
            public string Name { get; set; }

            /// <summary>
            /// The second argument, false, keeps remark out of the output; the expected string has
            /// no remark pair.
            /// </summary>
            [SerializerJosn("remark", false)]
            public string Remark { get; set; }

            [SerializerJosn("is_pack")]
            public bool IsPack { get; set; }

            /// <summary>
            /// NotSent has no SerializerJosn attribute, so it is left out even though it holds a
            /// value.
            /// </summary>
            public string NotSent { get; set; }
        }

        [Fact]
        public void ConvertToString_WritesMarkedPropertiesAsNameValuePairs()
        {
            var s = SingleJsonConvertHelper.Instance.ConvertToString(new Goods { Id = 5, Name = null, IsPack = true, NotSent = "x" });
            // A null Name is written as an empty value, and true is written as 1.
            Assert.Equal("goods_id=5&name=&is_pack=1", s);
        }

        [Fact]
        public void CheckAndReturnJsonResult_ReadsDataOnSuccess_AndMsgOnFailure()
        {
            var ok = JObject.Parse("{\"result\":true,\"data\":{\"goods_id\":3,\"name\":\"鱼\"},\"msg\":\"\"}");
            Goods goods;
            Assert.True(SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(ok, out goods));
            Assert.Equal(3, goods.Id);
            Assert.Equal("鱼", goods.Name);

            var fail = JObject.Parse("{\"result\":false,\"data\":[],\"msg\":\"没有数据\"}");
            string msg;
            // On result false the data array is not read into goods, which stays null, while msg
            // receives the reply's msg text.
            Assert.False(SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(fail, out goods, out msg));
            Assert.Null(goods);
            Assert.Equal("没有数据", msg);
        }

        [Fact]
        public void ConvertToJson_ReturnsNullForMalformedJson()
        {
            // The JSON is cut off after the key, so parsing fails and the helper is expected to
            // return null.
            Assert.Null(SingleJsonConvertHelper.Instance.ConvertToJson<Goods>("{\"goods_id\":"));
        }
    }
}
