using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows;
using CefSharp;
using CefSharp.WinForms;

namespace WpfClient.Modules.Meituan.CEF
{
    public static class CefHelper
    {
        public static string ChromeUserAgent = "Mozilla / 5.0(Windows NT 6.2; WOW64) AppleWebKit / 537.36(KHTML, like Gecko) Chrome / 49.0.2623.110 Safari / 537.36";

        public static void Init(CefSettings setting)
        {
            if (setting!=null)
            {
                // Initialization only happens when a settings object is given; with null, CEF is
                // left uninitialized and cookie helpers below will have nothing to visit.
                Cef.Initialize(setting, true, false);
                InitCookies(setting);
            }
        }
       
        //资源回收
        public static void UnInit(Action action = null)
        {
            // Flushes the cookie store, then runs the action. CEF itself shuts down at process exit
            // (Init passes shutdownOnProcessExit), as it cannot be initialized again after Shutdown.
            Cef.FlushStore(null);
            action?.Invoke();
        }

        #region Cookies Util
        public static CookieContainer CookieContainerFromCef()
        {
            return CookieContainerFromCef(Cef.VisitAllCookies);
        }
        public static CookieContainer CookieContainerFromCef(string url)
        {
            return CookieContainerFromCef(v => Cef.VisitUrlCookies(url, false, v));
        }
        //从cef获取cookies的字典信息
        public static IDictionary<string, string> GetCefCookiesDictionary()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            HandleCefCookies(Cef.VisitAllCookies, cookies =>
            {
                foreach (var c in cookies)
                {
                    // If two cookies share a name, for example the same name on two domains or
                    // paths, the last one visited is kept.
                    dic[c.Name] = c.Value;
                }
            });
            return dic;
        }

        private static void InitCookies(CefSettings setting)
        {
        }



        private static CookieContainer CookieContainerFromCef(Func<ICookieVisitor, bool> visitFunc)
        {
            CookieContainer cc = new CookieContainer();
            HandleCefCookies(visitFunc, cookies =>
            {
                foreach (var c in cookies)
                {
                    // Cookie values containing characters that System.Net.Cookie rejects will
                    // throw here and abort the whole conversion.
                    cc.Add(new System.Net.Cookie(c.Name, c.Value, c.Path, c.Domain));
                }
            });
            return cc;
        }


       /// <summary>
       /// Waits only when the visit call reports it started; otherwise the handler still runs, with
       /// an empty list.
       /// </summary>
       private static void HandleCefCookies(Func<ICookieVisitor, bool> visitFunc, Action<IEnumerable<CefSharp.Cookie>> cookiesHandler)
        {
            if (cookiesHandler != null)
            {
                var cookieVistor = new CookieVistorSync();
                if (visitFunc != null && visitFunc(cookieVistor))
                {
                    // Blocks the calling thread until the last cookie is visited, or for 3 seconds
                    // when the store has none, so this must not run on a thread CEF needs to
                    // deliver cookies on.
                    cookieVistor.WaitForAllCookies();
                }
                cookiesHandler(cookieVistor.Cookies);
            }
        }
        #endregion

        #region 资源回收
        private static void InternalUnUnit(Action action = null)
        {
            try
            {
                // Shutdown can throw if CEF was never initialized or is already shut down; the
                // error is logged and the callback still runs.
                Cef.Shutdown();
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }

            action?.Invoke();
        }


        #endregion


        #region Extension Methods
        public static void ExecJsInMainFrame(this CefSharp.WinForms.ChromiumWebBrowser wb, string code)
        {
            wb.ExecuteScriptAsync(code);
        }

        #endregion
    }
}
