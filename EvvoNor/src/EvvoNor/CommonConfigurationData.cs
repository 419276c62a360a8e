/*
 * Holds the raw bytes of a common configuration XML document, together with a persistent hash used
 * to notice when the bytes change. It turns those bytes into the configuration for one model and
 * queue name. Parsing walks the root's Feature elements and picks, for each feature, the
 * best-matching Model or Queue child by a fixed precedence. A ModelOrder feature instead produces
 * a model-UID string for telemetry, stored on this instance. Any parse error is raised internally,
 * then caught, optionally shown in a message box controlled by a machine registry value, logged,
 * and turned into a null result. A static flag shared by all instances can limit that reporting to
 * once per process.
 */
namespace EvvoNor
{
    using System;
    using System.IO;
    using Obrefen.Printers.Extensions.Common.Utility;
    using System.Xml.Linq;
    using Microsoft.Samples.Printing.PrinterExtension;
    using VoyagerDesktopUtilities;
    using Microsoft.Win32;
    using System.Collections.Generic;

    internal class CommonConfigurationData
    {
        /// <summary>
        /// Leaves the bytes null and the hash empty, so ConfigurationDataExists is false and
        /// parsing yields an empty feature set.
        /// </summary>
        internal CommonConfigurationData() {}

        internal CommonConfigurationData( byte[] bytesCommonConfigurationBytes )
        {
            m_bCommonConfigurationBytes = bytesCommonConfigurationBytes;

            // Hash it so we can know if it changes later.
            if ( m_bCommonConfigurationBytes != null  &&  m_bCommonConfigurationBytes.Length > 0 )
            {
                // Null and zero-length input both get an empty hash, so those two cases compare as
                // equal configurations.
                m_sCommonConfigurationDataHash = PersistentHash.ComputePersistentHashStringForBytes( m_bCommonConfigurationBytes );
            }
            else
            {
                m_sCommonConfigurationDataHash = "";
            }
        }


        internal bool ConfigurationDataExists
        {
            get { return ( m_bCommonConfigurationBytes != null  &&  m_bCommonConfigurationBytes.Length > 0 ); }
        }


        internal string CommonConfigurationHash
        {
            get { return ( m_sCommonConfigurationDataHash ); }
        }

        /// <summary>
        /// Set by the telemetry helper each time a ModelOrder feature is parsed, so it holds the
        /// result of the most recent parse of this instance.
        /// </summary>
        public string sModelUid { get; private set; }


