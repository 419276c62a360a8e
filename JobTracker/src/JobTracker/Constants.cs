namespace JobTracker
{
    /// <summary>
    /// File names of the programs this one starts; they are installed beside it.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Shows one notice: its only argument is the quoted path of the notice's XML file, and it
        /// writes its outcome back into that file as a "result" element under the root.
        /// </summary>
        public const string XFN_TOAST_NOTIFICATION_APP = "ObrefenToastNotification.exe";

        /// <summary>
        /// This program: started again as "queue" {driver id} tab to show the status window.
        /// </summary>
        public const string XFN_DEVICE_STATUS_APP = "ObrefenDeviceStatus.exe";
    }
}
