using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace VoyagerDesktopUtilities
{
    /// <summary>
    /// Window helpers for the desktop programs.
    /// </summary>
    public static class WindowHelper
    {
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        // The brush of the Windows accent (title bar) colour.
        public static Brush GetAccentColorBrush()
        {
            return SystemParameters.WindowGlassBrush;
        }
    }
}
