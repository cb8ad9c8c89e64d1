/*
 * Declares the Win32 SendMessage and PostMessage calls from user32.dll; SendMessage waits for the
 * target window to handle the message, while PostMessage only queues it.
 */
using System.Runtime.InteropServices;

namespace MiviDor.Common
{

    public class MessageHandler
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern System.IntPtr SendMessage(System.IntPtr hWnd, uint msg, System.IntPtr wParam, System.IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool PostMessage(System.IntPtr hWnd, uint msg, System.IntPtr wParam, System.IntPtr lParam);
    }
}
