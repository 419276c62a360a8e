/*
 * Exposes two static pass-through calls into native test automation support, each returning the
 * native bool. Neither holds any state.
 */
namespace CoreInterop
{
    ///<summary>
    /// A static wrapper to the native code;
    ///</summary>
    public class TestAutomationSupportClr
    {
        /// <summary>
        /// The return value is marshaled as a one-byte bool.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool RecordPerformanceDataWhenDriverUiRequestedIfAutomationEnabled()
        {
            return xrCoreInteropClrCLRTestAutomationSupport.RecordPerformanceDataWhenDriverUiRequestedIfAutomationEnabled();
        }

        /// <summary>
        /// Passes the window handle, queue name and application name to native code unchanged, and
        /// returns its bool as one byte.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool RecordPrinterBuildTypeAndPerformanceDataWhenDriverUiOpenedIfAutomationEnabled(System.IntPtr hWindow, string sQueueName, string sApplication)
        {
            return xrCoreInteropClrCLRTestAutomationSupport.RecordPrinterBuildTypeAndPerformanceDataWhenDriverUiOpenedIfAutomationEnabled(hWindow, sQueueName, sApplication);
        }

    }
}