        /// <summary>
        /// Returns null on any failure, never a partial set. sModel and sQueue are compared
        /// case-insensitively against the file's name patterns. fReportErrorOnlyOncePerProcess
        /// limits only the error reporting; it does not change the result.
        /// </summary>
        internal QueueConfigurationData CreateQueueConfigurationData( string            sModel
                                                                    , string            sQueue
                                                                    , Logger theLogger = null
                                                                    , bool   fReportErrorOnlyOncePerProcess = false
                                                                    )
        {
            try
            {
                ConfigurationFeatureSet queueConfigurationFeatureSet = new ConfigurationFeatureSet();

                // Null bytes skip parsing and yield an empty feature set. Zero-length bytes still
                // reach XDocument.Load, which throws for a missing root, so the result is null.
                if ( m_bCommonConfigurationBytes != null )
                {
                    MemoryStream oReadFromStream = new MemoryStream( m_bCommonConfigurationBytes );
                    XDocument xdocXmlConfigurationFile = XDocument.Load( oReadFromStream );
                    // Only direct children of the root are examined. Deeper structure is handled
                    // per feature by the helpers below.
                    var configElements = xdocXmlConfigurationFile.Root.Elements();
                    foreach ( XElement configElement in configElements )
                    {
                        if ( configElement.Name == Constants.ksFeatureKeyword )
                        {
                            XAttribute featureNameAttributeValue = configElement.Attribute( Constants.ksNameKeyword );

                            if ( featureNameAttributeValue != null )
                            {
                                String featureName = (String)featureNameAttributeValue.Value;
                                if (featureName != Constants.ksModelOrderFeatureKeyword)
                                {
                                    // Null means no Model or Queue child applied, or the feature
                                    // is incompatible with this model. Features that match but are
                                    // not supported are dropped as well.
                                    ConfigurationFeature    aConfigurationFeature = GetConfigurationFeatureBestMatch( configElement, featureName, sModel, sQueue );
                                    if ( aConfigurationFeature != null) 
                                    {
                                        if (aConfigurationFeature.IsSupportedFeature())
                                        {
                                            queueConfigurationFeatureSet.Add(aConfigurationFeature);
                                            //setting model name
                                            queueConfigurationFeatureSet.ModelName = sModel;
                                        }
                                    }
                                }
                                else if (featureName == Constants.ksModelOrderFeatureKeyword)
                                {
                                   // A ModelOrder feature never becomes a configuration feature.
                                   // It only supplies the telemetry UID string.
                                   queueConfigurationFeatureSet.ModelUid = GetConfigXMLModelUIDForTelemetry(configElement, featureName, sModel, sQueue);
                                }
                            }
                            else
                            {
                                throw new XMLConfigurationFileParseFailedException("Encountered a <Feature> element without a Name attribute in the configuration file");
                            }
                        }
                        else if (configElement.Name != Constants.ksModelNameKeyword)
                        {
                            throw new XMLConfigurationFileParseFailedException("Encountered <" + configElement.Name + "> element when expecting a <Feature> element in the configuration file");
                        }
                    }//foreach (XElement configElement in configElements)
                }

                return ( new QueueConfigurationData( queueConfigurationFeatureSet ) );
            }
            catch (Exception e)
            {
                // Reports when once-only reporting is off, or when nothing has been reported yet.
                // The flag is static, so one report from any instance suppresses later once-only
                // reports from every instance.
                if ( !fReportErrorOnlyOncePerProcess  ||  !fReportedErrorAtLeastOnce )
                {
                    fReportedErrorAtLeastOnce = true;

                    // The dialog appears only when the registry switch is on. Logging is
                    // independent of it.
                    if ( ShouldPopMessageBoxOnException( theLogger ) )
                    {
                        UnmanagedUtilitiesDll.NoHangDebugMessageBox( (IntPtr)0, e.Message, "Configuration File Parse Error", (UInt32)UnmanagedUtilitiesDll.MessageBoxExType.MB_OK | (UInt32)UnmanagedUtilitiesDll.MessageBoxExType.MB_ICONSTOP, false );
                    }
                    if ( theLogger != null )
                    {
                        theLogger.LogMessage("==== Exception! Parsing " + m_bCommonConfigurationBytes.Length +
                                             " bytes of Common Configuration XML data for " + sQueue +
                                             " (model: '" + sModel + "'): " + e.Message);
                    }
                }
                return ( null );
            }
        }


