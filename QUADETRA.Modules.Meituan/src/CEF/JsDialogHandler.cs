/*
 * Handles JavaScript dialogs for a browser. Alerts are forwarded to NewDialogArrived subscribers
 * and reported as handled. Confirm, prompt and before-unload callbacks set their out values to
 * false or null and return false.
 */
using CefSharp;
using LorveZo.Tool.TraceManager;

namespace WpfClient.Modules.Meituan.CEF
{
    public class JsDialogHandler:IJsDialogHandler
    {
        public delegate void NewJsDialogHandler(IWebBrowser browser, string url, string message);

        public event NewJsDialogHandler NewDialogArrived;

        /// <summary>
        /// Returns true, marking the alert handled, whether or not any subscriber is attached.
        /// </summary>
        public bool OnJSAlert(IWebBrowser browser, string url, string message)
        {
            NewDialogArrived?.Invoke(browser, url, message);
            return true;
        }

        public bool OnJSConfirm(IWebBrowser browser, string url, string message, out bool retval)
        {
            retval = false;
            return false;
        }

        public bool OnJSPrompt(IWebBrowser browser, string url, string message, string defaultValue, out bool retval, out string result)
        {
            retval = false;
            result = null;
            return false;
        }

        public bool OnJSBeforeUnload(IWebBrowser browser, string message, bool isReload, out bool allowUnload)
        {
            allowUnload = false;
            return false;
        }
    }
}
