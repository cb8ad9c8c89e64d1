/*
 * A context-menu handler whose one hook returns false for every request; the browser control uses
 * it as its MenuHandler.
 */
using CefSharp;
using CefSharp.WinForms;

namespace WpfClient.Modules.Meituan.CEF
{
    public class EmptyMenuHandler : IMenuHandler
    {
        public bool OnBeforeContextMenu(IWebBrowser browser, IContextMenuParams parameters)
        {
            return false;
        }
    }
}
