/*
 * Drives ElemeInit with a LocalHttpServer that answers as both the back office, reached through
 * UrlPathInfo, and the open-platform API, reached through ElemeConfigHelper.BASE_URL. The first
 * test runs Init and checks that the settings fetched from the back office are published on
 * PassElemeConfigEvent and then used to request the menu. The other tests go through
 * SaveNewOrders, which invokes the private InitThirdpartTakeout by reflection, publishes batches
 * of new order IDs and counts PassOrderStatusChangedEvent publications. BASE_URL, and in the first
 * test MasterId, are put back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using ElemeLib;
using ElemeLib.ElemeInterfaces;
using ElemeLib.Init;
using LorveZo.DataTransportObject.Settings.Takeout;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool;
using Microsoft.Practices.Prism.Events;
using QUADETRA.Tests.Common;
using Xunit;

namespace QUADETRA.Tests.Eleme
{
    /// <summary>
    /// The start the shell gives ElemeInit after login: the back office (and the Eleme API) are one
    /// HttpListener on 127.0.0.1.
    /// </summary>
    [Collection("Eleme settings")]
    public class ElemeInitTests
    {
        [Fact]
        public void Init_PublishesTheBackOfficeSettings_AndTakesThemUp()
        {
            string masterId = SystemValue.MasterId, baseUrl = ElemeConfigHelper.BASE_URL;
            using (var server = new LocalHttpServer("{\"code\":200,\"message\":\"ok\",\"data\":{\"food_categories\":[]}}"))
            {
                try
                {
                    server.Replies["/ThirdTakeOutPlat/getThirdPartConfig"] = "{\"result\":true,\"msg\":\"\",\"data\":{\"TakeOutThirdPartSetting\":" +
                        "{\"id\":3,\"restaurant_id\":62028381,\"tp_restaurant_id\":\"1024\",\"consumer_key\":\"key-7\",\"consumer_secret\":\"secret-9\",\"updateTime\":\"1500000000\"}}}";
                    UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                    ElemeConfigHelper.BASE_URL = string.Format("http://127.0.0.1:{0}/", server.Port);
                    SystemValue.MasterId = "1024";
                    var aggregator = new EventAggregator();
                    TakeoutSettingsDTO published = null;
                    // The true argument makes Prism keep a strong reference to the lambda, so
                    // garbage collection cannot drop the subscription before Init publishes.
                    aggregator.GetEvent<PassElemeConfigEvent>().Subscribe(s => published = s, true);
                    var init = new ElemeInit(aggregator);

                    init.Init();

                    // ElemeInit's own subscriber takes the settings up: the Eleme client built from them asks for the menu.
                    Assert.True(SpinWait.SpinUntil(() => server.Bodies.ContainsKey("/restaurant/62028381/food_categories/"), TimeSpan.FromSeconds(20)));
                    Assert.Equal(62028381, published.Restaurant_Id);
                    Assert.Equal("1024", published.Tp_restaurant_id);
                    Assert.Equal("key-7", published.Consumer_key);
                    Assert.Equal("secret-9", published.Consumer_secret);
                    Assert.True(SystemValue.IsElemeConfiged);
                    // Keeps init reachable until the assertions are done, so it cannot be
                    // collected while the work it started is still being checked.
                    GC.KeepAlive(init);
                }
                finally
                {
                    SystemValue.MasterId = masterId;
                    ElemeConfigHelper.BASE_URL = baseUrl;
                }
            }
        }

        /// <summary>
        /// The order-detail reply: order 123 with a single food line of quantity 2.
        /// </summary>
        private const string OrderDetail = "{\"code\":200,\"message\":\"ok\",\"data\":{\"order_id\":123,\"tp_restaurant_id\":\"1024\",\"restaurant_number\":7," +
            "\"consignee\":\"张三\",\"address\":\"人民路1号\",\"phone_list\":[\"13800000000\"]," +
            "\"detail\":{\"group\":[[{\"name\":\"宫保鸡丁\",\"price\":12.0,\"quantity\":2,\"tp_food_id\":\"55\"}]]}}}";

        /// <summary>
        /// Sets ElemeInit's new-order taking up <paramref name="inits"/> times (what each switch to
        /// open-platform taking does; the switch itself needs WPF) with the Eleme API and the back office
        /// on <paramref name="server"/>, and hands it the batches of order IDs (after each batch the detail
        /// of order 123 is answered); returns how many times a batch of new orders was saved (each saved
        /// batch publishes PassOrderStatusChangedEvent once).
        /// </summary>
        private static int SaveNewOrders(LocalHttpServer server, int inits, params string[][] batches)
        {
            string baseUrl = ElemeConfigHelper.BASE_URL;
            try
            {
                // TryAdd leaves in place a save reply the test registered first, such as the
                // failing one in Batch_GoesOnPastAnOrderTheBackOfficeDidNotSave.
                server.Replies.TryAdd("/ScreenTakeaway/onSaveOrderGoodsClick", "{\"result\":true,\"msg\":\"\",\"data\":{\"order_id\":\"501\"}}");
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                ElemeConfigHelper.BASE_URL = string.Format("http://127.0.0.1:{0}/", server.Port);
                // Set directly, since these tests never call Init.
                ElemeConfigHelper.elemeFuncs = new ElemFuncs(62028381, "1024", "key-7", "secret-9");
                var aggregator = new EventAggregator();
                int saved = 0;
                // Counts publications. With inits set to 2, a count of 2 for one order would mean
                // each setup saved it.
                aggregator.GetEvent<PassOrderStatusChangedEvent>().Subscribe(b => saved++, true);
                var init = new ElemeInit(aggregator);
                // Looked up by name. If the method is renamed, GetMethod returns null and the
                // Invoke below throws.
                var initThirdpartTakeout = typeof(ElemeInit).GetMethod("InitThirdpartTakeout", BindingFlags.Instance | BindingFlags.NonPublic);
                for (int i = 0; i < inits; i++)
                {
                    initThirdpartTakeout.Invoke(init, null);
                }
                foreach (var ids in batches)
                {
                    aggregator.GetEvent<PassElemeNewOrderIdsEvent>().Publish(new Dictionary<string, List<string>> { { "", ids.ToList() } });
                    // Set after each batch, so a failing reply registered by the test is seen only
                    // by the first batch, and every later batch gets the full detail.
                    server.Replies["/order/123/"] = OrderDetail;
                }
                GC.KeepAlive(init);
                // Read straight after the last Publish, so only saves finished by then are
                // counted.
                return saved;
            }
            finally
            {
                ElemeConfigHelper.BASE_URL = baseUrl;
            }
        }

        [Fact]
        public void NewOrder_IsSavedOnce_WhenNewOrderTakingIsSetUpTwice()
        {
            using (var server = new LocalHttpServer("{\"code\":200,\"message\":\"ok\",\"data\":{\"food_categories\":[]}}"))
            {
                server.Replies["/order/123/"] = OrderDetail;

                Assert.Equal(1, SaveNewOrders(server, 2, new[] { "123" }));
            }
        }

        [Fact]
        public void NewOrder_WhoseDetailFetchFailed_IsFetchedAgainWithTheNextIds()
        {
            using (var server = new LocalHttpServer("{\"code\":200,\"message\":\"ok\",\"data\":{\"food_categories\":[]}}"))
            {
                server.Replies["/order/123/"] = "{\"code\":500,\"message\":\"busy\",\"data\":null}";

                // The first batch meets the failed fetch; the second, with the detail answered, saves the order.
                Assert.Equal(1, SaveNewOrders(server, 1, new[] { "123" }, new[] { "123" }));
                // Bodies keeps the last save posted, which must name order 123.
                Assert.Contains("thirdpart_id=123", server.Bodies["/ScreenTakeaway/onSaveOrderGoodsClick"]);
            }
        }

        [Fact]
        public void Batch_GoesOnPastAnOrderTheBackOfficeDidNotSave()
        {
            using (var server = new LocalHttpServer("{\"code\":200,\"message\":\"ok\",\"data\":{\"food_categories\":[]}}"))
            {
                server.Replies["/order/123/"] = OrderDetail;
                server.Replies["/order/124/"] = OrderDetail.Replace("\"order_id\":123", "\"order_id\":124");
                // Every save request now gets result false.
                server.Replies["/ScreenTakeaway/onSaveOrderGoodsClick"] = "{\"result\":false}";

                SaveNewOrders(server, 1, new[] { "123", "124" });

                // The last body posted names order 124, so the save of 124 was still attempted
                // after 123 was refused.
                Assert.Contains("thirdpart_id=124", server.Bodies["/ScreenTakeaway/onSaveOrderGoodsClick"]);
            }
        }
    }
}
