/*
 * Implements every IRequestHandler member explicitly, so they are reachable only through the
 * interface. Each bool member returns false, and the void members do nothing.
 */
using CefSharp;
using LorveZo.Tool.TraceManager;

namespace WpfClient.Modules.Baidu.CEF
{
    public class RequestHandler : IRequestHandler
    {
        /// <summary>
        /// Navigation, certificate errors, resource loads and plugin loads all get the same false
        /// answer.
        /// </summary>
        bool IRequestHandler.OnBeforeBrowse(IWebBrowser browser, IRequest request, bool isRedirect, bool isMainFrame)
        {
            return false;
        }

        bool IRequestHandler.OnCertificateError(IWebBrowser browser, CefErrorCode errorCode, string requestUrl)
        {
            return false;
        }

        void IRequestHandler.OnPluginCrashed(IWebBrowser browser, string pluginPath)
        {

        }

        bool IRequestHandler.OnBeforeResourceLoad(IWebBrowser browser, IRequest request, bool isMainFrame)
        {
            return false;
        }

        /// <summary>
        /// The username and password refs are left unchanged.
        /// </summary>
        bool IRequestHandler.GetAuthCredentials(IWebBrowser browser, bool isProxy, string host, int port, string realm, string scheme, ref string username, ref string password)
        {
            return false;
        }

        bool IRequestHandler.OnBeforePluginLoad(IWebBrowser browser, string url, string policyUrl, WebPluginInfo info)
        {
            return false;
        }

        void IRequestHandler.OnRenderProcessTerminated(IWebBrowser browser, CefTerminationStatus status)
        {

        }
    }
}
