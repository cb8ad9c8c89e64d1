// Stand-in for the InputSimulator library (WindowsInput.InputSimulator): only the members that the
// number keyboard of QUADETRA.WpfClient.UI.CustomCotrols calls. Sends the keystrokes through the
// Win32 SendInput call, so the focused control receives them as real key presses.
using System;
using System.Runtime.InteropServices;

namespace WindowsInput
{
    /// <summary>Virtual-key codes used by the callers.</summary>
    public enum VirtualKeyCode : ushort
    {
        BACK = 0x08,
        NUMPAD0 = 0x60,
        DECIMAL = 0x6E
    }

    public static class InputSimulator
    {
        private const uint INPUT_KEYBOARD = 1;
        private const uint KEYEVENTF_KEYUP = 0x0002;
        private const uint KEYEVENTF_UNICODE = 0x0004;

        [StructLayout(LayoutKind.Sequential)]
        private struct KEYBDINPUT
        {
            public ushort wVk;
            public ushort wScan;
            public uint dwFlags;
            public uint time;
            public IntPtr dwExtraInfo;
        }

        // The union of INPUT is sized for its largest member (MOUSEINPUT), hence the padding.
        [StructLayout(LayoutKind.Sequential)]
        private struct INPUT
        {
            public uint type;
            public KEYBDINPUT ki;
            public long padding;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern uint SendInput(uint nInputs, INPUT[] pInputs, int cbSize);

        private static INPUT Key(ushort vk, ushort scan, uint flags)
        {
            return new INPUT { type = INPUT_KEYBOARD, ki = new KEYBDINPUT { wVk = vk, wScan = scan, dwFlags = flags } };
        }

        /// <summary>Presses and releases one key.</summary>
        public static void SimulateKeyPress(VirtualKeyCode keyCode)
        {
            var inputs = new[] { Key((ushort)keyCode, 0, 0), Key((ushort)keyCode, 0, KEYEVENTF_KEYUP) };
            SendInput((uint)inputs.Length, inputs, Marshal.SizeOf(typeof(INPUT)));
        }

        /// <summary>Types the text as Unicode key presses.</summary>
        public static void SimulateTextEntry(string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            var inputs = new INPUT[text.Length * 2];
            for (int i = 0; i < text.Length; i++)
            {
                inputs[i * 2] = Key(0, text[i], KEYEVENTF_UNICODE);
                inputs[i * 2 + 1] = Key(0, text[i], KEYEVENTF_UNICODE | KEYEVENTF_KEYUP);
            }
            SendInput((uint)inputs.Length, inputs, Marshal.SizeOf(typeof(INPUT)));
        }
    }
}
