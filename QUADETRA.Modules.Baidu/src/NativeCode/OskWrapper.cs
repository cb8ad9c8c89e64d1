/*
 * Shows an on-screen keyboard at a point given relative to a host visual, or hides it. Show
 * converts the point to screen coordinates on the application's UI dispatcher.
 */
using System;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Media;
using LorveZo.WpfClient.UI.CustomCotrols;

namespace WpfClient.Modules.Baidu.NativeCode
{
    public class OskWrapper
    {
        private readonly Visual _host;

        public OskWrapper(Visual host)
        {
            Contract.Assert(host != null);
            _host = host;
        }

        public void Show(double x, double y)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // PointToScreen needs the host to be shown in a window.
                    Point point = _host.PointToScreen(new Point(x, y));
                    ScreenKeyboardManager.Show(point.X, point.Y);
                }));

        }

        public void Hide()
        {
              ScreenKeyboardManager.Hide();
        }
    }

}
