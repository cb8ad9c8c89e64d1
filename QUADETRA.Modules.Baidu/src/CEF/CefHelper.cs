using System;
using CefSharp;
using CefSharp.WinForms;
using System.Net;
using System.IO;
using WpfClient.Modules.Baidu.Business;

namespace WpfClient.Modules.Baidu.CEF
{
    public static class CefHelper
    {
        public static string ChromeUserAgent = "Mozilla / 5.0(Windows NT 6.2; WOW64) AppleWebKit / 537.36(KHTML, like Gecko) Chrome / 49.0.2623.110 Safari / 537.36";

        public static void Init(CefSettings setting)
        {
            if (setting == null)
                return;

            // Cef.Initialize must run before any ChromiumWebBrowser is created, so callers pass
            // settings first; a null setting skips initialization entirely.
            Cef.Initialize(setting, true, false);

            InitCookies(setting);
        }


        /// <summary>
        /// Only flushes the cookie store to disk; the action argument is not invoked here.
        /// </summary>
        public static void UnInit(Action action = null)
        {
            Cef.FlushStore(null);
        }


        private static void InitCookies(CefSettings setting)
        {
        }

        public static CookieContainer CookieContainerFromCef()
        {
            return CookieContainerFromCef(v => Cef.VisitAllCookies(v));
        }

        public static CookieContainer CookieContainerFromCef(string url)
        {
            return CookieContainerFromCef(v => Cef.VisitUrlCookies(url, false, v));
        }

        /// <summary>
        /// Blocks the calling thread until the visitor has seen the last cookie, but only when the
        /// visit call reports it started; with no cookies it returns an empty container, after at
        /// most 3 seconds.
        /// </summary>
        private static CookieContainer CookieContainerFromCef(Func<ICookieVisitor, bool> visitFunc)
        {
            var visitor = new CookieVistorSync();
            // If the visit is never started, no cookie can arrive, so the wait is skipped.
            if (visitFunc != null && visitFunc(visitor)) visitor.WaitForAllCookies();
            var container = new CookieContainer();
            foreach (var kooky in visitor.Cookies)
            {
                container.Add(new System.Net.Cookie(kooky.Name, kooky.Value, kooky.Path, kooky.Domain));
            }

            return container;
        }

        /// <summary>
        /// Extension wrapper so callers read as main-frame execution; it delegates straight to
        /// ExecuteScriptAsync.
        /// </summary>
        public static void ExecJsInMainFrame(this ChromiumWebBrowser wb, string code)
        {
            wb.ExecuteScriptAsync(code);
        }

        /// <summary>
        /// Shutdown errors are only written to the console so the completion action still runs
        /// afterwards.
        /// </summary>
        private static void InternalUnUnit(Action action = null)
        {
            try
            {
                Cef.Shutdown();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            if (action != null)
                action();
        }
    }
}
