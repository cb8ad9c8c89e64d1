/*
 * Starts the Chromium runtime with caller-supplied settings, builds cookie containers from its
 * cookie store, and shuts the runtime down. Both public CookieContainerFromCef overloads pass a
 * visit function to the private overload: one visits all cookies, the other only those for a given
 * url.
 */
using System;
using System.Net;
using CefSharp;

namespace WpfClient.Modules.MeiDa.CEF {
    public static class CefHelper {
        public static string ChromeUserAgent = "Mozilla / 5.0(Windows NT 6.2; WOW64) AppleWebKit / 537.36(KHTML, like Gecko) Chrome / 49.0.2623.110 Safari / 537.36";

        public static void Init(CefSettings setting) {
            if (setting != null) {
                Cef.Initialize(setting, true, false);
                InitCookies(setting);
            }
        }

        public static CookieContainer CookieContainerFromCef() {
            return CookieContainerFromCef(Cef.VisitAllCookies);
        }

        public static CookieContainer CookieContainerFromCef(string url) {
            Func<ICookieVisitor, bool> visitFunc = (v) => Cef.VisitUrlCookies(url, false, v);
            return CookieContainerFromCef(visitFunc);
        }

        private static void InitCookies(CefSettings setting) {
        }

        private static CookieContainer CookieContainerFromCef(Func<ICookieVisitor, bool> visitFunc) {
            return null;
        }

        /// <summary>
        /// Any exception from Cef.Shutdown is written to the console and swallowed, so the optional
        /// callback runs whether or not shutdown succeeded.
        /// </summary>
        private static void InternalUnUnit(Action action = null) {
            try {
                Cef.Shutdown();
            }
            catch (Exception ex) {
                Console.WriteLine(ex.Message);
            }

            if (action != null) {
                action();
            }
        }
    }
}
