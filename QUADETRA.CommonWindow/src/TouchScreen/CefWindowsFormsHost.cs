/*
 * A WindowsFormsHost subclass that hands every window message it receives to MessageTouchDevice
 * before the normal host processing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using YNWmTouchDevice;

namespace WpfClient.Modules.CommonWindow.TouchScreen
{
    public class CefWindowsFormsHost:WindowsFormsHost
    {

        static CefWindowsFormsHost()
        {

            // Makes WPF look up a default style keyed to this type instead of the WindowsFormsHost
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CefWindowsFormsHost), new FrameworkPropertyMetadata(typeof(CefWindowsFormsHost)));

        }

        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam,
                                             IntPtr lParam, ref bool handled)
        {
            // This call runs first, with the host's parent window. The base handler still runs
            // afterwards whatever value handled now has.
            MessageTouchDevice.WndProc(Window.GetWindow(this), msg, wParam, lParam, ref handled);
            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);

        }
    }
}
