/*
 * Each member binds the user32 function of the same name with default marshalling. Only FindWindow
 * sets SetLastError, so Marshal.GetLastWin32Error gives a meaningful value after that call alone.
 */
using System;
using System.Runtime.InteropServices;

namespace VoyagerDesktopApp
{
    /// <summary>
    /// The user32 calls this program makes to bring its main window to the foreground.
    /// </summary>
    internal static class XrWindowsNativeAPI
    {
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        internal static extern UInt32 GetWindowThreadProcessId(IntPtr hWnd, out UInt32 lpdwProcessId);

        [DllImport("user32.dll")]
        internal static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        internal static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        [DllImport("user32.dll")]
        internal static extern IntPtr SetFocus(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern bool AllowSetForegroundWindow(UInt32 dwProcessId);

        /// <summary>
        /// Sharing input state with another thread lets SetForegroundWindow and SetFocus act on
        /// that thread's window; a second call with fAttach false detaches them.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool AttachThreadInput(UInt32 idAttach, UInt32 idAttachTo, bool fAttach);
    }
}
