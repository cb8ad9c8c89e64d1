// Plain stand-in for the CefSharp browser engine: the global Cef entry points and their settings.
// There is no engine behind it, so there is no cookie store and nothing to flush or shut down.
using System;

namespace CefSharp
{
    /// <summary>Settings handed to Cef.Initialize.</summary>
    public class CefSettings
    {
        /// <summary>Folder of the browser's cache and cookies.</summary>
        public string CachePath { get; set; }

        /// <summary>User agent sent with every request.</summary>
        public string UserAgent { get; set; }
    }

    /// <summary>A cookie of the browser's cookie store.</summary>
    public class Cookie
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Domain { get; set; }
        public string Path { get; set; }
    }

    /// <summary>Visits the cookies of the cookie store one by one.</summary>
    public interface ICookieVisitor
    {
        bool Visit(Cookie cookie, int count, int total, ref bool deleteCookie);
    }

    /// <summary>The engine's global entry points.</summary>
    public static class Cef
    {
        private static readonly object SyncRoot = new object();

        /// <summary>Settings of the first successful Initialize, null before it.</summary>
        private static CefSettings Settings { get; set; }

        /// <summary>
        /// Initializes once per process: true the first time, false when it was already initialized
        /// (the first settings stay).
        /// </summary>
        public static bool Initialize(CefSettings settings, bool shutdownOnProcessExit, bool performDependencyCheck)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }
            lock (SyncRoot)
            {
                if (Settings != null)
                {
                    return false;
                }
                Settings = settings;
                return true;
            }
        }

        /// <summary>
        /// Starts visiting all cookies; false means the visit was not started. Without an engine no
        /// page has set a cookie, so no visit is ever started.
        /// </summary>
        public static bool VisitAllCookies(ICookieVisitor visitor)
        {
            return false;
        }

        /// <summary>Starts visiting the cookies of one URL; false as in VisitAllCookies.</summary>
        public static bool VisitUrlCookies(string url, bool includeHttpOnly, ICookieVisitor visitor)
        {
            return false;
        }

        /// <summary>Writes the cookie store to disk; with no engine there is no store, so nothing is written.</summary>
        public static bool FlushStore(object callback)
        {
            return Settings != null;
        }

        /// <summary>Ends the engine: afterwards Initialize may run again.</summary>
        public static void Shutdown()
        {
            lock (SyncRoot)
            {
                Settings = null;
            }
        }
    }
}
