/*
 * Supports an embedded Chromium client for a takeaway merchant site: it builds CefSharp settings,
 * holds JavaScript snippets to be run inside the loaded pages, scrapes order-detail HTML into
 * BaiduOrder objects, and turns orders into ticket text for printing. The scripts hand data back
 * to the host through page globals named loginWatcher, reminder, printer, player and osk, which
 * must already exist in the page when a script runs. ParseHistoryOrder fills one BaiduOrder from
 * three page sections, and each section is skipped when its container div is missing. Tickets are
 * built either from that scraped BaiduOrder or from the Order JSON that DeserializeOrder reads,
 * with a front-desk and a back-desk builder for each source sharing one layout.
 */
namespace WpfClient.Modules.Baidu.Business
{
    using CefSharp;
    using HtmlAgilityPack;
    using WpfClient.Modules.Baidu.Model;
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Text;
    using System.IO;
    using System.Linq;
    using WpfClient.Modules.Baidu.Util;
    using LorveZo.Tool.TraceManager;
    using Newtonsoft.Json;

    /// <summary>
    /// Holds no instance state: every member is static, and the four ticket builders are extension
    /// methods on Order and BaiduOrder.
    /// </summary>
    public static class BaiduBusiness
    {
        /// <summary>
        /// Resolved once from the application base directory; CreateCefSetting uses it as the
        /// browser cache path, so cookies and other session data stay on disk between runs.
        /// </summary>
        public static readonly string CookieDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cookies");

        /// <summary>
        /// Sent as the browser user agent by every CefSettings built in CreateCefSetting.
        /// </summary>
        public static string MeituanClientUserAgent = "MeituanWaimai/3.0.1.0/32 Windows/6.3 Id/{CLIENT-ID-PLACEHOLDER}";
        public static string AcceptOrderPage = "http://wmcrm.baidu.com/crm?qt=neworderlist";
        public static string LoginPrefix = "https://wmpass.baidu.com/ucenter/userlogin";
        public static string OrderHistoryPage = "http://wmcrm.baidu.com/crm?qt=orderlist";

        /// <summary>
        /// Run in the login page. It reports the error tooltip's HTML to
        /// loginWatcher.setLoginResult each time the first element with class form-error-msg
        /// changes, so the host learns why a login failed without polling. If no such element
        /// exists, errorTooltip is undefined and the script throws.
        /// </summary>
        public static string AttachHandleLoginErrorJS = @"
    function watchLoginError(e) {
        var target = e.currentTarget;
        loginWatcher.setLoginResult(target.innerHTML);
    }

    var errorTooltip = document.getElementsByClassName('form-error-msg')[0];
    errorTooltip.removeEventListener('DOMSubtreeModified', watchLoginError);
    errorTooltip.addEventListener('DOMSubtreeModified', watchLoginError);";

        /// <summary>
        /// Run in the order page to mirror the second crm-badge element into
        /// reminder.newOrderCount. The ordernew == undefined guard works because var is hoisted: on
        /// the first run the variable exists but is undefined, so setup happens once, and a later
        /// injection finds it set and does nothing. A hidden badge counts as 0. The
        /// DOMSubtreeModified listener catches text changes, and the attribute MutationObserver
        /// catches display toggles that leave the text unchanged. The final call publishes the
        /// initial value.
        /// </summary>
        public static string AttachHandleNewOrderCountJS = @"
    if (ordernew == undefined) {
        function remindNewOrderCount(target) {
            var count = '0';
            if (target.style['display'] != 'none') {
                count = target.innerHTML;
            }
            reminder.newOrderCount = parseInt(count);
        }

        function watchDomChange(e) {
            var target = e.currentTarget;
            remindNewOrderCount(target);
        }

        var ordernew = document.getElementsByClassName('crm-badge')[1];
        ordernew.removeEventListener('DOMSubtreeModified', watchDomChange);
        ordernew.addEventListener('DOMSubtreeModified', watchDomChange);

        var observer = new MutationObserver(function(mutations) {
            mutations.forEach(function(mutation) {
                remindNewOrderCount(mutation.target);
            });
        });
        // 配置观察选项:
        var config = { attributes: true }
        observer.observe(ordernew, config);

        remindNewOrderCount(ordernew);
    }";

