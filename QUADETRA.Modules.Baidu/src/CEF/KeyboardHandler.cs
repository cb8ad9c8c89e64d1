/*
 * Forwards every key event to subscribers of KeyArrived and never reports a key as handled.
 */
using CefSharp;

namespace WpfClient.Modules.Baidu.CEF
{
    public class KeyboardHandler : IKeyboardHandler
    {
        public delegate void KeyHandler(IWebBrowser browser, KeyType type, int code, CefEventFlags modifiers, bool isSystemKey);
        private event KeyHandler Handler;
        public event KeyHandler KeyArrived
        {
            add { this.Handler += value; }
            remove { this.Handler -= value; }
        }

        public bool OnKeyEvent(IWebBrowser browser, KeyType type, int code, CefEventFlags modifiers, bool isSystemKey)
        {
            if (this.Handler != null)
                this.Handler(browser, type, code, modifiers, isSystemKey);

            // Returns false after notifying, so subscribers only observe keys and cannot consume
            // them.
            return false;
        }

        public bool OnPreKeyEvent(IWebBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, bool isKeyboardShortcut)
        {
            // Pre-key events are not forwarded to subscribers.
            return false;
        }
    }
}
