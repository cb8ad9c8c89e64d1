/*
 * Makes a maximized window fill the work area of its nearest monitor. Once the window has a Win32
 * handle, the behavior hooks its window procedure. On each WM_GETMINMAXINFO it rewrites the
 * maximized size to that work area and the minimum tracking size to the window's MinWidth and
 * MinHeight in device pixels. It also removes the border while the window is maximized and sets it
 * to 2 otherwise. The hook is installed only if SourceInitialized fires after attaching.
 * OnDetaching removes the hook and both event handlers.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Interop;

namespace WpfClient.UI.Resources.Behaviour
{
    public class FixMaxWindowSizeBehavior:Behavior<Window>
    {

        /// <summary>
        /// Window handle captured in SourceInitialized; it picks the monitor on every size query.
        /// </summary>
        private IntPtr hwndPtr;
        /// <summary>
        /// Wraps the window's handle; it carries the message hook and supplies the device-pixel
        /// transform.
        /// </summary>
        private HwndSource hwndSource;
        public struct POINT
        {
            public POINT( int x, int y)
            {
                this.x = x;
                this.y = y;
            }
            //x 表示X坐标 y表示Y坐标
            public int x;
            public int y;
        }
        /// <summary>
        /// Managed mirror of the Win32 MINMAXINFO record passed by pointer in lParam. Field order
        /// must match the native layout for PtrToStructure and StructureToPtr to read and write the
        /// right fields.
        /// </summary>
        public struct MINMAXINFO
        {
            public POINT ptReserved;
            public POINT ptMaxSize;
            public POINT ptMaxPosition;
            public POINT ptMinTrackSize;
            public POINT ptMaxTrackSize;
        }
        [DllImport("User32")]
        public static extern IntPtr MonitorFromWindow(IntPtr hwnd,Int32 dwFlags); //根据窗口获得指定显示器

        [DllImport("user32")]
        public static extern bool GetMonitorInfo(IntPtr hmonitor,ref MONITORINFOEX monitorInfo);//获得指定显示器信息

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
        /// <summary>
        /// cbSize must hold this struct's marshalled size before GetMonitorInfo is called. rcWork
        /// is the monitor area minus space reserved by the shell, such as the taskbar.
        /// </summary>
        public struct MONITORINFOEX
        {
            public int cbSize;
            public RECT rcMonitor;
            public RECT rcWork;
            public int dwFlags;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] szDevice;
        }
        public const int WM_GETMINMAXINFO = 0x0024/*36*/;
        public const int MONITOR_DEFAULTTONEAREST = 2;
        private Thickness borderThickness;
        protected override void OnAttached()
        {


            borderThickness = AssociatedObject.BorderThickness;
            AssociatedObject.SourceInitialized += AssociatedObjectOnSourceInitialized;
            AssociatedObject.StateChanged += AssociatedObjectOnStateChanged;
        }



        /// <summary>
        /// A maximized window gets no border. Any other state, including Minimized, gets a uniform
        /// border of 2.
        /// </summary>
        private void AssociatedObjectOnStateChanged(object sender, EventArgs eventArgs)
        {
            if (AssociatedObject.WindowState == WindowState.Maximized)
            {
                AssociatedObject.BorderThickness = new Thickness(0, 0, 0, 0);
            }
            else
            {
                AssociatedObject.BorderThickness = new Thickness(2);
            }

        }

        /// <summary>
        /// Runs once the window's Win32 handle exists; before that there is no HwndSource to hook.
        /// </summary>
        void AssociatedObjectOnSourceInitialized(object sender, EventArgs eventArgs)
        {

           
            hwndPtr = new WindowInteropHelper(this.AssociatedObject).Handle;
            
            hwndSource =
                   HwndSource.FromHwnd(new WindowInteropHelper(AssociatedObject).Handle);
            // Without an HwndSource there is nothing to hook, so attaching fails loudly instead of
            // leaving maximize unadjusted.
            if (hwndSource == null)
                throw new Exception("获取HwndSource失败");
            hwndSource.AddHook(WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Only WM_GETMINMAXINFO is handled. Marking it handled keeps the default processing
            // from replacing the values written into lParam. All other messages pass through
            // untouched.
            if (msg == WM_GETMINMAXINFO)
            {
                ResetWindowMaxSize(hwnd, wParam, lParam);
                handled = true;
            }
            return IntPtr.Zero;
        }

        private void ResetWindowMaxSize(IntPtr hwnd, IntPtr wParam, IntPtr lParam)
        {

          // MONITOR_DEFAULTTONEAREST falls back to the closest monitor when the window is
          // off-screen, so a monitor handle comes back even then.
          IntPtr monitorHwnd = MonitorFromWindow(hwndPtr, MONITOR_DEFAULTTONEAREST);

            MONITORINFOEX monitorInfo = new MONITORINFOEX();
            monitorInfo.cbSize = Marshal.SizeOf(monitorInfo);
          GetMonitorInfo(monitorHwnd,ref monitorInfo);
          Debug.Assert(this.hwndSource.CompositionTarget!=null,"hwndSource.CompositionTarget != null");
          var matrix = this.hwndSource.CompositionTarget.TransformFromDevice;

          // Reads the record the system filled in, so fields not set below keep their system
          // values when it is written back.
          var mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));

          RECT workingArea = monitorInfo.rcWork;
          // The work area is already in device pixels, which is what ptMaxSize expects, so it is
          // used without conversion.
          Point maxSizePoint = new Point(workingArea.Right - workingArea.Left,
                                                       workingArea.Bottom - workingArea.Top);
          // MinWidth and MinHeight are device-independent, so they are turned into device pixels.
          Point maxTrackSizePoint = this.hwndSource.CompositionTarget.TransformToDevice.Transform(
              new Point(this.AssociatedObject.MinWidth, this.AssociatedObject.MinHeight));
          // On a 1920x1080 monitor with a 40-pixel taskbar at the bottom, rcWork is 0,0,1920,1040
          // and the maximized size becomes 1920x1040.
          mmi.ptMaxSize.x = (int) maxSizePoint.X;
          mmi.ptMaxSize.y = (int) maxSizePoint.Y;

          // The maximized position is set to the origin rather than taken from rcWork's Left and
          // Top.
          mmi.ptMaxPosition.x = 0;
          mmi.ptMaxPosition.y = 0;

          // This becomes the smallest size the user can drag the window to. At 150% scaling, a
          // MinWidth of 400 becomes 600 pixels.
          mmi.ptMinTrackSize.x = (int) maxTrackSizePoint.X;
          mmi.ptMinTrackSize.y = (int) maxTrackSizePoint.Y;

          // Writes the changed record back into the memory the system reads after the hook
          // returns.
          Marshal.StructureToPtr(mmi, lParam, true);
        }
        /// <summary>
        /// Undoes the hook and both event subscriptions, so the window no longer reaches this
        /// behavior after it is detached.
        /// </summary>
        protected override void OnDetaching()
        {
            if (hwndSource != null)
            {
                hwndSource.RemoveHook(this.WndProc);
            }
            AssociatedObject.StateChanged -= AssociatedObjectOnStateChanged;
            AssociatedObject.SourceInitialized -= AssociatedObjectOnSourceInitialized;
        }
    }
}