        /// <summary>
        /// Installs a minimal module loader that defines the global require and define only while
        /// require is still unset. It must therefore run before the page's own loader, or the whole
        /// body is skipped. In define, the module id
        /// common:widget/components/printAction/printAction.js has its factory swapped for
        /// newPrint. The page's printOrderInfo then passes JSON.stringify of its first argument to
        /// printer.printJsonOrders, and that JSON is what DeserializeOrder reads. newPrint and w
        /// are assigned without var and so become page globals.
        /// </summary>
        public static string ReplacePrintJS = @"
;
var require, define;
! function(e) {
    if (!require) {
        var r = document.getElementsByTagName('head')[0],
            t = {},
            n = {},
            i = {},
            o = {},
            a = {},
            s = {},
            u = function(e, t) {
                if (!(e in o)) {
                    o[e] = !0;
                    var n = document.createElement('script');
                    if (t) {
                        var i = setTimeout(t, require.timeout);
                        n.onerror = function() {
                            clearTimeout(i),
                                t()
                        };
                        var a = function() {
                            clearTimeout(i)
                        };
                        'onload' in n ? n.onload = a : n.onreadystatechange = function() {
                            ('loaded' === this.readyState || 'complete' === this.readyState) && a()
                        }
                    }
                    return n.type = 'text/javascript',
                        n.src = e,
                        r.appendChild(n),
                        n
                }
            },
            c = function(e, r, n) {
                var i = t[e] || (t[e] = []);
                i.push(r);
                var o, c = a[e] || a[e + '.js'] || {},
                    p = c.pkg;
                o = p ? s[p].url || s[p].uri : c.url || c.uri || e,
                    u(o, n && function() {
                        n(e)
                    })
            };

        newPrint = function(e, r, t) {
                w = function(e, r, t, i) {
                    printer.printJsonOrders(JSON.stringify(e));
                };
                t.exports = { printOrderInfo: w }
            },
            define = function(e, r) {
                if (e == 'common:widget/components/printAction/printAction.js') {
                    r = newPrint;
                }
                e = e.replace(/\.js$/i, ''),
                    n[e] = r;
                var i = t[e];
                if (i) {
                    for (var o = 0, a = i.length; a > o; o++)
                        i[o]();
                    delete t[e]
                }
            },
            require = function(e) {
                if (e && e.splice)
                    return require.async.apply(this, arguments);
                e = require.alias(e);
                var r = i[e];
                if (r)
                    return r.exports;
                var t = n[e];
                if (!t)
                    throw '[ModJS] Cannot find module `' + e + '`';
                r = i[e] = {
                    exports: {}
                };
                var o = 'function' == typeof t ? t.apply(r, [require, r.exports, r]) : t;
                return o && (r.exports = o),
                    r.exports && !r.exports['default'] && Object.defineProperty && Object.isExtensible(r.exports) && Object.defineProperty(r.exports, 'default', {
                        value: r.exports
                    }),
                    r.exports
            },
            require.async = function(r, t, i) {
                function o(e) {
                    for (var r, t = 0, l = e.length; l > t; t++) {
                        var f = require.alias(e[t]);
                        f in n ? (r = a[f] || a[f + '.js'],
                            r && 'deps' in r && o(r.deps)) : f in u || (u[f] = !0,
                            p++,
                            c(f, s, i),
                            r = a[f] || a[f + '.js'],
                            r && 'deps' in r && o(r.deps))
                    }
                }

                function s() {
                    if (0 === p--) {
                        for (var n = [], i = 0, o = r.length; o > i; i++)
                            n[i] = require(r[i]);
                        t && t.apply(e, n)
                    }
                }
                'string' == typeof r && (r = [r]);
                var u = {},
                    p = 0;
                o(r),
                    s()
            },
            require.resourceMap = function(e) {
                var r, t;
                t = e.res;
                for (r in t)
                    t.hasOwnProperty(r) && (a[r] = t[r]);
                t = e.pkg;
                for (r in t)
                    t.hasOwnProperty(r) && (s[r] = t[r])
            },
            require.loadJs = function(e) {
                u(e)
            },
            require.loadCss = function(e) {
                if (e.content) {
                    var t = document.createElement('style');
                    t.type = 'text/css',
                        t.styleSheet ? t.styleSheet.cssText = e.content : t.innerHTML = e.content,
                        r.appendChild(t)
                } else if (e.url) {
                    var n = document.createElement('link');
                    n.href = e.url,
                        n.rel = 'stylesheet',
                        n.type = 'text/css',
                        r.appendChild(n)
                }
            },
            require.alias = function(e) {
                return e.replace(/\.js$/i, '')
            },
            require.timeout = 5e3
    }
}(this);";

