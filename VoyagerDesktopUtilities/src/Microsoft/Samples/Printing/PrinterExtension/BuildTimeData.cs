namespace Microsoft.Samples.Printing.PrinterExtension
{
    /// <summary>
    /// Names of the files built beside these assemblies.
    /// </summary>
    public static class BuildTimeData
    {
        // The driver's native library, loaded through UnmanagedLibrary.
        public const string sCoreInteropDll = "CoreInterop.dll";

        // The printer-query program (without ".exe") that AutoConfigHelper runs.
        public const string sObrefenPrinterQuery = "ObrefenPrinterQuery";
    }
}
