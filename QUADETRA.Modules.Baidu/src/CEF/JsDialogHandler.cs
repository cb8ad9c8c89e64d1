/*
 * Reports JavaScript alerts to subscribers of NewDialogArrived and answers confirm, prompt and
 * before-unload dialogs with fixed values.
 */
using CefSharp;

namespace WpfClient.Modules.Baidu.CEF
{
    public class JsDialogHandler : IJsDialogHandler
    {
        public delegate void NewJsDialogHandler(IWebBrowser browser, string url, string message);
        /// <summary>
        /// The private event keeps raising inside this class, while outsiders can only add or
        /// remove handlers through NewDialogArrived.
        /// </summary>
        private event NewJsDialogHandler Handler;
        public event NewJsDialogHandler NewDialogArrived
        {
            add { Handler += value; }
            remove { Handler -= value; }
        }

        public bool OnJSAlert(IWebBrowser browser, string url, string message)
        {
            if (Handler != null)
                Handler(browser, url, message);

            // Returns true whether or not anyone is subscribed.
            return true;
        }

        public bool OnJSConfirm(IWebBrowser browser, string url, string message, out bool retval)
        {
            // Confirm, prompt and before-unload all return false, with retval and allowUnload set
            // to false and result set to null.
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