        /// <summary>
        /// Replaces window.cefQuery so that sound requests from the page reach player.playSound.
        /// The request is split at its first colon into verb and data: for example,
        /// Window.SoundPlayByName:abc gives the verb Window.SoundPlayByName and the data abc. With
        /// no colon the whole text is the verb and the data is empty. Window.PlaySound ignores the
        /// data and uses the SOUND_KEY value from localStorage, or '1' when that value is unset.
        /// Requests with any other verb are ignored.
        /// </summary>
        public static string ReplacePlaySoundJS = @"
window.cefQuery = function(query) {
    if (!query || !query.request) {
        return
    }

    var anchor = query.request.indexOf(':');
    if (anchor < 0) {
        anchor = query.request.length;
    }
    var verb = query.request.slice(0, anchor);
    var queryData = query.request.slice(anchor + 1);

    if (verb == 'Window.PlaySound') {
        var soundKey = window.localStorage.getItem('SOUND_KEY') || '1';
        player.playSound(soundKey);
    }

    if (verb == 'Window.SoundPlayByName') {
        player.playSound(queryData);
    }
}";

        /// <summary>
        /// A jQuery plugin that shows the osk keyboard, taken as 800 by 311 pixels, next to the
        /// clicked field and hides it on blur or window scroll. The keyboard goes below the field
        /// if the space under it is more than 311 pixels, otherwise above it. Example: window
        /// height 720, field top 500 and height 30 leaves 190, so y = 500 - 311 = 189. Horizontally
        /// it is centred on the field when both halves fit, right-aligned when only the left half
        /// fits, and otherwise left-aligned only when width - left exceeds 800, else placed at x 0.
        /// The plugin binds only to inputs and textareas that exist when the script runs.
        /// </summary>
        public static string AttachOskJS = @"
(function($) {

    'use strict';

    $.fn.onScreenKeyboard = function() {

        var $keyboardTriggers = this;
        var $input = $();

        function calculatePostion() {
            debugger;
            var rect = $input[0].getBoundingClientRect();
            var left = rect.left;
            var top = rect.top;
            var width = rect.width;
            var height = rect.height;
            var windowWidth = window.innerWidth;
            var windowHeight = window.innerHeight;
            var oskWidth = 800;
            var oskHeight = 311;
            var xPostion = 0;
            var yPostion = 0;

            // 下部位置足够
            if (windowHeight - top - height > oskHeight) {
                yPostion = top + height;
            } else {
                yPostion = top - oskHeight;
            }

            var halfOskWidth = oskWidth / 2.0;
            var xMiddle = left + width / 2.0;

            // 左边位置够了
            if (xMiddle > halfOskWidth) {
                // 右边位置也够了
                if (xMiddle + halfOskWidth < windowWidth) {
                    xPostion = xMiddle - halfOskWidth;
                }
                //右边不够选择右对齐
                else {
                    xPostion = left + width - oskWidth;
                }
            } else {
                // 左边对齐右边也够，选择左对齐
                if (width - left > oskWidth) {
                    xPostion = left;
                }
            }

            return {
                x: xPostion,
                y: yPostion
            }
        }

        $keyboardTriggers.blur(function() {
            osk.hide();
        });

        $keyboardTriggers.click(function() {
            $input = $(this);
            var pos = calculatePostion();
            osk.show(pos.x, pos.y);
        });

        return this;

    };

})(jQuery);
window.onscroll = function() { osk.hide() };
$.merge($('input'), $('textarea')).onScreenKeyboard();
";

        #region CEF

        /// <summary>
        /// Returns new settings on each call; the caller decides when to pass them to
        /// Cef.Initialize.
        /// </summary>
        public static CefSettings CreateCefSetting()
        {
            CefSettings cefSettings = new CefSettings
            {
                CachePath = CookieDirectory,
                UserAgent = MeituanClientUserAgent,
            };

            return cefSettings;
        }
        #endregion

