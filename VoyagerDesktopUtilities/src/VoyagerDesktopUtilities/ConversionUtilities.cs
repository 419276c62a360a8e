using System;
using System.IO;

namespace VoyagerDesktopUtilities
{
    /// <summary>
    /// Maps printer names to file names and back, using comma-prefixed two-letter codes.
    /// </summary>
    public sealed class ConversionUtilities
    {
        // This routine embeds special characters in the printer name so that the name is not a valid path
        public static string ConvertPrinterNameToSafeFileName(string sPrinterName)
        {
            // None of the codes contains a replaced character, so the order of these replacements
            // does not change the result. For example, \\srv\P1 becomes ,BS,BSsrv,BSP1. A null
            // name throws.
            return sPrinterName.Replace("\\", ",BS")
                               .Replace("/", ",FS")
                               .Replace(":", ",CN")
                               .Replace("*", ",AS")
                               .Replace("?", ",QM")
                               .Replace("\"", ",DQ")
                               .Replace("<", ",LT")
                               .Replace(">", ",GT")
                               .Replace("|", ",PI");
        }

        // This routine replaces the combination to undo ConvertPrinterNameToSafeFileName
        public static string ConvertSafeFileNameToPrinterName(string sFileName)
        {
            // This routine assumes that the extension of any PCS file is .pcs
            return Path.GetFileNameWithoutExtension(sFileName)
                        .Replace(",BS", "\\")
                        .Replace(",FS", "/")
                        .Replace(",CN", ":")
                        .Replace(",AS", "*")
                        .Replace(",QM", "?")
                        .Replace(",DQ", "\"")
                        .Replace(",LT", "<")
                        .Replace(",GT", ">")
                        .Replace(",PI", "|")
                        .Replace(",SP", " ")
                        .Replace(",DT", ".");
        }

    }
}
