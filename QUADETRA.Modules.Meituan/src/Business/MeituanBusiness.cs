/*
 * Gathers what the desktop client needs to drive the merchant web back office: URL constants,
 * JavaScript snippets for the embedded Chromium browser, direct HTTP queries and receipt text. The
 * Simulate* methods only build script strings, which a caller must run in the browser. The HTTP
 * helpers instead send GET requests that borrow the browser's cookies through CefHelper, so both
 * paths share one logged-in session. Most HTTP results pass through RequestOfGetAndExtract, which
 * unwraps the Data field of a MeituanReturn envelope or falls back to a default. CreateCefSetting
 * points the browser cache at CookieDirectory, the same folder CheckLogin inspects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using CefSharp;
using WpfClient.Modules.Meituan.CEF;
using WpfClient.Modules.Meituan.Model;
using WpfClient.Modules.Meituan.Util;
using LorveZo.Tool.TraceManager;

namespace WpfClient.Modules.Meituan.Business
{
    /// <summary>
    /// Holds no state besides these mutable static strings, so any reassignment of a URL or script
    /// affects every later caller in the process.
    /// </summary>
    public static class MeituanBusiness
    {
        #region 外卖地址

        public static string AcceptOrderPage = "https://waimaie.meituan.com/v2/order/receive/unprocessed";
        /// <summary>
        /// QueryOrders accepts a URL only when it starts with this prefix or with
        /// GetNewOrderFromIntervalPrefix; any other URL makes it return null without a request.
        /// </summary>
        public static string GetNewOrderFromPushPrefix = "https://waimaie.meituan.com/v2/order/receive/unprocessed/r/orderFromPush?";
        /// <summary>
        /// 接受订单时使用的url的后缀
        /// </summary>
        public static string AcceptOrderPostfix = "/v2/order/receive/unprocessed";

        public static string OrderStatusUrl = "https://waimaie.meituan.com/common/status";


        /// <summary>
        /// The second prefix QueryOrders checks with StartsWith; the trailing '?' means callers
        /// append only the query arguments.
        /// </summary>
        public static string GetNewOrderFromIntervalPrefix = "https://waimaie.meituan.com/v2/order/receive/unprocessed/r/ofq?";

        /// <summary>
        /// QueryOrderUnprocessedCount reads this endpoint and expects the envelope's Data to be an
        /// integer.
        /// </summary>
        public static string UnprocessedOrderCountUrl = "https://waimaie.meituan.com/v2/order/receive/distribute/r/unprocessedCount";

        /// <summary>
        /// Defines a click handler for a row's extra button. It reads data-order-id and data-poi-id
        /// from the button's grandparent, appends the token and acctId cookies, and posts to the
        /// print-info endpoint. It hands the JSON to a page-global printer object, which must
        /// already be bound into the page or the success callback throws. Each call removes the
        /// listener before adding it again, so re-running this on every DOMNodeInserted event in
        /// orders-container leaves one handler per button rather than a growing stack.
        /// </summary>
        public static string AttachAcceptOrderPrintJs = @"
if (printNewOrderContent == undefined) {
    function printNewOrderContent(eventInfo) {
        var acceptButton = eventInfo.currentTarget;
        var orderParent = acceptButton.parentNode.parentNode;
        var orderId = orderParent.attributes['data-order-id'].value;
        var poiId = orderParent.attributes['data-poi-id'].value;
        var url = '/v2/order/history/r/print/info' + '?wmOrderId=' + orderId + '&wmPoiId=' + poiId;
        var token = getCookie('token');
        var acctId = getCookie('acctId');
        var finalUrl = url.appendUrlArgs({
            wmPoiId: poiId,
            token: token,
            acctId: acctId
        });
        $.ajax({
            type: 'POST',
            url: finalUrl,
            success: function(t) {
                console.log(JSON.stringify(t));
                printer.printJsonOrders(JSON.stringify(t));
            },
            error: function(t, n, i) {
                console.log(JSON.stringify(t), 'error');
            }
        });
    }
}

if (hookconfirmAndPrintButtons == undefined) {
    function hookconfirmAndPrintButtons() {
        var wrappers = window.frames['hashframe'].document.getElementsByClassName('J-btn-wrapper');
        for (var i = 0; i < wrappers.length; i++) {
            var wrapper = wrappers[i];
            if (wrapper.getElementsByClassName('J-confirmAndPrint').length == 0) {
                var confirmAndPrintButton = document.createElement('button');
                confirmAndPrintButton.innerText = '接单并打印';
                confirmAndPrintButton.className = 'btn btn-default J-confirmAndPrint';
                wrapper.insertBefore(confirmAndPrintButton, wrapper.childNodes[2]);
            }
            var confirmAndPrintButton = wrapper.getElementsByClassName('J-confirmAndPrint')[0];
            confirmAndPrintButton.removeEventListener('click', printNewOrderContent);
            confirmAndPrintButton.addEventListener('click', printNewOrderContent);
        }
    }
}

orderContainer = window.frames['hashframe'].document.getElementById('orders-container');
orderContainer.removeEventListener('DOMNodeInserted', hookconfirmAndPrintButtons);
orderContainer.addEventListener('DOMNodeInserted', hookconfirmAndPrintButtons);
hookconfirmAndPrintButtons();";
        #endregion

        #region 取消用订单

        public static string CancelReasonsUrl = "https://waimaie.meituan.com/v2/order/receive/cancelReasons/r/get?appType=3";
        /// <summary>
        /// Cancel-reason entries kept as text, each with cate_id, id, sort and remark;
        /// GetCancelReasons fetches its list from CancelReasonsUrl instead.
        /// </summary>
        public static readonly string DefaultCancelReasons = @"{
            ""cate_id"": 103,
            ""id"": 335,
            ""sort"": 9,
            ""remark"": ""店铺太忙""
        },
        {
            ""cate_id"": 103,
            ""id"": 338,
            ""sort"": 8,
            ""remark"": ""商品已售完""
        },
        {
            ""cate_id"": 103,
            ""id"": 336,
            ""sort"": 7,
            ""remark"": ""地址无法配送""
        },
        {
            ""cate_id"": 103,
            ""id"": 337,
            ""sort"": 6,
            ""remark"": ""店铺已打烊""
        },
        {
            ""cate_id"": 202,
            ""id"": 351,
            ""sort"": 5,
            ""remark"": ""联系不上用户""
        },
        {
            ""cate_id"": 202,
            ""id"": 357,
            ""sort"": 4,
            ""remark"": ""重复订单""
        },
        {
            ""cate_id"": 301,
            ""id"": 358,
            ""sort"": 2,
            ""remark"": ""其它""
        },
        {
            ""cate_id"": 103,
            ""id"": 858,
            ""sort"": 0,
            ""remark"": ""配送员取餐慢""
        },
        {
            ""cate_id"": 103,
            ""id"": 859,
            ""sort"": 0,
            ""remark"": ""配送员送餐慢""
        },
        {
            ""cate_id"": 103,
            ""id"": 860,
            ""sort"": 0,
            ""remark"": ""配送员丢餐、少餐、餐洒""
        }
    ],";
        #endregion

        #region 菜单管理
        /// <summary>
        /// 商品管理页
        /// </summary>
        public static string FoodListPrefix = "https://waimaie.meituan.com/reuse/product/food/r/list?wmPoiId=";

        /// <summary>
        /// QueryDefaultCategoryFoods sends this prefix plus the same store id as the Referer of its
        /// food-list request.
        /// </summary>
        public static string ProductManagePrefix = "https://waimaie.meituan.com/reuse/product/router/manage?wmPoiId=";
        #endregion

        #region 历史订单
        public static string OrderHistoryPage = "https://waimaie.meituan.com/v2/order/history";
        public static string HomepageOrderHistoryUrl = "https://waimaie.meituan.com/?defaultLogonType=1#/v2/order/history";
        /// <summary>
        /// Both GetHistoyOrder and GetOrderStatus query this endpoint, each with its own set of
        /// parameters.
        /// </summary>
        public static string OrderHistoryQueryPage = "https://waimaie.meituan.com/v2/order/history/r/query";

        /// <summary>
        /// Unlike the accept-order script, it binds one jQuery delegate on the frame's document, so
        /// history rows rendered later still reach printHistoryOrderContent without re-running the
        /// script. Running it twice adds a second delegate, and each click then prints twice.
        /// </summary>
        public static string AttachHistoryPrintJs = @"
if (printHistoryOrderContent == undefined) {
    function printHistoryOrderContent(eventInfo) {
        var printButton = eventInfo.currentTarget;
        var orderParent = printButton.parentNode.parentNode;
        var orderId = orderParent.attributes['data-order-id'].value;
        var poiId = orderParent.attributes['data-poi-id'].value;
        var url = '/v2/order/history/r/print/info' + '?wmOrderId=' + orderId + '&wmPoiId=' + poiId;
        var token = getCookie('token');
        var acctId = getCookie('acctId');
        var finalUrl = url.appendUrlArgs({
            wmPoiId: poiId,
            token: token,
            acctId: acctId
        });
        $.ajax({
            type: 'POST',
            url: finalUrl,
            success: function(t) {
                console.log(JSON.stringify(t));
                printer.printJsonOrders(JSON.stringify(t));
            },
            error: function(t, n, i) {
                console.log(JSON.stringify(t), 'error');
            }
        });
    }
}
$(window.frames['hashframe'].document).delegate('.J-print-order', 'click', printHistoryOrderContent);";
        #endregion

        #region 登录地址
        public static string ClientLoginPage = "https://waimaie.meituan.com/logon?appVersion=3.0.1.0";
        public static string LoginPage = "https://waimaie.meituan.com/logon/error/1001";
        /// <summary>
        /// Prefix of the address the site navigates to after a successful logon; the text after it
        /// varies, so it suits StartsWith comparisons rather than equality.
        /// </summary>
        public static string LoginSuccessUrlPrefix = "https://waimaie.meituan.com/?time=";
        #endregion

        #region 界面切换
        /// <summary>
        /// 订单管理菜单的ID
        /// </summary>
        public static string OrderManageMenuID = "menu1";
        /// <summary>
        /// SimulateGoodsManageClick clicks the first sub-item under this menu.
        /// </summary>
        public static string ShopSettingMenuID = "menu8";
        #endregion

        #region 客户端
        /// <summary>
        /// Resolved once from the application base directory. CreateCefSetting uses it as the
        /// browser cache path, and CheckLogin looks for a file named Cookies inside it.
        /// </summary>
        public static readonly string CookieDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cookies");
        /// <summary>
        /// Shared by the browser settings and every request initializer here, so direct HTTP calls
        /// identify themselves the same way the embedded browser does.
        /// </summary>
        public static string MeituanClientUserAgent = "MeituanWaimai/3.0.1.0/32 Windows/6.3 Id/{00000000-0000-0000-0000-000000000000}";
        public static string Host = "waimaie.meituan.com";
        /// <summary>
        /// Sent as the Referer by XMLRequestHandler and QueryOrderUnprocessedCount.
        /// </summary>
        public static string Homepage = "https://waimaie.meituan.com/?defaultLogonType=1";
        /// <summary>
        /// Script that sets a from_pc cookie in the current page; it only takes effect once a
        /// caller runs it in the browser.
        /// </summary>
        public static string SimulateMeituanPCClientJS = "document.cookie='from_pc=1'";
        #endregion

        #region 登录页
        /// <summary>
        /// Watches the login page for an inserted node whose class is exactly 'modal' after
        /// trimming, and passes that dialog's modal-body HTML to loginWatcher.setLoginResult. It
        /// depends on a loginWatcher object bound into the page. Removing the listener before
        /// adding it keeps repeated injections from reporting the same dialog twice.
        /// </summary>
        public static string AttachHandleLoginErrorJS =
            @"
    function watchLoginError(event) {
        var target = event.target;
        if (target.attributes['class'].value.trim() == 'modal') {
            loginWatcher.setLoginResult(target.getElementsByClassName('modal-body')[0].innerHTML)
        }
    }
    document.body.removeEventListener('DOMNodeInserted', watchLoginError);
    document.body.addEventListener('DOMNodeInserted', watchLoginError);";
        #endregion

        #region 新订单提醒
        /// <summary>
        /// Publishes the new-order badge count to reminder.newOrderCount. A hidden badge (display
        /// none) yields 0; otherwise its text is parsed, so a visible badge showing 3 gives 3.
        /// DOMSubtreeModified catches text changes, while the MutationObserver on attributes
        /// catches the style toggle that shows or hides the badge. The final direct call sets the
        /// value at once instead of waiting for the first change.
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

        var ordernew = document.getElementsByClassName('J-order-new')[0];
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
        #endregion

        #region 订单操作
        /// <summary>
        /// Returns the Data of a history query for a single order and store as a string, or null
        /// when the request or deserialization fails.
        /// </summary>
        public static string GetOrderStatus(MeituanOrder order)
        {
            var paramsDic = new Dictionary<string, string>
            {
                { "orderId", order.Id.ToString() },
                { "poiId", order.WmPoiId.ToString() }
            };
            return RequestOfGetAndExtract<string>(OrderHistoryQueryPage, null, paramsDic);
        }

        /// <summary>
        /// Returns a script that clicks the cancel button inside the row whose element id equals
        /// orderId; nothing happens until the script runs in the browser.
        /// </summary>
        public static string SimulateCancelOrder(string orderId)
        {
            return SimulateOrderOperation(orderId, "btn btn-default J-cancel-order ubl");
        }

        /// <summary>
        /// Same as SimulateCancelOrder but targets the confirm button; the class string must match
        /// the button's full class list.
        /// </summary>
        public static string SimulateAcceptOrder(string orderId)
        {
            return SimulateOrderOperation(orderId, "btn btn-default J-confirm");
        }

        /// <summary>
        /// Returns 0 when the request fails or the response cannot be parsed, so a failure looks
        /// the same as having no unprocessed orders.
        /// </summary>
        public static int QueryOrderUnprocessedCount()
        {
            // ContentType is set to empty and X-Requested-With is added so the GET resembles the
            // page's own AJAX call; the cookie container is rebuilt from the browser on each call,
            // so it picks up the current session.
            Action<HttpWebRequest> requestInitializer = request =>
            {
                request.Accept = "*/*";
                request.ContentType = "";
                request.Referer = Homepage;
                request.UserAgent = MeituanClientUserAgent;
                request.Headers.Add("X-Requested-With", "XMLHttpRequest");
                request.CookieContainer = CefHelper.CookieContainerFromCef();
            };
            return RequestOfGetAndExtract<int>(UnprocessedOrderCountUrl, 0, null, requestInitializer);
        }

        /// <summary>
        /// Returns null for URLs outside the two new-order prefixes and also when the fetch or
        /// parse fails; callers must handle null rather than an empty sequence.
        /// </summary>
        public static IEnumerable<MeituanOrder> QueryOrders(string url)
        {
            if (url.StartsWith(GetNewOrderFromPushPrefix) || url.StartsWith(GetNewOrderFromIntervalPrefix))
            {
                var orders = RequestOfGetAndExtract<List<MeituanOrder>>(url, null, null, XMLRequestHandler);
                if (orders != null)
                {
                    return orders;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the warning shown before cancelling an order, based on order status, delivery
        /// status and how long the customer has waited. The checks are separate ifs, not else-ifs,
        /// so a later matching branch overwrites an earlier tip. When no branch matches, the empty
        /// string is returned.
        /// </summary>
        public static string GetCancelOrderTip(MeituanOrder order)
        {
            string phone = order.RecipientPhone;
            long orderTime = order.OrderTime;
            var status = (OrderStatus)order.Status;
            var logistics = (LogisticsStatus)order.LogisticsStatus;
            string tip = "";
            // orderTime is multiplied by 1000 to match the current timestamp's scale, and the
            // difference is divided by 60000 to get whole minutes. For example, a timestamp of
            // 1,700,003,000,000 against an orderTime of 1,700,000,000 gives 3,000,000 / 60000 = 50
            // minutes, which exceeds the limit.
            long waitMinutes = (long)((DateTime.Now.GetJsTimestamp() - 1000d * orderTime) / 60000d);
            // Threshold for the 'waited too long' wording. A wait of exactly 40 minutes does not
            // trigger it, because every comparison uses strictly greater.
            int limitMinutes = 40;

            // For a confirmed order with no delivery status, a tip appears only past the limit.
            // With a confirmed rider the tip always names the rider and adds the phone once the
            // wait exceeds the limit.
            if (OrderStatus.Confirmed == status)
            {
                if (default(LogisticsStatus) == logistics && waitMinutes > limitMinutes)
                {
                    tip = "用户等待已超过" + limitMinutes + "分钟，请与用户" + phone + "沟通一致后取消订单";
                }
                if (LogisticsStatus.Confirmed == logistics)
                {
                    tip = (waitMinutes > limitMinutes ? "用户等待已超过" + limitMinutes + "分钟，请与用户" + phone + "和" : "请与") + "配送员沟通一致后取消订单";
                }
            }
            // Once the food is out, the 'sent' prefix is always present; the phone and
            // waiting-time clause is added only past 40 minutes.
            if (OrderStatus.Delivering == status && default(LogisticsStatus) == logistics)
            {
                tip = "餐已送出" + (waitMinutes > limitMinutes ? "，用户等待已超过" + limitMinutes + "分钟，请与用户" + phone + "沟通一致后取消订单" : "");
            }
            if (OrderStatus.Delivering == status && (LogisticsStatus.Confirmed == logistics || LogisticsStatus.Taked == logistics))
            {
                tip = "餐已送出" + (waitMinutes > limitMinutes ? "，用户等待已超过" + limitMinutes + "分钟，请与用户" + phone + "和" : "，请与") + "配送员沟通一致后取消订单";
            }
            // On arrival the phone and rider are always named; only the waiting-time phrase
            // depends on the limit.
            if (OrderStatus.Arrived == status && LogisticsStatus.Delivered == logistics)
            {
                tip = "餐已送达" + (waitMinutes > limitMinutes ? "，用户等待已超过" + limitMinutes + "分钟" : "") + "，请与用户" + phone + "和配送员沟通一致后取消订单";
            }
            return tip;
        }

        private static string SimulateOrderOperation(string orderId, string className)
        {
            // Looks up the row by id inside the hashframe frame and clicks the first element with
            // exactly this class string. If the row or button is absent, the script throws in the
            // page rather than in C#.
            string script = "window.frames[\"hashframe\"].document.getElementById(\"{0}\").getElementsByClassName(\"{1}\")[0].click()";
            return string.Format(script, orderId, className);
        }

        /// <summary>
        /// Falls back to an empty list on failure, so callers can enumerate the result without a
        /// null check.
        /// </summary>
        public static IEnumerable<MeituanCancelReason> GetCancelReasons()
        {
            return RequestOfGetAndExtract(CancelReasonsUrl, new List<MeituanCancelReason>());
        }

        /// <summary>
        /// Returns the raw response text rather than a deserialized envelope;
        /// HttpHelper.RequestOfGet decides what comes back on failure.
        /// </summary>
        public static string QueryDefaultCategoryFoods()
        {
            string poiID = string.Empty;
            string url = FoodListPrefix + poiID;
            // This initializer does not add X-Requested-With, unlike XMLRequestHandler; it sends
            // the product-manage page as the Referer instead.
            Action<HttpWebRequest> requestInitializer = request =>
            {
                request.Accept = "*/*";
                request.ContentType = "";
                request.Referer = ProductManagePrefix + poiID;
                request.UserAgent = MeituanClientUserAgent;
                request.CookieContainer = CefHelper.CookieContainerFromCef();
            };
            return HttpHelper.RequestOfGet(url, null, requestInitializer, null);
        }

        /// <summary>
        /// Fetches one page of order history between two days; the parameters are fixed apart from
        /// the dates, and pageNum is always 1.
        /// </summary>
        public static IEnumerable<MeituanOrder> GetHistoyOrder(DateTime startDay, DateTime endDay)
        {
            // Puts the dates in ascending order, so passing (10th, 3rd) queries from the 3rd to
            // the 10th; equal dates are left as they are.
            Swapper.Swap(ref startDay, ref endDay, (d1, d2) => d1 > d2);
            var paramsDic = new Dictionary<string, string>
            {
                { "getNewVo", "1" },
                { "wmOrderPayType", "2" },
                { "wmOrderStatus", "-2" },
                { "sortField", "1" },
                { "startDate", startDay.ToDashDateString() },
                { "endDate", endDay.ToDashDateString() },
                { "pageNum", "1" }
            };
            Action<HttpWebRequest> requestInitializer = request =>
            {
                // XMLRequestHandler runs first, so the Referer assigned below replaces its
                // Homepage value; reversing the order would send the wrong Referer.
                XMLRequestHandler(request);
                request.KeepAlive = true;
                request.Host = Host;
                request.Referer = OrderHistoryPage;
                request.Headers.Add(HttpRequestHeader.AcceptLanguage, "zh-CN");
                request.Headers.Add(HttpRequestHeader.CacheControl, "no-cache");
            };
            // Returns an empty list instead of null when the request or parse fails.
            return RequestOfGetAndExtract(OrderHistoryQueryPage, new List<MeituanOrder>(), paramsDic, requestInitializer);
        }
        #endregion

        #region 登录
        /// <summary>
        /// Uses the stored credentials and returns an empty script when either the user name or the
        /// password is missing, which callers can treat as nothing to run.
        /// </summary>
        public static string SimulateLogin()
        {
            string userName = MeituanConfig.Instance.UserName;
            string password = MeituanConfig.Instance.Password;
            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
            {
                return SimulateLogin(userName, password);
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds three lines of script: fill the account field, fill the password field, then
        /// click the login button. The values are inserted between double quotes as given.
        /// </summary>
        public static string SimulateLogin(string userName, string password)
        {
            var builder = new StringBuilder();
            builder.AppendFormatedLine("document.getElementById(\"account-name\").value=\"{0}\"", userName);
            builder.AppendFormatedLine("document.getElementById(\"account-password\").value=\"{0}\"", password);
            builder.AppendLine("document.getElementById(\"account-login-btn\").click()");
            return builder.ToString();
        }

        /// <summary>
        /// Reports a session as present only when the browser's Cookies file exists in
        /// CookieDirectory and is larger than 8000 bytes; a missing, empty or smaller file counts
        /// as not logged in.
        /// </summary>
        public static bool CheckLogin()
        {
            string cookieFile = Path.Combine(CookieDirectory, "Cookies");
            if (File.Exists(cookieFile))
            {
                var fileInfo = new FileInfo(cookieFile);
                if (fileInfo.Length > 8000L)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 菜单点击
        /// <summary>
        /// Each menu shortcut returns a script for a sub-item by its position among the menu's
        /// items.
        /// </summary>
        public static string SimulateAcceptOrderClick()
        {
            return SimulateSubMenuClick(OrderManageMenuID, 0);
        }

        public static string SimulateHistoryOrderClick()
        {
            return SimulateSubMenuClick(OrderManageMenuID, 4);
        }

        public static string SimulateGoodsManageClick()
        {
            return SimulateSubMenuClick(ShopSettingMenuID, 0);
        }

        /// <summary>
        /// Maps item position n to childNodes index 2n+1, so position 0 becomes 1 and position 4
        /// becomes 9, stepping over every other node in the list. The script then clicks the first
        /// 'ubl' element inside that child.
        /// </summary>
        private static string SimulateSubMenuClick(string menuName, int operationIndex)
        {
            int childIndex = operationIndex * 2 + 1;
            string script = "document.getElementById(\"{0}\").childNodes[{1}].getElementsByClassName(\"ubl\")[0].click()";
            return string.Format(script, menuName, childIndex);
        }
        #endregion

        #region 打印内容
        /// <summary>
        /// Builds the customer-side receipt with prices. The angle-bracket tags and &lt;|&gt;
        /// column separators are written into the returned text as they are, and each line ends
        /// with a newline from the builder.
        /// </summary>
        public static string BuildFrontDeskPrintContent(this MeituanOrder order)
        {
            var builder = new StringBuilder();
            builder.AppendFormatedLine("<s:14><b><c>美团外卖{0}号单</c></b></s>", order.Num);
            builder.AppendFormatedLine("<s:8>下单时间:{0} </s>", order.OrderTimeFmt);
            builder.AppendLine("------------------------------------------------");
            builder.AppendLine("<s:8>名称      <|> 数量  <|>    单价</s>");
            builder.AppendLine("------------------------------------------------");
            foreach (MeituanCart cart in order.CartDetailVos)
            {
                // Sums quantities per cart: details with counts 2 and 3 print '合计5份'.
                int cartCount = cart.Details.Aggregate(0, (i, f) => i + f.Count);
                builder.AppendFormatedLine("<s:12><b>{0}-合计{1}份,{2}</b></s>", cart.CartName, cartCount, cart.CartAmount.ToMoney());
                foreach (MeituanCartFood food in cart.Details)
                {
                    // The line total is quantity times unit price, so 3 at 12.5 prints 37.5 in
                    // ToMoney's format.
                    builder.AppendFormatedLine("<s:10>{0} <|> {1}/{2} <|>  {3}</s>", food.FoodName, food.Count, food.Unit, (food.Count * food.FoodPrice).ToMoney());
                }
            }
            builder.AppendLine("------------------------------------------------");
            builder.AppendFormatedLine("<s:12>餐盒费:{0}</s>", order.BoxPriceTotal.ToMoney());
            builder.AppendFormatedLine("<s:12>配送费:{0}</s>", order.ShippingFee.ToMoney());
            foreach (MeituanDiscount discount in order.Discounts)
            {
                builder.AppendFormatedLine("<s:12>{0}:{1}</s>", discount.Type, discount.Info);
            }
            builder.AppendFormatedLine("<s:12>原价:{0}</s>", order.TotalBefore.ToMoney());
            builder.AppendFormatedLine("<s:12>在线支付:{0}</s>", order.TotalAfter.ToMoney());
            // Falls back to the current local time when no delivery time is given, so the receipt
            // always shows a value.
            builder.AppendFormatedLine("<s:9><b>送餐时间:{0}</b></s>", string.IsNullOrEmpty(order.DeliveryBtimeFmt) ? DateTime.Now.ToString() : order.DeliveryBtimeFmt);
            builder.AppendFormatedLine("<s:12>{0}</s>", order.RecipientName);
            builder.AppendFormatedLine("<s:12>{0}</s>", order.RecipientPhone);
            builder.AppendFormatedLine("<s:12>{0}</s>", order.RecipientAddress);
            if (!string.IsNullOrEmpty(order.Remark))
            {
                builder.AppendFormatedLine("<s:12>备注:{0}</s>", order.Remark);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Kitchen version of the receipt: the same header and recipient block, but food lines
        /// without prices and a grand total of quantities across all carts.
        /// </summary>
        public static string BuildBackDeskPrintContent(this MeituanOrder order)
        {
            var builder = new StringBuilder();
            builder.AppendFormatedLine("<s:14><b><c>美团外卖{0}号单</c></b></s>", order.Num);
            builder.AppendFormatedLine("<s:8>下单时间:{0} </s>", order.OrderTimeFmt);
            builder.AppendLine("------------------------------------------------");
            builder.AppendLine("<s:8>名称      <|>        数量</s>");
            builder.AppendLine("------------------------------------------------");
            // Accumulates each cart's quantity sum; carts with 2 and 5 items give 合计数量：7.
            int totalCount = 0;
            foreach (MeituanCart cart in order.CartDetailVos)
            {
                int cartCount = cart.Details.Aggregate(0, (i, f) => i + f.Count);
                builder.AppendFormatedLine("<s:12><b>{0}-合计{1}份,{2}</b></s>", cart.CartName, cartCount, cart.CartAmount.ToMoney());
                foreach (MeituanCartFood food in cart.Details)
                {
                    builder.AppendFormatedLine("<s:12>{0}    <|>    {1}/{2}</s>", food.FoodName, food.Count, food.Unit);
                }
                totalCount += cartCount;
            }
            builder.AppendLine("------------------------------------------------");
            builder.AppendFormatedLine("<s:12>合计数量：{0}</s>", totalCount);
            builder.AppendFormatedLine("<s:8>下单时间:{0}</s>", order.OrderTimeFmt);
            builder.AppendLine("------------------------------------------------");
            builder.AppendFormatedLine("<s:9><b>送餐时间:{0}</b></s>", string.IsNullOrEmpty(order.DeliveryBtimeFmt) ? DateTime.Now.ToString() : order.DeliveryBtimeFmt);
            builder.AppendFormatedLine("<s:12>{0}</s>", order.RecipientName);
            builder.AppendFormatedLine("<s:12>{0}</s>", order.RecipientPhone);
            builder.AppendFormatedLine("<s:12>{0}</s>", order.RecipientAddress);
            if (!string.IsNullOrEmpty(order.Remark))
            {
                builder.AppendFormatedLine("<s:12>备注:{0}</s>", order.Remark);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Variant for the print-info payload, which carries a flat food list and no carts,
        /// discounts or fees.
        /// </summary>
        public static string BuildFrontDeskPrintContent(this MeituanOrderPrintInfo printInfo)
        {
            var builder = new StringBuilder();
            builder.AppendFormatedLine("<s:14><b><c>美团外卖{0}号单</c></b></s>", printInfo.Num);
            builder.AppendFormatedLine("<s:12>下单时间：{0} </s>", printInfo.OrderTimeFmt);
            builder.AppendLine("------------------------------------------------");
            builder.AppendLine("<s:8>名称      <|>        数量</s>");
            foreach (MeituanCartFood food in printInfo.Foods)
            {
                builder.AppendFormatedLine("<s:10>{0}    <|>    {1}/份</s>", food.FoodName, food.Count);
            }
            builder.AppendLine("------------------------------------------------");
            // Foods.Count() counts food entries, not their quantities: two entries with counts 2
            // and 3 print 合计2份. N2 formats the amount with two decimals and culture-specific
            // grouping.
            builder.AppendFormatedLine("<s:12><b>合计{0}份,{1}</b></s>", printInfo.Foods.Count(), printInfo.TotalAfter.ToString("N2"));
            builder.AppendFormatedLine("<s:12>{0}</s>", printInfo.RecipientName);
            builder.AppendFormatedLine("<s:12>{0}</s>", printInfo.RecipientPhone);
            builder.AppendFormatedLine("<s:12>{0}</s>", printInfo.RecipientAddress);
            if (!string.IsNullOrEmpty(printInfo.Remark))
            {
                builder.AppendFormatedLine("<s:12>备注：{0}</s>", printInfo.Remark);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Like the front-desk print-info receipt but without the amount or the recipient details;
        /// only the foods, the entry count and the remark are printed.
        /// </summary>
        public static string BuildBackDeskPrintContent(this MeituanOrderPrintInfo printInfo)
        {
            var builder = new StringBuilder();
            builder.AppendFormatedLine("<s:14><b><c>美团外卖{0}号单</c></b></s>", printInfo.Num);
            builder.AppendFormatedLine("<s:12>下单时间：{0} </s>", printInfo.OrderTimeFmt);
            builder.AppendLine("------------------------------------------------");
            builder.AppendLine("<s:8>名称      <|>        数量</s>");
            foreach (MeituanCartFood food in printInfo.Foods)
            {
                builder.AppendFormatedLine("<s:10>{0}    <|>    {1}/份</s>", food.FoodName, food.Count);
            }
            builder.AppendLine("------------------------------------------------");
            builder.AppendFormatedLine("<s:12><b>合计{0}份</b></s>", printInfo.Foods.Count());
            if (!string.IsNullOrEmpty(printInfo.Remark))
            {
                builder.AppendFormatedLine("<s:12>备注：{0}</s>", printInfo.Remark);
            }
            return builder.ToString();
        }
        #endregion

        #region 请求与解析
        /// <summary>
        /// Returns defaultValue only when deserialization yields no envelope. An envelope whose
        /// Data is null still returns null, not defaultValue.
        /// </summary>
        public static T DeserializeAndExtract<T>(string json, T defaultValue = default(T))
        {
            MeituanReturn<T> result = Deserialize<T>(json);
            if (result != null)
            {
                return result.Data;
            }
            return defaultValue;
        }

        /// <summary>
        /// Empty or null input returns null without attempting to parse. Parse exceptions are
        /// logged with their message and swallowed, so callers only ever see null for bad JSON.
        /// </summary>
        public static MeituanReturn<T> Deserialize<T>(string json)
        {
            if (!string.IsNullOrEmpty(json))
            {
                try
                {
                    return JsonHelper.DeserializeToObject<MeituanReturn<T>>(json);
                }
                catch (Exception ex)
                {
                    SysLogsManager.Instance.AddLogs(string.Format("反序列化美团出错：{0}:", ex.Message));
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps the whole envelope, unlike RequestOfGetAndExtract, for callers that need fields
        /// beyond Data.
        /// </summary>
        public static MeituanReturn<T> RequestOfGetAndParse<T>(string url, IDictionary<string, string> paramsDic = null, Action<HttpWebRequest> requestInitializer = null, Action<HttpWebResponse> responseAction = null)
        {
            string json = HttpHelper.RequestOfGet(url, paramsDic, requestInitializer, responseAction);
            return Deserialize<T>(json);
        }

        /// <summary>
        /// Chains HttpHelper.RequestOfGet and DeserializeAndExtract. paramsDic is passed to the
        /// HTTP helper, and defaultValue is what callers get when nothing can be parsed.
        /// </summary>
        public static T RequestOfGetAndExtract<T>(string url, T defaultValue = default(T), IDictionary<string, string> paramsDic = null, Action<HttpWebRequest> requestInitializer = null, Action<HttpWebResponse> responseAction = null)
        {
            string json = HttpHelper.RequestOfGet(url, paramsDic, requestInitializer, responseAction);
            return DeserializeAndExtract(json, defaultValue);
        }

        /// <summary>
        /// Shared header setup that makes a request look like the page's AJAX calls, with the
        /// browser's current cookies attached; initializers that call it can override fields
        /// afterwards.
        /// </summary>
        public static void XMLRequestHandler(HttpWebRequest request)
        {
            request.Accept = "*/*";
            request.Referer = Homepage;
            request.UserAgent = MeituanClientUserAgent;
            request.Headers.Add("X-Requested-With", "XMLHttpRequest");
            request.CookieContainer = CefHelper.CookieContainerFromCef();
        }
        #endregion

        #region 配置
        /// <summary>
        /// The cache path is where the browser persists its data, including the Cookies file that
        /// CheckLogin measures. The user agent keeps the browser consistent with the direct HTTP
        /// requests.
        /// </summary>
        public static CefSettings CreateCefSetting()
        {
            var settings = new CefSettings
            {
                CachePath = CookieDirectory,
                UserAgent = MeituanClientUserAgent
            };
            return settings;
        }

        /// <summary>
        /// Sets only the in-memory configuration instance that SimulateLogin() reads next.
        /// </summary>
        public static void ModifyMeituanConfig(string user, string password)
        {
            MeituanConfig.Instance.UserName = user;
            MeituanConfig.Instance.Password = password;
        }
        #endregion
    }
}