        /// <summary>
        /// Builds a brace-wrapped, numbered list of model UIDs whose quotes are escaped with
        /// backslashes. Unlike the best-match search, every wildcard child and every matching child
        /// contributes, in document order. For example, a wildcard child with UID A followed by a
        /// matching Model child with UID B gives {\"1\":\"A\",\"2\":\"B\"}. With no contributing
        /// child the result is an empty string with no braces.
        /// </summary>
        private string GetConfigXMLModelUIDForTelemetry(XElement featureElement, String featureName, String sModel, String sQueue)
        {
            sModelUid = "";
            int ModelUidCounter = 1;

            foreach ( XElement configChildElement in featureElement.Elements() )
            {
                if ( configChildElement.Name == Constants.ksModelKeyword  ||  configChildElement.Name == Constants.ksQueueKeyword )
                {
                    XAttribute configElementAttributeValue = configChildElement.Attribute( Constants.ksNameKeyword );
                    if ( configElementAttributeValue != null )
                    {
                        String configElementNameWithWildcards = (String)configElementAttributeValue.Value;

                        // If the asterisk wildcard only added for telemetry report
                        // Use it as the default value for any unmatched model or queue name.
                        if ( configElementNameWithWildcards == Constants.ksWildcard  )
                        {
                            // A wildcard child contributes its UID whatever the model and queue
                            // names are.
                            XAttribute modelUUid = configChildElement.Attribute( Constants.ksModelUidKeyword );
                            if ( modelUUid != null )
                            {
                                sModelUid = sModelUid + "\\\"" + ModelUidCounter++ + "\\\":" +"\\\"" +modelUUid.Value+ "\\\"" + ",";
                            }
                        }
                        else if ( ( configChildElement.Name == Constants.ksModelKeyword && Match( sModel, configElementNameWithWildcards, true ) )
                                || ( configChildElement.Name == Constants.ksQueueKeyword && Match( sQueue, configElementNameWithWildcards, true ) ) )
                        {
                            XAttribute modelUUid = configChildElement.Attribute( Constants.ksModelUidKeyword );
                            if ( modelUUid != null )
                            {
                                sModelUid =  sModelUid  + "\\\"" +ModelUidCounter++ + "\\\":"+ "\\\""+modelUUid.Value+ "\\\"" + ",";
                            }

                        }
                    }
                    else
                    {
                        // A Model or Queue child without a Name attribute clears the partial
                        // result before the parse error propagates. Children of other kinds are
                        // ignored here rather than rejected.
                        sModelUid = "";
                        throw new XMLConfigurationFileParseFailedException("Encountered a <Model> element without a Name attribute in the configuration file");
                    }
                }
            }
            // Trims the comma left after the last entry and wraps the list in braces. This runs
            // only when at least one UID was added.
            if (sModelUid.EndsWith(","))
            {
                sModelUid = sModelUid.Remove(sModelUid.Length - 1);
                sModelUid = "{" + sModelUid + "}";
            }
            return sModelUid;

        }

