/*
 * Checks ElemFuncs against the local ElemeServer. Each test queues the replies in the order the
 * client should get them, points the static ElemeConfigHelper.BASE_URL at the server and calls one
 * client method. It then inspects the recorded requests: method, path, query parameters, form body
 * and the sig parameter, which ExpectedSig recomputes on its own. The Eleme settings collection
 * groups these tests with ElemeInitTests, so no two of them change the static settings at the same
 * time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using ElemeLib;
using ElemeLib.ElemeInterfaces;
using Xunit;

namespace QUADETRA.Tests.Eleme
{
    /// <summary>
    /// The Eleme open-platform server is not rebuilt: an HttpListener on 127.0.0.1 answers each
    /// request with the next reply of its list and keeps what it received.
    /// </summary>
    internal sealed class ElemeServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// Dequeued one per request in arrival order; once it is empty, every further request gets
        /// "{}".
        /// </summary>
        private readonly Queue<string> _replies;
        /// <summary>
        /// Holds the method, the full Uri with its query and the body of each request, in arrival
        /// order. Tests read it only after the client call has returned.
        /// </summary>
        public readonly List<Tuple<string, Uri, string>> Requests = new List<Tuple<string, Uri, string>>();
        public string BaseUrl { get; private set; }

        public ElemeServer(params string[] replies)
        {
            _replies = new Queue<string>(replies);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = string.Format("http://127.0.0.1:{0}/", port);
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            Task.Run(() => Serve());
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch { return; }
                string body;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                lock (Requests) Requests.Add(Tuple.Create(ctx.Request.HttpMethod, ctx.Request.Url, body));
                var bytes = Encoding.UTF8.GetBytes(_replies.Count > 0 ? _replies.Dequeue() : "{}");
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }

    [Collection("Eleme settings")]
    public class ElemeClientTests
    {
        /// <summary>
        /// The platform's signature, worked out here on its own: sha1 of the lower-cased hex of
        /// "url?sorted params" + secret.
        /// </summary>
        private static string ExpectedSig(string baseUrl, string api, IDictionary<string, string> query, string secret)
        {
            // The sig parameter itself is left out. The rest are sorted by ordinal key and joined
            // as key=value with &, with values exactly as they appear.
            var paramStr = string.Join("&", query.Where(p => p.Key != "sig").OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
            // Hex-encodes the UTF-8 bytes of the whole string, so "ab" becomes "6162". The hash
            // below is then taken over that hex text, not over the original string.
            var hex = BitConverter.ToString(Encoding.UTF8.GetBytes(baseUrl + api + "?" + paramStr + secret)).Replace("-", "").ToLower();
            using (var sha1 = SHA1.Create())
            {
                return BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(hex))).Replace("-", "").ToLower();
            }
        }

        private static Dictionary<string, string> Query(Uri uri)
        {
            // Values stay URL-encoded as sent. A parameter without '=' or a repeated key makes
            // this throw.
            return uri.Query.TrimStart('?').Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);
        }

        [Fact]
        public void GetRestaurantInfo_SendsSignedRequestAndParsesTheRestaurant()
        {
            using (var server = new ElemeServer("{\"code\":200,\"message\":\"ok\",\"data\":{\"restaurant\":{\"restaurant_name\":\"川味小馆\",\"address_text\":\"人民路8号\",\"city_id\":3}}}"))
            {
                ElemeConfigHelper.BASE_URL = server.BaseUrl;
                var funcs = new ElemFuncs(62028381, "tp-1", "key-7", "secret-9");

                var restaurant = funcs.GetRestaurantInfo(62028381);

                Assert.NotNull(restaurant);
                Assert.Equal("川味小馆", restaurant.Restaurant_name);
                Assert.Equal("人民路8号", restaurant.Address_text);
                var request = server.Requests.Single();
                Assert.Equal("GET", request.Item1);
                Assert.Equal("/restaurant/62028381/", request.Item2.AbsolutePath);
                var query = Query(request.Item2);
                Assert.Equal("key-7", query["consumer_key"]);
                // The API path is passed without its leading slash because BaseUrl already ends
                // with one.
                Assert.Equal(ExpectedSig(server.BaseUrl, "restaurant/62028381/", query, "secret-9"), query["sig"]);
            }
        }

        [Fact]
        public void BindRestaurant_RebindsWithPutWhenTheFirstBindIsRefused()
        {
            // The first reply refuses the bind with code 400, and the second accepts it.
            using (var server = new ElemeServer(
                "{\"code\":400,\"message\":\"bind failed\",\"data\":null}",
                "{\"code\":200,\"message\":\"ok\",\"data\":null}"))
            {
                ElemeConfigHelper.BASE_URL = server.BaseUrl;
                ElemeConfigHelper.elemeFuncs = new ElemFuncs(7, "tp-7", "key", "secret");
                string bindRlt;

                ElemeConfigHelper.elemeFuncs.BindRestaurant(out bindRlt);

                Assert.Equal("ok", bindRlt);
                Assert.True(ElemeConfigHelper.isRestaurantIdBinded);
                Assert.Equal(new[] { "POST", "PUT" }, server.Requests.Select(r => r.Item1).ToArray());
                Assert.All(server.Requests, r => Assert.Equal("restaurant_id=7&tp_restaurant_id=tp-7", r.Item3));
                var query = Query(server.Requests[1].Item2);
                // The body fields join the query parameters in the signed set. The collection
                // initializer calls Add, which throws on an existing key, so this also requires
                // that restaurant_id and tp_restaurant_id travel only in the body.
                Assert.Equal(ExpectedSig(server.BaseUrl, "restaurant/binding/", new Dictionary<string, string>(query)
                {
                    { "restaurant_id", "7" }, { "tp_restaurant_id", "tp-7" }
                }, "secret"), query["sig"]);
            }
        }

        [Fact]
        public void BindRestaurant_AcceptsAnAlreadyBoundRestaurantWithoutRebinding()
        {
            // A single refusal whose message says the restaurant is already bound must count as
            // success, with no second request.
            using (var server = new ElemeServer("{\"code\":400,\"message\":\"restaurant 8 has been binded with tp-8\",\"data\":null}"))
            {
                ElemeConfigHelper.BASE_URL = server.BaseUrl;
                ElemeConfigHelper.elemeFuncs = new ElemFuncs(8, "tp-8", "key", "secret");
                string bindRlt;

                ElemeConfigHelper.elemeFuncs.BindRestaurant(out bindRlt);

                Assert.Equal("ok", bindRlt);
                Assert.True(ElemeConfigHelper.isRestaurantIdBinded);
                Assert.Single(server.Requests);
            }
        }
    }
}
