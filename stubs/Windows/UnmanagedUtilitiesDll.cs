// Stand-in for the exports of the driver's native UnmanagedUtilities DLL. Its message box, which
// never blocks a caller without a desktop, is written to the standard error stream here.
using System;

namespace VoyagerDesktopUtilities
{
    public static class UnmanagedUtilitiesDll
    {
        public enum MessageBoxExType : uint
        {
            MB_OK = 0x00000000,
            MB_ICONSTOP = 0x00000010
        }

        public static void NoHangDebugMessageBox(IntPtr hWnd, string sText, string sCaption, uint uType, bool fWaitForUser)
        {
            Console.Error.WriteLine(sCaption + ": " + sText);
        }
    }
}
