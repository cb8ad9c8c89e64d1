// Plain stand-in for CefSharp.WinForms' ChromiumWebBrowser: a Windows Forms control that keeps the
// address, handlers and script objects it is given. There is no engine behind it: no page is
// loaded, so FrameLoadEnd and AddressChanged are never raised and scripts are not run.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    /// <summary>The browser control hosted in the modules' WindowsFormsHost.</summary>
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private readonly Dictionary<string, object> jsObjects = new Dictionary<string, object>();

        public ChromiumWebBrowser(string address)
        {
            Address = address;
        }

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public event EventHandler<AddressChangedEventArgs> AddressChanged;

        /// <summary>The address last asked for.</summary>
        public string Address { get; private set; }

        public IMenuHandler MenuHandler { get; set; }

        public IRequestHandler RequestHandler { get; set; }

        public IKeyboardHandler KeyboardHandler { get; set; }

        /// <summary>Registers an object that page script reaches under the given name.</summary>
        public void RegisterJsObject(string name, object objectToBind)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("A script object needs a name.", "name");
            }
            if (jsObjects.ContainsKey(name))
            {
                throw new ArgumentException("A script object named " + name + " is already registered.", "name");
            }
            jsObjects.Add(name, objectToBind);
        }

        /// <summary>Asks for a page; without an engine the request goes no further than Address.</summary>
        public void Load(string url)
        {
            Address = url;
        }

        /// <summary>Runs script in the main frame; without an engine there is no page to run it in.</summary>
        public void ExecuteScriptAsync(string script)
        {
        }

        /// <summary>Opens the developer tools; without an engine there are none.</summary>
        public void ShowDevTools()
        {
        }
    }
}
