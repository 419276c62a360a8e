/*
 * Reads and edits Print Schema XML with LINQ to XML: a printer-capabilities XDocument and a
 * print-ticket XElement. It looks only at psf:Feature, psf:ParameterDef, psf:ParameterInit,
 * psf:Option and psf:Value elements, so the root element's tag does not matter. A private table
 * maps each known feature name to its abstract enum, namespace, capability node type,
 * current-value node type and syntax, and most public methods start by looking a feature up there
 * by name or by enum. A feature node is then found by comparing its name attribute with
 * "prefix:FeatureName", where the prefix is whatever the relevant root element declares for the
 * feature's namespace URI. Capability readers build option lists with display names, constraints
 * and media sizes, current-value readers return strings or sizes, and setters change the ticket
 * element in place, appending a new node under the ticket root when none exists. Several methods
 * catch every exception and report it only as an empty string or null.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Linq;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using System.Security.Cryptography;
using Obrefen.Printers.Extensions.Common.Utility;
#endregion

namespace VoyagerDesktopUtilities.PrintTicketUtilities
    {
    // Note that this simple internal class contains all methods intended to be fully PrintTicket-schema independent
    // The methods will work given a XOPS XPS job or the printer capabilities or fixed XPS page try, because it doesn't
    // care what the root element tag name is
    internal static class PrintTicketCommon
        {
        #region — Private const members —
        /// <summary>
        /// Lookup table for every feature this class handles. Each row gives the abstract enum, the
        /// local feature name, its namespace, the capability node type (Feature or ParameterDef),
        /// the ticket node type (Feature or ParameterInit) and the value syntax. Lookups scan it
        /// top to bottom and stop at the first hit, so row order matters: E_PT_InputBin and
        /// E_PT_NUp each have two rows, an enum lookup yields PageInputBin and
        /// JobNUpAllDocumentsContiguously, and the second rows are reachable only by name. Rows
        /// whose syntax is not PT_OPTION have no option list, so the option-based readers and
        /// setters return null for them.
        /// </summary>
        private static IList<PrintTicketFeatureDescription> _featureSuperset = new List<PrintTicketFeatureDescription>()
        {
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_SimpleSecurePrint,
            "JobSimpleSecurePrint",
            PrintTicketNamespace.NS000x,
            AbstractPrintTicketCapabilityNodeType.E_PT_ParameterDef,
            AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit,
            PrintTicketSyntax.PT_PASSWORD),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_Duplex,
            "JobDuplexAllDocumentsContiguously",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_Collate,
            "DocumentCollate",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_OutputColor,
            "PageOutputColor",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_MediaSize,
            "PageMediaSize",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_MediaType,
            "PageMediaType",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_MediaColor,
            "PageMediaColor",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_Staple,
            "JobStapleAllDocuments",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_Copies,
            "JobCopiesAllDocuments",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_ParameterDef,
            AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit,
            PrintTicketSyntax.PT_INTEGER),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_Orientation,
            "PageOrientation",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_JobHolePunch,
            "JobHolePunch",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_InputBin,
            "PageInputBin",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_InputBin,
            "JobInputBin",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_JobOutputBin,
            "JobOutputBin",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_JobIdentification,
            "JobIdentification",
            PrintTicketNamespace.NS000x,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_Fold,
            "JobBindAllDocuments",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_PageBorderless,
            "PageBorderless",
            PrintTicketNamespace.NS000x,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_NUp,
            "JobNUpAllDocumentsContiguously",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_NUp,
            "DocumentNUp",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_Resolution,
            "PageResolution",
            PrintTicketNamespace.PSK,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_Passcode,
            "JobPasscode",
            PrintTicketNamespace.PSKV11,
            AbstractPrintTicketCapabilityNodeType.E_PT_Feature,
            AbstractPrintTicketCurrentValueNodeType.E_PT_Feature,
            PrintTicketSyntax.PT_OPTION),
        new PrintTicketFeatureDescription(
            AbstractPrintTicketFeature.E_PT_PasscodeString,
            "JobPasscodeString",
            PrintTicketNamespace.PSKV11,
            AbstractPrintTicketCapabilityNodeType.E_PT_ParameterDef,
            AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit,
            PrintTicketSyntax.PT_STRING),
        new PrintTicketFeatureDescription(
        	AbstractPrintTicketFeature.E_PT_JobObrefenCompleteDocSettings,
        	"JobObrefenCompleteDocSettings",
        	PrintTicketNamespace.NS000x,
        	AbstractPrintTicketCapabilityNodeType.E_PT_ParameterDef,
        	AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit,
        	PrintTicketSyntax.PT_STRING),
        new PrintTicketFeatureDescription(
        	AbstractPrintTicketFeature.E_PT_JobObrefenPublicDocSettings,
        	"JobObrefenPublicDocSettings",
        	PrintTicketNamespace.NS000x,
        	AbstractPrintTicketCapabilityNodeType.E_PT_ParameterDef,
        	AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit,
        	PrintTicketSyntax.PT_STRING)
        };
        #endregion
        #region — internal static methods —
        /// <summary>
        /// Returns the FeatureName of every table row in table order, in a new list on each call.
        /// Features with two rows contribute both names, so the list holds one entry per row rather
        /// than one per enum.
        /// </summary>
        public static IList<string> GetWellKnownPrintTicketFeatureNames()
            {
            IList<string> result = new List<string>();
            foreach(PrintTicketFeatureDescription featureDescription in _featureSuperset)
                {
                result.Add(featureDescription.FeatureName);
                }

            return result;
            }


        /// <summary>
        /// Maps an abstract feature to its ticket feature name through the enum lookup, so the
        /// first row wins; for example, E_PT_InputBin gives "PageInputBin". The lookup is done with
        /// E_PT_NOT_FOR_USE_WITH_PSA. An enum missing from the table gives an empty string rather
        /// than null.
        /// </summary>
        public static string GetPrintTicketFeatureName(AbstractPrintTicketFeature eFeature)
            {
            var featureDescription = PrintTicketCommon.GetFeatureDescriptionForFeatureEnum(eFeature, AbstractPrintTicketForUseWithAppAndDriverType.E_PT_NOT_FOR_USE_WITH_PSA);
            if(featureDescription != null)
                {
                return featureDescription.FeatureName;
                }
            else
                {
                return "";
                }
            }


        /// <summary>
        /// True when the capabilities document has at least one element of the feature's capability
        /// node type whose name attribute is "prefix:FeatureName". The prefix is the one the
        /// capabilities root declares for the feature's namespace. When the root declares none,
        /// GetPrefixOfNamespace gives null, the compared name becomes ":FeatureName", nothing
        /// matches, and the result is false.
        /// </summary>
        public static bool IsSupportedBasedOnXmlCapabilityNodeQuery(XDocument printCapabilitiesAsXDocument, PrintTicketFeatureDescription featureDescription)
            {
            XNamespace nsPsf = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.PSF);
            XNamespace nsFeature = PrintTicketFeatureDescription.GetNamespace(featureDescription.Namespace);

            string sFeaturePrefix = printCapabilitiesAsXDocument.Root.GetPrefixOfNamespace(nsFeature);
            string capabilityNodeType = GetCapabilityNodeTypeStringFromEnum(featureDescription.CapabilityNodeType);

            // Select maps each match to its psf:Value child, but Count counts the matches
            // themselves, so a matching node with no Value child still counts as supported.
            // Example: if the root declares psk, the Duplex row builds
            // "psk:JobDuplexAllDocumentsContiguously", and one psf:Feature carrying that name
            // gives true.
            var capabilityNodes = printCapabilitiesAsXDocument
                .Descendants(nsPsf + capabilityNodeType)
                .Where(paramDef => (string)paramDef.Attribute("name") == sFeaturePrefix + ":" + featureDescription.FeatureName)
                .Select(paramDef => paramDef.Element(nsPsf + "Value"));

            return capabilityNodes != null && capabilityNodes.Count() > 0;
            }


        /// <summary>
        /// Starts from the plain capability query. Only for the E_PT_Passcode row, with a non-null
        /// option list, a true result is turned to false as soon as the list holds an option named
        /// "On" whose constraint maps to Device. Every other feature, or a null list, returns the
        /// query result unchanged. A false query result is never turned to true.
        /// </summary>
        public static bool IsSupportedPasscodeFeature(XDocument printCapabilitiesAsXDocument, PrintTicketFeatureDescription featureDescription, IList<OptionValueCapability> jobPasscodeCapabilities)
            {
            bool _fNotSupported = PrintTicketCommon.IsSupportedBasedOnXmlCapabilityNodeQuery(printCapabilitiesAsXDocument, featureDescription);

            // If we have job passcode options, and the job passcode option is supported, then the string passcode _must_ also be supported.
            if (_fNotSupported && featureDescription.AbstractFeature == AbstractPrintTicketFeature.E_PT_Passcode && jobPasscodeCapabilities != null)
                {
                foreach (var tempOption in jobPasscodeCapabilities)
                    {
                    // Option names in the list are local names with the prefix already split off,
                    // so they are compared with a bare "On". The first such option ends the scan.
                    if (tempOption.sOptionName == "On" && tempOption.eConstrainedSetting == PrintSchemaConstrainedSetting.Device)
                        {
                        _fNotSupported = false;
                        break;
                        }
                    }
                }

            return _fNotSupported;
            }


        /// <summary>
        /// Returns the text of the psf:Value inside the first psk:DisplayName Property of the
        /// feature's first capability node. Null comes back when the name is not in the table, no
        /// capability node matches, or the node has no such Property. The row is adjusted for
        /// eForUseWithAppAndDriverType, which can change the namespace and therefore the prefix
        /// searched for.
        /// </summary>
        public static string GetFeatureDisplayNameFromXml(XDocument printCapabilitiesAsXDocument, string sPrintTicketFeatureName, AbstractPrintTicketForUseWithAppAndDriverType eForUseWithAppAndDriverType)
            {
            PrintTicketFeatureDescription featureDescription = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName, eForUseWithAppAndDriverType);
            if (featureDescription == null)
                {
                return null;
                }

            //**********************************************************
            // Get the capabilities for this feature                  
            //**********************************************************
            XNamespace nsPsf = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.PSF);
            XNamespace nsFeature = PrintTicketFeatureDescription.GetNamespace(featureDescription.Namespace);

            string sFeaturePrefix = printCapabilitiesAsXDocument.Root.GetPrefixOfNamespace(nsFeature);
            // The name attribute is read with .Value rather than the string cast used in the other
            // queries, so every element of this capability node type in the document is expected
            // to carry a name attribute.
            var capabilityNodes = printCapabilitiesAsXDocument
                .Descendants(nsPsf + GetCapabilityNodeTypeStringFromEnum(featureDescription.CapabilityNodeType))
                .Where(a => a.Attribute("name").Value == sFeaturePrefix + ":" + featureDescription.FeatureName);

            if (capabilityNodes != null && capabilityNodes.Count() > 0)
                {
                var featureRootCapabilityNode = capabilityNodes.First();
                // The property name is compared with the literal "psk:DisplayName", not with a
                // prefix resolved from the document, so it matches only when the capabilities use
                // exactly that prefix. Only direct Property children of the first matching node
                // are searched.
                var displayNameProperty = featureRootCapabilityNode
                    .Elements(nsPsf + "Property")
                    .Where(a => a.Attribute("name").Value == "psk:DisplayName");

                if (displayNameProperty != null && displayNameProperty.Count() > 0)
                    {
                    return displayNameProperty.First().Element(nsPsf + "Value").Value;
                    }
                }

            return null;
            }


        /// <summary>
        /// Reads MinLength and MaxLength of the JobPasscodeString parameter definition; any other
        /// feature name gets a new default RangeCapabilityWRT. Only direct children of the
        /// capabilities root are examined, matched by the prefix the root declares for the PSKV11
        /// namespace.
        /// </summary>
        public static RangeCapabilityWRT GetJobPasscodeStringRangeCapability(XDocument printCapabilitiesAsXDocument, string sPrintTicketFeatureName)
            {
            XNamespace psKv11 ;
            string psKv11Ns;
            bool _fFoundMaxLength;
            bool _fFoundMinLength;
            RangeCapabilityWRT retRangeCaps;
            int _iMaxLength;
            int _iMinLength;

            if (sPrintTicketFeatureName == "JobPasscodeString")
                {
                psKv11 = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.PSKV11);
                psKv11Ns = printCapabilitiesAsXDocument.Root.GetPrefixOfNamespace(psKv11);

                IEnumerable<XElement> capabilityNodes = printCapabilitiesAsXDocument.Root.Elements();
                foreach (var node in capabilityNodes)
                    {
                    if ((string)node.Attribute("name") == psKv11Ns + ":JobPasscodeString")
                        {
                        _fFoundMaxLength = false;
                        _fFoundMinLength = false;
                        _iMaxLength = 0;
                        _iMinLength = 0;
                        
                        // Children of the matching node are read in order, with the literal names
                        // "psf:MinLength" and "psf:MaxLength". Each length's text goes through
                        // int.Parse, which throws out of this method for text that is not an
                        // integer. Example: MinLength "4" and MaxLength "8" give iMin 4 and iMax
                        // 8.
                        foreach(var theNode in node.Elements())
                            {
                            if((string)theNode.Attribute("name") == "psf:MinLength")
                                {
                                _fFoundMinLength = true;
                                _iMinLength = int.Parse(theNode.Value.ToString());
                                }
                            else if ((string)theNode.Attribute("name") == "psf:MaxLength")
                                {
                                _fFoundMaxLength = true;
                                _iMaxLength = int.Parse(theNode.Value.ToString());
                                }
                            // The result is returned as soon as both lengths have been seen, in
                            // either order. A node lacking one of them lets the scan move on to
                            // the next root child, where the flags and lengths start again from
                            // false and zero.
                            if(_fFoundMinLength && _fFoundMaxLength)
                                {
                                retRangeCaps = new RangeCapabilityWRT { iMin = _iMinLength, iMax = _iMaxLength };
                                return retRangeCaps;
                                }
                            }
                        }
                    }
                }
            // Reached when no root child holds both lengths for JobPasscodeString, or when the
            // feature name differs. The caller receives a default instance rather than null.
            return new RangeCapabilityWRT();
            }


        /// <summary>
        /// Lists the options the capabilities offer for an option-syntax feature, in document
        /// order, each with local name, display name, namespace enum, namespace URI and constraint.
        /// Null comes back when the name is not in the table, the row is not PT_OPTION, or the
        /// feature has no Option elements. The width and height parsed for each option are dropped
        /// here.
        /// </summary>
        public static IList<OptionValueCapability> GetCapabilitiesOptionFeatureFromXml(XDocument printCapabilitiesAsXDocument, XElement ticketRootXElement, string sPrintTicketFeatureName, AbstractPrintTicketForUseWithAppAndDriverType eForUseWithAppAndDriverType)
            {
            PrintTicketFeatureDescription featureDescription = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName, eForUseWithAppAndDriverType);
            if (featureDescription == null)
                {
                return null;
                }

            IEnumerable<XElement> optionCapabilityNodes = FindOptionCapabilityElementsForFeature(printCapabilitiesAsXDocument, featureDescription);
            if (optionCapabilityNodes == null || optionCapabilityNodes.Count() == 0)
                {
                return null;
                }

            List<OptionValueCapability> result = new List<OptionValueCapability>();
            foreach (var optionElement in optionCapabilityNodes)
                {
                // Prefixes in capability option names are resolved to URIs against the ticket
                // root, not the capabilities root, so the ticket is expected to declare the
                // namespaces that the capability options use.
                var optionParsedValues = ParseCapabilityInformationForAnOption(ticketRootXElement, featureDescription, optionElement, eForUseWithAppAndDriverType);

                if (optionElement != null)
                    {
                    result.Add(new OptionValueCapability
                    {
                        sOptionName = optionParsedValues.Item1,
                        sOptionDisplayName = optionParsedValues.Item2,
                        xmlNamespace = optionParsedValues.Item3,
                        sXmlNamespaceUri = optionParsedValues.Item4,
                        eConstrainedSetting = optionParsedValues.Item5
                    });
                    }
                }

            return result;
            }


        /// <summary>
        /// Same walk as GetCapabilitiesOptionFeatureFromXml, but keeps each option's width and
        /// height in microns. A CustomMediaSize option takes its size from the ticket's current
        /// value. Options without exactly one width or height scored property report zero for that
        /// dimension.
        /// </summary>
        public static IList<MediaSizeOptionValueCapability> GetCapabilitiesMediaSizeFeatureFromXml(XDocument printCapabilitiesAsXDocument, XElement ticketRootXElement, string sPrintTicketFeatureName, AbstractPrintTicketForUseWithAppAndDriverType eForUseWithAppAndDriverType)
            {
            PrintTicketFeatureDescription featureDescription = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName, eForUseWithAppAndDriverType);
            if (featureDescription == null)
                {
                return null;
                }

            IEnumerable<XElement> optionCapabilityNodes = FindOptionCapabilityElementsForFeature(printCapabilitiesAsXDocument, featureDescription);
            if (optionCapabilityNodes == null || optionCapabilityNodes.Count() == 0)
                {
                return null;
                }

            List<MediaSizeOptionValueCapability> result = new List<MediaSizeOptionValueCapability>();
            foreach (var optionElement in optionCapabilityNodes)
                {
                var optionParsedValues = ParseCapabilityInformationForAnOption(ticketRootXElement, featureDescription, optionElement, eForUseWithAppAndDriverType);

                if (optionElement != null)
                    {
                    result.Add(new MediaSizeOptionValueCapability
                    {
                        sOptionName = optionParsedValues.Item1,
                        sOptionDisplayName = optionParsedValues.Item2,
                        xmlNamespace = optionParsedValues.Item3,
                        sXmlNamespaceUri = optionParsedValues.Item4,
                        eConstrainedSetting = optionParsedValues.Item5,
                        uiWidthInMicrons = optionParsedValues.Item6,
                        uiHeightInMicrons = optionParsedValues.Item7
                    });
                    }
                }

            return result;
            }


        /// <summary>
        /// Reads a plain string parameter from the ticket. Only "JobPasscodeString" is accepted;
        /// every other name, in the table or not, returns an empty string. The value is the text of
        /// the ParameterInit's psf:Value, found with the prefix the ticket root declares for the
        /// row's namespace.
        /// </summary>
        public static string GetCurrentValueStringFeature(XElement ticketRootXElement, string sPrintTicketFeatureName, 
            AbstractPrintTicketForUseWithAppAndDriverType eForUseWithAppAndDriverType)
            {
            PrintTicketFeatureDescription featureDescription = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName, eForUseWithAppAndDriverType);
            if (featureDescription == null)
                {
                return "";
                }

            if (sPrintTicketFeatureName != "JobPasscodeString")
                {
                return "";
                }

            return GetCurrentValueAsString(ticketRootXElement, featureDescription.FeatureName, featureDescription.Namespace,
                featureDescription.CurrentValueNodeType);
            }


        /// <summary>
        /// Looks in the capabilities for a psf:ParameterDef named "prefix:JobSimpleSecurePrint",
        /// using the prefix the root declares for NS000x. Like
        /// IsSupportedBasedOnXmlCapabilityNodeQuery, it counts matching nodes rather than Value
        /// children, and it gives false when the root declares no such prefix.
        /// </summary>
        public static bool IsSecurePrintSupported(XDocument printCapabilitiesAsXmlDocument)
            {
            XNamespace nsPsf = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.PSF);
            XNamespace nsNS000x = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.NS000x);
            string parameterName = printCapabilitiesAsXmlDocument.Root.GetPrefixOfNamespace(nsNS000x);
            IEnumerable<XElement> paramDefs;

            paramDefs = printCapabilitiesAsXmlDocument
                .Descendants(nsPsf + "ParameterDef")
                .Where(paramDef => (string)paramDef.Attribute("name") == parameterName + ":JobSimpleSecurePrint");


            return paramDefs.Select(paramDef => paramDef.Element(nsPsf + "Value")).Count() > 0;
            }


        /// <summary>
        /// Search the print ticket for a feature value 
        /// </summary>
        /// <param name="ticketRootXElement">The XElement root of the print ticket view as XML</param>
        /// <param name="sFeatureName">the print Ticket Feature to search for</param>
        /// <param name="eFeatureNamespace">The namespace of the print ticket feature</param>
        /// <param name="eNodeType">The PrintTicket Node type to search for, typically "Feature" or "ParameterInit"</param>
        /// <returns>string containing the value for the feature option otherwise ""</returns>
        public static string GetCurrentValueAsString(XElement ticketRootXElement, string sFeatureName, PrintTicketNamespace eFeatureNamespace, AbstractPrintTicketCurrentValueNodeType eNodeType)
            {
            // Delegates the search to GetFeatureCurrentValueElements, which yields the Option or
            // Value child of each matching node. Any exception, including one raised while that
            // lazy query is enumerated here, is swallowed, and the method falls through to return
            // an empty string.
            try
                {
                var featureCurrentValueNodes = PrintTicketCommon.GetFeatureCurrentValueElements(ticketRootXElement, sFeatureName, eFeatureNamespace, eNodeType);
                if (featureCurrentValueNodes != null && featureCurrentValueNodes.Count() > 0)
                    {
                    if (eNodeType == AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit)
                        {
                        // First() is null when the ParameterInit has no psf:Value child; .Value
                        // then throws, and the catch turns that into an empty string. The returned
                        // text joins all descendant text, CDATA included.
                        var valueElement = featureCurrentValueNodes.First().Value;
                        return valueElement;
                        }
                    else
                        {
                        // For Feature nodes, the option name lives in the Option's name attribute.
                        // Attributes() over the sequence skips entries where the Option child is
                        // missing, and First() takes the attribute from the first match in
                        // document order.
                        var valueAttributes = featureCurrentValueNodes.Attributes().Where(anAttribute => anAttribute.Name.ToString() == "name").Select(anAttribute => anAttribute.Value);
                        if (valueAttributes != null && valueAttributes.Count() > 0)
                            {
                            // The option name is prefixed, so return only the part after the ":"
                            string fullString = valueAttributes.First();
                            string pageSizeName = "";
                            string namespaceString = "";
                            // Example: "psk:ISOA4" splits into "psk" and "ISOA4", and "ISOA4" is
                            // returned. A name with two colons splits into three parts and comes
                            // back as an empty string.
                            PrintTicketCommon.SplitNameIntoNamespaceStringAndValue(fullString, out namespaceString, out pageSizeName);
                            return pageSizeName;
                            }
                        }
                    }
                }
            catch(Exception ex)
                {
                string s = ex.Message;
                }
            return "";
            }


        /// <summary>
        /// Returns the whole text content of the first child element of the first matching Option.
        /// With the shape SetCurrentValueAsString builds (Option, then ScoredProperty, then Value),
        /// that is the Value text, for example "4". A missing Option, or an Option whose first node
        /// is text or a comment, throws inside the try, and an empty string is returned.
        /// </summary>
        public static string GetCurrentValueNupAsString(XElement ticketRootXElement, string sFeatureName, PrintTicketNamespace eFeatureNamespace, AbstractPrintTicketCurrentValueNodeType eNodeType)
            {
            try
                {
                IEnumerable<XElement> featureCurrentValueNodes = PrintTicketCommon.GetFeatureCurrentValueElements(ticketRootXElement, sFeatureName, eFeatureNamespace, eNodeType);
                if (featureCurrentValueNodes != null && featureCurrentValueNodes.Count() > 0)
                    {
                    var optionElement = featureCurrentValueNodes.First().FirstNode as XElement;
                    string nUpValue = optionElement.Value;

                    return nUpValue;
                    }
                }
            catch (Exception ex)
                {
                string s = ex.Message;
                }

            return "";
            }


        /// <summary>
        /// Builds a lazy query over the ticket. Every psf:Feature or psf:ParameterInit (chosen by
        /// eNodeType) whose name is "prefix:sFeatureName" is mapped to its psf:Option or psf:Value
        /// child, with null where that child is missing. The prefix comes from declarations on
        /// ticketRootXElement itself. Null is returned only for a null root or an exception while
        /// the query is being set up.
        /// </summary>
        public static IEnumerable<XElement> GetFeatureCurrentValueElements(XElement ticketRootXElement, string sFeatureName, PrintTicketNamespace eFeatureNamespace, AbstractPrintTicketCurrentValueNodeType eNodeType)
            {
            string sFeaturePrefix;
            XNamespace nsPsf;
            string sValueNodeName;

            try
                {
                //**********************************************************
                // For the desired feature  
                //**********************************************************
                if (ticketRootXElement == null)
                    {
                    return null;
                    }

                XNamespace nsFeature = PrintTicketFeatureDescription.GetNamespace(eFeatureNamespace);
                nsPsf = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.PSF);
                sValueNodeName = "Option";
                if (eNodeType == AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit)
                    {
                    sValueNodeName = "Value";
                    }

                sFeaturePrefix = ticketRootXElement.GetPrefixOfNamespace(nsFeature);
                // Because the query is deferred, it walks the tree again on every enumeration. A
                // Count() followed by First() therefore reads the tree twice and sees any edit
                // made in between. Exceptions raised during enumeration surface in the caller,
                // outside this try.
                return ticketRootXElement.Descendants(nsPsf + GetCurrentValueNodeTypeStringFromEnum(eNodeType))
                    .Where(theNode => (string)theNode.Attribute("name") == sFeaturePrefix + ":" + sFeatureName)
                    .Select(theNode => theNode.Element(nsPsf + sValueNodeName));
                }
            catch (Exception ex)
                {
                string s = ex.Message;
                }

            return null;
            }


        /// <summary>
        /// Removes the first psf:Feature or psf:ParameterInit named "prefix:sFeatureName", with the
        /// prefix taken from the ticket root, and returns the same root it was given. Later
        /// duplicates stay in place. Null means a null root, no match, or an exception, so a caller
        /// cannot tell an already-absent feature from a failure.
        /// </summary>
        public static XElement RemoveFeatureElement(XElement ticketRootXElement, string sFeatureName, PrintTicketNamespace eFeatureNamespace, AbstractPrintTicketCurrentValueNodeType eNodeType)
            {
            try
                {
                //**********************************************************
                // For the desired feature  
                //**********************************************************
                if (ticketRootXElement == null)
                    {
                    return null;
                    }

                XNamespace nsFeature = PrintTicketFeatureDescription.GetNamespace(eFeatureNamespace);
                XNamespace nsPsf = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.PSF);

                string sFeaturePrefix = ticketRootXElement.GetPrefixOfNamespace(nsFeature);
                var featureElements = ticketRootXElement.Descendants(nsPsf + GetCurrentValueNodeTypeStringFromEnum(eNodeType))
                        .Where(featureElement => (string)featureElement.Attribute("name") == sFeaturePrefix + ":" + sFeatureName);

                if (featureElements.Count() != 0)
                    {
                    featureElements.First().Remove();
                    return ticketRootXElement;
                    }
                else
                    {
                    return null;
                    }
                }
            catch (Exception ex)
                {
                string s = ex.Message;
                }

            return null;
            }


        /// <summary>
        /// Reads the selected PageMediaSize option and its size in microns. Each failing step
        /// (unknown name, no Feature node, no Option name, missing width or height) returns a new
        /// default MediaSizeFeatureValue rather than null.
        /// </summary>
        public static MediaSizeFeatureValue GetCurrentValueMediaSizeFeatureFromXml(XElement ticketRootXElement, string sPrintTicketFeatureName, AbstractPrintTicketForUseWithAppAndDriverType eForUseWithAppAndDriverType)
            {
            PrintTicketFeatureDescription featureDescription = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName, eForUseWithAppAndDriverType);
            if (featureDescription == null)
                {
                return new MediaSizeFeatureValue();
                }

            IEnumerable<XElement> featureCurrentValueNodes = GetFeatureCurrentValueElements(ticketRootXElement, featureDescription.FeatureName, featureDescription.Namespace, featureDescription.CurrentValueNodeType);
            if (featureCurrentValueNodes == null || featureCurrentValueNodes.Count() == 0)
                {
                return new MediaSizeFeatureValue();
                }

            // Uses the Option's name attribute; Attributes() skips Feature nodes that have no
            // Option child.
            var valueAttributes = featureCurrentValueNodes.Attributes().Where(anAttribute => anAttribute.Name.ToString() == "name").Select(anAttribute => anAttribute.Value);
            if (valueAttributes != null && valueAttributes.Count() > 0)
                {
                // Handle the special case of a custom media size.
                string fullString = valueAttributes.First();
                string pageSizeName = "";
                string mediaSizeNamespacePrefix = "";
                SplitNameIntoNamespaceStringAndValue(fullString, out mediaSizeNamespacePrefix, out pageSizeName);

                uint widthInMicrons = 0, heightInMicrons = 0;
                // A custom size is read from separate ParameterInit values named
                // PageMediaSizeMediaSizeWidth and PageMediaSizeMediaSizeHeight, in the feature's
                // namespace. An absent one stays zero. Text that is not an unsigned integer makes
                // Convert.ToUInt32 throw out of this method.
                if (pageSizeName == "CustomMediaSize")
                    {
                    string widthString      = GetCurrentValueAsString(ticketRootXElement, "PageMediaSizeMediaSizeWidth", featureDescription.Namespace, AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit);
                    string heightString     = GetCurrentValueAsString(ticketRootXElement, "PageMediaSizeMediaSizeHeight", featureDescription.Namespace, AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit);
                    if (widthString.Length > 0)
                        {
                        widthInMicrons = Convert.ToUInt32(widthString);
                        }

                    if (heightString.Length > 0)
                        {
                        heightInMicrons = Convert.ToUInt32(heightString);
                        }

                    return new MediaSizeFeatureValue
                    {
                        sSelectedPrintTicketMediaSizeName = pageSizeName,
                        uiWidthInMicrons = widthInMicrons, uiHeightInMicrons = heightInMicrons
                    };
                    }
                else // Get the media size information from the option itself
                    {
                    //identify w&h page sizes
                    var widthValues = featureCurrentValueNodes.Elements().Where(anElement => anElement.Attribute("name").Value == "psk:MediaSizeWidth").Select(anElement => anElement.Value);
                    // For a named option, width and height come from the Option's child elements
                    // named literally "psk:MediaSizeWidth" and "psk:MediaSizeHeight", and each
                    // child read must carry a name attribute. A filled result is returned only
                    // when both are present. Example: Option "psk:ISOA4" with children 210000 and
                    // 297000 gives "ISOA4", 210000, 297000.
                    if (widthValues != null && widthValues.Count() > 0)
                        {
                        widthInMicrons = Convert.ToUInt32(widthValues.First());
                        var heightValues = featureCurrentValueNodes.Elements().Where(anElement => anElement.Attribute("name").Value == "psk:MediaSizeHeight").Select(anElement => anElement.Value);
                        if (heightValues != null && heightValues.Count() > 0)
                            {
                            heightInMicrons = Convert.ToUInt32(heightValues.First());
                            return new MediaSizeFeatureValue
                            {
                                sSelectedPrintTicketMediaSizeName = pageSizeName,
                                uiWidthInMicrons = widthInMicrons, uiHeightInMicrons = heightInMicrons
                            };
                            }
                        }
                    }
                }

            // Also reached when a named option lacks either scored property; any width already
            // found is discarded.
            return new MediaSizeFeatureValue();
            }


        /// <summary>
        /// Maps the ticket node type enum to the psf element's local name used in current-value
        /// queries. Any other value gives an empty string.
        /// </summary>
        private static string GetCurrentValueNodeTypeStringFromEnum(AbstractPrintTicketCurrentValueNodeType eNodeType)
            {
            switch (eNodeType)
                {
                case AbstractPrintTicketCurrentValueNodeType.E_PT_Feature:
                    return "Feature";
                case AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit:
                    return "ParameterInit";
                default:
                    return "";
                }
            }


        /// <summary>
        /// Reads the text of the NS000x JobSimpleSecurePrint ParameterInit and returns the result
        /// of DataEncrypter.Base64DecodeUnicodeString for it. An absent or empty value, which
        /// GetCurrentValueAsString also reports for lookup failures, gives an empty string without
        /// decoding.
        /// </summary>
        public static string GetCurrentValueJobSimpleSecurePrintPassword(XElement printTicketAsXElement)
            {
            // Get an encoded version of the password and decode it, if successful.
            //
            string encodedPassword = GetCurrentValueAsString(printTicketAsXElement, "JobSimpleSecurePrint", PrintTicketNamespace.NS000x, AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit);
            if (!String.IsNullOrEmpty(encodedPassword))
                {
                string decodedPassword = DataEncrypter.Base64DecodeUnicodeString(encodedPassword);
                return decodedPassword;
                }
            return "";
            }


		/// <summary>
		/// Returns the text of the NS000x complete-doc-settings ParameterInit with each CRLF pair
		/// turned into LF; for example, "a\r\nb" becomes "a\nb", and a lone CR is left unchanged.
		/// GetCurrentValueAsString returns an empty string rather than null when the parameter is
		/// absent, so Replace always has a string to work on.
		/// </summary>
		public static string GetCurrentValueBase64EncodedCompleteDocSettings(XElement printTicketAsXmlElement)
			{
			string base64EncodedCompleteDocSettings = GetCurrentValueAsString(printTicketAsXmlElement, "JobObrefenCompleteDocSettings", PrintTicketNamespace.NS000x, AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit);

			string normalized_CR_string = base64EncodedCompleteDocSettings.Replace( "\r\n", "\n" );

			return normalized_CR_string;
			}


		/// <summary>
		/// Same read and line-ending normalisation as the complete-doc-settings getter, applied to
		/// the public-doc-settings ParameterInit. Text stored in a CDATA section comes back as
		/// plain text, because XElement.Value joins all text content.
		/// </summary>
		public static string GetJobObrefenPublicDocSettingsXml(XElement printTicketAsXmlElement)
			{
			string jobObrefenPublicDocSettings = GetCurrentValueAsString(printTicketAsXmlElement, "JobObrefenPublicDocSettings", PrintTicketNamespace.NS000x, AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit);

			string normalized_CR_string = jobObrefenPublicDocSettings.Replace( "\r\n", "\n" );

			return normalized_CR_string;
			}


        /// <summary>
        /// Selects one of the options listed in the capabilities for an option-syntax feature in
        /// the ticket. sPrintTicketOptionName must equal a listed option's local name exactly:
        /// case-sensitive, with no prefix. Otherwise nothing changes and null is returned. Null
        /// also comes back for a name not in the table or a feature without an option list, which
        /// covers every non-PT_OPTION row.
        /// </summary>
        public static XElement SetCurrentValueOptionFeature(XDocument printCapabilitiesAsXDocument, XElement printTicketAsXElement, string sPrintTicketFeatureName, string sPrintTicketOptionName, 
            bool fStripScoredPropertyPageSizeParametersOut, AbstractPrintTicketForUseWithAppAndDriverType eForUseWithAppAndDriverType)
            {
            XElement resultTicketRootElement = null;

            PrintTicketFeatureDescription featureDescription = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName, eForUseWithAppAndDriverType);
            if (featureDescription == null)
                {
                return resultTicketRootElement;
                }

            // Use the value of the option, which may or may not have the prefix in it. But, we know the namespace from the known capability list
            var capabilitiesList = GetCapabilitiesOptionFeatureFromXml(printCapabilitiesAsXDocument, printTicketAsXElement, sPrintTicketFeatureName, eForUseWithAppAndDriverType);
            if (capabilitiesList == null)
                {
                return resultTicketRootElement;
                }
            PrintTicketNamespace capabilitiesNamespace = PrintTicketNamespace.Unknown;
            string capabilitiesNamespaceUri = "";
            bool fFoundMatch = false;
            // The first listed option with the same local name supplies the namespace enum and the
            // URI its prefix resolved to in the ticket.
            foreach(OptionValueCapability capability in capabilitiesList)
                {
                if(capability.sOptionName == sPrintTicketOptionName)
                    {
                    capabilitiesNamespace = capability.xmlNamespace;
                    capabilitiesNamespaceUri = capability.sXmlNamespaceUri;
                    fFoundMatch = true;
                    break;
                    }
                }

            if(!fFoundMatch)
                {
                return resultTicketRootElement;
                }

            string sPrefixPrintTicketOptionName = null;
            // Unknown means the capability option had no prefix, or one GetNamespaceEnumFromString
            // does not recognise; in that case the bare option name is written.
            if(capabilitiesNamespace == PrintTicketNamespace.Unknown)
                {
                sPrefixPrintTicketOptionName = sPrintTicketOptionName;
                }
            else
                {
                XNamespace nsFeature = PrintTicketFeatureDescription.GetNamespace(capabilitiesNamespace);

                // Bug 55829: We couldn't always use the prefix in the Capabilities Option.
                // Instead switch to use the prefix from _printTicketAsXElement, having first ensured they were the same

                string sFeaturePrefix;
                // With a resolved URI, the prefix written is the one the ticket root declares for
                // that URI. The prefix the ticket declares for the enum's namespace is only
                // compared and passed to Logging.Log1, whichever way the comparison goes. Example:
                // option "psk:TwoSidedLongEdge" in a ticket that maps psk to the PSK namespace
                // gives "psk:TwoSidedLongEdge".
                if (capabilitiesNamespaceUri.Length > 0)
                    {
                    //Use Namespace URI feature

                    sFeaturePrefix = printTicketAsXElement.GetPrefixOfNamespace(capabilitiesNamespaceUri);
                    string expectedPrefix = printTicketAsXElement.GetPrefixOfNamespace(nsFeature);
                    if (sFeaturePrefix != expectedPrefix)
                        {
                        Obrefen.Printers.Extensions.Common.Utility.Logging.Log1("Prefix from URI (" + sFeaturePrefix +
                            ") != prefix from namespace enum (" + expectedPrefix + ") for option, " +
                            sPrintTicketOptionName + " (feature " + sPrintTicketFeatureName + ")");
                        }
                    else
                        {
                        Obrefen.Printers.Extensions.Common.Utility.Logging.Log1("Prefix from URI (" + sFeaturePrefix +
                            ") matches prefix from namespace enum for option, " +
                            sPrintTicketOptionName + " (feature " + sPrintTicketFeatureName + ")");
                        }
                    }
                else
                    {
                    // Reached with an empty URI; the prefix then comes from the enum's namespace
                    // as declared on the ticket root.
                    sFeaturePrefix = printTicketAsXElement.GetPrefixOfNamespace(nsFeature);
                    }
                //End Namespace URI feature
                sPrefixPrintTicketOptionName = sFeaturePrefix + ":" + sPrintTicketOptionName;
                }

            // Every feature listed here goes to SetCurrentValueAsString with CDATA off, passing on
            // the caller's stripping flag. The two settings-string rows fall to default and return
            // null, though their string syntax has already produced null above.
            switch (featureDescription.AbstractFeature)
                {
                case AbstractPrintTicketFeature.E_PT_SimpleSecurePrint:
                case AbstractPrintTicketFeature.E_PT_Duplex:
                case AbstractPrintTicketFeature.E_PT_Collate:
                case AbstractPrintTicketFeature.E_PT_OutputColor:
                case AbstractPrintTicketFeature.E_PT_MediaSize:
                case AbstractPrintTicketFeature.E_PT_MediaType:
                case AbstractPrintTicketFeature.E_PT_MediaColor:
                case AbstractPrintTicketFeature.E_PT_Staple:
                case AbstractPrintTicketFeature.E_PT_Copies:
                case AbstractPrintTicketFeature.E_PT_Orientation:
                case AbstractPrintTicketFeature.E_PT_JobHolePunch:
                case AbstractPrintTicketFeature.E_PT_InputBin:
                case AbstractPrintTicketFeature.E_PT_JobOutputBin:
                case AbstractPrintTicketFeature.E_PT_JobIdentification:
                case AbstractPrintTicketFeature.E_PT_Fold:
                case AbstractPrintTicketFeature.E_PT_PageBorderless:
                case AbstractPrintTicketFeature.E_PT_NUp:
                case AbstractPrintTicketFeature.E_PT_Resolution:
                case AbstractPrintTicketFeature.E_PT_Passcode:
                case AbstractPrintTicketFeature.E_PT_PasscodeString:
                    resultTicketRootElement = SetCurrentValueAsString(printCapabilitiesAsXDocument, printTicketAsXElement, sPrintTicketFeatureName,
                        featureDescription.Namespace, featureDescription.CurrentValueNodeType, sPrefixPrintTicketOptionName,
                        false, fStripScoredPropertyPageSizeParametersOut);
                    break;

                default:
                    return resultTicketRootElement;
                }

            return resultTicketRootElement;
            }


        /// <summary>
        /// Selects a media size option and, when both dimensions are non-zero, appends width and
        /// height scored properties to it. The option setter is called with stripping on, so an
        /// existing Option first loses all its child elements. This keeps only one width and one
        /// height in it after the append.
        /// </summary>
        public static XElement SetCurrentValueMediaSizeFeature(XDocument printCapabilitiesAsXDocument, XElement printTicketAsXElement, string sPrintTicketFeatureName,
            string sPrintTicketOptionName, int iWidthInMicrons, int iHeightInMicrons, bool fStripScoredPropertyPageSizeParametersOut, AbstractPrintTicketForUseWithAppAndDriverType eForUseWithAppAndDriverType)
            {
            XElement result = SetCurrentValueOptionFeature(printCapabilitiesAsXDocument, printTicketAsXElement, sPrintTicketFeatureName, sPrintTicketOptionName,
                true, eForUseWithAppAndDriverType);

            // Only set width and height on the MediaSize feature
            if (result != null && iWidthInMicrons != 0 && iHeightInMicrons != 0)
                {
                // Nothing is appended when the option setter returned null or either dimension is
                // zero. The Option is then found again, using the prefix from the ticket root.
                PrintTicketFeatureDescription featureDescription = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName, eForUseWithAppAndDriverType);
                var theNodes = GetFeatureCurrentValueElements(result, featureDescription.FeatureName, featureDescription.Namespace, featureDescription.CurrentValueNodeType);
                if (theNodes != null && theNodes.Count() > 0)
                    {
                    XNamespace nsXsi = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.XSI);
                    XNamespace nsPsf = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.PSF);

                    // Builds psf:ScoredProperty elements named "psk:MediaSizeWidth" and
                    // "psk:MediaSizeHeight" (the psk prefix is literal). Each wraps a psf:Value
                    // with xsi:type "xsd:integer" and the micron count, for example 210000.
                    var xsiIntegerType = new XAttribute(nsXsi + "type", "xsd:integer");
                    var mediaSizeWidthValue = new XElement(nsPsf + "Value", iWidthInMicrons.ToString());
                    mediaSizeWidthValue.Add(xsiIntegerType);
                    var mediaSizeHeightValue = new XElement(nsPsf + "Value", iHeightInMicrons.ToString());
                    mediaSizeHeightValue.Add(xsiIntegerType);

                    var mediaSizeWidth = new XElement(nsPsf + "ScoredProperty", mediaSizeWidthValue);
                    var mediaSizeWidthName = new XAttribute("name", "psk:MediaSizeWidth");
                    mediaSizeWidth.Add(mediaSizeWidthName);

                    var mediaSizeHeight = new XElement(nsPsf + "ScoredProperty", mediaSizeHeightValue);
                    var mediaSizeHeightName = new XAttribute("name", "psk:MediaSizeHeight");
                    mediaSizeHeight.Add(mediaSizeHeightName);

                    // Both are appended to the first matching Option, after any children it still
                    // has.
                    var mediaSizeFeature = theNodes.First();
                    mediaSizeFeature.Add(mediaSizeWidth);
                    mediaSizeFeature.Add(mediaSizeHeight);
                    }
                }

            return result;
            }

        /// <summary>
        /// Writes the public-doc-settings ParameterInit as a string. When the parameter is absent,
        /// it is created with its value inside a CDATA section. When it exists, its Value text is
        /// replaced and stored as ordinary escaped text. Null comes back when the capabilities root
        /// declares no prefix for NS000x.
        /// </summary>
        public static XElement SetJobObrefenPublicDocSettingsXml(XDocument printCapabilitiesAsXDocument, XElement printTicketAsXElement, string sUpdatedJobObrefenPublicDocSettingsXml)
            {
            XElement resultTicketRootElement = SetCurrentValueAsString(printCapabilitiesAsXDocument, printTicketAsXElement, "JobObrefenPublicDocSettings",
                PrintTicketNamespace.NS000x, AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit, sUpdatedJobObrefenPublicDocSettingsXml,
                true, true);
            return resultTicketRootElement;
            }


        /// <summary>
        /// Writes a string parameter. Only "JobPasscodeString" is accepted; any other name returns
        /// null without touching the ticket. A newly created value is stored as plain text, not
        /// CDATA.
        /// </summary>
        public static XElement SetCurrentValueStringFeature(XDocument printCapabilitiesAsXDocument, XElement printTicketAsXElement, string sPrintTicketFeatureName,
            string csNewValue, AbstractPrintTicketForUseWithAppAndDriverType eForUseWithAppAndDriverType)
            {
            PrintTicketFeatureDescription featureDescription = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName, eForUseWithAppAndDriverType);
            if (featureDescription == null)
                {
                return null;
                }
            if (sPrintTicketFeatureName != "JobPasscodeString")
                {
                return null;
                }

            return SetCurrentValueAsString(printCapabilitiesAsXDocument, printTicketAsXElement, featureDescription.FeatureName, featureDescription.Namespace,
                featureDescription.CurrentValueNodeType, csNewValue, false, true);
            }


		/// <summary>
		/// Writes the complete-doc-settings ParameterInit as plain text. The stripping flag has no
		/// effect on ParameterInit nodes.
		/// </summary>
		public static XElement SetCurrentValueBase64EncodedCompleteDocSettings(XDocument printCapabilitiesAsXDocument, XElement printTicketAsXElement, string sNewBase64EncodedCompleteDocSettings)
			{
			// Just set the value node to the input, as-is.
			//
			XElement resultTicketRootElement = SetCurrentValueAsString(printCapabilitiesAsXDocument, printTicketAsXElement, "JobObrefenCompleteDocSettings",
				PrintTicketNamespace.NS000x, AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit, sNewBase64EncodedCompleteDocSettings,
				false, true);
			return resultTicketRootElement;
			}

        /// <summary>
        /// Removes the first ticket ParameterInit named "prefix:JobSimpleSecurePrint". It returns
        /// the ticket root whether or not one was found, unlike RemoveFeatureElement, which returns
        /// null when nothing matched.
        /// </summary>
        public static XElement RemoveSecurePrintFeature(XDocument printCapabilitiesAsXDocument, XElement printTicketAsXElement)
            {
            try
                {
                //**********************************************************
                // Find the secure print parameter and remove it
                //**********************************************************
                XElement resultTicketRootElement = printTicketAsXElement;
                if (resultTicketRootElement == null)
                    {
                    return null;
                    }

                XNamespace nsPsf = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.PSF);

                XNamespace nsNS000x = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.NS000x);
                // The prefix comes from the capabilities root's declaration for NS000x, so the
                // ticket is expected to use the same prefix. If the capabilities declare none,
                // nothing matches and the ticket is returned unchanged.
                string sParameterPrefix = printCapabilitiesAsXDocument.Root.GetPrefixOfNamespace(nsNS000x);
                var parameterInitNodes = resultTicketRootElement.Descendants(nsPsf + "ParameterInit")
                                            .Where(paramInit => (string)paramInit.Attribute("name") == sParameterPrefix + ":JobSimpleSecurePrint");


                if (parameterInitNodes.Count() != 0)
                    {
                    parameterInitNodes.First().Remove();
                    }

                return resultTicketRootElement;
                }
            catch (Exception ex)
                {
                string s = ex.Message;
                }

            return null;
            }
        #endregion

        #region — helper methods to find the proper PrintTicketFeature based on FeatureName or Enum —
        /// <summary>
        /// Returns the table row itself, except for PageBorderless requested with
        /// E_PT_NOT_FOR_USE_WITH_PSA. That case gets a new description built from the row and
        /// PrintTicketNamespace.PSK, which the name and enum lookups then hand to their callers.
        /// </summary>
        private static PrintTicketFeatureDescription GetPrintTicketFeatureDescriptionAdjustedForAppAndDriver(PrintTicketFeatureDescription featureDescription, AbstractPrintTicketForUseWithAppAndDriverType eForUseWithAppAndDriverType)
            {
            // Workaround for Bug 52434 / PSA bug 54285
            if (eForUseWithAppAndDriverType == AbstractPrintTicketForUseWithAppAndDriverType.E_PT_NOT_FOR_USE_WITH_PSA
                && featureDescription.AbstractFeature == AbstractPrintTicketFeature.E_PT_PageBorderless)
                {
                return new PrintTicketFeatureDescription(featureDescription, PrintTicketNamespace.PSK);
                }
            
            return featureDescription;
            }
        /// <summary>
        /// Case-sensitive exact match on FeatureName; the first row with that name wins, and the
        /// result goes through the app-and-driver adjustment. An unknown name gives null, which the
        /// public readers and setters turn into null, an empty string or a default value.
        /// </summary>
        public static PrintTicketFeatureDescription GetFeatureDescriptionForFeatureName(string sFeature, AbstractPrintTicketForUseWithAppAndDriverType eForUseWithAppAndDriverType)
            {
            foreach (PrintTicketFeatureDescription featureDescription in _featureSuperset)
                {
                if (featureDescription.FeatureName == sFeature)
                    {
                    return GetPrintTicketFeatureDescriptionAdjustedForAppAndDriver(featureDescription, eForUseWithAppAndDriverType);
                    }
                }
            return null;
            }


        /// <summary>
        /// Same scan as the name lookup, but by enum. For enums with two rows, only the first row
        /// is reachable here.
        /// </summary>
        public static PrintTicketFeatureDescription GetFeatureDescriptionForFeatureEnum(AbstractPrintTicketFeature eFeature, AbstractPrintTicketForUseWithAppAndDriverType eForUseWithAppAndDriverType)
            {
            foreach (PrintTicketFeatureDescription featureDescription in _featureSuperset)
                {
                if (featureDescription.AbstractFeature == eFeature)
                    {
                    return GetPrintTicketFeatureDescriptionAdjustedForAppAndDriver(featureDescription, eForUseWithAppAndDriverType);
                    }
                }
            return null;
            }


        /// <summary>
        /// Example: "psk:ISOA4" gives prefix "psk", value "ISOA4" and PSK; "ISOA4" gives an empty
        /// prefix and Unknown.
        /// </summary>
        public static void SplitNameIntoNamespaceAndValue(string sName, out PrintTicketNamespace eNamespace, out string sNamespacePrefix, out string sValue)
            {
            // Split a "prefix:value" string into a namespace prefix and value, and also compute the associated enum
            SplitNameIntoNamespaceStringAndValue(sName, out sNamespacePrefix, out sValue);
            eNamespace = GetNamespaceEnumFromString(sNamespacePrefix);
            }


        public static void SplitNameIntoNamespaceAndConstrainedEnum(string sName, out PrintTicketNamespace eNamespace, out PrintSchemaConstrainedSetting eConstrained)
            {
            string value = "";
            string sNamespace = "";
            PrintTicketCommon.SplitNameIntoNamespaceStringAndValue(sName, out sNamespace, out value);
            eNamespace = PrintTicketCommon.GetNamespaceEnumFromString(sNamespace);
            eConstrained = PrintTicketCommon.GetConstrainedEnumFromString(value);
            }


        // Split a "prefix:value" string into a namespace prefix and value
        public static void SplitNameIntoNamespaceStringAndValue(string sName, out string sNamespace, out string sValue)
            {
            // Print driver may return a prefixed name, so split it into prefix and value
            string[] splitResult = sName.Split(':');
            // A string without a colon is all value, and one colon gives prefix and value; for
            // example, "psk:" gives "psk" and "". Two or more colons give two empty strings. An
            // empty name yields one empty part, so both outputs are empty. A null name makes Split
            // throw.
            switch (splitResult.Count())
                {
                case 1:
                    sNamespace = "";
                    sValue = splitResult[0];
                    break;
                case 2:
                    sNamespace = splitResult[0];
                    sValue = splitResult[1];
                    break;
                default:
                    sNamespace = "";
                    sValue = "";
                    return;
                }
            }
        #endregion

        #region — Private helper methods —
        // Add or update the current value as a string
        public static XElement SetCurrentValueAsString(XDocument printCapabilitiesAsXmlDocument, XElement printTicketAsXElement, string sFeatureName,
            PrintTicketNamespace eFeatureNamespace, AbstractPrintTicketCurrentValueNodeType eNodeType, string sNewValue,
            bool fCDataForXmlValueIsNeeded, bool fStripScoredPropertyPageSizeParametersOut)
            {
            // Writes sNewValue into the ticket node named "prefix:sFeatureName", creating the node
            // under the ticket root when none exists, and returns the ticket root, changed in
            // place. Null comes back for a null ticket, a namespace the capabilities root does not
            // declare, or any exception.
            string sFeaturePrefix;
            XNamespace nsPsf;

            try
                {
                //**********************************************************
                // Read and get a complete XPath to the parameter we want to set
                //**********************************************************
                XElement resultTicketRootElement = printTicketAsXElement;
                if (resultTicketRootElement == null)
                    {
                    return null;
                    }

                nsPsf = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.PSF);

                XNamespace nsFeature            = PrintTicketFeatureDescription.GetNamespace(eFeatureNamespace);
                // The prefix comes from the capabilities root while nodes are searched in the
                // ticket, so both documents are expected to share it. If the ticket uses another
                // prefix, no existing node matches and a new one is appended.
                sFeaturePrefix                  = printCapabilitiesAsXmlDocument.Root.GetPrefixOfNamespace(nsFeature);
                if(sFeaturePrefix == null)
                    {
                    return null;
                    }

                // Workaround for NUp structure (BZ 68234)

                if(sFeatureName == "JobNUpAllDocumentsContiguously" || sFeatureName == "DocumentNUp")
                    {
                    // Find an existing feature value: the Option's ScoredProperty holds the pages-per-sheet value
                    var valueNodes = resultTicketRootElement.Descendants(nsPsf + GetCurrentValueNodeTypeStringFromEnum(eNodeType))
                       .Where(theNode => (string)theNode.Attribute("name") == sFeaturePrefix + ":" + sFeatureName)
                       .Select(theNode => theNode.Element(nsPsf + "Option"));

                    // N-up features keep their setting in a scored property under the Option
                    // rather than in the Option's name, so they take this separate path whatever
                    // eNodeType says.
                    if (valueNodes != null && valueNodes.Count() != 0)
                        {
                        // Walks from the Option to its first child element, then to that element's
                        // first node, and replaces that node's content with sNewValue; with the
                        // shape built below, that node is the PagesPerSheet Value. A missing
                        // Option, or a first node that is not an element, throws, and the catch
                        // turns that into null.
                        XElement xlinkDocumentNode = valueNodes.First().FirstNode as XElement;
                        XElement targetScoredPropertyNode = (XElement)xlinkDocumentNode.FirstNode;
                        targetScoredPropertyNode.Value = sNewValue;

                        }
                    else
                        {
                        // Create the NUp feature, containing an Option with a ScoredProperty named psk:PagesPerSheet
                        // that holds an integer Value element.

                        // Start building tags using QNames from the bottom up:
                        XElement nupValueElt 		= new XElement(nsPsf + "Value",sNewValue);
						// New shape: a Feature named "prefix:Name", containing an Option,
						// containing a ScoredProperty named "<psk prefix>:PagesPerSheet",
						// containing a Value with xsi:type "xsd:integer" holding sNewValue. The
						// PagesPerSheet prefix is the one the ticket root declares for PSK; if it
						// declares none, the name starts with a bare colon.
						XAttribute nupValueXsiAttr 	= new XAttribute(PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.XSI) + "type", "xsd:integer");
                        nupValueElt.Add(nupValueXsiAttr);

						XNamespace nsPsk = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.PSK);
                        XElement nupScoredPropertyElt = new XElement(nsPsf + "ScoredProperty",nupValueElt);
						XAttribute nupScoredPropertyAttr = new XAttribute("name",resultTicketRootElement.GetPrefixOfNamespace(nsPsk) + ":PagesPerSheet");
                        nupScoredPropertyElt.Add(nupScoredPropertyAttr);

                        XElement nupOptionElt 		= new XElement(nsPsf + "Option",nupScoredPropertyElt);
                        XElement valueElement      	= new XElement(nsPsf + GetCurrentValueNodeTypeStringFromEnum(eNodeType), nupOptionElt);
                        XAttribute valueNameAttr    = new XAttribute("name", sFeaturePrefix + ":" + sFeatureName);
                        valueElement.Add(valueNameAttr);
                        // Appended as the last child of the ticket root.
                        resultTicketRootElement.Add(valueElement);
                        }	// Build scored property
                    }	// End of N-Up special case for BUG #68234
                else // else we are _not_ the N-Up special case (Bug 62464 and 68234) and are the general default route!
                    {
                    //**********************************************************
                    // Find an existing feature value by examining all of the "value" elements within the desired capability
                    //**********************************************************
                    string sValueNodeName = "Option";
                    if (eNodeType == AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit)
                        {
                        sValueNodeName = "Value";
                        }

                    // General case: each matching node maps to its psf:Value child (ParameterInit)
                    // or psf:Option child (Feature), with null where that child is absent.
                    var valueNodes = resultTicketRootElement.Descendants(nsPsf + GetCurrentValueNodeTypeStringFromEnum(eNodeType))
                        .Where(theNode => (string)theNode.Attribute("name") == sFeaturePrefix + ":" + sFeatureName)
                        .Select(theNode => theNode.Element(nsPsf + sValueNodeName));
                    //***********************************************
                    // Set the right value
                    //***********************************************
                    if (valueNodes != null && valueNodes.Count() != 0)
                        {
                        if (eNodeType == AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit)
                            {
                            // Setting XElement.Value replaces all content with one text node, so
                            // an earlier CDATA section becomes plain text. If the first match has
                            // no Value child, this throws and null is returned.
                            valueNodes.First().Value = sNewValue;
                            }
                        else
                            {
                            // For Feature nodes, the option is selected by overwriting the name
                            // attribute of the first matched Option that has one. An Option
                            // without a name attribute is left as it is, and the root is still
                            // returned.
                            var valueAttributes = valueNodes.Attributes().Where(anAttribute => anAttribute.Name.ToString() == "name");
                            if (valueAttributes != null && valueAttributes.Count() != 0)
                                {
                                valueAttributes.First().Value = sNewValue;
                                }

							// Fix for BUG #66169 Resetting the PageMediaSize in a print ticket

							// Bug 36402 - Full Measurement Units Implementation - Conforms to XPS 1.0
							// If we are setting the page media size, and want to get rid of the ScoredProperty 
							// page-height and page-width, enumerate the value children we can find, and if
							// there are any, remove them. That way, Fit to Page or Scale to Fit will operate
							// as expected, instead of being ignored in favor of the last ScoredProperty.

							if ( sFeatureName == "PageMediaSize" & fStripScoredPropertyPageSizeParametersOut )
								{
							    // Runs only when an existing node was found, since a newly created
							    // Option has no children to strip. It removes every child element
							    // of every matched Option, not only scored properties. The
							    // non-short-circuit & gives the same result as && here because
							    // both sides are plain booleans.
							    var valueChildren = valueNodes.Elements();
							    if ( valueChildren != null && valueChildren.Count() != 0 )
									{
									valueChildren.Remove();
									}
								}
                            }
                        }
                    else
                        {
                        // The value element was not found, so create the structure and insert it into the ticket, because we're choosing an option.
                        XElement valueElement = null;

                        // Creation path: the new psf:Value or psf:Option holds sNewValue as its
                        // content, wrapped in CDATA when requested.
                        if (fCDataForXmlValueIsNeeded)
                            {
                            valueElement = new XElement(nsPsf + sValueNodeName, new XCData(sNewValue));
                            }
                        else
                            {
                            valueElement = new XElement(nsPsf + sValueNodeName, sNewValue);
                            }

                        // A ParameterInit value is typed xsi:type "xsd:string". A Feature's new
                        // Option also gets sNewValue as its name attribute, which is what the
                        // readers report as the selected option. Example: a new passcode becomes a
                        // ParameterInit named "p:JobPasscodeString" holding a Value with xsi:type
                        // "xsd:string" and text "1234".
                        if (eNodeType == AbstractPrintTicketCurrentValueNodeType.E_PT_ParameterInit)
                            {
                            XAttribute stringTypeAttribute = new XAttribute((XNamespace)PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.XSI) + "type", "xsd:string");
                            valueElement.Add(stringTypeAttribute);
                            }
                        else
                            {
                            XAttribute valueNameAttribute = new XAttribute("name", sNewValue);
                            valueElement.Add(valueNameAttribute);
                            }

                        XElement valueElement2 = new XElement(nsPsf + GetCurrentValueNodeTypeStringFromEnum(eNodeType), valueElement);
                        XAttribute valueNameAttributeElement = new XAttribute("name", sFeaturePrefix + ":" + sFeatureName);
                        valueElement2.Add(valueNameAttributeElement);
                        // The wrapper is appended as the last child of the ticket root, not inside
                        // any existing element.
                        resultTicketRootElement.Add(valueElement2);
                        }
                    }

                return resultTicketRootElement;
                }
            catch (Exception ex)
                {
                string s = ex.Message;
                }

            return null;
            }


        /// <summary>
        /// Maps the capability node type enum to the psf element's local name used in capability
        /// queries. Any other value gives an empty string.
        /// </summary>
        public static string GetCapabilityNodeTypeStringFromEnum(AbstractPrintTicketCapabilityNodeType eNodeType)
            {
            switch (eNodeType)
                {
                case AbstractPrintTicketCapabilityNodeType.E_PT_Feature:
                    return "Feature";
                case AbstractPrintTicketCapabilityNodeType.E_PT_ParameterDef:
                    return "ParameterDef";
                default:
                    return "";
                }
            }


        /// <summary>
        /// Turns one capability Option element into a tuple of local name, display name, namespace
        /// enum, namespace URI, constraint, width and height. Returns null when the option has
        /// neither a name attribute nor a ScoredProperty.
        /// </summary>
        private static Tuple<string, string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting, uint, uint> ParseCapabilityInformationForAnOption(XElement ticketRootXElement, PrintTicketFeatureDescription featureDescription, XElement optionElement, 
            AbstractPrintTicketForUseWithAppAndDriverType _eForUseWithAppAndDriverType)
            {
            XNamespace nsPsf = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.PSF);

            // The option name may be either prefixed ("prefix:value") or unprefixed ("value").

            string sOptionName = "";

            if (optionElement.Attribute("name") != null)
                {
                sOptionName = optionElement.Attribute("name").Value;
                }
            else if (optionElement.Element(nsPsf + "ScoredProperty") != null)
                {
                // An option without a name attribute is identified by the text of its first
                // ScoredProperty's psf:Value, for example an N-up count such as "2".
                sOptionName = optionElement.Element(nsPsf + "ScoredProperty").Element(nsPsf + "Value").Value;
                }
            else
                {
                return null;
                }

            PrintTicketNamespace eNamespace;
            string sNamespace;
            string sLocalOptionName;

            // The prefix becomes an enum from its text alone. It is then resolved to a URI through
            // the ticket root's in-scope declarations; an unprefixed name leaves the URI empty.
            SplitNameIntoNamespaceAndValue(sOptionName, out eNamespace, out sNamespace, out sLocalOptionName);

            string sNamespaceUri = "";
            if(sNamespace.Length > 0)
                {
                sNamespaceUri = ticketRootXElement.GetNamespaceOfPrefix(sNamespace).ToString();
                }

            // The constrained attribute is required, for example "psk:DeviceSettings". Its prefix
            // part is split off and not used further, and an unrecognised value maps to None.
            string sConstrained = optionElement.Attribute("constrained").Value;

            PrintTicketNamespace eConstrainedNamespace;
            PrintSchemaConstrainedSetting eConstrained;
            SplitNameIntoNamespaceAndConstrainedEnum(sConstrained, out eConstrainedNamespace, out eConstrained);

            string sDisplayName = sLocalOptionName;

            // The display name comes from any descendant carrying an attribute whose value is
            // exactly "psk:DisplayName". It is used only when there is exactly one such
            // descendant; zero or several keep the local option name.
            var displayNameList = (from child in optionElement.Descendants() from attribute in child.Attributes() where attribute.Value == "psk:DisplayName" select child.Element(nsPsf + "Value"));
            if (displayNameList != null && displayNameList.Count() == 1)
                {
                sDisplayName = displayNameList.First().Value;
                }
            //Calculate media sizes

            uint uiMediaWidth=0, uiMediaHeight=0;

            // For CustomMediaSize, the size is whatever custom size the ticket currently selects
            // for this same feature, read through GetCurrentValueMediaSizeFeatureFromXml with the
            // same app-and-driver type; an unselected or incomplete size gives zero.
            if (sLocalOptionName == "CustomMediaSize")
                {
                // For a custom size, take the width and height from the current media size value in the ticket
                MediaSizeFeatureValue mediaSizeValue = GetCurrentValueMediaSizeFeatureFromXml(ticketRootXElement, featureDescription.FeatureName, _eForUseWithAppAndDriverType);
                uiMediaWidth = mediaSizeValue.uiWidthInMicrons;
                uiMediaHeight = mediaSizeValue.uiHeightInMicrons;
                }
            else // Get the media size information from the option itself
                {
                // Other options take width and height from a descendant tagged with exactly one
                // "psk:MediaSizeWidth" or "psk:MediaSizeHeight" attribute value. None or several
                // leave zero, so options of non-media features report 0 by 0. Convert.ToUInt32
                // throws out of this method for text that is not an unsigned integer.
                var psk_MediaSizeWidth_List = (from child in optionElement.Descendants() from attribute in child.Attributes() where attribute.Value == "psk:MediaSizeWidth" select child.Element(nsPsf + "Value"));
                if (psk_MediaSizeWidth_List != null &&  psk_MediaSizeWidth_List.Count() == 1)
                    {
                    uiMediaWidth = Convert.ToUInt32(psk_MediaSizeWidth_List.First().Value);
                    }

                var psk_MediaSizeHeight_List = (from child in optionElement.Descendants() from attribute in child.Attributes() where attribute.Value == "psk:MediaSizeHeight" select child.Element(nsPsf + "Value"));
                if (psk_MediaSizeHeight_List != null && psk_MediaSizeHeight_List.Count() == 1)
                    {
                    uiMediaHeight = Convert.ToUInt32(psk_MediaSizeHeight_List.First().Value);
                    }
                }

            return new Tuple<string, string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting, uint, uint>(sLocalOptionName, sDisplayName, eNamespace, sNamespaceUri, eConstrained, uiMediaWidth, uiMediaHeight);
            }


        /// <summary>
        /// Returns a lazy query over every psf:Option below the capability psf:Feature elements
        /// named "prefix:FeatureName". Null comes back for non-PT_OPTION rows and for features the
        /// capabilities do not list. Descendants() reaches any depth, so Options of a Feature
        /// nested inside the matched one are included too.
        /// </summary>
        private static IEnumerable<XElement> FindOptionCapabilityElementsForFeature(XDocument printCapabilitiesAsXDocument, PrintTicketFeatureDescription featureDescription)
            {
            if (featureDescription.Syntax != PrintTicketSyntax.PT_OPTION)
                {
                return null;
                }

            XNamespace nsPsf = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.PSF);
            XNamespace nsFeature = PrintTicketFeatureDescription.GetNamespace(featureDescription.Namespace);

            // The prefix comes from the capabilities root. A namespace that root does not declare
            // makes the compared name ":FeatureName", so nothing matches and null is returned.
            string sFeaturePrefix = printCapabilitiesAsXDocument.Root.GetPrefixOfNamespace(nsFeature);
            var featureElements = printCapabilitiesAsXDocument.Descendants(nsPsf + "Feature")
                .Where(featureElement => (string)featureElement.Attribute("name") == sFeaturePrefix + ":" + featureDescription.FeatureName);

            if (featureElements != null && featureElements.Count() != 0)
                {
                return featureElements.Descendants().Where(option => option.Name == nsPsf + "Option");
                }

            return null;
            }


        /// <summary>
        /// Maps a prefix string, not a namespace URI, to the enum with a case-insensitive
        /// current-culture comparison, so the result depends on the prefixes the documents use. The
        /// prefixes ns0000, ns0001, ns0002 and xrx all map to NS000x. An empty or unlisted prefix
        /// gives Unknown, and a null string throws.
        /// </summary>
        internal static PrintTicketNamespace GetNamespaceEnumFromString(string sNameSpace)
            {
            if (sNameSpace.Equals("", StringComparison.CurrentCultureIgnoreCase))
                {
                return PrintTicketNamespace.Unknown;
                }
            else if (sNameSpace.Equals("psf", StringComparison.CurrentCultureIgnoreCase))
                {
                return PrintTicketNamespace.PSF;
                }
            else if (sNameSpace.Equals("psf2", StringComparison.CurrentCultureIgnoreCase))
                {
                return PrintTicketNamespace.PSF2;
                }
            else if (sNameSpace.Equals("ns0000", StringComparison.CurrentCultureIgnoreCase))
                {
                return PrintTicketNamespace.NS000x;
                }
            else if (sNameSpace.Equals("ns0001", StringComparison.CurrentCultureIgnoreCase))
                {
                return PrintTicketNamespace.NS000x;
                }
            else if (sNameSpace.Equals("ns0002", StringComparison.CurrentCultureIgnoreCase))
                {
                return PrintTicketNamespace.NS000x;
                }
            else if (sNameSpace.Equals("xrx", StringComparison.CurrentCultureIgnoreCase))
                {
                return PrintTicketNamespace.NS000x;
                }
            else if (sNameSpace.Equals("psk", StringComparison.CurrentCultureIgnoreCase))
                {
                return PrintTicketNamespace.PSK;
                }
            else if (sNameSpace.Equals("pskv11", StringComparison.CurrentCultureIgnoreCase))
                {
                return PrintTicketNamespace.PSKV11;
                }
            else if (sNameSpace.Equals("xsd", StringComparison.CurrentCultureIgnoreCase))
                {
                return PrintTicketNamespace.XSD;
                }
            else if (sNameSpace.Equals("xsi", StringComparison.CurrentCultureIgnoreCase))
                {
                return PrintTicketNamespace.XSI;
                }
            else
                {
                return PrintTicketNamespace.Unknown;
                }
            }


        /// <summary>
        /// Maps the local part of a constrained attribute to the enum with a case-insensitive
        /// comparison: AdminSettings gives Admin, DeviceSettings gives Device, and
        /// PrintTicketSettings gives PrintTicket. "None" and any unrecognised text both give None.
        /// </summary>
        private static PrintSchemaConstrainedSetting GetConstrainedEnumFromString(string sConstrained)
            {
            if (sConstrained.Equals("None", StringComparison.CurrentCultureIgnoreCase))
                {
                return PrintSchemaConstrainedSetting.None;
                }
            else if (sConstrained.Equals("AdminSettings", StringComparison.CurrentCultureIgnoreCase))
                {
                return PrintSchemaConstrainedSetting.Admin;
                }
            else if (sConstrained.Equals("DeviceSettings", StringComparison.CurrentCultureIgnoreCase))
                {
                return PrintSchemaConstrainedSetting.Device;
                }
            else if (sConstrained.Equals("PrintTicketSettings", StringComparison.CurrentCultureIgnoreCase))
                {
                return PrintSchemaConstrainedSetting.PrintTicket;
                }
            else
                {
                return PrintSchemaConstrainedSetting.None;
                }
            }
        #endregion
        }
    }
