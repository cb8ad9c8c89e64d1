using System.Collections.Generic;
using CefSharp;
using System.Threading;
using System.Net;
using Cookie = CefSharp.Cookie;

namespace WpfClient.Modules.Baidu.CEF
{
    /// <summary>
    /// Lets a caller block until every cookie has been visited, using a manual reset event
    /// signalled on the last one; with no cookies to visit it gives up after 3 seconds.
    /// </summary>
    public class CookieVistorSync : ICookieVisitor
    {
        public IEnumerable<Cookie> Cookies => _cookies;
        readonly List<Cookie> _cookies = new List<Cookie>();
        readonly ManualResetEvent _gotAllCookies = new ManualResetEvent(false);

        public bool Visit(Cookie cookie, int count, int total, ref bool deleteCookie)
        {
            _cookies.Add(cookie);
            // count is zero-based; the event stays set after signalling, so later waits return at
            // once.
            if (count == total - 1) _gotAllCookies.Set();
            return true;
        }

        public void WaitForAllCookies()
        {
            _gotAllCookies.WaitOne(3000);
        }
    }
}