        /// <summary>
        /// Returns the first matching child of the most specific kind, checked in this order: an
        /// exact or patterned queue name, a queue wildcard, an exact or patterned model name, then
        /// a model wildcard. Within each kind the earliest child in document order wins.
        /// </summary>
        private ConfigurationFeature GetConfigurationFeatureBestMatch( XElement featureElement, String featureName, String sModel, String sQueue )
        {
            ConfigurationFeature    aBestMatchedModelSpecificConfigurationFeature = null;
            ConfigurationFeature    aBestMatchedModelWildcardConfigurationFeature = null;
            ConfigurationFeature    aBestMatchedExactQueueSpecificConfigurationFeature = null;
            ConfigurationFeature    aBestMatchedWildcardQueueSpecificConfigurationFeature = null;

            foreach ( XElement configChildElement in featureElement.Elements() )
            {
                // When the feature is incompatible with this model, every child is skipped before
                // any validation. Malformed children then raise no error and the result is null.
                if (true == (IsFeatureCompatibleWithDevice(featureName, sModel)))
                {
                    if (configChildElement.Name == Constants.ksQueueKeyword)
                    {
                        XAttribute configElementAttributeValue = configChildElement.Attribute(Constants.ksNameKeyword);

                        if (configElementAttributeValue != null)
                        {
                            String configElementNameWithWildcards = (String)configElementAttributeValue.Value;

                            // If this queue-specific config element uses a wildcard, it's the least-specific queue-name match, so only use it
                            //  if we haven't already found a better one.
                            if (configElementNameWithWildcards == Constants.ksWildcard)
                            {
                                // Only the first bare wildcard is kept. Later ones are ignored.
                                if (aBestMatchedWildcardQueueSpecificConfigurationFeature == null)
                                {
                                    aBestMatchedWildcardQueueSpecificConfigurationFeature = new
                                    ConfigurationFeature(configChildElement, featureName);
                                }
                            }
                            // If we don't already have an exact queue specific ConfigurationFeature, check the wildcard pattern to see if it's a 
                            //  match. Since we already have an exact match or an undecided match, don't go check that wildcard pattern.
                            else if (aBestMatchedExactQueueSpecificConfigurationFeature == null)
                            {
                                // sQueue is the actual queue name that the job is being queued to, which presumably includes the model name at the front of it somewhere.
                                if (Match(sQueue, configElementNameWithWildcards, true))
                                {
                                    // Once a queue pattern has matched, later queue patterns are
                                    // never evaluated, so document order decides between
                                    // overlapping patterns.
                                    aBestMatchedExactQueueSpecificConfigurationFeature = new
                                    ConfigurationFeature(configChildElement, featureName);
                                }
                            }
                        }
                        else
                        {
                            throw new XMLConfigurationFileParseFailedException(
                            "Encountered a <Queue> element without a Name attribute in the configuration file");
                        }
                    }
                    else if (configChildElement.Name == Constants.ksModelKeyword)
                    {
                        XAttribute configElementAttributeValue = configChildElement.Attribute(Constants.ksNameKeyword);

                        if (configElementAttributeValue != null)
                        {
                            String configElementNameWithWildcards = (String)configElementAttributeValue.Value;

                            // If this model-specific config element uses a wildcard, it's the least-specific model-name match, so only use it
                            //  if we haven't already found a better one.
                            if (configElementNameWithWildcards == Constants.ksWildcard)
                            {
                                if (aBestMatchedModelWildcardConfigurationFeature == null)
                                {
                                    aBestMatchedModelWildcardConfigurationFeature = new
                                    ConfigurationFeature(configChildElement, featureName);
                                }
                            }
                            // If we don't already have an exact model specific ConfigurationFeature, check the wildcard pattern to see if it's a 
                            //  match. Since we already have an exact match or an undecided match, don't go check that wildcard pattern.
                            else if (aBestMatchedModelSpecificConfigurationFeature == null)
                            {
                                if (Match(sModel, configElementNameWithWildcards, true))
                                {
                                    aBestMatchedModelSpecificConfigurationFeature = new
                                    ConfigurationFeature(configChildElement, featureName);
                                }
                            }
                        }
                        else
                        {
                            throw new XMLConfigurationFileParseFailedException(
                            "Encountered a <Model> element without a Name attribute in the configuration file");
                        }
                    }
                    else
                    {
                        // Any child other than Model or Queue makes the feature, and so the whole
                        // parse, fail.
                        throw new XMLConfigurationFileParseFailedException(
                        "Unexpected element <" + configChildElement.Name + ">. Only expecting " +
                        Constants.ksModelKeyword + " or " + Constants.ksQueueKeyword + " child elements of " +
                        Constants.ksFeatureKeyword + " in the configuration file");
                    }
                }
            }

            // For example, with queue "FLOOR2-X", a Queue "*" child and a matching Model "X*"
            // child, the queue wildcard wins because any queue entry outranks any model entry.
            if (aBestMatchedExactQueueSpecificConfigurationFeature != null)
            {
                return (aBestMatchedExactQueueSpecificConfigurationFeature);
            }
            else if (aBestMatchedWildcardQueueSpecificConfigurationFeature != null)
            {
                return (aBestMatchedWildcardQueueSpecificConfigurationFeature);
            }
            else if (aBestMatchedModelSpecificConfigurationFeature != null)
            {
                return (aBestMatchedModelSpecificConfigurationFeature);
            }
            else if (aBestMatchedModelWildcardConfigurationFeature != null)
            {
                return (aBestMatchedModelWildcardConfigurationFeature);
            }

            return (null);
        }

