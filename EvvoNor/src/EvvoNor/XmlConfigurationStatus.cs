namespace EvvoNor
{
    using System;
    using Microsoft.Samples.Printing.PrinterExtension;
    using Microsoft.Win32;


    /// <summary>
    /// Whether a configuration (the common file, or one queue's configuration XML) exists, and the
    /// hash of its bytes. The status saved the last time a configuration was applied, compared with
    /// the current one, tells whether it was created, modified or deleted since.
    /// </summary>
    internal class XmlConfigurationStatus
    {
        internal enum XmlConfigurationStatusChangeEnum
        {
            Nonexistent_unchanged,
            Exists_Unchanged,
            Created,
            Modified,
            Deleted,
            Restored
        }


        /// <summary>
        /// No configuration.
        /// </summary>
        internal XmlConfigurationStatus()
        {
        }


        internal XmlConfigurationStatus( CommonConfigurationFile theCommonConfigurationFile )
        {
            if ( theCommonConfigurationFile.ConfigurationFileExists )
            {
                m_sHash = theCommonConfigurationFile.CommonConfigurationHash;
            }
        }


        /// <summary>
        /// Null data, as when the common configuration could not be parsed, counts as no
        /// configuration, like an empty one.
        /// </summary>
        internal XmlConfigurationStatus( QueueConfigurationData theQueueConfigurationData )
        {
            if ( theQueueConfigurationData != null  &&  theQueueConfigurationData.QueueConfigurationExists )
            {
                m_sHash = theQueueConfigurationData.QueueConfigurationHash;
            }
        }


        /// <summary>
        /// The status saved in the queue's PrinterDriverData under this prefix; none saved yet
        /// reads as no configuration.
        /// </summary>
        internal XmlConfigurationStatus( IntPtr hPrinterHandle, string sPrefixToMakeValueNameUnique )
        {
            string sSavedHash = "";
            if ( PrintSpoolerApi.GetPrinterDataString( hPrinterHandle, sPrefixToMakeValueNameUnique + ksHashValueName, ref sSavedHash )  &&  sSavedHash != null )
            {
                m_sHash = sSavedHash;
            }
        }


        /// <summary>
        /// The status saved under this registry key and prefix, or null if none was saved.
        /// </summary>
        internal static XmlConfigurationStatus CreateIfStatusExists( RegistryKey registryKeyWhereStatusIsStored, string sPrefixToMakeValueNameUnique )
        {
            string sSavedHash = registryKeyWhereStatusIsStored.GetValue( sPrefixToMakeValueNameUnique + ksHashValueName ) as string;
            if ( sSavedHash == null )
            {
                return ( null );
            }

            XmlConfigurationStatus savedStatus = new XmlConfigurationStatus();
            savedStatus.m_sHash = sSavedHash;
            return ( savedStatus );
        }


        /// <summary>
        /// Call on the status saved last time, with the current status.
        /// </summary>
        internal XmlConfigurationStatusChangeEnum IdentifyXmlConfigurationStatusChange( XmlConfigurationStatus currentStatus )
        {
            if ( !ConfigurationExists )
            {
                return ( currentStatus.ConfigurationExists ? XmlConfigurationStatusChangeEnum.Created : XmlConfigurationStatusChangeEnum.Nonexistent_unchanged );
            }
            if ( !currentStatus.ConfigurationExists )
            {
                return ( XmlConfigurationStatusChangeEnum.Deleted );
            }
            return ( m_sHash == currentStatus.m_sHash ? XmlConfigurationStatusChangeEnum.Exists_Unchanged : XmlConfigurationStatusChangeEnum.Modified );
        }


        internal static bool IsChangeInStatus( XmlConfigurationStatusChangeEnum eStatusChange )
        {
            return ( eStatusChange != XmlConfigurationStatusChangeEnum.Nonexistent_unchanged  &&  eStatusChange != XmlConfigurationStatusChangeEnum.Exists_Unchanged );
        }


        internal static bool IsChangeEitherCreationOrModification( XmlConfigurationStatusChangeEnum eStatusChange )
        {
            return ( eStatusChange == XmlConfigurationStatusChangeEnum.Created  ||  eStatusChange == XmlConfigurationStatusChangeEnum.Modified );
        }


        internal void UpdateTrackedStatus( IntPtr hPrinterHandle, string sPrefixToMakeValueNameUnique )
        {
            PrintSpoolerApi.SetPrinterDataString( hPrinterHandle, sPrefixToMakeValueNameUnique + ksHashValueName, m_sHash );
        }


        internal void UpdateTrackedStatus( RegistryKey registryKeyWhereStatusIsStored, string sPrefixToMakeValueNameUnique )
        {
            registryKeyWhereStatusIsStored.SetValue( sPrefixToMakeValueNameUnique + ksHashValueName, m_sHash, RegistryValueKind.String );
        }


        /// <summary>
        /// The hash is never empty for a configuration that exists, so an empty one means none.
        /// </summary>
        private bool ConfigurationExists
        {
            get { return ( m_sHash.Length > 0 ); }
        }

        private static String ksHashValueName = "XmlConfigurationHash";

        private String m_sHash = "";
    }
}
