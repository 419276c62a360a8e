/*
 * Tracks the configuration status last applied to a connected printer's per-user DevMode in the
 * registry, reusing the base tracker's read, compare, write and purge logic. It supplies only the
 * storage location, a "Connections" subkey under the tracker root, and a fixed value prefix shared
 * by every connection.
 */
namespace EvvoNor
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Samples.Printing.PrinterExtension;
    using Microsoft.Win32;
    using VoyagerDesktopUtilities;


    internal class AutoConfigLastProcessedUserDevModeForConnectedPrinterTracker : AutoConfigLastProcessedUserDevModeTrackerBase
    {
        /// <summary>
        /// The key path is the connection name appended to "Connections\". With a connection name
        /// X, the base stores values under the tracker root\Connections\X.
        /// </summary>
        internal AutoConfigLastProcessedUserDevModeForConnectedPrinterTracker( RegistryKey parentRegistryKey, string sConnectionDevModeName, Logger theLogger )
            : base(parentRegistryKey, ksConnectedPrintersRegistryParentKeyName + sConnectionDevModeName, ksConnectedPrinterStatusPrefix, theLogger)
        {
        }


        internal static void PurgeTrackerStatusForNonExistentPrinters( RegistryKey parentRegistryKey, List<String> existingPrinters, Logger theLogger )
        {
            // Remove any Connection subkeys that don't correspond to actual connections.
            String sParentOfConnectionsRegistryKeyName = ksDevModeTrackerRootRegistryKeyPathWithoutTrailingDelimiter + @"\" + ksConnectedPrintersRegistryParentKeyName;
            // Hands the shared helper the key whose subkeys are the tracked connections. The
            // helper deletes only subkeys whose printer also fails to open.
            PurgeTrackerStatusForNonExistentPrintersHelper( parentRegistryKey, sParentOfConnectionsRegistryKeyName, existingPrinters, theLogger );
        }


        protected static String    ksConnectedPrintersRegistryParentKeyName     = @"Connections\";
        /// <summary>
        /// Every connection uses the same value prefix, because each connection already has its own
        /// subkey.
        /// </summary>
        protected static String    ksConnectedPrinterStatusPrefix               = "ConnectionDevMode";
    }
}
