/*
 * The only active hook is OnBeforeResourceLoad, which raises BeforeResourceLoad with the browser,
 * the request and the main-frame flag so subscribers can read request data. Every bool-returning
 * hook returns false and the void hooks are empty, so no request is cancelled or answered here.
 */
using System;
using CefSharp;

namespace WpfClient.Modules.Meituan.CEF
{
    /// <summary>
    ///     extract some useful data from request...
    /// </summary>
    internal class RequestHandler : IRequestHandler
    {
        public delegate void BeforeResourceLoadHandler(IWebBrowser browser, IRequest request, bool isMainFrame);

        public event BeforeResourceLoadHandler BeforeResourceLoad;

        public bool OnBeforeBrowse(IWebBrowser browser, IRequest request, bool isRedirect, bool isMainFrame)
        {
            return false;
        }

        public bool OnCertificateError(IWebBrowser browser, CefErrorCode errorCode, string requestUrl)
        {
            //always return false..
            return false;
        }

        public void OnPluginCrashed(IWebBrowser browser, string pluginPath)
        {
        }

        /// <summary>
        /// respond to js request
        /// </summary>
        /// <param name="browser"></param>
        /// <param name="isMainFrame"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public bool OnBeforeResourceLoad(IWebBrowser browser, IRequest request, bool isMainFrame)
        {
            // Skips raising the event while the AppDomain is unloading or the runtime is shutting
            // down, so no subscriber code runs then; the method still returns false.
            if (!AppDomain.CurrentDomain.IsFinalizingForUnload() && !Environment.HasShutdownStarted)
            {
                BeforeResourceLoad?.Invoke(browser, request, isMainFrame);
            }
            return false;
        }

        /// <summary>
        /// Returning false supplies no credentials for either proxy or server authentication.
        /// </summary>
        public bool GetAuthCredentials(IWebBrowser browser, bool isProxy, string host, int port, string realm,
            string scheme, ref string username, ref string password)
        {
            return false;
        }

        public bool OnBeforePluginLoad(IWebBrowser browser, string url, string policyUrl, WebPluginInfo info)
        {
            return false;
        }

        public void OnRenderProcessTerminated(IWebBrowser browser, CefTerminationStatus status)
        {
        }
    }
}
