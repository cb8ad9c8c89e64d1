// Plain stand-in for the CefSharp browser engine: the handler interfaces the modules implement,
// with exactly the members their handlers implement, and the types those members use.
using System;

namespace CefSharp
{
    /// <summary>A browser control.</summary>
    public interface IWebBrowser
    {
        string Address { get; }
        void Load(string url);
    }

    /// <summary>A request the browser is about to make.</summary>
    public interface IRequest
    {
    }

    /// <summary>The parameters of a context menu.</summary>
    public interface IContextMenuParams
    {
    }

    /// <summary>Describes a web plug-in.</summary>
    public class WebPluginInfo
    {
    }

    public enum KeyType
    {
        RawKeyDown,
        KeyDown,
        KeyUp,
        Char
    }

    [Flags]
    public enum CefEventFlags
    {
        None = 0,
        CapsLockOn = 1,
        ShiftDown = 2,
        ControlDown = 4,
        AltDown = 8
    }

    public enum CefErrorCode
    {
        None = 0,
        Failed = -2,
        Aborted = -3
    }

    public enum CefTerminationStatus
    {
        AbnormalTermination,
        ProcessWasKilled,
        ProcessCrashed
    }

    public interface IMenuHandler
    {
        bool OnBeforeContextMenu(IWebBrowser browser, IContextMenuParams parameters);
    }

    public interface IKeyboardHandler
    {
        bool OnKeyEvent(IWebBrowser browser, KeyType type, int code, CefEventFlags modifiers, bool isSystemKey);

        bool OnPreKeyEvent(IWebBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, bool isKeyboardShortcut);
    }

    public interface IJsDialogHandler
    {
        bool OnJSAlert(IWebBrowser browser, string url, string message);

        bool OnJSConfirm(IWebBrowser browser, string url, string message, out bool retval);

        bool OnJSPrompt(IWebBrowser browser, string url, string message, string defaultValue, out bool retval, out string result);

        bool OnJSBeforeUnload(IWebBrowser browser, string message, bool isReload, out bool allowUnload);
    }

    public interface IRequestHandler
    {
        bool OnBeforeBrowse(IWebBrowser browser, IRequest request, bool isRedirect, bool isMainFrame);

        bool OnCertificateError(IWebBrowser browser, CefErrorCode errorCode, string requestUrl);

        void OnPluginCrashed(IWebBrowser browser, string pluginPath);

        bool OnBeforeResourceLoad(IWebBrowser browser, IRequest request, bool isMainFrame);

        bool GetAuthCredentials(IWebBrowser browser, bool isProxy, string host, int port, string realm, string scheme, ref string username, ref string password);

        bool OnBeforePluginLoad(IWebBrowser browser, string url, string policyUrl, WebPluginInfo info);

        void OnRenderProcessTerminated(IWebBrowser browser, CefTerminationStatus status);
    }

    /// <summary>Raised when the browser's address changes.</summary>
    public class AddressChangedEventArgs : EventArgs
    {
        public AddressChangedEventArgs(string address)
        {
            Address = address;
        }

        public string Address { get; private set; }
    }

    /// <summary>Raised when a frame has finished loading.</summary>
    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }
    }
}