        /// <summary>
        /// Matches the first run of digits; ExtractNumber parses only that first run.
        /// </summary>
        private static readonly Regex DigitExtractorRegex = new Regex(@"\d+");
        /// <summary>
        /// Matches either one tag, found lazily from &lt; to the nearest &gt;, or one whitespace
        /// character. Replacing the matches with nothing therefore strips all markup and all
        /// spaces, including the spaces inside names and addresses.
        /// </summary>
        private static readonly Regex HtmlInnerTextExtractorRegex = new Regex(@"(<.+?>)|\s");

        /// <summary>
        /// Parses one order-detail page into a BaiduOrder. The three section parsers only set the
        /// fields whose labels they recognise, so any field whose label is absent keeps its default
        /// value. A number that fails double.Parse or int.Parse throws out of this method, and no
        /// partial order is returned.
        /// </summary>
        public static BaiduOrder ParseHistoryOrder(string html)
        {
            var doc = new HtmlDocument();
            doc.LoadHtml(html);

            var order = new BaiduOrder();

            // ---right-header---
            ParseRightHeader(doc.DocumentNode, order);

            // ---顾客信息---
            ParseUserInfo(doc.DocumentNode, order);

            // ---菜品信息---
            ParseTableMenuInfo(doc.DocumentNode, order);

            return order;
        }

        /// <summary>
        /// 解析右侧信息
        /// </summary>
        private static void ParseRightHeader(HtmlNode documentNode, BaiduOrder order)
        {
            // Each direct child div holds one label：value pair. The split uses the full-width
            // colon, so a row using an ASCII colon gives one part and is ignored.
            var rightHeaderNode = documentNode.SelectSingleNode(@"//div[@class=""right-header""]");

            if (rightHeaderNode != null)
            {
                var nodes = rightHeaderNode.SelectNodes("div");

                foreach (var node in nodes)
                {
                    // TrimInnerText removes only Environment.NewLine, so a lone \n inside the text
                    // survives. OrderTimeFmt relies on that when it turns the \n into a space.
                    string nodeText = TrimInnerText(node.InnerText);

                    var keyValue = nodeText.Split('：');
                    // Rows whose text contains a second full-width colon split into three or more
                    // parts and are dropped as well.
                    if(keyValue.Length == 2)
                    {
                        if(keyValue[0].Contains("订单号"))
                        {
                            // The order number comes from the first digits in the label half. For
                            // example, a label reading 12号订单号 gives Num 12, while the value half
                            // becomes Id.
                            order.Num = ExtractNumber(keyValue[0]);
                            order.Id = keyValue[1];
                        }
                        else if(keyValue[0].Contains("下单时间"))
                        {
                            order.OrderTimeFmt = keyValue[1].Replace("\n", " ");
                        }
                        else if (keyValue[0].Contains("订单金额"))
                        {
                            // Trim('￥') strips the currency sign from both ends only. For example,
                            // ￥25.5 parses to 25.5, but a sign in the middle or surrounding spaces
                            // make double.Parse throw.
                            order.TotalAfter = double.Parse(keyValue[1].Trim('￥'));
                        }
                        else if (keyValue[0].Contains("订单状态"))
                        {
                            // 已送达-主动获取的订单信息都是已送达的
                            order.Status = 3;
                        }
                        else
                        {

                        }
                    }
                    else
                    {

                    }
                }
            }
        }

