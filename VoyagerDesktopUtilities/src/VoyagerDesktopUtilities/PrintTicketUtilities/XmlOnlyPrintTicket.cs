/*
 * Implements IAbstractPrintTicket purely over two XML strings, a print ticket and print
 * capabilities, given to the constructor. Most queries parse these lazily into a cached XElement
 * and XDocument, then delegate to PrintTicketCommon with the feature description and the driver
 * context captured at construction. Setters get a modified ticket element back from
 * PrintTicketCommon; when it is non-null, SavePrintTicket re-serializes it into the string and
 * installs it as the cache, so later reads and GetPrintTicketAsXmlString see the change. The
 * capabilities string is never modified, and CommitPrintTicketChanges has nothing to do.
 */
using ObbeNo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Printing;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Microsoft.Samples.Printing.PrinterExtension.Types;

namespace VoyagerDesktopUtilities.PrintTicketUtilities
{
    /// <summary>
    /// Holds mutable cached state with no locking, so callers sharing one instance share the same
    /// strings and parsed trees.
    /// </summary>
    public sealed class XmlOnlyPrintTicket : IAbstractPrintTicket
    {

        /// <summary>
        /// Parsed ticket; null until GetPrintTicketAsXmlXElement first runs, then replaced by every
        /// SavePrintTicket call.
        /// </summary>
        private XElement _elemPrintTicketXmlElement;

        /// <summary>
        /// Parsed capabilities; stays null until a parse succeeds, so a failed parse is retried on
        /// the next access.
        /// </summary>
        private XDocument _XDocCapabilities;

        /// <summary>
        /// Only effect: when true, the media-size setters pass false as the x64 flag even for the
        /// MediaSize feature.
        /// </summary>
        private bool _fForDirectPrintInStoreApp;

        /// <summary>
        /// Ticket text that string output is built from; rewritten by SavePrintTicket so it always
        /// matches the cached element after a save.
        /// </summary>
        private string _sPrintTicketXml = "";

        private string _sPrintCapabilitiesXml = "";

        /// <summary>
        /// The default is always overwritten by the constructor; the value is forwarded to most
        /// PrintTicketCommon calls and to feature-description lookups.
        /// </summary>
        private AbstractPrintTicketForUseWithAppAndDriverType _eForUseWithAppAndDriverType = 
            AbstractPrintTicketForUseWithAppAndDriverType.E_PT_NOT_FOR_USE_WITH_PSA;


        /// <summary>
        /// Only stores its arguments; no parsing happens here. Malformed ticket XML surfaces as an
        /// exception from XElement.Parse on the first ticket read, and malformed capabilities
        /// surface as a null document.
        /// </summary>
        public XmlOnlyPrintTicket(string sPrintTicketXml,
            string sPrintCapabilitiesXml,
            AbstractPrintTicketForUseWithAppAndDriverType eForUseWithAppAndDriverType,
            bool fForDirectPrintInStoreApp)
        {
            _sPrintTicketXml = sPrintTicketXml;
            _sPrintCapabilitiesXml = sPrintCapabilitiesXml;
            _fForDirectPrintInStoreApp = fForDirectPrintInStoreApp;
            _eForUseWithAppAndDriverType = eForUseWithAppAndDriverType;
        }

        public bool IsSecurePrintSupported()
        {
            return (PrintTicketCommon.IsSecurePrintSupported(GetPrintCapabilitiesAsXmlDocument())); 
        }

