/*
 * Records, per print queue, the common-configuration and queue-specific configuration status last
 * applied, plus the printer name it was applied under, as printer data reached through an
 * administer handle. Callers build an XmlConfigurationStatus from the current configuration and
 * compare it with the stored one to decide whether to reprocess. After processing, they call the
 * Update methods to overwrite the stored values. The two statuses are kept apart by the "Common"
 * and "Queue" value prefixes. Every spooler or status failure is logged when a logger exists and
 * is then swallowed, so callers never see exceptions from this class.
 */
namespace EvvoNor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Samples.Printing.PrinterExtension;
    using Microsoft.Win32;
    using VoyagerDesktopUtilities;




    internal class AutoConfigLastProcessedQueueConfigurationTracker
    {
        /// <summary>
        /// The handle is borrowed, not closed here, and must stay open for this tracker's lifetime.
        /// It has to permit reading and writing printer data. The logger is optional, and with null
        /// every failure passes silently.
        /// </summary>
        internal AutoConfigLastProcessedQueueConfigurationTracker( string sPrinterName,
                                                                   CommonConfigurationFile theXmlConfigFile,
                                                                   IntPtr hThePrinterAdministerHandle,
                                                                   Logger theLogger = null
                                                                 )
        {
            m_sPrinterName = sPrinterName;
            m_XmlConfigFile = theXmlConfigFile;
            m_hPrinterAdministerHandle = hThePrinterAdministerHandle;
            m_logger = theLogger;
        }


        internal bool HasCommonConfigurationStatusChangedForQueue( CommonConfigurationFile oCurrentXmlConfigFile )
        {
            // A blank status is the baseline when nothing can be read, so a missing or unreadable
            // record compares as if no configuration file existed the last time.
            XmlConfigurationStatus xmlConfigurationStatusLastProcessed = new XmlConfigurationStatus();

            try
            {
                // Loads the status saved under the "Common" prefix. Any failure, including a first
                // run with nothing stored, leaves the blank baseline in place.
                xmlConfigurationStatusLastProcessed = new XmlConfigurationStatus( m_hPrinterAdministerHandle, ksConfigurationFilePrefix );
            }
            catch ( Exception e )
            {
                if ( m_logger != null )
                {
                    m_logger.LogMessage("==== Exception! Trying to get XmlConfigurationStatus values from PrinterDriverData for {0} with prefix {1}. Assuming CommonConfiguration.xml didn't exist last time. {2}", m_sPrinterName, ksConfigurationFilePrefix, e.Message );
                }
            }

            // Compares the stored status against one built from the current file. IsChangeInStatus
            // then reduces the detailed change kind to a yes/no answer.
            XmlConfigurationStatus.XmlConfigurationStatusChangeEnum statusChangeEnum = xmlConfigurationStatusLastProcessed.IdentifyXmlConfigurationStatusChange( new XmlConfigurationStatus( oCurrentXmlConfigFile ) );

            return ( XmlConfigurationStatus.IsChangeInStatus( statusChangeEnum ) );
        }


        /// <summary>
        /// Returns true only when the stored name was read successfully and differs from this
        /// tracker's name. A missing value, a failed read or an exception all give false, so a
        /// queue never tracked before is not reported as renamed.
        /// </summary>
        internal bool HasCommonConfigurationPrinterNameChangedForQueue()
        {
            try
            {
                String sSpoolerPrinterNameOfLastProcessed = "";
                bool fQueryForValueSuccess = false;

                fQueryForValueSuccess = PrintSpoolerApi.GetPrinterDataString( m_hPrinterAdministerHandle, ksConfigurationPrinterNameRegistryStringValueName, ref sSpoolerPrinterNameOfLastProcessed );

                if ( fQueryForValueSuccess && sSpoolerPrinterNameOfLastProcessed != m_sPrinterName )
                {
                    return true;
                }
            }
            catch ( Exception e )
            {
                if ( m_logger != null )
                {
                    m_logger.LogMessage("==== Exception! Trying to get XmlConfigurationPrinterName values from PrinterDriverData. {0}", e.Message );
                }
            }
            return false;
        }


        internal XmlConfigurationStatus.XmlConfigurationStatusChangeEnum GetStatusChangeEnum( QueueConfigurationData theQueueConfiguration )
        {
            // Wraps the queue configuration in a status object and defers to the overload below,
            // so both paths share one comparison.
            return ( GetStatusChangeEnum( new XmlConfigurationStatus( theQueueConfiguration ) ) );
        }

        /// <summary>
        /// Unlike the common-file check, this returns the detailed change kind rather than a yes/no
        /// answer, so callers can react to the specific kind of change.
        /// </summary>
        internal XmlConfigurationStatus.XmlConfigurationStatusChangeEnum GetStatusChangeEnum( XmlConfigurationStatus currentQueueConfigurationStatus )
        {
            XmlConfigurationStatus xmlConfigurationStatusLastProcessed = new XmlConfigurationStatus();

            try
            {
                // Reads under the "Queue" prefix, so the queue-specific record sits beside the
                // common one in the same printer data without overwriting it.
                xmlConfigurationStatusLastProcessed = new XmlConfigurationStatus( m_hPrinterAdministerHandle, ksQueueSpecificConfigurationPrefix );
            }
            catch ( Exception e )
            {
                if ( m_logger != null )
                {
                    m_logger.LogMessage("==== Exception! Trying to get XmlConfigurationStatus values from PrinterDriverData for {0} with prefix {1}. Assuming CommonConfiguration.xml didn't exist last time. {2}", m_sPrinterName, ksQueueSpecificConfigurationPrefix, e.Message );
                }
            }

            return ( xmlConfigurationStatusLastProcessed.IdentifyXmlConfigurationStatusChange( currentQueueConfigurationStatus ) );
        }


        /// <summary>
        /// Call this after the new common file has been applied. If the write fails, the old stored
        /// status remains, so the next HasCommonConfigurationStatusChangedForQueue call reports a
        /// change again.
        /// </summary>
        internal void UpdateCommonConfigurationTrackedStatusForQueue( CommonConfigurationFile newCommonConfigurationFile )
        {
            try
            {
                XmlConfigurationStatus oXmlConfigurationStatusToSave = new XmlConfigurationStatus( newCommonConfigurationFile );
                oXmlConfigurationStatusToSave.UpdateTrackedStatus( m_hPrinterAdministerHandle, ksConfigurationFilePrefix );
            }
            catch ( Exception e )
            {
                if ( m_logger != null )
                {
                    m_logger.LogMessage("==== Exception! Trying to set values in PrinterDriverData for {0} with prefix {1}. Can't save CommonConfiguration.xml status for this queue. {2}", m_sPrinterName, ksConfigurationFilePrefix, e.Message );
                }
            }
        }


        /// <summary>
        /// Saves the queue status first and then makes sure the stored printer name matches this
        /// tracker's name. An exception in the status write skips the name update too.
        /// </summary>
        internal void UpdateQueueConfigurationTrackedStatus( QueueConfigurationData newQueueConfiguration )
        {
            try
            {
                XmlConfigurationStatus oXmlConfigurationStatusToSave = new XmlConfigurationStatus( newQueueConfiguration );
                oXmlConfigurationStatusToSave.UpdateTrackedStatus( m_hPrinterAdministerHandle, ksQueueSpecificConfigurationPrefix );

                String sSpoolerPrinterNameOfLastProcessed = "";
                bool fQueryForValueSuccess = false;
                fQueryForValueSuccess = PrintSpoolerApi.GetPrinterDataString( m_hPrinterAdministerHandle, ksConfigurationPrinterNameRegistryStringValueName, ref sSpoolerPrinterNameOfLastProcessed );
                // Writes the name only when it is absent or different, so an unchanged queue
                // causes no extra printer-data write.
                if ( fQueryForValueSuccess == false || sSpoolerPrinterNameOfLastProcessed != m_sPrinterName )
                {
                    PrintSpoolerApi.SetPrinterDataString( m_hPrinterAdministerHandle, ksConfigurationPrinterNameRegistryStringValueName, m_sPrinterName );
                }
            }
            catch ( Exception e )
            {
                if (m_logger != null)
                {
                    m_logger.LogMessage("==== Exception! Trying to set values in PrinterDriverData for {0} with prefix {1}. Can't save queue configuration status. {2}"
                                        , m_sPrinterName
                                        , ksQueueSpecificConfigurationPrefix
                                        , e.Message
                                       );
                    // Logs the inner exception's message and stack trace as well, or "NULL" and an
                    // empty string when there is none.
                    m_logger.LogMessage("==== Exception! Inner Exception: {0}. {1}",
                                        e.InnerException == null ? "NULL" : e.InnerException.Message,
                                        e.InnerException != null ? e.InnerException.StackTrace : ""
                                       );
                }
            }
        }

        private CommonConfigurationFile m_XmlConfigFile;
        private String m_sPrinterName = "";
        private IntPtr m_hPrinterAdministerHandle = IntPtr.Zero;
        private Logger m_logger;


        /// <summary>
        /// Value-name prefixes that separate the common-file status from the queue-specific status
        /// within one printer's data.
        /// </summary>
        private static String ksConfigurationFilePrefix                                     = "Common";
        private static String ksQueueSpecificConfigurationPrefix                            = "Queue";
        /// <summary>
        /// Name of the printer-data string holding the printer name the configuration was last
        /// processed for.
        /// </summary>
        private static String ksConfigurationPrinterNameRegistryStringValueName             = "XmlConfigurationPrinterName";
    }
}