        /// <summary>
        /// Glob match in which * stands for any run of characters, including none; case folding
        /// uses ToUpper on both sides. For example, "ABC-FLOOR2" against "ABC*2" splits into ABC
        /// and 2. It passes both anchors, finds ABC at index 0 and then 2 after index 3, and
        /// returns true.
        /// </summary>
        private bool Match( String sCurrentValue, String sConfigValue, bool fCaseInsensitive )
        {
            String sCurrentValueToUse = sCurrentValue;
            String sConfigValueToUse = sConfigValue;

            if ( fCaseInsensitive )
            {
                sCurrentValueToUse = sCurrentValueToUse.ToUpper();
                sConfigValueToUse = sConfigValueToUse.ToUpper();
            }

            if ( sConfigValueToUse.Contains( Constants.ksWildcard ) == false )
            {
                // Without a wildcard, only a full (case-folded) equality counts.
                return ( sCurrentValueToUse == sConfigValueToUse );
            }

            // Leading, trailing or doubled wildcards produce empty tokens, which the loop skips.
            String[] asSplitConfigValue = sConfigValueToUse.Split( Constants.ksWildcardChar );
            int iConfigTokensCount = asSplitConfigValue.Length;

            // The first token must sit at the start unless the pattern begins with a wildcard.
            // Likewise, the last token must sit at the end unless the pattern ends with one.
            if ( sConfigValueToUse.StartsWith( Constants.ksWildcard ) == false && !sCurrentValueToUse.StartsWith( asSplitConfigValue[0] ) )
            {
                return ( false );
            }
            if ( sConfigValueToUse.EndsWith( Constants.ksWildcard ) == false && !sCurrentValueToUse.EndsWith( asSplitConfigValue[iConfigTokensCount - 1] ) )
            {
                return ( false );
            }

            int iPositionToSearchFrom = 0;
            for ( int ii = 0; ii < iConfigTokensCount; ii++ )
            {
                if ( asSplitConfigValue[ii].Length == 0 )
                {
                    continue;
                }

                int indexFound = sCurrentValueToUse.IndexOf( asSplitConfigValue[ii], iPositionToSearchFrom );
                if ( indexFound < 0 )
                {
                    return ( false );
                }

                // Searching resumes after each found token, so tokens must appear in order without
                // overlapping. For example, "AB" against "AB*B" passes both anchors but fails
                // here, because no second B follows index 2.
                iPositionToSearchFrom = indexFound + asSplitConfigValue[ii].Length;
            }

            return ( true );
        }


        /// <summary>
        /// Reads the 64-bit registry view of the local machine. The value must be binary data, and
        /// only its first byte matters: nonzero means show the dialog. A missing key or value, an
        /// empty array, or any exception, such as the InvalidCastException from a non-binary value,
        /// gives false.
        /// </summary>
        private bool ShouldPopMessageBoxOnException( Logger theLogger = null )
        {
            try
            {
                using ( RegistryKey localMachine = RegistryKey.OpenBaseKey( RegistryHive.LocalMachine, RegistryView.Registry64 ) )
                {
                    using ( RegistryKey registrySubKey = localMachine.OpenSubKey( Constants.ksConfigurationRegistryKeyName, false ) )
                    {
                        if ( registrySubKey != null )
                        {
                            Byte[] registryValueFound = (Byte[])registrySubKey.GetValue( ksShowParseErrorsValueName );
                            if ( registryValueFound != null  &&  registryValueFound.Length > 0 )
                            {
                                return ( registryValueFound[0] != 0 );
                            }
                        }
                    }
                }
            }
            catch ( Exception e )
            {
                if ( theLogger != null )
                {
                    theLogger.LogMessage("==== Exception! Trying to retrieve ShowParseErrors value from registry key '" + Constants.ksConfigurationRegistryKeyName + "'. Treating this as ShowParseErrors == false: " + e.Message);
                }
            }

            return ( false );
        }



        /// <summary>
        /// Some features are only available on a few print server models, so the features from the XML
        /// are checked against the printer model name to decide whether they should be parsed.
        /// </summary>
        private bool IsFeatureCompatibleWithDevice(String sfeatureName, String smodelName)
        {
            // The listed pull-print features apply only when the model name contains the fixed
            // driver-name substring checked below. Every other feature is compatible with every
            // model.
            if ((sfeatureName == "PullPrintPaperTrays") || (sfeatureName == "PullPrintStapler") || (sfeatureName == "PullPrintHolePunch") ||
                (sfeatureName == "PullPrintBooklet") || (sfeatureName == "PullPrintProductivityPack") || (sfeatureName == "PullPrintEnvelopeMedia"))
            {
                if (smodelName.Contains("Obrefen Pull Print Driver"))
                {
                   return true;
                }
                else
                {
                   return false;
                }
            }
            return true;
        }

        private byte[] m_bCommonConfigurationBytes;
        private string m_sCommonConfigurationDataHash                = "";
        private static string ksShowParseErrorsValueName             = "ShowParseErrors";
        /// <summary>
        /// Static, so it is shared by every instance in the process and is never reset once set.
        /// </summary>
        private static bool fReportedErrorAtLeastOnce = false;
    }
}
