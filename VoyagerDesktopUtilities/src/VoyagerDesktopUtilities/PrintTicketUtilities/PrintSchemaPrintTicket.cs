/*
 * Exposes a live print schema ticket, and the capabilities taken from it, through
 * IAbstractPrintTicket, answering queries by feature name. Each call first maps the name to a
 * PrintTicketFeatureDescription through PrintTicketCommon. It then either queries the object model
 * (_ticket for current values, _capabilities for what the device offers) or parses their XML
 * streams. Capabilities XML is loaded once and cached, but ticket XML is re-read on every call, so
 * edits show up at once. String, media size and settings writes do an XML round-trip: read the
 * ticket, let PrintTicketCommon build a modified copy, and write it back with SavePrintTicket when
 * one is returned.
 */
using Microsoft.Samples.Printing.PrinterExtension.Types;
using ObbeNo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace VoyagerDesktopUtilities.PrintTicketUtilities
{
    /// <summary>
    /// Wraps one ticket for its whole lifetime. The feature lookup mode stays at
    /// E_PT_NOT_FOR_USE_WITH_PSA, because nothing in the class reassigns it, so every
    /// name-to-description mapping uses that mode.
    /// </summary>
    public sealed class PrintSchemaPrintTicket : IAbstractPrintTicket
    {
        /// <summary>
        /// Build a custom print ticket instance
        /// </summary>
        /// <param name="printTicket"></param>
        public PrintSchemaPrintTicket(IPrintSchemaTicket printTicket) 
        {
            // The ticket is the object that every current-value read and every write goes to;
            // setters change it directly or overwrite its XML.
            _ticket = printTicket;
            // Capabilities are fetched once here and reused by every capability query, so later
            // changes to the ticket do not refresh this object.
            _capabilities = printTicket.GetCapabilities();
        }

        #region IAbstractPrintTicket interface methods

        /// <summary>
        /// Returns false for names that PrintTicketCommon cannot describe; otherwise support is
        /// decided separately for each syntax.
        /// </summary>
        public bool IsSupportedPrintTicketFeature(string sPrintTicketFeatureName)
        {
            bool bResult = false;

            PrintTicketFeatureDescription featureDescription = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            if (featureDescription == null)
            {
                return bResult;
            }

            // Any syntax not listed below falls to default and reports unsupported.
            switch (featureDescription.Syntax)
            {
                case PrintTicketSyntax.PT_OPTION:
                    // An option feature is supported when the device capabilities contain a
                    // feature with the described name and namespace.
                    if (_capabilities.GetFeature(featureDescription.FeatureName, PrintTicketFeatureDescription.GetNamespace(featureDescription.Namespace)) != null)
                    {
                        bResult = true;
                        // For JobPasscode the feature also has to have no "On" option constrained
                        // by the device, so it counts as unsupported when only the device can
                        // enable it.
                        if (sPrintTicketFeatureName == "JobPasscode")
                        {
                            // Job Passcode is disabled when Job Passcode is constrained by the device
                            IList<OptionValueCapability> allowedOptions = GetCapabilitiesOptionFeature(sPrintTicketFeatureName);
                            // The list cannot be null here, because the same description and
                            // capability feature were just found non-null above.
                            foreach (OptionValueCapability ovc in allowedOptions)
                            {
                                if (ovc.sOptionName == "On" && ovc.eConstrainedSetting == PrintSchemaConstrainedSetting.Device)
                                {
                                    bResult = false;
                                    break;
                                }
                            }
                        }
                    }
                    break;

                case PrintTicketSyntax.PT_STRING:
                    {
                        // String parameters are not reachable as features through the object
                        // model, so this case reads the capabilities XML and searches its
                        // psf:ParameterDef elements.
                        XNamespace nsPsf = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.PSF);
                        XNamespace nsDesiredFeature = PrintTicketFeatureDescription.GetNamespace(featureDescription.Namespace);
                        XDocument printCapsXDoc = GetPrintCapabilitiesAsXmlDocument();
                        // A null document means the capabilities stream could not be loaded, so
                        // the parameter is reported unsupported.
                        if (printCapsXDoc == null)
                        {
                            bResult = false;
                        }
                        else
                        {
                            try
                            {
                                // The definition name is built from whatever prefix the
                                // capabilities root binds to the feature namespace. If that prefix
                                // is p, the name looked for is "p:" plus the feature name.
                                string sFeaturePrefix = printCapsXDoc.Root.GetPrefixOfNamespace(nsDesiredFeature);
                                // Select does not filter anything out, so this counts every
                                // matching definition, including ones that have no psf:Value
                                // child.
                                int count = printCapsXDoc.Descendants(nsPsf + "ParameterDef")
                                    .Where(paramDef => (string)paramDef.Attribute("name") == sFeaturePrefix + ":" + featureDescription.FeatureName)
                                    .Select(paramDef => paramDef.Element(nsPsf + "Value"))
                                    .Count();
                                bResult = (count > 0);

                                // A JobPasscodeString parameter is only useful when JobPasscode
                                // itself is supported, so the result is re-checked through a
                                // recursive call with that name.
                                if (bResult && sPrintTicketFeatureName == "JobPasscodeString")
                                {
                                    bResult = IsSupportedPrintTicketFeature("JobPasscode");
                                }
                            }
                            catch
                            {
                                // Any XML or lookup exception makes the string feature report
                                // unsupported rather than reach the caller.
                                bResult = false;
                            }
                        }
                    }
                    break;

                case PrintTicketSyntax.PT_INTEGER:
                    // Copies are checked through the dedicated capability property: a maximum of 0
                    // means the device gives no copy range.
                    if (sPrintTicketFeatureName == "JobCopiesAllDocuments")
                    {
                        bResult = (_capabilities.JobCopiesAllDocumentsMaxValue != 0);
                    }
                    else
                    {
                        bResult = (_capabilities.GetFeature(featureDescription.FeatureName, PrintTicketFeatureDescription.GetNamespace(featureDescription.Namespace)) != null);
                    }
                    break;

                case PrintTicketSyntax.PT_PASSWORD:
                    // Password syntax ignores the feature description and asks whether the
                    // capabilities XML advertises secure print.
                    bResult = IsSecurePrintSupported();
                    break;

                default:
                    break;
            }

            return bResult;
        }

        /// <summary>
        /// Returns the device's display name only for option features present in the capabilities;
        /// every other case, including unknown names, gives an empty string.
        /// </summary>
        public string GetFeatureDisplayName(string sPrintTicketFeatureName)
        {
            PrintTicketFeatureDescription featureDescription = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            if (featureDescription == null)
            {
                return "";
            }

            switch (featureDescription.Syntax)
            {
                case PrintTicketSyntax.PT_OPTION:
                    IPrintSchemaFeature feature = _capabilities.GetFeature(featureDescription.FeatureName, PrintTicketFeatureDescription.GetNamespace(featureDescription.Namespace));
                    if (feature != null)
                    {
                        return feature.DisplayName;
                    }
                    break;

                case PrintTicketSyntax.PT_STRING:
                    break;

                case PrintTicketSyntax.PT_PASSWORD:
                    break;

                default:
                    break;
            }

            return "";
        }

        /// <summary>
        /// Get current value of an integer feature in PrintTicket.  If the feature isn't found,
        /// then return zero.
        /// </summary>
        /// <param name="sPrintTicketFeatureName"></param>
        /// <returns></returns>
        public int GetCurrentValueIntegerFeature(string sPrintTicketFeatureName)
        {
            // Only JobCopiesAllDocuments is read; any other name falls through and returns 0.
            int iValue = 0;

            switch (sPrintTicketFeatureName)
            {
                case "JobCopiesAllDocuments":
                    // The unsigned copy count from the ticket is cast to int for the interface.
                    iValue = (int)_ticket.JobCopiesAllDocuments;
                    break;

                default:
                    break;
            }

            return iValue;
        }

        /// <summary>
        /// Get current value of a particular print feature and option pair.
        /// for example: Job.Duplex
        /// Job is the feature and Duplex is the option
        /// </summary>
        public string GetCurrentValueOptionFeature(string sPrintTicketFeatureName)
        {
            // The empty string is returned both for names that PrintTicketCommon cannot describe
            // and for features missing from the ticket.
            string sOptionName = "";

            PrintTicketFeatureDescription featureDescription = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            if (featureDescription == null)
            {
                return sOptionName;
            }

            // The current value comes from the ticket, not the capabilities, so this is the option
            // now selected.
            IPrintSchemaFeature feature = _ticket.GetFeature(featureDescription.FeatureName, PrintTicketFeatureDescription.GetNamespace(featureDescription.Namespace));

            if (feature != null)
            {
                // N-up options are identified by their page count, not by option name. A selection
                // of four pages per sheet returns "4", which matches the names given by
                // GetCapabilitiesOptionFeature and expected by SetCurrentValueOptionFeature.
                if (featureDescription.FeatureName == "JobNUpAllDocumentsContiguously" ||
                    featureDescription.FeatureName == "DocumentNUp")
                {
                    IPrintSchemaNUpOption nUpOption = feature.SelectedOption as IPrintSchemaNUpOption;
                    // If the selected option is not an N-up option, the result stays empty.
                    if (nUpOption != null)
                    {
                        sOptionName = nUpOption.PagesPerSheet.ToString();
                    }
                }
                else
                {
                    // Every other option feature reports the selected option's Name.
                    sOptionName = feature.SelectedOption.Name;
                }
            }

            return sOptionName;
        }

        /// <summary>
        /// Get the selected mediasize option with its width and height
        /// </summary>
        /// <param name="sPrintTicketFeatureName"></param>
        public MediaSizeFeatureValue GetCurrentValueMediaSizeFeature(string sPrintTicketFeatureName)
        {
            // Width and height stay 0 unless the selected option turns out to be a page media size
            // option.
            string sOptionName = "";
            uint uiWidthInMicrons = 0;
            uint uiHeightInMicrons = 0;

            PrintTicketFeatureDescription featureDescription = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            if (featureDescription == null)
            {
                // A default value is returned when the name cannot be described.
                return new MediaSizeFeatureValue();
            }

            IPrintSchemaFeature feature = _ticket.GetFeature(featureDescription.FeatureName, PrintTicketFeatureDescription.GetNamespace(featureDescription.Namespace));

            // The option name is taken before the dimension lookup, so a failure reading
            // dimensions still returns the name.
            IPrintSchemaOption option = feature.SelectedOption;
            sOptionName = feature.SelectedOption.Name;

            try
            {
                // Options that are not page media size options keep 0 for both dimensions.
                IPrintSchemaPageMediaSizeOption pageMediaSizeOption = option as IPrintSchemaPageMediaSizeOption;
                if (pageMediaSizeOption != null)
                {
                    uiWidthInMicrons = pageMediaSizeOption.WidthInMicrons;
                    uiHeightInMicrons = pageMediaSizeOption.HeightInMicrons;
                }
            }
            catch(Exception e)
            {
                // Exceptions while reading dimensions are swallowed, leaving whatever width and
                // height were already assigned.
                string errorMessage = e.Message;
            }

            return new MediaSizeFeatureValue()
            {
                sSelectedPrintTicketMediaSizeName = sOptionName,
                uiWidthInMicrons = uiWidthInMicrons,
                uiHeightInMicrons = uiHeightInMicrons
            };
        }

        /// <summary>
        /// Retrieve integer feature capability
        /// </summary>
        public RangeCapabilityWRT GetRangeCapability(string sPrintTicketFeatureName)
        {
            // The copy range comes straight from the capability properties, cast from uint to int.
            if (sPrintTicketFeatureName == "JobCopiesAllDocuments")
            {
                uint minimum = _capabilities.JobCopiesAllDocumentsMinValue;
                uint maximum = _capabilities.JobCopiesAllDocumentsMaxValue;
                return new RangeCapabilityWRT()
                {
                    iMin = (int)minimum,
                    iMax = (int)maximum,
                };
            }
            else if (sPrintTicketFeatureName == "JobSimpleSecurePrint")
            {
                // Get PSK001 prefix
                XNamespace nsPSK001 = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.NS000x);
                // The capabilities document is taken from the cache on each use, so the prefix
                // lookup and the scan below read the same loaded document.
                string pskPrefix = GetPrintCapabilitiesAsXmlDocument().Root.GetPrefixOfNamespace(nsPSK001);

                // The root's children are searched here, which are the features and parameters
                // directly beneath it, as in the JobPasscodeString branch.
                foreach (XElement element in GetPrintCapabilitiesAsXmlDocument().Root.Elements().Select(caps => caps))
                {
                    // A match needs the attribute to equal prefix plus ":JobSimpleSecurePrint"
                    // exactly.
                    if ((string)element.Attribute("name") == pskPrefix + ":JobSimpleSecurePrint")
                    {
                        // Both bounds must be found before a range is returned; the flags allow
                        // the min and max children to appear in either order.
                        bool hasMaxLength = false, hasMinLength = false;
                        int maxLength = 0, minLength = 0;

                        foreach (XElement subElement in element.Elements())
                        {
                            // The bound names are matched with the literal psf prefix, while the
                            // feature's own prefix is read from the document.
                            if ((string)subElement.Attribute("name") == "psf:MinLength")
                            {
                                hasMinLength = true;
                                // int.Parse throws on text that is not an integer, and that
                                // exception reaches the caller.
                                minLength = int.Parse(subElement.Value.ToString());
                            }
                            else if ((string)subElement.Attribute("name") == "psf:MaxLength")
                            {
                                hasMaxLength = true;
                                maxLength = int.Parse(subElement.Value.ToString());
                            }
                            // Returns as soon as both bounds are known. MinLength 4 and MaxLength
                            // 10 give iMin 4 and iMax 10. If either child is missing, the loop
                            // ends and the default range is returned.
                            if (hasMinLength && hasMaxLength)
                            {
                                return new RangeCapabilityWRT()
                                {
                                    iMin = minLength,
                                    iMax = maxLength,
                                };
                            }
                        }
                    }
                }
            }
            else if (sPrintTicketFeatureName == "JobPasscodeString")
            {
                // Get PSKV11 prefix
                XNamespace nsPSKV11 = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.PSKV11);
                // Same prefix-then-scan method as the secure print branch, using the namespace for
                // JobPasscodeString.
                string pskPrefix = GetPrintCapabilitiesAsXmlDocument().Root.GetPrefixOfNamespace(nsPSKV11);

                // Like the JobSimpleSecurePrint branch, this walks the root's children, so it
                // finds a parameter definition only when it sits directly under the capabilities
                // root.
                foreach (XElement element in GetPrintCapabilitiesAsXmlDocument().Root.Elements())
                {
                    // Matches only the element whose name attribute is the prefix plus
                    // ":JobPasscodeString".
                    if ((string)element.Attribute("name") == pskPrefix + ":JobPasscodeString")
                    {
                        bool hasMaxLength = false, hasMinLength = false;
                        int maxLength = 0, minLength = 0;

                        foreach (XElement subElement in element.Elements())
                        {
                            if ((string)subElement.Attribute("name") == "psf:MinLength")
                            {
                                hasMinLength = true;
                                // Non-numeric bound text makes int.Parse throw out of this method.
                                minLength = int.Parse(subElement.Value.ToString());
                            }
                            else if ((string)subElement.Attribute("name") == "psf:MaxLength")
                            {
                                hasMaxLength = true;
                                maxLength = int.Parse(subElement.Value.ToString());
                            }
                            // As above, the range is returned only once both MinLength and
                            // MaxLength have been seen.
                            if (hasMinLength && hasMaxLength)
                            {
                                return new RangeCapabilityWRT()
                                {
                                    iMin = minLength,
                                    iMax = maxLength,
                                };
                            }
                        }
                    }
                }
            }
            // Unknown names, and parameters without both bounds, return a RangeCapabilityWRT with
            // every field at its default.
            return new RangeCapabilityWRT();
        }

        /// <summary>
        /// Retrieve allowed options for a given print ticket option.
        /// </summary>
        public IList<OptionValueCapability> GetCapabilitiesOptionFeature(string sPrintTicketFeatureName)
        {
            // Returns null, not an empty list, both for names that PrintTicketCommon cannot
            // describe and for features the device lacks; callers must check for null.
            PrintTicketFeatureDescription featureDescription = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            if (featureDescription == null)
            {
                return null;
            }

            IPrintSchemaFeature feature = _capabilities.GetFeature(featureDescription.FeatureName, PrintTicketFeatureDescription.GetNamespace(featureDescription.Namespace));
            if (feature == null)
            {
                return null;
            }

            List<OptionValueCapability> listOptions = new List<OptionValueCapability>();

            // The options listed are the device's allowed options for the capability feature, each
            // with its constraint setting.
            foreach (IPrintSchemaOption option in _capabilities.GetOptions(feature))
            {
                try
                {
                    // N-up options use their page count as option name so they match
                    // GetCurrentValueOptionFeature and SetCurrentValueOptionFeature.
                    IPrintSchemaNUpOption nUpOption = option as IPrintSchemaNUpOption;
                    if (nUpOption != null)
                    {
                        listOptions.Add(new OptionValueCapability()
                        {
                            sOptionName = nUpOption.PagesPerSheet.ToString(),
                            sOptionDisplayName = nUpOption.DisplayName,
                            xmlNamespace = PrintTicketFeatureDescription.GetNamespace(nUpOption.XmlNamespace),
                            sXmlNamespaceUri = nUpOption.XmlNamespace,
                            eConstrainedSetting = nUpOption.Constrained,
                        });
                    }
                    else
                    {
                        listOptions.Add(new OptionValueCapability()
                        {
                            sOptionName = option.Name,
                            sOptionDisplayName = option.DisplayName,
                            xmlNamespace = PrintTicketFeatureDescription.GetNamespace(option.XmlNamespace),
                            sXmlNamespaceUri = option.XmlNamespace,
                            eConstrainedSetting = option.Constrained,
                        });
                    }
                }
                catch (Exception e)
                {
                    // An option whose properties throw is left out of the list, so the list can be
                    // shorter than the device's option set or even empty.
                    string errorMessage = e.Message;
                }
            }

            return listOptions;
        }

        /// <summary>
        /// Get all the mediasizes that are supported by the device attached, with their width and height
        /// </summary>
        /// <param name="sPrintTicketFeatureName"></param>
        public IList<MediaSizeOptionValueCapability> GetCapabilitiesMediaSizeFeature(string sPrintTicketFeatureName)
        {
            // Null is returned in the same cases as GetCapabilitiesOptionFeature.
            PrintTicketFeatureDescription featureDescription = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            if (featureDescription == null)
            {
                return null;
            }

            IPrintSchemaFeature feature = _capabilities.GetFeature(featureDescription.FeatureName, PrintTicketFeatureDescription.GetNamespace(featureDescription.Namespace));
            if (feature == null)
            {
                return null;
            }

            List<MediaSizeOptionValueCapability> listOptions = new List<MediaSizeOptionValueCapability>();

            foreach (IPrintSchemaOption option in _capabilities.GetOptions(feature))
            {
                try
                {
                    IPrintSchemaPageMediaSizeOption pageMediaSizeOption = option as IPrintSchemaPageMediaSizeOption;
                    // Only page media size options are added; any other option type is dropped
                    // without notice.
                    if (pageMediaSizeOption != null)
                    {
                        uint uiWidthInMicrons = pageMediaSizeOption.WidthInMicrons;
                        uint uiHeightInMicrons = pageMediaSizeOption.HeightInMicrons;
                        // For the custom size option, the dimensions reported are those of the
                        // ticket's currently selected media size, not the values listed in the
                        // capabilities.
                        if (option.Name == "CustomMediaSize")
                        {
                            // This passes the description's FeatureName rather than the caller's
                            // name, so the nested call resolves that name through
                            // PrintTicketCommon again.
                            MediaSizeFeatureValue currentValue = GetCurrentValueMediaSizeFeature(featureDescription.FeatureName);
                            uiWidthInMicrons = currentValue.uiWidthInMicrons;
                            uiHeightInMicrons = currentValue.uiHeightInMicrons;
                        }

                        listOptions.Add(new MediaSizeOptionValueCapability
                        {
                            sOptionName = option.Name,
                            sOptionDisplayName = option.DisplayName,
                            xmlNamespace = PrintTicketFeatureDescription.GetNamespace(option.XmlNamespace),
                            sXmlNamespaceUri = option.XmlNamespace,
                            eConstrainedSetting = option.Constrained,
                            uiWidthInMicrons = uiWidthInMicrons,
                            uiHeightInMicrons = uiHeightInMicrons,
                        });
                    }
                }
                catch (Exception e)
                {
                    // An option whose dimensions or names throw is skipped, and the scan continues
                    // with the next one.
                    string errorMessage = e.Message;
                }
            }
            return listOptions;
        }

        /// <summary>
        /// Set current value of an integer feature in PrintTicket.
        /// </summary>
        /// <param name="sPrintTicketFeatureName"></param>
        /// <param name="iNewValue"></param>
        public void SetCurrentValueIntegerFeature(string sPrintTicketFeatureName, int iNewValue)
        {
            // Any other feature name is ignored without notice.
            if (sPrintTicketFeatureName == "JobCopiesAllDocuments")
            {
                // The int is cast to uint for the ticket's copy count property.
                _ticket.JobCopiesAllDocuments = (uint)iNewValue;
            }
        }

        /// <summary>
        /// Set current value of a particular print feature and option pair.
        /// for example: Job.Duplex to On
        /// Job is the feature and Duplex is the option and "On" is the desired value to be set
        /// </summary>
        /// <param name="sPrintTicketFeatureName"></param>
        /// <param name="sPrintTicketOptionName"></param>
        public void SetCurrentValueOptionFeature(string sPrintTicketFeatureName, string sPrintTicketOptionName)
        {
            // Each early return below leaves the ticket unchanged and reports nothing to the
            // caller.
            PrintTicketFeatureDescription featureDescription = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            if (featureDescription == null)
            {
                return;
            }

            IPrintSchemaFeature feature = _ticket.GetFeature(featureDescription.FeatureName, PrintTicketFeatureDescription.GetNamespace(featureDescription.Namespace));
            if (feature == null)
            {
                return;
            }

            // The capability feature is needed because the option assigned must be one of the
            // device's allowed options.
            IPrintSchemaFeature capabilityFeature = _capabilities.GetFeature(featureDescription.FeatureName, PrintTicketFeatureDescription.GetNamespace(featureDescription.Namespace));
            if (capabilityFeature == null)
            {
                return;
            }

            // N-up features are matched by page count, so passing "2" selects the option whose
            // PagesPerSheet is 2.
            if (featureDescription.FeatureName == "JobNUpAllDocumentsContiguously" ||
                featureDescription.FeatureName == "DocumentNUp")
            {
                // The first option whose page count matches is selected; if none matches, the
                // selection is unchanged.
                foreach (IPrintSchemaOption option in _capabilities.GetOptions(feature))
                {
                    // The `as` cast yields null for an option that is not an N-up option, and
                    // reading PagesPerSheet on it then throws.
                    if (((option as IPrintSchemaNUpOption).PagesPerSheet.ToString() == sPrintTicketOptionName))
                    {
                        feature.SelectedOption = option;
                        break;
                    }
                }
            }
            else
            {
                // Other features match the requested text against option Name; a name that is not
                // found leaves the selection as it was.
                IPrintSchemaOption option = GetOptionForEntry(capabilityFeature, sPrintTicketOptionName);
                if (option != null)
                {
                    feature.SelectedOption = option;
                }
            }
        }

        /// <summary>
        /// Set mediasize feature options for mediasize based on height and width of a page
        /// </summary>
        /// <param name="sPrintTicketFeatureName"></param>
        /// <param name="sPrintTicketOptionName"></param>
        /// <param name="iWidthInMicrons"></param>
        /// <param name="iHeightInMicrons"></param>
        public void SetCurrentValueMediaSizeFeature(string sPrintTicketFeatureName, string sPrintTicketOptionName, int iWidthInMicrons, int iHeightInMicrons)
        {
            // The media size is written through XML instead of the object model. PrintTicketCommon
            // gets both documents, the dimensions, a true flag and the lookup mode, and returns
            // the changed ticket or null.
            XElement elementModifiedTicket = PrintTicketCommon.SetCurrentValueMediaSizeFeature(GetPrintCapabilitiesAsXmlDocument(), GetPrintTicketAsXmlXElement(), sPrintTicketFeatureName, sPrintTicketOptionName, iWidthInMicrons, iHeightInMicrons, true, _eForUseWithAppAndDriverType);
            if (elementModifiedTicket != null)
            {
                // A null result means nothing was changed, so the stored ticket is only
                // overwritten when a modified element exists.
                SavePrintTicket(elementModifiedTicket);
            }
        }

        /// <summary>
        /// Setters in this class already write to the ticket, through SelectedOption, the copy
        /// count property or SavePrintTicket, so there is nothing left to flush here.
        /// </summary>
        public void CommitPrintTicketChanges()
        {
            //Nothing to do here as IPrintSchemaTicket has implicit save semantics for now
        }
        #endregion IAbstractPrintTicket interface methods

        #region Non-interface methods

        /// <summary>
        /// Get list of print tickets that are supported by the app.
        /// </summary>
        /// <returns></returns>
        public IList<string> GetWellKnownPrintTicketFeatureNames()
        {
            // The list comes from PrintTicketCommon and does not depend on this ticket or device.
            return PrintTicketCommon.GetWellKnownPrintTicketFeatureNames();
        }

        /// <summary>
        /// Get print ticket friendly name using the well known feature enum.
        /// </summary>
        /// <param name="eFeature"></param>
        public string GetPrintTicketFeatureName(AbstractPrintTicketFeature eFeature)
        {
            // Maps the enum to the name that the string-based methods of this class accept.
            return PrintTicketCommon.GetPrintTicketFeatureName(eFeature);
        }

        /// <summary>
        /// Get the name of this PrintTicket implementation (useful for troubleshooting and debugging purposes)
        /// </summary>
        /// <returns></returns>
        public string GetPrintTicketImplementationNameForDebug()
        {
            // A fixed identifier, so logs can tell this implementation apart from others.
            return "PrintSchemaPrintTicket";
        }

        /// <summary>
        /// Returns a PrintTicketFeatureDescription object for a given feature.  PrintTicketFeatureDescription
        /// is an object that has basic description of print ticket features with features name, 
        /// feature namespace and its syntax.
        /// </summary>
        /// <param name="sFeature"></param>
        public PrintTicketFeatureDescription GetFeatureDescriptionForFeatureName(string sFeature)
        {
            // Every feature-name lookup in this class goes through this call, always with the
            // fixed lookup mode held in _eForUseWithAppAndDriverType.
            return PrintTicketCommon.GetFeatureDescriptionForFeatureName(sFeature, _eForUseWithAppAndDriverType);
        }

        /// <summary>
        /// Returns a PrintTicketFeatureDescription object for a given feature.  PrintTicketFeatureDescription
        /// is an object that has basic description of print ticket features with features name, 
        /// feature namespace and its syntax.
        /// </summary>
        /// <param name="eFeature"></param>
        public PrintTicketFeatureDescription GetFeatureDescriptionForFeatureEnum(AbstractPrintTicketFeature eFeature)
        {
            // The enum lookup uses the same fixed lookup mode as the name lookup.
            return PrintTicketCommon.GetFeatureDescriptionForFeatureEnum(eFeature, _eForUseWithAppAndDriverType);
        }

        /// <summary>
        /// Gets the value of the string feature.  If no feature is found then returns empty string.
        /// </summary>
        /// <param name="sPrintTicketFeatureName"></param>
        /// <returns></returns>
        public string GetCurrentValueStringFeature(string sPrintTicketFeatureName)
        {
            // The value is read from freshly loaded ticket XML, so it reflects any save made
            // earlier.
            return PrintTicketCommon.GetCurrentValueStringFeature(GetPrintTicketAsXmlXElement(), sPrintTicketFeatureName, _eForUseWithAppAndDriverType);
        }

        /// <summary>
        /// Gets the value of the complete doc settings feature.  If no feature is found then returns empty string.
        /// </summary>
        /// <returns></returns>
        public string GetCurrentValueBase64EncodedCompleteDocSettings()
        {
            // Read-only; the ticket XML is parsed and handed to PrintTicketCommon.
            return PrintTicketCommon.GetCurrentValueBase64EncodedCompleteDocSettings(GetPrintTicketAsXmlXElement());
        }

        /// <summary>
        /// Get the xml of the obrefen public doc settings feature.  If no feature is found then returns empty string.
        /// </summary>
        /// <returns></returns>
        public string GetJobObrefenPublicDocSettingsXml()
        {
            // Read-only; PrintTicketCommon searches the freshly loaded ticket XML.
            return PrintTicketCommon.GetJobObrefenPublicDocSettingsXml(GetPrintTicketAsXmlXElement());
        }

        /// <summary>
        /// Set the xml of the obrefen public doc settings feature. It will either create the feature if it doesn't exist
        /// or update the feature if it does exist.
        /// </summary>
        /// <param name="sUpdatedJobObrefenPublicDocSettingsXml"></param>
        public void SetJobObrefenPublicDocSettingsXml(string sUpdatedJobObrefenPublicDocSettingsXml)
        {
            // Capabilities are passed along because PrintTicketCommon may need to create the
            // feature when it is missing.
            XElement elementModifiedTicket = PrintTicketCommon.SetJobObrefenPublicDocSettingsXml(GetPrintCapabilitiesAsXmlDocument(), GetPrintTicketAsXmlXElement(), sUpdatedJobObrefenPublicDocSettingsXml);
            if (elementModifiedTicket != null)
            {
                // Writes back only when PrintTicketCommon returns a modified ticket.
                SavePrintTicket(elementModifiedTicket);
            }
        }

        public bool IsSecurePrintSupported()
        {
            // Decided from the cached capabilities XML; a document that failed to load reaches
            // PrintTicketCommon as null.
            return PrintTicketCommon.IsSecurePrintSupported(GetPrintCapabilitiesAsXmlDocument());
        }

        public string GetCurrentValueJobSimpleSecurePrintPassword()
        {
            // The password is read from the current ticket XML, not from the capabilities.
            return PrintTicketCommon.GetCurrentValueJobSimpleSecurePrintPassword(GetPrintTicketAsXmlXElement());
        }
        /// <summary>
        /// Set the value of one of the string features such as psk001:CurrentUserName or psk001:JobSimpleSecurePrintPassword.
        /// </summary>
        /// <param name="sPrintTicketFeatureName"></param>
        /// <param name="csNewValue"></param>
        public void SetCurrentValueStringFeature(string sPrintTicketFeatureName, string csNewValue)
        {
            // Same round-trip as the other XML setters: modify a parsed copy of the ticket, then
            // save it only if a result came back.
            XElement elementModifiedTicket = PrintTicketCommon.SetCurrentValueStringFeature(GetPrintCapabilitiesAsXmlDocument(), GetPrintTicketAsXmlXElement(), sPrintTicketFeatureName, csNewValue, _eForUseWithAppAndDriverType);
            if (elementModifiedTicket != null)
            {
                SavePrintTicket(elementModifiedTicket);
            }
        }

        /// <summary>
        /// Sets the base 64 encoded complete doc settings element with a new value.  If the feature is not
        /// present then the feature will be created.
        /// </summary>
        /// <param name="sNewBase64EncodedCompleteDocSettings"></param>
        public void SetCurrentValueBase64EncodedCompleteDocSettings(string sNewBase64EncodedCompleteDocSettings)
        {
            // Capabilities and current ticket are both handed over so that a missing settings
            // element can be created.
            XElement elementModifiedTicket = PrintTicketCommon.SetCurrentValueBase64EncodedCompleteDocSettings(GetPrintCapabilitiesAsXmlDocument(), GetPrintTicketAsXmlXElement(), sNewBase64EncodedCompleteDocSettings);
            if (elementModifiedTicket != null)
            {
                // A null result leaves the stored ticket untouched.
                SavePrintTicket(elementModifiedTicket);
            }
        }

        /// <summary>
        /// Removes secure print feature from the print ticket.
        /// </summary>
        public void RemoveSecurePrintFeature()
        {
            // Removal also works on a parsed copy; the stored ticket changes only when the copy is
            // saved.
            XElement elementModifiedTicket = PrintTicketCommon.RemoveSecurePrintFeature(GetPrintCapabilitiesAsXmlDocument(), GetPrintTicketAsXmlXElement());
            if (elementModifiedTicket != null)
            {
                SavePrintTicket(elementModifiedTicket);
            }
        }

        /// <summary>
        /// Get the print ticket as a raw XML string which can be used for debugging purposes
        /// </summary>
        /// <param name="prettyPrintedXml"></param>
        /// <returns></returns>
        public string GetPrintTicketAsXmlString(bool prettyPrintedXml)
        {
            // Empty is returned only if the stream yields no bytes; the whole stream length is
            // read into one buffer.
            string ticketContents = "";

            using (Stream s = _ticket.GetReadStream())
            {
                // Obtain stream length
                long lenStream = s.Length;

                Byte[] streamBuf = new Byte[lenStream];

                // The byte count is cast to int, and a single Read call fills the buffer.
                s.Read(streamBuf, 0, (int)lenStream);

                // The bytes are decoded as UTF-8 whatever encoding the XML declares.
                ticketContents = System.Text.Encoding.UTF8.GetString(streamBuf);

                s.Dispose();
            }

            if (prettyPrintedXml)
            {
                // Pretty printing is delegated to XmlUtilities and applied to the decoded text.
                return XmlUtilities.GetPrettyPrintedXml(ticketContents);
            }

            return ticketContents;
        }

        /// <summary>
        /// The ticket is parsed again on every call, with no caching, so readers always see the
        /// latest saved state.
        /// </summary>
        internal XElement GetPrintTicketAsXmlXElement()
        {
            XElement ticketDocElement = null;

            using (Stream s = _ticket.GetReadStream())
            {
                // A null read stream gives a null element, which is then passed on to
                // PrintTicketCommon by the callers.
                if (s == null)
                {
                    return null;
                }
                ticketDocElement = XElement.Load(s);
                s.Dispose();
            }
            return ticketDocElement;
        }

        /// <summary>
        /// Unlike GetPrintCapabilitiesAsXmlDocument, this loads a fresh element each time and does
        /// not touch the cache.
        /// </summary>
        internal XElement GetPrintCapabilitiesAsXml()
        {
            XElement capabilitiesDoc = null;

            using (Stream s = _capabilities.GetReadStream())
            {
                if (s == null)
                {
                    return null;
                }
                capabilitiesDoc = XElement.Load(s);
                s.Dispose();
            }
            return capabilitiesDoc;
        }

        public string GetPrintCapabilitiesAsXmlString(bool prettyPrintedXml)
        {
            string ticketContents = "";

            // Same read-and-decode steps as GetPrintTicketAsXmlString, applied to the capabilities
            // stream.
            using (Stream s = _capabilities.GetReadStream())
            {
                // Obtain stream length
                long lenStream = s.Length;

                Byte[] streamBuf = new Byte[lenStream];

                s.Read(streamBuf, 0, (int)lenStream);

                ticketContents = System.Text.Encoding.UTF8.GetString(streamBuf);

                s.Dispose();
            }

            if (prettyPrintedXml)
            {
                return XmlUtilities.GetPrettyPrintedXml(ticketContents);
            }

            return ticketContents;
        }

        /// <summary>
        /// Replaces the ticket's content with the given XML through the ticket's write stream;
        /// every XML-based setter ends here.
        /// </summary>
        internal void SavePrintTicket(XElement ticketXmlToSave)
        {
            using (Stream writeStream = _ticket.GetWriteStream())
            {
                ticketXmlToSave.Save(writeStream);
                writeStream.Dispose();
            }
        }

        /// <summary>
        /// Loads the capabilities document on first use and reuses it later. A failed load stores
        /// null, so the next call tries again.
        /// </summary>
        private XDocument GetPrintCapabilitiesAsXmlDocument()
        {
            try
            {
                if (_XDocCapabilities == null)
                {
                    // The cache is never cleared after a successful load, so all later reads see
                    // the capabilities as first loaded.
                    _XDocCapabilities = XDocument.Load(_capabilities.GetReadStream());
                }
            }
            catch (Exception)
            {
                _XDocCapabilities = null;
            }
            return _XDocCapabilities;
        }

        /// <summary>
        /// Returns the first option whose Name equals the requested text exactly, or null when
        /// there are no options or nothing matches.
        /// </summary>
        private IPrintSchemaOption GetOptionForEntry(IPrintSchemaFeature feature, string sPrintTicketOptionName)
        {
            IEnumerable<IPrintSchemaOption> options = _capabilities.GetOptions(feature);
            if (options == null)
            {
                return null;
            }

            foreach (IPrintSchemaOption option in options)
            {
                if (option.Name == sPrintTicketOptionName)
                {
                    return option;
                }
            }

            return null;
        }
        #endregion Non-interface methods

        #region Data members
        /// <summary>
        /// The live ticket; setters in this class change it directly or overwrite its XML.
        /// </summary>
        private IPrintSchemaTicket _ticket;
        /// <summary>
        /// Set once in the constructor from the ticket and never replaced.
        /// </summary>
        private IPrintSchemaCapabilities _capabilities;
        /// <summary>
        /// Lazily filled cache of the capabilities XML, managed only by
        /// GetPrintCapabilitiesAsXmlDocument.
        /// </summary>
        private XDocument _XDocCapabilities = null;
        /// <summary>
        /// Passed to every PrintTicketCommon lookup that needs a mode; it is private and never
        /// reassigned.
        /// </summary>
        private AbstractPrintTicketForUseWithAppAndDriverType _eForUseWithAppAndDriverType = AbstractPrintTicketForUseWithAppAndDriverType.E_PT_NOT_FOR_USE_WITH_PSA;
        #endregion Data members
    }
}