        /// <summary>
        /// 解析顾客信息
        /// </summary>
        private static void ParseUserInfo(HtmlNode documentNode, BaiduOrder order)
        {

            var subleftUserInfoNode = documentNode.SelectSingleNode(@"//div[@class=""subleft-userinfo""]");

            if(subleftUserInfoNode != null)
            {
                var infoCotNode = subleftUserInfoNode.SelectSingleNode(@"//div[@class=""userinfo-cot info-div""]");
                if (infoCotNode != null)
                {
                    var nodes = infoCotNode.SelectNodes("div");
                    foreach (var node in nodes)
                    {
                        // This step reads InnerHtml rather than InnerText so that
                        // ExtractInnerTextUntilSpecialDivClass can cut at the first span that
                        // carries a class, which drops trailing decorations after the value.
                        var nodeText = ExtractInnerTextUntilSpecialDivClass(node.InnerHtml);
                        var keyValue = nodeText.Split('：');
                        if (keyValue.Length == 2)
                        {
                            if (keyValue[0].Contains("顾客ID"))
                            {
                                order.RecipientID = keyValue[1];
                            }
                            else if (keyValue[0].Contains("顾客姓名"))
                            {
                                order.RecipientName = keyValue[1];
                            }
                            else if (keyValue[0].Contains("顾客电话"))
                            {
                                order.RecipientPhone = keyValue[1];
                            }
                            else if (keyValue[0].Contains("顾客地址"))
                            {
                                order.RecipientAddress = keyValue[1];
                            }
                            else
                            {

                            }
                        }
                        else
                        {

                        }
                    }
                }


                var infoDivNode = subleftUserInfoNode.SelectSingleNode(@"//div[@class=""info-div""]");
                if (infoDivNode != null)
                {
                    var nodes = infoDivNode.SelectNodes("div");
                    foreach (var node in nodes)
                    {
                        var nodeText = TrimInnerText(node.InnerText);
                        var keyValue = nodeText.Split('：');
                        if (keyValue.Length == 2)
                        {
                            if (keyValue[0].Contains("提供餐具"))
                            {
                                order.Dinnerware = keyValue[1];
                            }
                            else if (keyValue[0].Contains("订单备注"))
                            {
                                // The placeholder 无 is turned into an empty string, so the ticket
                                // builders, which skip empty remarks, print no remark line.
                                order.Remark = keyValue[1] == "无" ? string.Empty : keyValue[1];
                            }
                            else
                            {

                            }
                        }
                        else
                        {

                        }
                    }
                }
            }
        }

        /// <summary>
        /// 解析菜品信息
        /// </summary>
        private static void ParseTableMenuInfo(HtmlNode documentNode, BaiduOrder order)
        {
            var tableInfoNode = documentNode.SelectSingleNode(@"//div[@class=""table-menu-info""]");

            if (tableInfoNode != null)
            {
                order.CartDetailVos = new List<BaiduCart>();
                // Each table is classified by its header cell count. Five headers mean item rows
                // of name, original price, paid price and count, with the fifth column unread,
                // plus a two-cell subtotal row. Two headers mean name and price rows, such as
                // extra fees. Tables with any other count are skipped. CartName is the first
                // header text, which the ticket builders later compare against fixed labels.
                var tableTaskNodes = tableInfoNode.SelectNodes(@"//table[@class=""menu-table""]");

                foreach (var tableTaskNode in tableTaskNodes)
                {
                    var theadThsNodes = tableTaskNode.SelectNodes("thead//th");
                    var keyNames = theadThsNodes.Select(th => TrimInnerText(th.InnerText)).ToArray();

                    if(keyNames.Length == 5)
                    {
                        var cart = new BaiduCart()
                        {
                            CartName = keyNames[0],
                            Details = new List<BaiduFood>()
                        };

                        var tableBodyTrNodes = tableTaskNode.SelectNodes("tbody//tr");
                        foreach (var tableBodyTrNode in tableBodyTrNodes)
                        {
                            var trTdsNodes = tableBodyTrNode.SelectNodes("td");
                            var foodPriceCounts = trTdsNodes.Select(td => TrimInnerText(td.InnerText)).ToArray();

                            // Only rows with exactly as many cells as headers become foods, so the
                            // subtotal row is not read as an item.
                            if (keyNames.Length == foodPriceCounts.Length)
                            {
                                var food = new BaiduFood()
                                {
                                    FoodName = foodPriceCounts[0],
                                    OriginFoodPrice = double.Parse(foodPriceCounts[1]),
                                    FoodPrice = ParseDiscountPrice(foodPriceCounts[2]),
                                    Count = int.Parse(foodPriceCounts[3]),
                                };

                                cart.Details.Add(food);
                            }

                            // A two-cell row supplies the cart amount. If several such rows exist,
                            // the last one wins.
                            if(2 == foodPriceCounts.Length)
                            {
                                cart.CartAmount = double.Parse(foodPriceCounts[1]);
                            }
                        }

                        order.CartDetailVos.Add(cart);
                    }

                    if (keyNames.Length == 2)
                    {
                        var cart = new BaiduCart()
                        {
                            CartName = keyNames[0],
                            Details = new List<BaiduFood>()
                        };

                        var tableBodyTrNodes = tableTaskNode.SelectNodes("tbody//tr");
                        foreach (var tableBodyTrNode in tableBodyTrNodes)
                        {
                            var trTdsNodes = tableBodyTrNode.SelectNodes("td");
                            // Cells here are cut at the first classed span and stripped of all
                            // whitespace, and each row must have at least two cells or indexing
                            // throws.
                            var foodPriceCounts = trTdsNodes.Select(td => ExtractInnerTextUntilSpecialDivClass(td.InnerHtml)).ToArray();

                            var food = new BaiduFood()
                            {
                                FoodName = foodPriceCounts[0],
                                FoodPrice = ParseDiscountPrice(foodPriceCounts[1]),
                            };

                            cart.Details.Add(food);
                        }

                        order.CartDetailVos.Add(cart);
                    }

                }
                // CartCount counts carts (tables that were kept), not food lines or quantities.
                order.CartCount = order.CartDetailVos.Count;
            }
        }

