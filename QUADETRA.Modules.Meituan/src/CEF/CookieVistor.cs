/*
 * Collects the cookies CEF passes to Visit into a list, in one of two ways. CookieVistorAsync
 * hands the list to a callback when the last cookie arrives. CookieVistorSync sets an event on the
 * last cookie, so a caller can block in WaitForAllCookies and then read Cookies.
 */
using CefSharp;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Cookie = CefSharp.Cookie;

namespace WpfClient.Modules.Meituan.CEF
{
    class CookieVistorAsync : ICookieVisitor
    {
        private readonly Action<IEnumerable<Cookie>> _cookieUser;

        private readonly List<Cookie> _cookies = new List<Cookie>();

        public CookieVistorAsync(Action<IEnumerable<Cookie>> cookieUser)
        {
            _cookieUser = cookieUser;
        }

        public IEnumerable<Cookie> Cookies => _cookies;

        /// <summary>
        /// CEF calls this once per cookie with a zero-based count, so with total 3 the callback
        /// runs on count 2. Returning true keeps the visit going.
        /// </summary>
        public bool Visit(Cookie cookie, int count, int total, ref bool deleteCookie)
        {
            _cookies.Add(cookie);
            if (count == total - 1 && _cookieUser != null)
            {
                _cookieUser(_cookies);
            }
            return true;
        }
    }

    class CookieVistorSync : ICookieVisitor
    {
        private readonly List<Cookie> _cookies = new List<Cookie>();

        private readonly ManualResetEvent _gotAllCookies = new ManualResetEvent(false);

        public CookieVistorSync()
        {
        }

        public IEnumerable<Cookie> Cookies => _cookies;

        public bool Visit(Cookie cookie, int count, int total, ref bool deleteCookie)
        {
            _cookies.Add(cookie);
            // Signals on the last cookie, index total-1. With zero cookies the event is never set,
            // so WaitForAllCookies gives up after its timeout.
            if (count == total - 1)
            {
                _gotAllCookies.Set();
            }
            return true;
        }

        public void WaitForAllCookies()
        {
            // Waits at most 3000 ms and ignores whether the event was set, so callers read
            // whatever cookies have arrived by then.
            _gotAllCookies.WaitOne(3000);
        }
    }
}
