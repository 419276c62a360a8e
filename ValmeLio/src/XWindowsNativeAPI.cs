/*
 * Declares two user32 functions: one finds a top-level window by class or title, the other brings
 * a window to the foreground.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ValmeLio
{
    internal static class XWindowsNativeAPI
    {
        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report why a lookup returned IntPtr.Zero.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