        private static int ExtractNumber(string value)
        {
            // With no digits in the value, Match.Value is empty and int.Parse throws a
            // FormatException.
            return int.Parse(DigitExtractorRegex.Match(value).Value);
        }

        private static string TrimInnerText(string innerText)
        {
            // Trim runs first, so newlines at the ends are removed by Trim, and inner CR LF pairs
            // are removed by Replace.
            return innerText.Trim().Replace(Environment.NewLine, "");
        }

        private static string ExtractInnerTextUntilSpecialDivClass(string html)
        {
            var subHtml = html;
            // Only the first span with a class ends the kept text. For example, 王五<span
            // class="x">new</span> becomes 王五, and spans without a class attribute are kept and
            // then stripped as tags.
            var index = html.IndexOf(@"<span class");
            if(index >= 0)
            {
                subHtml = html.Substring(0, index);
            }
            return HtmlInnerTextExtractorRegex.Replace(subHtml, "");
        }

        private static double ParseDiscountPrice(string str)
        {
            var subStr = str;
            // Cuts at the last opening parenthesis so that a trailing note is dropped. For
            // example, 12.5(discount) parses as 12.5, while text without a parenthesis is parsed
            // whole.
            var index = str.LastIndexOf("(");
            if(index >= 0)
            {
                subStr = str.Substring(0, index);
            }
            return double.Parse(subStr);
        }

        #region new print content from Order
        /// <summary>
        /// 解析页面打印时传出的订单JSON，为空或解析出错时返回null（错误写入日志）
        /// </summary>
        public static Order DeserializeOrder(string json)
        {
            if (!string.IsNullOrEmpty(json))
            {
                try
                {
                    return JsonConvert.DeserializeObject<Order>(json);
                }
                catch (Exception ex)
                {
                    SysLogsManager.Instance.AddLogs(string.Format("反序列化百度订单出错：{0}:", ex.Message));
                }
            }
            return null;
        }

