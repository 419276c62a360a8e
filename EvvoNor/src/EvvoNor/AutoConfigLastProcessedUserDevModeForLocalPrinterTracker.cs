namespace EvvoNor
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Samples.Printing.PrinterExtension;
    using Microsoft.Win32;
    using VoyagerDesktopUtilities;


    /// <summary>
    /// Tracks per-user status for a local printer under
    /// ConfigurationTracker\LocalPrinters\&lt;printer name&gt;, using the prefix the caller
    /// supplies for the DevMode type.
    /// </summary>
    internal class AutoConfigLastProcessedUserDevModeForLocalPrinterTracker : AutoConfigLastProcessedUserDevModeTrackerBase
    {
        // use sPrinterName instead of oPrinterDriverData.PrinterName as part of the registry key path, because PrinterName might not be available
        // when we first load the DevMode. That can happen if only DocumentProperties() and EnumForms() are called before DrvCompletePDEvent().
        internal AutoConfigLastProcessedUserDevModeForLocalPrinterTracker( RegistryKey parentRegistryKey, string sPrinterName, string sDevModeTypePrefix, Logger theLogger )
            : base(parentRegistryKey, ksLocalPrintersRegistryParentKeyName + @"\" + sPrinterName, sDevModeTypePrefix, theLogger)
        {
        }


        internal static void PurgeTrackerStatusForNonExistentPrinters( RegistryKey parentRegistryKey, List<String> existingPrinters, Logger theLogger )
        {
            // Remove any subkeys that don't correspond to actual printer names in the enumerated load of printers, because they're probably
            //  outdated entries for printers that don't exist anymore. Even if they still would be valid for re-creating a queue later,
            //  our tracking storage mechanics is very dependent on there being a separate sub-key for each printer in the Printers root key.
            //  All a loaded DevMode knows about where the registry data for it is stored is its pre-pended prefix and the Managed Printer Name,
            //  so the entries for each printer are intimately coupled to being a direct child of the Printer root key.
            String sParentOfPrintersRegistryKeyName = ksDevModeTrackerRootRegistryKeyPathWithoutTrailingDelimiter + @"\" + ksLocalPrintersRegistryParentKeyName;
            PurgeTrackerStatusForNonExistentPrintersHelper( parentRegistryKey, sParentOfPrintersRegistryKeyName, existingPrinters, theLogger );
        }


        /// <summary>
        /// No trailing delimiter here, unlike the connections key; callers add the backslash
        /// themselves.
        /// </summary>
        protected static String    ksLocalPrintersRegistryParentKeyName     = "LocalPrinters";
    }
}
