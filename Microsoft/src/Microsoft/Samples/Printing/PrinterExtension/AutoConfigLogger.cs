using System;
using System.IO;

namespace Microsoft.Samples.Printing.PrinterExtension
{
    /// <summary>
    /// The log of the printer auto-configuration: AutoConfig.log in the package's configuration
    /// folder, %ProgramData%\Obrefen\PrinterDriver\V6.0\ObrefenPrinterConfiguration\&lt;package&gt;.
    /// It stands wherever a Logger is expected.
    /// </summary>
    public class AutoConfigLogger
    {
        public AutoConfigLogger(string sPackageName)
        {
            Instance = new Logger(Path.Combine(Environment.ExpandEnvironmentVariables("%ProgramData%"), "Obrefen", "PrinterDriver", "V6.0", "ObrefenPrinterConfiguration", sPackageName, "AutoConfig.log"));
        }

        public Logger Instance { get; private set; }

        public static implicit operator Logger(AutoConfigLogger autoConfigLogger)
        {
            return autoConfigLogger.Instance;
        }
    }
}
