using System;

namespace Microsoft.Samples.Printing.PrinterExtension
{
    /// <summary>
    /// Marks a queue, in its printer data, as one whose print preferences the printer extension
    /// app opens (the driver event reason it handles).
    /// </summary>
    public static class PrinterExtensionReason
    {
        private const string ksPrinterExtensionReasonValueName = "PrinterExtensionReason";
        private const string ksPrintPreferencesReasonId = "EC8F261F-267C-469F-B5D6-3933023C29CC";

        public static void EnsureThisIsIdentifiedAsV4CompatiblePrinterAssociatedWithLatestPrinterExtensionApp(IntPtr hPrinter)
        {
            string sReasonId = "";
            if (!PrintSpoolerApi.GetPrinterDataString(hPrinter, ksPrinterExtensionReasonValueName, ref sReasonId) || (sReasonId != ksPrintPreferencesReasonId))
            {
                PrintSpoolerApi.SetPrinterDataString(hPrinter, ksPrinterExtensionReasonValueName, ksPrintPreferencesReasonId);
            }
        }
    }
}
