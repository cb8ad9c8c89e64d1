/*
 * Collects each visited cookie and, on the visit whose count equals total - 1, hands the whole
 * list to the callback. Count is zero-based: with 5 cookies, the callback runs on count 4. If no
 * cookie is visited, the callback never runs.
 */
using System;
using System.Collections.Generic;
using CefSharp;
using System.Net;
using Cookie = CefSharp.Cookie;

namespace WpfClient.Modules.Baidu.CEF
{
    public class CookieVistorAsync : ICookieVisitor
    {
        private readonly Action<IEnumerable<Cookie>> _cookieUser;

        public IEnumerable<Cookie> Cookies { get { return _cookies; } }

        readonly List<Cookie> _cookies = new List<Cookie>();

        public CookieVistorAsync(Action<IEnumerable<Cookie>> cookieUser)
        {
            _cookieUser = cookieUser;
        }

        public bool Visit(Cookie cookie, int count, int total, ref bool deleteCookie)
        {
            _cookies.Add(cookie);

            // The callback receives the internal list itself, not a copy.
            if (count == total - 1)
                if (_cookieUser != null)
                    _cookieUser(_cookies);

            return true;
        }
    }
}