        //-----------------------------------------//
        public bool IsSupportedPrintTicketFeature(string sPrintTicketFeatureName)
        {
            // An unknown feature name is unsupported outright. A feature in the PSKV11 namespace
            // also needs that namespace bound to a prefix on the capabilities root, since
            // GetPrefixOfNamespace returns null when it is not in scope.
            PrintTicketFeatureDescription objPrintTicketFeatureDescription =
                GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            if (null == objPrintTicketFeatureDescription)
            {
                return false;
            }

            if (PrintTicketNamespace.PSKV11 == objPrintTicketFeatureDescription.Namespace)
            {

                XNamespace namespacePSKV11 = PrintTicketFeatureDescription.
                        GetNamespace(PrintTicketNamespace.PSKV11);
                string sPrefixv11 = GetPrintCapabilitiesAsXmlDocument().Root.
                        GetPrefixOfNamespace(namespacePSKV11);
                if (null == sPrefixv11)
                {
                    return false;
                }
            }
            // Every declared feature has a case here, so the default branch is reached only by a
            // value outside the enum's named members.
            switch (objPrintTicketFeatureDescription.AbstractFeature)
            {
                case AbstractPrintTicketFeature.E_PT_SimpleSecurePrint:
                    // Secure print is judged by its own capabilities check rather than by the
                    // generic node query.
                    return IsSecurePrintSupported();
                case AbstractPrintTicketFeature.E_PT_Duplex:
                case AbstractPrintTicketFeature.E_PT_Collate:
                case AbstractPrintTicketFeature.E_PT_OutputColor:
                case AbstractPrintTicketFeature.E_PT_MediaSize:
                case AbstractPrintTicketFeature.E_PT_MediaType:
                case AbstractPrintTicketFeature.E_PT_MediaColor:
                case AbstractPrintTicketFeature.E_PT_Staple:
                case AbstractPrintTicketFeature.E_PT_Copies:
                case AbstractPrintTicketFeature.E_PT_Orientation:
                case AbstractPrintTicketFeature.E_PT_InputBin:
                case AbstractPrintTicketFeature.E_PT_JobOutputBin:
                case AbstractPrintTicketFeature.E_PT_JobIdentification:
                case AbstractPrintTicketFeature.E_PT_JobHolePunch:
                case AbstractPrintTicketFeature.E_PT_Fold:
                case AbstractPrintTicketFeature.E_PT_PageBorderless:
                case AbstractPrintTicketFeature.E_PT_JobObrefenCompleteDocSettings:
                case AbstractPrintTicketFeature.E_PT_JobObrefenPublicDocSettings:
                    // These features count as supported as soon as the capabilities document has
                    // the matching node.
                    return PrintTicketCommon.IsSupportedBasedOnXmlCapabilityNodeQuery(
                        GetPrintCapabilitiesAsXmlDocument(),
                        objPrintTicketFeatureDescription);
                case AbstractPrintTicketFeature.E_PT_Passcode:
                    // The passcode check also receives the option list, so the capabilities node
                    // alone does not decide the result.
                    return PrintTicketCommon.IsSupportedPasscodeFeature(
                       GetPrintCapabilitiesAsXmlDocument(),
                       objPrintTicketFeatureDescription,
                       GetCapabilitiesOptionFeature(sPrintTicketFeatureName));
                case AbstractPrintTicketFeature.E_PT_NUp:
                    // N-up needs both the capabilities node and at least one option; a null option
                    // list counts as unsupported.
                    bool fRet = PrintTicketCommon.IsSupportedBasedOnXmlCapabilityNodeQuery(
                        GetPrintCapabilitiesAsXmlDocument(),
                        objPrintTicketFeatureDescription);
                    IList<OptionValueCapability> objListCaps = GetCapabilitiesOptionFeature(sPrintTicketFeatureName);
                    return (fRet && (objListCaps != null) && 
                            (objListCaps.Count() > 0));
                case AbstractPrintTicketFeature.E_PT_Resolution:
                    // Resolution likewise needs the node plus a non-empty option list.
                    return (PrintTicketCommon.IsSupportedBasedOnXmlCapabilityNodeQuery(
                        GetPrintCapabilitiesAsXmlDocument(),
                        objPrintTicketFeatureDescription) && (GetCapabilitiesOptionFeature(sPrintTicketFeatureName).Count() > 0));
                    case AbstractPrintTicketFeature.E_PT_PasscodeString:
                    // The passcode string is supported only if its own node exists and
                    // "JobPasscode" is itself supported; for example, the node being present while
                    // JobPasscode is missing yields false.
                    bool fRetPasscodeString = 
                            PrintTicketCommon.IsSupportedBasedOnXmlCapabilityNodeQuery(
                                 GetPrintCapabilitiesAsXmlDocument(),
                                objPrintTicketFeatureDescription);
                    if (fRetPasscodeString)
                    {
                            fRetPasscodeString = IsSupportedPrintTicketFeature("JobPasscode");
                    }
                    return fRetPasscodeString;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Display name comes from the capabilities document, not the ticket.
        /// </summary>
        public string GetFeatureDisplayName(string sPrintTicketFeatureName)
        {
            return PrintTicketCommon.GetFeatureDisplayNameFromXml(
                GetPrintCapabilitiesAsXmlDocument(),
                sPrintTicketFeatureName,
                _eForUseWithAppAndDriverType);
        }

        /// <summary>
        /// Only "JobCopiesAllDocuments", matched exactly and case-sensitively, is handled; every
        /// other name returns 0.
        /// </summary>
        public int GetCurrentValueIntegerFeature(string sPrintTicketFeatureName)
       {
        int iReturn = 0;
        if (sPrintTicketFeatureName == "JobCopiesAllDocuments")
        {
            PrintTicketFeatureDescription objPrintTicketFeatureDescription =
                    GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            if (null != objPrintTicketFeatureDescription)
            {
                string sCurrentValue = PrintTicketCommon.GetCurrentValueAsString(
                    GetPrintTicketAsXmlXElement(),
                    objPrintTicketFeatureDescription.FeatureName,
                    objPrintTicketFeatureDescription.Namespace,
                    objPrintTicketFeatureDescription.CurrentValueNodeType);
                if (!(String.IsNullOrEmpty(sCurrentValue)))
                {
                    int iResult = 0;
                    // TryParse sets its output to 0 on failure, so a value of "3" yields 3, while
                    // "abc" or an out-of-range number yields 0.
                    Int32.TryParse(sCurrentValue, out iResult);
                    iReturn = iResult;
                }
            }
                    
        }
        return iReturn;
       }

        public string GetCurrentValueOptionFeature(string sPrintTicketFeatureName)
        {
            // An unknown feature returns null, but a known feature outside the switch below keeps
            // this empty string, so copies, secure print, passcode string and the doc-settings
            // features return "".
            string sReturn = "";
            PrintTicketFeatureDescription objPrintTicketFeatureDescription =
                    GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            if (null == objPrintTicketFeatureDescription)
            {
                return null;
            }
            switch (objPrintTicketFeatureDescription.AbstractFeature)
            {
                case AbstractPrintTicketFeature.E_PT_Duplex:
                case AbstractPrintTicketFeature.E_PT_Collate:
                case AbstractPrintTicketFeature.E_PT_OutputColor:
                case AbstractPrintTicketFeature.E_PT_MediaSize:
                case AbstractPrintTicketFeature.E_PT_MediaType:
                case AbstractPrintTicketFeature.E_PT_MediaColor:
                case AbstractPrintTicketFeature.E_PT_Staple:
                case AbstractPrintTicketFeature.E_PT_Orientation:
                case AbstractPrintTicketFeature.E_PT_InputBin:
                case AbstractPrintTicketFeature.E_PT_JobOutputBin:
                case AbstractPrintTicketFeature.E_PT_JobIdentification:
                case AbstractPrintTicketFeature.E_PT_JobHolePunch:
                case AbstractPrintTicketFeature.E_PT_Fold:
                case AbstractPrintTicketFeature.E_PT_PageBorderless:
                case AbstractPrintTicketFeature.E_PT_Resolution:
                case AbstractPrintTicketFeature.E_PT_Passcode:
                    sReturn = PrintTicketCommon.GetCurrentValueAsString(
                        GetPrintTicketAsXmlXElement(),
                        objPrintTicketFeatureDescription.FeatureName,
                        objPrintTicketFeatureDescription.Namespace,
                        objPrintTicketFeatureDescription.CurrentValueNodeType);
                    break;
                case AbstractPrintTicketFeature.E_PT_NUp:
                    // N-up uses its own reader instead of the generic one used by the other option
                    // features.
                    sReturn = PrintTicketCommon.GetCurrentValueNupAsString(
                        GetPrintTicketAsXmlXElement(),
                        objPrintTicketFeatureDescription.FeatureName,
                        objPrintTicketFeatureDescription.Namespace,
                        objPrintTicketFeatureDescription.CurrentValueNodeType);
                    break;
            }
            // A value of "Unknown" in any casing triggers a second plain read; a null result there
            // becomes an empty string. A null from the first read is returned as it is.
            if (string.Equals(sReturn, "Unknown", StringComparison.InvariantCultureIgnoreCase))
            {
                sReturn = PrintTicketCommon.GetCurrentValueAsString(
                        GetPrintTicketAsXmlXElement(),
                        objPrintTicketFeatureDescription.FeatureName,
                        objPrintTicketFeatureDescription.Namespace,
                        objPrintTicketFeatureDescription.CurrentValueNodeType);
                if (null == sReturn)
                {
                    sReturn = "";
                }
            }
            return sReturn;
        }

        public MediaSizeFeatureValue GetCurrentValueMediaSizeFeature(
            string sPrintTicketFeatureName)
        {
            // Media size is read from the ticket alone, with the driver context forwarded.
            return PrintTicketCommon.GetCurrentValueMediaSizeFeatureFromXml(
                GetPrintTicketAsXmlXElement(),
                sPrintTicketFeatureName,
                _eForUseWithAppAndDriverType);
        }

        public RangeCapabilityWRT GetRangeCapability(string sPrintTicketFeatureName)
        {
            // Copies range: the capabilities root's top-level children are searched for one whose
            // name attribute equals the root's prefix for the feature namespace plus
            // ":JobCopiesAllDocuments". The search stops at the first child of that element named
            // with the PSF prefix plus ":MaxValue".
            if (sPrintTicketFeatureName == "JobCopiesAllDocuments")
            {
                PrintTicketFeatureDescription objPrintTicketFeatureDescription =
                     GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
                if (null != objPrintTicketFeatureDescription)
                {
                    XNamespace namespacePSF = (XNamespace)PrintTicketFeatureDescription.GetNamespace
                                        (objPrintTicketFeatureDescription.Namespace);
                    string sPrefix = GetPrintCapabilitiesAsXmlDocument().Root.
                        GetPrefixOfNamespace(namespacePSF);
                    foreach (XElement objElementFeature in
                        GetPrintCapabilitiesAsXmlDocument().Root.Elements())
                    {
                        string sNameAttribute = (string)objElementFeature.
                                Attribute("name");
                        // Matching is textual on the qualified name, so it relies on the
                        // capabilities elements using the same prefix the root declares for the
                        // namespace.
                        string sBuiltString = sPrefix + ":" + sPrintTicketFeatureName;
                        if (sNameAttribute == sBuiltString)
                        {
                            // Prefix of the PSF namespace as declared on the root, used to
                            // recognise the MaxValue child.
                            XNamespace namespacePSF2 = (XNamespace)PrintTicketFeatureDescription.
                                GetNamespace(PrintTicketNamespace.PSF);
                            string sPrefixPSF2 = GetPrintCapabilitiesAsXmlDocument().Root.GetPrefixOfNamespace(namespacePSF2);
                            int iMax = 0;
                            foreach (XElement objElementParameterInit in
                                    objElementFeature.Elements())
                            {
                                string sNameInit = (string)objElementParameterInit.Attribute("name");
                                if (sNameInit == sPrefixPSF2 + ":" + "MaxValue")
                                {
                                    // Int32.Parse throws on non-numeric text; a value of 999
                                    // yields a range of 1 to 999, and the minimum is fixed at 1.
                                    iMax = Int32.Parse(objElementParameterInit.Value.ToString());
                                    return new RangeCapabilityWRT { iMin = 1, iMax = iMax };
                                }
                            }
                        }
                    }
                }
                // No matching feature or MaxValue child gives a 0 to 0 range.
                return (new RangeCapabilityWRT { iMin = 0, iMax = 0 });
            }
            if (sPrintTicketFeatureName == "JobPasscodeString")
            {
                // The passcode-string range is worked out entirely by PrintTicketCommon from the
                // capabilities.
                return (PrintTicketCommon.GetJobPasscodeStringRangeCapability(
                    GetPrintCapabilitiesAsXmlDocument(),
                    sPrintTicketFeatureName));
            }
            // Any other feature name reports a 0 to 0 range.
            return (new RangeCapabilityWRT { iMin = 0, iMax = 0 });
        }

        public IList<OptionValueCapability>
            GetCapabilitiesOptionFeature(string sPrintTicketFeatureName)
        {
            // Both documents are passed, so the option list can depend on the current ticket as
            // well as the capabilities.
            return PrintTicketCommon.GetCapabilitiesOptionFeatureFromXml(
                    GetPrintCapabilitiesAsXmlDocument(),
                    GetPrintTicketAsXmlXElement(),
                    sPrintTicketFeatureName,
                    _eForUseWithAppAndDriverType);
        }

        public IList<MediaSizeOptionValueCapability>
            GetCapabilitiesMediaSizeFeature(
            string sPrintTicketFeatureName)
        {
            return PrintTicketCommon.GetCapabilitiesMediaSizeFeatureFromXml(
                    GetPrintCapabilitiesAsXmlDocument(),
                    GetPrintTicketAsXmlXElement(),
                    sPrintTicketFeatureName,
                    _eForUseWithAppAndDriverType);
        }

        ////-----------------------------------------//
        ////               Setters                   //
        ////-----------------------------------------//
        public void SetCurrentValueIntegerFeature(
            string sPrintTicketFeatureName, int iNewValue)
        {
        // Only the copies feature can be set as an integer; other names are ignored without error.
        if (sPrintTicketFeatureName != "JobCopiesAllDocuments")
        {
            return;
        }
        PrintTicketFeatureDescription objPrintTicketFeatureDescription =
                    GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
        // The integer is written as decimal text, so 5 becomes "5".
        string sCurrentValue = string.Format("{0}", iNewValue);
        XElement resultXElement = PrintTicketCommon.SetCurrentValueAsString(
                GetPrintCapabilitiesAsXmlDocument(),
                GetPrintTicketAsXmlXElement(),
                sPrintTicketFeatureName,
                objPrintTicketFeatureDescription.Namespace,
                objPrintTicketFeatureDescription.CurrentValueNodeType,
                sCurrentValue, false, true);
        // A null result means no change: the stored string and the cached element stay as they
        // were.
        if (null != resultXElement)
        {
                SavePrintTicket(resultXElement);
        }
        }

        public void SetCurrentValueOptionFeature(string sPrintTicketFeatureName,
            string sPrintTicketOptionName)
        {
            PrintTicketFeatureDescription objPrintTicketFeatureDescription =
                GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            // True only when the feature is MediaSize and the ticket is not for direct store-app
            // printing; for example, Duplex always gives false.
            bool bIsMediaSizeX64Flags = ((AbstractPrintTicketFeature.E_PT_MediaSize ==
                objPrintTicketFeatureDescription.AbstractFeature) && (!_fForDirectPrintInStoreApp));
            XElement resultXElement = PrintTicketCommon.SetCurrentValueOptionFeature(
                    GetPrintCapabilitiesAsXmlDocument(),
                    GetPrintTicketAsXmlXElement(),
                    sPrintTicketFeatureName,
                    sPrintTicketOptionName,
                    bIsMediaSizeX64Flags,
                    _eForUseWithAppAndDriverType);
            if (null != resultXElement)
            {
                SavePrintTicket(resultXElement);
            }
        }

        public void SetCurrentValueMediaSizeFeature(
            string sPrintTicketFeatureName,
            string sPrintTicketOptionName,
            int iWidthInMicrons,
            int iHeightInMicrons)
        {
            PrintTicketFeatureDescription objPrintTicketFeatureDescription =
                    GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            // Same flag rule as the option setter: MediaSize outside direct store-app printing.
            bool bIsMediaSizeX64Flags = ((AbstractPrintTicketFeature.E_PT_MediaSize ==
                objPrintTicketFeatureDescription.AbstractFeature) && (!_fForDirectPrintInStoreApp));
            XElement resultXElement = PrintTicketCommon.SetCurrentValueMediaSizeFeature(
                    GetPrintCapabilitiesAsXmlDocument(),
                    GetPrintTicketAsXmlXElement(),
                    sPrintTicketFeatureName,
                    sPrintTicketOptionName,
                    iWidthInMicrons,
                    iHeightInMicrons,
                    bIsMediaSizeX64Flags,
                    _eForUseWithAppAndDriverType);
            if (null != resultXElement)
            {
                SavePrintTicket(resultXElement);
            }
        }

        /// <summary>
        /// Each setter already stores its result through SavePrintTicket, so no pending change
        /// waits here.
        /// </summary>
        public void CommitPrintTicketChanges()
        {
            // This call doesn't do anything for us. 
        }

        public string GetCurrentValueBase64EncodedCompleteDocSettings()
        {
            // Read from the current ticket, so it reflects any earlier set made on this instance.
            return PrintTicketCommon.GetCurrentValueBase64EncodedCompleteDocSettings(
                    GetPrintTicketAsXmlXElement());
        }

        public string GetJobObrefenPublicDocSettingsXml()
        {
            return PrintTicketCommon.GetJobObrefenPublicDocSettingsXml(
                    GetPrintTicketAsXmlXElement());
        }

        public void SetJobObrefenPublicDocSettingsXml(
            string sUpdatedJobObrefenPublicDocSettingsXml)
        {
            // The capabilities document is passed alongside the ticket; only a non-null result
            // replaces the stored ticket.
            XElement resultXElement = PrintTicketCommon.SetJobObrefenPublicDocSettingsXml(
                GetPrintCapabilitiesAsXmlDocument(),
                GetPrintTicketAsXmlXElement(),
                sUpdatedJobObrefenPublicDocSettingsXml);
            if (null != resultXElement)
            {
                SavePrintTicket(resultXElement);
            }
        }

        public void SetCurrentValueStringFeature(string sPrintTicketFeatureName, 
            string csNewValue)
        {
            // The driver context is forwarded so the string feature resolves in the same context
            // as the lookups.
            XElement resultXElement = PrintTicketCommon.SetCurrentValueStringFeature(
                     GetPrintCapabilitiesAsXmlDocument(),
                     GetPrintTicketAsXmlXElement(),
                     sPrintTicketFeatureName,
                     csNewValue,
                     _eForUseWithAppAndDriverType);
            if (null != resultXElement)
            {
                SavePrintTicket(resultXElement);
            }
        }

        public void SetCurrentValueBase64EncodedCompleteDocSettings(
            string sNewBase64EncodedCompleteDocSettings)
        {
            XElement resultXElement = PrintTicketCommon.
                    SetCurrentValueBase64EncodedCompleteDocSettings(
                     GetPrintCapabilitiesAsXmlDocument(),
                     GetPrintTicketAsXmlXElement(),
                     sNewBase64EncodedCompleteDocSettings);
            if (null != resultXElement)
            {
                SavePrintTicket(resultXElement);
            }
        }

        public void RemoveSecurePrintFeature()
        {
            // Builds a ticket without the secure-print feature; when PrintTicketCommon returns
            // null, the ticket is left untouched.
            XElement resultXElement = PrintTicketCommon.RemoveSecurePrintFeature(
                GetPrintCapabilitiesAsXmlDocument(),
                GetPrintTicketAsXmlXElement());
            if (null != resultXElement)
            {
                SavePrintTicket(resultXElement);
            }
        }

        public string GetPrintTicketImplementationNameForDebug()
        {
            // Fixed name used to tell implementations apart in debug output.
            return ("XmlOnlyPrintTicket");
        }

        //-----------------------------------------//

        public void RemovePrintTicketFeature(string sPrintTicketFeatureName)
        {
            // Public helper outside the interface; an unknown feature name is ignored, and
            // otherwise the feature's element is removed and the result saved.
            PrintTicketFeatureDescription objPrintTicketFeatureDescription =
                    GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            if (null == objPrintTicketFeatureDescription)
            {
                return;
            }
            XElement updatedTicket = GetPrintTicketAsXmlXElement();
            updatedTicket = PrintTicketCommon.RemoveFeatureElement(
                updatedTicket,
                objPrintTicketFeatureDescription.FeatureName,
                objPrintTicketFeatureDescription.Namespace,
                objPrintTicketFeatureDescription.CurrentValueNodeType);

            if ((null != updatedTicket))
            {
                SavePrintTicket(updatedTicket);
            }
        }

        public string GetPrintTicketAsXmlString(
            bool prettyPrintedXml)
        {
            // The pretty-printed form is produced on each call; the plain form is the stored text,
            // which after any save is the unindented output of SavePrintTicket.
            if (prettyPrintedXml)
            {
                return XmlUtilities.GetPrettyPrintedXml(_sPrintTicketXml);
            }
            else
            {
            return _sPrintTicketXml;
            }
        }

        internal XElement GetPrintTicketAsXmlXElement()
        {
            // Parsed once; after that, SavePrintTicket keeps this cache current, so no re-parse
            // follows a set.
            if (null == _elemPrintTicketXmlElement)
            {
                _elemPrintTicketXmlElement = XElement.Parse(_sPrintTicketXml);
            }
            return _elemPrintTicketXmlElement;
        }

        public string GetPrintCapabilitiesAsXmlString(
            bool prettyPrintedXml)
        {
            if (prettyPrintedXml)
            {
                return XmlUtilities.GetPrettyPrintedXml(_sPrintCapabilitiesXml);
            }
            else
            {
                return _sPrintCapabilitiesXml;
            }
        }

        internal XDocument GetPrintCapabilitiesAsXmlDocument()
        {
            if (null == _XDocCapabilities)
            {
                try
                {
                    // A parse failure is swallowed and the cache stays null, so callers receive
                    // null and the next call tries again.
                    _XDocCapabilities = XDocument.Parse(_sPrintCapabilitiesXml);
                }
                catch (Exception)
                {
                    _XDocCapabilities = null;
                }
            }
            return _XDocCapabilities;
        }

        internal void SavePrintTicket(XElement ticketXmlToSave)
        {
            // Writes the element without indentation, then stores the text and adopts the same
            // element as the cache, so string and tree stay in step. If Save throws, neither is
            // updated.
            StringWriter sw = new Utf8StringWriter();
            ticketXmlToSave.Save(sw, SaveOptions.DisableFormatting);
            _sPrintTicketXml = sw.ToString();
            _elemPrintTicketXmlElement = ticketXmlToSave;
        }

        public IList<string> GetWellKnownPrintTicketFeatureNames()
        {
           // Static list from PrintTicketCommon; it does not consult this ticket's XML.
           return (PrintTicketCommon.GetWellKnownPrintTicketFeatureNames());
        }

        public string GetPrintTicketFeatureName(
            AbstractPrintTicketFeature eFeature)
        {
            return (PrintTicketCommon.GetPrintTicketFeatureName(eFeature));
        }

        public PrintTicketFeatureDescription GetFeatureDescriptionForFeatureName(
            string sFeature)
        {
            // Resolution depends on the driver context given at construction as well as the name.
            return (PrintTicketCommon.GetFeatureDescriptionForFeatureName(sFeature, 
                _eForUseWithAppAndDriverType));
        }

        public PrintTicketFeatureDescription GetFeatureDescriptionForFeatureEnum(
            AbstractPrintTicketFeature eFeature)
        {
            return (PrintTicketCommon.GetFeatureDescriptionForFeatureEnum(eFeature,
                    _eForUseWithAppAndDriverType));
        }

        public string GetCurrentValueStringFeature(string sPrintTicketFeatureName)
        {
                // Reads the string value from the ticket with the driver context forwarded.
                return (PrintTicketCommon.GetCurrentValueStringFeature(
                    GetPrintTicketAsXmlXElement(),
                    sPrintTicketFeatureName,
                    _eForUseWithAppAndDriverType));     
        }

        public string GetCurrentValueJobSimpleSecurePrintPassword()
        {
            // Read from the current ticket element only; capabilities are not consulted.
            return (PrintTicketCommon.GetCurrentValueJobSimpleSecurePrintPassword(
                GetPrintTicketAsXmlXElement()));
        }
    }
}
