using System;
using System.Threading;
using ElemeLib;
using ElemeLib.Init;
using LorveZo.DataTransportObject.Settings.Takeout;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.Config;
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
                    GC.KeepAlive(init);
                }
                finally
                {
                    SystemValue.MasterId = masterId;
                    ElemeConfigHelper.BASE_URL = baseUrl;
                }
            }
        }
    }
}
