/*
 * Drives MiniProgramCommand.AddSeatOrder against a local HTTP server whose canned reply has result
 * false, then decodes the form body that the server last received. The remark and the goods name
 * hold '&' and '+', which are special in a form body, and the test checks that each arrives whole
 * in a single field: mark, goods and seat_id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.DataTransportObject.WXSocketModel;
using LorveZo.Tool.MefTool;
using LorveZo.WpfClient.Booter.Shell.MiniProgram;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using QUADETRA.Tests.Common;
using Xunit;

namespace QUADETRA.Tests.BooterShell
{
    [Collection("LocalConfig")]
    public class MiniProgramCommandTests
    {
        [Fact]
        public void AddSeatOrder_SendsTheRemarkAndGoodsAsOneFormValueEach()
        {
            // The event aggregator is registered and the static service locator is pointed at this
            // container before the command is created and initialised.
            var container = new CompositionContainer();
            container.ComposeExportedValue<IEventAggregator>(new EventAggregator());
            ServiceLocator.SetLocatorProvider(() => new MefServiceLocator(container));
            using (var server = new LocalHttpServer("{\"result\":false,\"data\":[],\"msg\":\"已满\"}"))
            {
                // Points the URL table at the local server's port, so the order post lands there.
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", server.Port);
                var command = new MiniProgramCommand();
                command.Init(LorveZo.SqlServiceHelper.Model.IndustryType.Hall);

                command.AddSeatOrder(new WXMsgModel
                {
                    Data = new Data
                    {
                        Body = new Body { SeatId = "3", People = 2, remark = "少辣&不要香菜", GoodsList = new List<GoodInfo> { new GoodInfo { GoodsId = "7", GoodsName = "双拼饭(鸡+鸭)" } } },
                        From = new From { ClientId = "c1" }
                    }
                });

                // Decoded as a form body is: '+' is a space, then %XX escapes.
                var form = server.LastBody.Split('&').Select(p => p.Split(new[] { '=' }, 2)).ToLookup(p => p[0], p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : null);
                // An unescaped '&' would split the remark into two fields, and an unescaped '+'
                // would turn into a space in the goods name; these asserts catch both.
                Assert.Equal("少辣&不要香菜", form["mark"].Single());
                Assert.Contains("\"goods_name\":\"双拼饭(鸡+鸭)\"", form["goods"].Single());
                Assert.Equal("3", form["seat_id"].Single());
            }
        }
    }
}
