using System;
using System.IO;

namespace VoyagerDesktopUtilities
{
    /// <summary>
    /// Folders under the machine-wide application data folder.
    /// </summary>
    public static class ProgramData
    {
        // For example C:\ProgramData\Obrefen\PrinterDriver\V6.0.
        public static string VoyagerDesktopDataRootDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Obrefen", "PrinterDriver", "V6.0");
        }
    }
}
