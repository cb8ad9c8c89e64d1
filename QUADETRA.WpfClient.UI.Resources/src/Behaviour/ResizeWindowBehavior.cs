/*
 * Turns an element, such as an edge or corner grip, into a resize handle for a separate Window.
 * While the mouse moves over or presses the element, the window's cursor shows the direction's
 * arrow. A left-button press or drag sends WM_SYSCOMMAND to the window's handle so the system
 * carries out the resize. The window's own MouseMove sets the cursor back to an arrow over
 * elements not named with "Resize".
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Interop;

namespace WpfClient.UI.Resources.Behaviour
{
    public class ResizeWindowBehavior : Behavior<UIElement>
    {
        public static readonly DependencyProperty WindowProperty = DependencyProperty.Register("Window",
            typeof (Window),
            typeof (ResizeWindowBehavior),
            new PropertyMetadata(null));

        public static readonly DependencyProperty ResizeDirectionProperty = DependencyProperty.Register(
            "ResizeDirection", typeof (ResizeDirection), typeof (ResizeWindowBehavior), new PropertyMetadata(default(ResizeDirection)));

        public Window Window
        {
            get { return (Window)GetValue(WindowProperty); }
            set { SetValue(WindowProperty, value); }
        }

        public ResizeDirection ResizeDirection
        {
            get { return (ResizeDirection)GetValue(ResizeDirectionProperty); }
            set { SetValue(ResizeDirectionProperty, value); }
        }

        protected override void OnAttached()
        {
            // Window must be set before attaching, and must not yet have raised SourceInitialized,
            // because the handle ResizeWindow uses is only captured from that event.
            this.Window.SourceInitialized += this.WindowOnSourceInitialized;
            this.Window.MouseMove += this.Window_MouseMove;
            this.AssociatedObject.MouseMove += this.ResizePressed;
            this.AssociatedObject.PreviewMouseDown += this.ResizePressed;
        }

        private void WindowOnSourceInitialized(object sender, System.EventArgs eventArgs)
        {
            this._HwndSource = PresentationSource.FromVisual(this.Window) as HwndSource;
        }

        protected override void OnDetaching()
        {
            this.Window.SourceInitialized -= this.WindowOnSourceInitialized;
            this.Window.MouseMove -= this.Window_MouseMove;
            this.AssociatedObject.MouseMove -= this.ResizePressed;
            this.AssociatedObject.PreviewMouseDown -= this.ResizePressed;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                var element = e.OriginalSource as FrameworkElement;
                // Elements whose Name contains "Resize" keep their cursor, so grips should be
                // named that way. Sources that aren't FrameworkElements leave the cursor
                // unchanged.
                if (element != null && !element.Name.Contains("Resize"))
                    this.Window.Cursor = Cursors.Arrow;
            }
        }

        private void ResizePressed(object sender, MouseEventArgs e)
        {
            // A direction that isn't a key of cursors throws KeyNotFoundException here.
            this.Window.Cursor = cursors[this.ResizeDirection];
            if (e.LeftButton == MouseButtonState.Pressed)
                this.ResizeWindow(this.ResizeDirection);
        }

        /// <summary>
        /// 调整窗口大小
        /// </summary>
        private void ResizeWindow(ResizeDirection direction)
        {
            // wParam is 61440 plus the direction's numeric value, so a direction of 3 sends 61443.
            // SendMessage waits until the window has processed the message.
            SendMessage(this._HwndSource.Handle, WM_SYSCOMMAND, (System.IntPtr)(61440 + (int)direction), System.IntPtr.Zero);
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern System.IntPtr SendMessage(System.IntPtr hWnd, uint Msg, System.IntPtr wParam, System.IntPtr lParam);

        private const int WM_SYSCOMMAND = 0x0112;
        private HwndSource _HwndSource;

        /// <summary>
        /// Opposite edges share a two-headed cursor, and each diagonal pair of corners shares a
        /// diagonal cursor.
        /// </summary>
        private Dictionary<ResizeDirection, Cursor> cursors = new Dictionary<ResizeDirection, Cursor>()
        {
            {ResizeDirection.Top, Cursors.SizeNS},
            {ResizeDirection.Bottom, Cursors.SizeNS},
            {ResizeDirection.Left, Cursors.SizeWE},
            {ResizeDirection.Right, Cursors.SizeWE},
            {ResizeDirection.TopLeft, Cursors.SizeNWSE},
            {ResizeDirection.BottomRight, Cursors.SizeNWSE},
            {ResizeDirection.TopRight, Cursors.SizeNESW},
            {ResizeDirection.BottomLeft, Cursors.SizeNESW}
        };
    }
}
