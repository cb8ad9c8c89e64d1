/*
 * Answers every context-menu request from the browser with false and does nothing else.
 */
using CefSharp;
using CefSharp.WinForms;

namespace WpfClient.Modules.Baidu.CEF
{
    public class EmptyMenuHandler : IMenuHandler
    {
        public bool OnBeforeContextMenu(IWebBrowser browser, IContextMenuParams parameters)
        {
            return false;
        }
    }
}