        /// <summary>
        /// 构造前台出餐内容
        /// </summary>
        public static string BuildFrontDeskPrintContent(this Order order)
        {
            // The ticket is plain text carrying inline tags such as <s:n>, <b>, <c> and <|>, which
            // this code writes but never interprets. The caller must pass a non-null order with
            // OrderBasic, OrderGoods, OrderSubTotal, OrderMealFee and ShopOtherDiscount set,
            // because every one of them is dereferenced without a check.
            var printContent = new StringBuilder();

            printContent.AppendFormatedLine("<s:14><b><c>百度外卖{0}号单</c></b></s>", order.OrderBasic.OrderIndex);
            // CreateTime goes through the TimestampToDateTime extension before it is formatted
            // into the line.
            printContent.AppendFormatedLine("<s:8>下单时间：{0} </s>", order.OrderBasic.CreateTime.TimestampToDateTime());
            printContent.AppendLine("------------------------------------------------");
            //              123456789012345678901234567890123456789012
            printContent.AppendLine("<s:8>名称      <|> 数量  <|>    单价<|> 实价 </s>");
            printContent.AppendLine("------------------------------------------------");
            foreach (var goodsInfo in order.OrderGoods.GoodsList)
            {
                // Goods values are printed as they came from the JSON, with no money formatting,
                // unlike the BaiduOrder builders that call ToMoney.
                printContent.AppendFormatedLine("<s:10>{0}    <|>    {1}/份 <|>{2}    <|>    {3}</s>", goodsInfo.Name,
                    goodsInfo.Number, goodsInfo.OrigUnitPrice, goodsInfo.ShopUnitPrice);
            }
            printContent.AppendFormatedLine("<s:12><b>小计{0}份,{1}</b></s>", order.OrderSubTotal.Number, order.OrderSubTotal.Price);
            printContent.AppendLine("------------------------------------------------");
            printContent.AppendFormatedLine("<s:9>{0}：{1}", "餐盒费", order.OrderMealFee.Price);
            printContent.AppendFormatedLine("<s:9>{0}：{1}", order.ShopOtherDiscount.Title, order.ShopOtherDiscount.Price);
            printContent.AppendFormatedLine("<s:12>总计      <|>        {0}</s>", order.OrderBasic.InvoicePrice);
            // The honorific depends only on Sex being the string "2"; any other value, null
            // included, gives the second title.
            printContent.AppendFormatedLine("<s:12>顾客姓名：{0}</s>", order.OrderBasic.UserRealName + (order.OrderBasic.Sex == "2" ? "女士" : "先生"));
            printContent.AppendFormatedLine("<s:12>顾客手机：{0}</s>", order.OrderBasic.UserPhone);
            printContent.AppendFormatedLine("<s:12>送餐地址：{0}</s>", order.OrderBasic.UserAddress);
            // The note line is printed only when the note is non-empty, so an empty or null note
            // leaves no label behind.
            if (!string.IsNullOrEmpty(order.OrderBasic.UserNote))
            {
                printContent.AppendFormatedLine("<s:12>备注：{0}</s>", order.OrderBasic.UserNote);
            }
            return printContent.ToString();
        }

        /// <summary>
        /// 构造后台配餐内容
        /// </summary>
        public static string BuildBackDeskPrintContent(this Order order)
        {
            // Same header and customer block as the front-desk Order ticket, but without prices,
            // fees or total.
            var printContent = new StringBuilder();
            printContent.AppendFormatedLine("<s:14><b><c>百度外卖{0}号单</c></b></s>", order.OrderBasic.OrderIndex);
            printContent.AppendFormatedLine("<s:8>下单时间：{0} </s>", order.OrderBasic.CreateTime.TimestampToDateTime());
            printContent.AppendLine("------------------------------------------------");
            //              123456789012345678901234567890123456789012
            printContent.AppendLine("<s:8><s:8>名称      <|> 数量</s>");
            printContent.AppendLine("------------------------------------------------");
            foreach (var goodsInfo in order.OrderGoods.GoodsList)
            {
                printContent.AppendFormatedLine("<s:10>{0}    <|>    {1}/份 </s>", goodsInfo.Name, goodsInfo.Number);
            }
            printContent.AppendFormatedLine("<s:12><b>小计{0}份,{1}</b></s>", order.OrderSubTotal.Number, order.OrderSubTotal.Price);
            printContent.AppendLine("------------------------------------------------");
            printContent.AppendFormatedLine("<s:12>顾客姓名：{0}</s>", order.OrderBasic.UserRealName + (order.OrderBasic.Sex == "2" ? "女士" : "先生"));
            printContent.AppendFormatedLine("<s:12>顾客手机：{0}</s>", order.OrderBasic.UserPhone);
            printContent.AppendFormatedLine("<s:12>送餐地址：{0}</s>", order.OrderBasic.UserAddress);
            if (!string.IsNullOrEmpty(order.OrderBasic.UserNote))
            {
                printContent.AppendFormatedLine("<s:12>备注：{0}</s>", order.OrderBasic.UserNote);
            }
            return printContent.ToString();
        }

