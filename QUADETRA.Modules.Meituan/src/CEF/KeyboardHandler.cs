/*
 * Raises KeyArrived for every OnKeyEvent call and ignores OnPreKeyEvent. Both hooks return false,
 * so this handler never marks a key as handled.
 */
using CefSharp;

namespace WpfClient.Modules.Meituan.CEF
{
    public class KeyboardHandler : IKeyboardHandler
    {
        public delegate void KeyHandler(
            IWebBrowser browser,
            KeyType type,
            int code,
            CefEventFlags modifiers,
            bool isSystemKey);

        public event KeyHandler KeyArrived;

        /// <summary>
        /// Subscribers get the raw CEF key code and modifier flags, and nothing they do changes the
        /// false result.
        /// </summary>
        public bool OnKeyEvent(IWebBrowser browser, KeyType type, int code, CefEventFlags modifiers, bool isSystemKey)
        {
            KeyArrived?.Invoke(browser,type, code, modifiers, isSystemKey);
            return false;
        }

        public bool OnPreKeyEvent(IWebBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, 
            CefEventFlags modifiers, bool isSystemKey, bool isKeyboardShortcut)
        {
            return false;
        }
    }
}
