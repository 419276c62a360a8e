/*
 * Declares user32 P/Invoke calls to find a top-level window by class or title and to bring it to
 * the foreground.
 */
using System;
using System.Runtime.InteropServices;

namespace QueueSettingsMgr
{
    internal static class XWindowsNativeAPI
    {
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern IntPtr FindWindow([In] string lpClassName, [In] string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow([In] IntPtr hWnd);
    }
}