        /// <summary>
        /// 构造前台出餐内容
        /// </summary>
        public static string BuildFrontDeskPrintContent(this BaiduOrder printInfo)
        {
            // Only carts named 菜品 or 其他费用 are printed, so a table whose first header differs, such
            // as a renamed column, is left off the ticket silently.
            var printContent = new StringBuilder();

            printContent.AppendFormatedLine("<s:14><b><c>百度外卖{0}号单</c></b></s>", printInfo.Num);
            printContent.AppendFormatedLine("<s:8>下单时间：{0} </s>",  printInfo.OrderTimeFmt);

            foreach (var cartDetailVo in printInfo.CartDetailVos)
            {
                if(cartDetailVo.CartName == "菜品")
                {
                    printContent.AppendLine("------------------------------------------------");
                    //              123456789012345678901234567890123456789012
                    printContent.AppendLine("<s:8>名称      <|> 数量  <|>    单价<|> 实价 </s>");
                    printContent.AppendLine("------------------------------------------------");
                    foreach (var food in cartDetailVo.Details)
                    {
                        printContent.AppendFormatedLine("<s:10>{0}    <|>    {1}/份 <|>{2}    <|>    {3}</s>", food.FoodName,
                            food.Count, food.OriginFoodPrice.ToMoney(), food.FoodPrice.ToMoney());
                    }
                    // The 份 count here is the number of food lines, not the sum of their
                    // quantities. For example, two dishes ordered three times each print as 2.
                    printContent.AppendFormatedLine("<s:12><b>小计{0}份,{1}</b></s>", cartDetailVo.Details.Count, cartDetailVo.CartAmount.ToMoney());
                    printContent.AppendLine("------------------------------------------------");
                }
                if(cartDetailVo.CartName == "其他费用")
                {
                    foreach (var food in cartDetailVo.Details)
                    {
                        // Fee values go out as raw doubles, without the ToMoney formatting used
                        // for dish prices.
                        printContent.AppendFormatedLine("<s:9>{0}：{1}", food.FoodName, food.FoodPrice);
                    }
                }
            }

            // TotalAfter is the amount parsed from the header's 订单金额 row and is printed without
            // ToMoney.
            printContent.AppendFormatedLine("<s:12>总计      <|>        {0}</s>", printInfo.TotalAfter);
            printContent.AppendFormatedLine("<s:12>顾客姓名：{0}</s>", printInfo.RecipientName);
            printContent.AppendFormatedLine("<s:12>顾客手机：{0}</s>",printInfo.RecipientPhone);
            printContent.AppendFormatedLine("<s:12>送餐地址：{0}</s>", printInfo.RecipientAddress);
            if (!string.IsNullOrEmpty(printInfo.Remark))
            {
                printContent.AppendFormatedLine("<s:12>备注：{0}</s>", printInfo.Remark);
            }
            return printContent.ToString();
        }

        /// <summary>
        /// 构造后台配餐内容
        /// </summary>
        public static string BuildBackDeskPrintContent(this BaiduOrder printInfo)
        {
            // Prints only the 菜品 cart with names and counts, plus customer details; fee carts and
            // the total are left out.
            var printContent = new StringBuilder();


            printContent.AppendFormatedLine("<s:14><b><c>百度外卖{0}号单</c></b></s>", printInfo.Num);
            printContent.AppendFormatedLine("<s:8>下单时间：{0} </s>", printInfo.OrderTimeFmt);
            //              123456789012345678901234567890123456789012

            foreach (var cartDetailVo in printInfo.CartDetailVos)
            {
                if (cartDetailVo.CartName == "菜品")
                {
                    printContent.AppendLine("------------------------------------------------");
                    printContent.AppendLine("<s:8><s:8>名称      <|> 数量</s>");
                    foreach (var food in cartDetailVo.Details)
                    {
                        printContent.AppendFormatedLine("<s:10>{0}    <|>    {1}/份 </s>", food.FoodName, food.Count);
                    }
                    // As on the front-desk ticket, the count is the number of lines in Details,
                    // and the amount is the subtotal row value formatted with ToMoney.
                    printContent.AppendFormatedLine("<s:12><b>小计{0}份,{1}</b></s>", cartDetailVo.Details.Count, cartDetailVo.CartAmount.ToMoney());
                    printContent.AppendLine("------------------------------------------------");
                }
            }

            printContent.AppendFormatedLine("<s:12>顾客姓名：{0}</s>", printInfo.RecipientName);
            printContent.AppendFormatedLine("<s:12>顾客手机：{0}</s>", printInfo.RecipientPhone);
            printContent.AppendFormatedLine("<s:12>送餐地址：{0}</s>", printInfo.RecipientAddress);
            if (!string.IsNullOrEmpty(printInfo.Remark))
            {
                printContent.AppendFormatedLine("<s:12>备注：{0}</s>", printInfo.Remark);
            }
            return printContent.ToString();
        }
        #endregion
    }
}
