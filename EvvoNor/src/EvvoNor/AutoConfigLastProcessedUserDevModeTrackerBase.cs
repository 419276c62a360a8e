namespace EvvoNor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Samples.Printing.PrinterExtension;
    using Microsoft.Win32;
    using VoyagerDesktopUtilities;



    /// <summary>
    /// Stores per-user configuration status under a registry key built from the tracker root plus a
    /// path unique to one printer or connection, with value names made unique by a prefix.
    /// </summary>
    internal abstract class AutoConfigLastProcessedUserDevModeTrackerBase
    {
        // subKeyName should be just an individual element of a registry key path, not a bunch of nested sub-keys (e.g., use MyCompanyProductName, not MyCompanyName\MyProductName).
        // In the default usage, the root key will have already been created under HKEY_CURRENT_USER. In this class, the subKeyName is a child or descendant of the root key.
        protected AutoConfigLastProcessedUserDevModeTrackerBase( RegistryKey parentRegistryKey, string sUniquePortionOfRegistryKeyPath, string sPrefixToMakeThisDevModeValueNameUnique, Logger theLogger )
        {
            m_parentRegistryKey = parentRegistryKey;    // HKEY_CURRENT_USER
            m_sRegistryKeyPathWhereConfigurationStatusIsStoredForThisDevMode = ksDevModeTrackerRootRegistryKeyPathWithoutTrailingDelimiter + @"\" + sUniquePortionOfRegistryKeyPath;
            m_sPrefixToMakeThisDevModeValueNameUnique = sPrefixToMakeThisDevModeValueNameUnique;
            m_logger = theLogger;
        }

        /// <summary>
        /// A missing key or unreadable values yield a blank status, so the first call for a printer
        /// is reported as a change from nothing.
        /// </summary>
        internal XmlConfigurationStatus.XmlConfigurationStatusChangeEnum GetStatusChangeEnum( XmlConfigurationStatus currentQueueConfigurationDataStatus )
        {
            // Get the existing status from the registry, or create an entirely blank one if it doesn't exist yet.
            XmlConfigurationStatus xmlConfigurationStatusLastProcessed = CreateXmlConfigurationStatusIfItExists( m_sRegistryKeyPathWhereConfigurationStatusIsStoredForThisDevMode, m_sPrefixToMakeThisDevModeValueNameUnique );
            if ( xmlConfigurationStatusLastProcessed == null )
            {
                xmlConfigurationStatusLastProcessed = new XmlConfigurationStatus();
            }

            // Compare the current state of whatever caller asked about with the data that was saved in the registry the last time SaveDevModeTrackedStatus() was called.
            return ( xmlConfigurationStatusLastProcessed.IdentifyXmlConfigurationStatusChange( currentQueueConfigurationDataStatus ) );
        }

        
        // call this after the caller has determined that whatever data we were tracking had been changed.
        internal void UpdateDevModeTrackedStatus( QueueConfigurationData currentQueueConfigurationData )
        {
            XmlConfigurationStatus oXmlConfigurationStatusToSave = new XmlConfigurationStatus( currentQueueConfigurationData );
            UpdateDevModeTrackedStatusWorker( oXmlConfigurationStatusToSave, m_parentRegistryKey, m_sRegistryKeyPathWhereConfigurationStatusIsStoredForThisDevMode, m_sPrefixToMakeThisDevModeValueNameUnique, m_logger );
        }

        /// <summary>
        /// Writes a status the caller already built, for example one computed for the comparison,
        /// without rebuilding it from queue data.
        /// </summary>
        internal void UpdateDevModeTrackedStatus( XmlConfigurationStatus statusToWrite )
        {
            UpdateDevModeTrackedStatusWorker( statusToWrite, m_parentRegistryKey, m_sRegistryKeyPathWhereConfigurationStatusIsStoredForThisDevMode, m_sPrefixToMakeThisDevModeValueNameUnique, m_logger );
        }


        /// <summary>
        /// Deletes tracking subkeys whose names are not in existingPrinters and whose printer can
        /// no longer be opened. The name comparison is case-sensitive, so the OpenPrinter check is
        /// what keeps a listed printer spelled differently.
        /// </summary>
        protected static void PurgeTrackerStatusForNonExistentPrintersHelper( RegistryKey    parentRegistryKey, 
                                                                              string         sParentOfTrackedPrintersRegistryKeyName, 
                                                                              List<String>   existingPrinters, 
                                                                              Logger         theLogger 
                                                                             )
        {
            try
            {
                // Open the registry storage location that contains (as subkeys) the bunch of Printer and Connection storage locations 
                // we've been storing XML Configuration Tracking data on.
                RegistryKey registryKeyOfTrackedPrinters = parentRegistryKey.OpenSubKey( sParentOfTrackedPrintersRegistryKeyName, true );

                if ( registryKeyOfTrackedPrinters != null )
                {
                    // Enumerate all tracked entries and purge the ones that are not currently in existence.
                    List<String> trackedPrinters = new List<String>( registryKeyOfTrackedPrinters.GetSubKeyNames() );
                    if ( trackedPrinters != null  &&  trackedPrinters.Count > 0 )
                    {
                        // Find all the tracked printers that don't exist anymore.
                        List<String> locallyInstalledPrintersToPurge = trackedPrinters.Where( value => !existingPrinters.Contains( value ) ).ToList();
                        foreach ( String sPrinterToPurge in locallyInstalledPrintersToPurge )
                        {
                            try
                            {
                                // Verify the tracked printer really doesn't exist before removing tracking data for it.
                                PrintSpoolerApi.PrinterDefaults printerDefaults = new PrintSpoolerApi.PrinterDefaults();
                                printerDefaults.DesiredAccess = 0x00000008;    // PRINTER_ACCESS_USE

                                IntPtr hPrinterAdministerHandleCheck = new IntPtr();
                                // Opening with use access is only an existence probe; success
                                // means the printer is still reachable, so its data is kept and
                                // the handle is closed at once.
                                bool fOpenPrinterSuccessfulCheck = PrintSpoolerApi.OpenPrinter( sPrinterToPurge, ref hPrinterAdministerHandleCheck, ref printerDefaults );
                                if ( fOpenPrinterSuccessfulCheck == false )
                                {
                                    // This printer doesn't exist anymore, so delete the registry key and all subkeys containing XML Configuration tracking data for it.
                                    if ( theLogger != null )
                                    {
                                        theLogger.LogMessage( "\tPurge XML Configuration tracking data for '{0}' for this user ({1})", sPrinterToPurge, parentRegistryKey.Name );
                                    }
                                    registryKeyOfTrackedPrinters.DeleteSubKeyTree( sPrinterToPurge ); 
                                }
                                else
                                {
                                    PrintSpoolerApi.ClosePrinter( hPrinterAdministerHandleCheck );
                                    hPrinterAdministerHandleCheck = IntPtr.Zero;
                                }
                            }
                            catch (Exception deleteSubKeyException )
                            {
                                if ( theLogger != null )
                                {
                                    theLogger.LogMessage( "==== Exception while trying to delete subkey tree, '" + parentRegistryKey.Name + @"\" + sParentOfTrackedPrintersRegistryKeyName + @"\" + sPrinterToPurge + "': " + deleteSubKeyException.Message );
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception readUserDevModesException )
            {
                if ( theLogger != null )
                {
                    theLogger.LogMessage( "==== Exception! Trying to get values from '" + parentRegistryKey.Name + @"\" + sParentOfTrackedPrintersRegistryKeyName + "': " + readUserDevModesException.Message );
                }
            }
        }


        /// <summary>
        /// Returns null when the key is absent or reading fails, so the caller can substitute a
        /// blank status.
        /// </summary>
        private XmlConfigurationStatus CreateXmlConfigurationStatusIfItExists( string sRegistryKeyPathWhereConfigurationStatusIsStored, string sPrefixToMakeValueNameUnique )
        {
            XmlConfigurationStatus xmlConfigurationStatusLastProcessed = null;


            using ( RegistryKey registryKeyWHereConfigurationStatusIsStored = m_parentRegistryKey.OpenSubKey( sRegistryKeyPathWhereConfigurationStatusIsStored, false ) )
            {
                if ( registryKeyWHereConfigurationStatusIsStored != null )
                {
                    // If this key exists, ask the tracker status to read itself here.
                    try
                    {
                        xmlConfigurationStatusLastProcessed = XmlConfigurationStatus.CreateIfStatusExists( registryKeyWHereConfigurationStatusIsStored, sPrefixToMakeValueNameUnique );
                    }
                    catch ( Exception sqse )
                    {
                        if ( m_logger != null )
                        {
                            m_logger.LogMessage("==== Exception! Trying to get values from " + m_parentRegistryKey.Name + @"\" + sRegistryKeyPathWhereConfigurationStatusIsStored + " with prefix of '" + sPrefixToMakeValueNameUnique + "': " + sqse.Message + ": Assuming DevMode or Queue Configuration Data didn't exist last time.");
                        }
                    }
                }
            }


            return ( xmlConfigurationStatusLastProcessed );
        }

        private static void UpdateDevModeTrackedStatusWorker( XmlConfigurationStatus          statusToWrite
                                                            , RegistryKey                    parentRegistryKey
                                                            , string                         sTrackerRegistryKeyPath
                                                            , string                         sPrefixToMakeTrackerValueNameUnique
                                                            , Logger                         theLogger
                                                             )
        {
            // CreateSubKey opens the key or creates the whole path, so the first save for a new
            // printer needs no separate setup.
            using ( RegistryKey statusToWriteRegistrySubKey = parentRegistryKey.CreateSubKey( sTrackerRegistryKeyPath ) )
            {
                if ( statusToWriteRegistrySubKey != null )
                {
                    try
                    {
                        statusToWrite.UpdateTrackedStatus( statusToWriteRegistrySubKey, sPrefixToMakeTrackerValueNameUnique );
                    }
                    catch ( Exception sqse )
                    {
                        if ( theLogger != null )
                        {
                            theLogger.LogMessage(  "==== Exception! Trying to get values from " + parentRegistryKey.Name + @"\" + sTrackerRegistryKeyPath + " with prefix of '" + sPrefixToMakeTrackerValueNameUnique + "': " + sqse.Message + ": Can't save Queue Configuration Data status for this DevMode" );
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Every tracker path and both purge helpers are rooted here; changing it orphans all
        /// existing per-user data.
        /// </summary>
        protected static String   ksDevModeTrackerRootRegistryKeyPathWithoutTrailingDelimiter = @"SOFTWARE\Obrefen\PrinterDriver\V6.0\ConfigurationTracker";

        private     RegistryKey                      m_parentRegistryKey;
        private     String                           m_sRegistryKeyPathWhereConfigurationStatusIsStoredForThisDevMode;
        private     String                           m_sPrefixToMakeThisDevModeValueNameUnique;
        private     Logger                           m_logger;
    }
}
