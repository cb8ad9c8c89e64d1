// Plain stand-in for the YNWmTouchDevice touch-screen library: only the members that the client
// calls (027 shell, 028 Baidu browser, 029 CefWindowsFormsHost). Windows are registered for
// WM_TOUCH, the system on-screen keyboard is started and a click is posted to a window; turning
// WM_TOUCH messages into WPF touch events (the device driver part) is not rebuilt, so WndProc
// leaves every message to the normal handling.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;

namespace YNWmTouchDevice
{
    public static class MessageTouchDevice
    {
        private const uint WM_LBUTTONDOWN = 0x0201;
        private const uint WM_LBUTTONUP = 0x0202;
        private const int MK_LBUTTON = 0x0001;

        [DllImport("user32.dll")]
        private static extern bool RegisterTouchWindow(IntPtr hWnd, uint ulFlags);

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>Lets the window receive WM_TOUCH messages.</summary>
        public static void RegisterTouchWindow(IntPtr hwnd)
        {
            RegisterTouchWindow(hwnd, 0);
        }

        /// <summary>Sees each window message of a touch-enabled host; the stand-in handles none.</summary>
        public static void WndProc(Window window, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
        }

        /// <summary>Posts a left click at the window's top-left corner, so the window takes focus.</summary>
        public static void MoNiMouseClick(IntPtr hwnd)
        {
            PostMessage(hwnd, WM_LBUTTONDOWN, (IntPtr)MK_LBUTTON, IntPtr.Zero);
            PostMessage(hwnd, WM_LBUTTONUP, IntPtr.Zero, IntPtr.Zero);
        }
    }

    public static class OnScreenKeyboard
    {
        /// <summary>Starts the Windows on-screen keyboard.</summary>
        public static void Show()
        {
            try
            {
                Process.Start("osk.exe");
            }
            catch (Exception)
            {
                // Without the system keyboard (not Windows, or removed) nothing is shown.
            }
        }
    }
}
