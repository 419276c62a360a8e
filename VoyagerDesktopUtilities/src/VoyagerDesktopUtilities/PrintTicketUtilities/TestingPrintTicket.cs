/*
 * Wraps two IAbstractPrintTicket instances so that each feature query or update is sent to both.
 * Calls always go to the primary ticket first and then to the comparison ticket, and the caller
 * receives only the primary ticket's result. Setters write the new value to both tickets and then
 * read it back from each. The two capability-list queries sort the options from each ticket by
 * name and step through them in pairs. Feature-name and description lookups come from
 * PrintTicketCommon instead, and the XML getters consult only the primary ticket.
 */
using Microsoft.Samples.Printing.PrinterExtension.Types;
using System;
using System.Collections.Generic;
using System.Printing;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace VoyagerDesktopUtilities.PrintTicketUtilities
{
    /// <summary>
    /// Implements IAbstractPrintTicket by delegating to two other implementations, so it can stand
    /// anywhere a single print ticket is expected.
    /// </summary>
    public sealed class TestingPrintTicket : IAbstractPrintTicket
    {
        /// <summary>
        /// Source of every value this class returns from a forwarded call. It is set only in the
        /// constructor.
        /// </summary>
        IAbstractPrintTicket _primary;
        /// <summary>
        /// Receives the same calls as _primary, always after it. Its results are held in locals and
        /// do not reach the caller.
        /// </summary>
        IAbstractPrintTicket _comparison;

        /// <summary>
        /// Fixed at E_PT_NOT_FOR_USE_WITH_PSA and never reassigned, so both description lookups
        /// below always pass this value to PrintTicketCommon.
        /// </summary>
        AbstractPrintTicketForUseWithAppAndDriverType _eForUseWithAppAndDriverType = AbstractPrintTicketForUseWithAppAndDriverType.E_PT_NOT_FOR_USE_WITH_PSA;

        /// <summary>
        /// Stores both references as given, without checking them. A null argument first fails with
        /// a NullReferenceException when a forwarding method uses it.
        /// </summary>
        public TestingPrintTicket(IAbstractPrintTicket primaryPrintTicket, IAbstractPrintTicket comparisonPrintTicket)
        {
            _primary = primaryPrintTicket;
            _comparison = comparisonPrintTicket;
        }

        /// <summary>
        /// Asks the primary ticket and then the comparison ticket, and returns the primary answer.
        /// If the primary call throws, the comparison ticket is never queried.
        /// </summary>
        public bool IsSupportedPrintTicketFeature(string sPrintTicketFeatureName)
        {
            bool retval = _primary.IsSupportedPrintTicketFeature(sPrintTicketFeatureName);
            bool comp = _comparison.IsSupportedPrintTicketFeature(sPrintTicketFeatureName);

            return retval;
        }

        /// <summary>
        /// Same pattern as the other getters: both tickets are asked, and the primary ticket's
        /// display name is returned.
        /// </summary>
        public string GetFeatureDisplayName(string sPrintTicketFeatureName)
        {
            string retVal = _primary.GetFeatureDisplayName(sPrintTicketFeatureName);
            string comp = _comparison.GetFeatureDisplayName(sPrintTicketFeatureName);
            return retVal;
        }

        /// <summary>
        /// Neither wrapped ticket is consulted, so the list is the same whatever tickets were
        /// passed in.
        /// </summary>
        public IList<string> GetWellKnownPrintTicketFeatureNames()
        {
            return PrintTicketCommon.GetWellKnownPrintTicketFeatureNames();
        }

        /// <summary>
        /// Resolved by PrintTicketCommon alone, independent of either wrapped ticket.
        /// </summary>
        public string GetPrintTicketFeatureName(AbstractPrintTicketFeature eFeature)
        {
            return PrintTicketCommon.GetPrintTicketFeatureName(eFeature);
        }

        /// <summary>
        /// Uses _eForUseWithAppAndDriverType rather than asking either ticket, so the description
        /// does not depend on the wrapped implementations.
        /// </summary>
        public PrintTicketFeatureDescription GetFeatureDescriptionForFeatureName(string sFeature)
        {
            return PrintTicketCommon.GetFeatureDescriptionForFeatureName(sFeature, _eForUseWithAppAndDriverType);
        }

        public PrintTicketFeatureDescription GetFeatureDescriptionForFeatureEnum(AbstractPrintTicketFeature eFeature)
        {
            return PrintTicketCommon.GetFeatureDescriptionForFeatureEnum(eFeature, _eForUseWithAppAndDriverType);
        }

        /// <summary>
        /// Reads the integer from both tickets in order and returns the primary ticket's value.
        /// </summary>
        public int GetCurrentValueIntegerFeature(string sPrintTicketFeatureName)
        {
            int retVal = _primary.GetCurrentValueIntegerFeature(sPrintTicketFeatureName);
            int comp = _comparison.GetCurrentValueIntegerFeature(sPrintTicketFeatureName);

            return retVal;
        }

        public string GetCurrentValueOptionFeature(string sPrintTicketFeatureName)
        {
            string primary = _primary.GetCurrentValueOptionFeature(sPrintTicketFeatureName);
            string comp = _comparison.GetCurrentValueOptionFeature(sPrintTicketFeatureName);

            return primary;
        }

        /// <summary>
        /// The comparison ticket's media size is read after the primary one, and the primary value
        /// is what the caller gets.
        /// </summary>
        public MediaSizeFeatureValue GetCurrentValueMediaSizeFeature(string sPrintTicketFeatureName)
        {
            MediaSizeFeatureValue primary = _primary.GetCurrentValueMediaSizeFeature(sPrintTicketFeatureName);
            MediaSizeFeatureValue comp = _comparison.GetCurrentValueMediaSizeFeature(sPrintTicketFeatureName);

            return primary;
        }

        /// <summary>
        /// Returns the primary ticket's range, after the same range has also been read from the
        /// comparison ticket.
        /// </summary>
        public RangeCapabilityWRT GetRangeCapability(string sPrintTicketFeatureName)
        {
            RangeCapabilityWRT primary = _primary.GetRangeCapability(sPrintTicketFeatureName);
            RangeCapabilityWRT comp = _comparison.GetRangeCapability(sPrintTicketFeatureName);

            return primary;
        }

        /// <summary>
        /// Flattens each ticket's options into tuples of option name, namespace, namespace URI and
        /// constrained setting, then sorts each list by option name. Sorting means the two tickets
        /// may list options in different orders. For example, primary [B, A] and comparison [A, B]
        /// both become [A, B] and pair up index by index. The caller still gets the primary
        /// ticket's original list, in its original order.
        /// </summary>
        public IList<OptionValueCapability> GetCapabilitiesOptionFeature(string sPrintTicketFeatureName)
        {
            IList<OptionValueCapability> retVal = _primary.GetCapabilitiesOptionFeature(sPrintTicketFeatureName);
            IList<OptionValueCapability> comp = _comparison.GetCapabilitiesOptionFeature(sPrintTicketFeatureName);

            var list1 = new List<Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting>>();
            var list2 = new List<Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting>>();

            // foreach over a null list throws a NullReferenceException, so both tickets must
            // return a list.
            foreach (var x in retVal)
            {
                list1.Add(new Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting>(x.sOptionName, x.xmlNamespace, x.sXmlNamespaceUri, x.eConstrainedSetting));
            }

            // string.CompareTo uses a culture-sensitive comparison. Both lists use the same
            // comparer, so equal names end up at the same index.
            list1.Sort((Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting> tuple1, Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting> tuple2) =>
            {
                return tuple1.Item1.CompareTo(tuple2.Item1);
            });

            foreach (var x in comp)
            {
                list2.Add(new Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting>(x.sOptionName, x.xmlNamespace, x.sXmlNamespaceUri, x.eConstrainedSetting));
            }

            list2.Sort((Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting> tuple1, Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting> tuple2) =>
            {
                return tuple1.Item1.CompareTo(tuple2.Item1);
            });

            // The pairwise walk runs only when both tickets report the same number of options.
            // With different counts, the loop is skipped.
            if (list1.Count == list2.Count)
            {
                for (int index = 0; index < list1.Count; index++)
                {
                    var tuple1 = list1[index];
                    var tuple2 = list2[index];

                    // Compares name, namespace and URI. The constrained setting in Item4 is
                    // carried in the tuple but is not part of this check, and the loop stops at
                    // the first mismatching index.
                    if (tuple1.Item1 != tuple2.Item1 ||
                        tuple1.Item2 != tuple2.Item2 ||
                        tuple1.Item3 != tuple2.Item3)
                    {
                        break;
                    }
                }
            }

            // Returns retVal, the primary ticket's unsorted list, not the sorted list1.
            return retVal;
        }

        /// <summary>
        /// Works like GetCapabilitiesOptionFeature, but each tuple also carries the width and
        /// height in microns. Sorting is again by option name only.
        /// </summary>
        public IList<MediaSizeOptionValueCapability> GetCapabilitiesMediaSizeFeature(string sPrintTicketFeatureName)
        {
            IList<MediaSizeOptionValueCapability> retVal = _primary.GetCapabilitiesMediaSizeFeature(sPrintTicketFeatureName);
            IList<MediaSizeOptionValueCapability> comp = _comparison.GetCapabilitiesMediaSizeFeature(sPrintTicketFeatureName);

            var list1 = new List<Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting, uint, uint>>();
            var list2 = new List<Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting, uint, uint>>();

            foreach (var x in retVal)
            {
                list1.Add(new Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting, uint, uint>(x.sOptionName, x.xmlNamespace, x.sXmlNamespaceUri, x.eConstrainedSetting, x.uiWidthInMicrons, x.uiHeightInMicrons));
            }

            list1.Sort((Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting, uint, uint> tuple1, Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting, uint, uint> tuple2) =>
            {
                return tuple1.Item1.CompareTo(tuple2.Item1);
            });

            foreach (var x in comp)
            {
                list2.Add(new Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting, uint, uint>(x.sOptionName, x.xmlNamespace, x.sXmlNamespaceUri, x.eConstrainedSetting, x.uiWidthInMicrons, x.uiHeightInMicrons));
            }

            list2.Sort((Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting, uint, uint> tuple1, Tuple<string, PrintTicketNamespace, string, PrintSchemaConstrainedSetting, uint, uint> tuple2) =>
            {
                return tuple1.Item1.CompareTo(tuple2.Item1);
            });

            if (list1.Count == list2.Count)
            {
                for (int index = 0; index < list1.Count; index++)
                {
                    var tuple1 = list1[index];
                    var tuple2 = list2[index];

                    // Checks Item1 to Item5, which covers the constrained setting and the width.
                    // Height (Item6) is not among the fields checked, and the loop stops at the
                    // first mismatch.
                    if (tuple1.Item1 != tuple2.Item1 ||
                        tuple1.Item2 != tuple2.Item2 ||
                        tuple1.Item3 != tuple2.Item3 ||
                        tuple1.Item4 != tuple2.Item4 ||
                        tuple1.Item5 != tuple2.Item5)
                    {
                        break;
                    }
                }
            }


            return retVal;
        }

        /// <summary>
        /// Writes the value to the primary ticket, then to the comparison ticket, then reads it
        /// back from each. If the primary setter throws, the comparison ticket keeps its old value.
        /// </summary>
        public void SetCurrentValueIntegerFeature(string sPrintTicketFeatureName, int iNewValue)
        {
            _primary.SetCurrentValueIntegerFeature(sPrintTicketFeatureName, iNewValue);
            _comparison.SetCurrentValueIntegerFeature(sPrintTicketFeatureName, iNewValue);

            var x1 = _primary.GetCurrentValueIntegerFeature(sPrintTicketFeatureName);
            var x2 = _comparison.GetCurrentValueIntegerFeature(sPrintTicketFeatureName);
        }

        /// <summary>
        /// Same write-then-read-back sequence for option features. The option name is passed
        /// unchanged to both tickets.
        /// </summary>
        public void SetCurrentValueOptionFeature(string sPrintTicketFeatureName, string sPrintTicketOptionName)
        {
            _primary.SetCurrentValueOptionFeature(sPrintTicketFeatureName, sPrintTicketOptionName);
            _comparison.SetCurrentValueOptionFeature(sPrintTicketFeatureName, sPrintTicketOptionName);

            var x1 = _primary.GetCurrentValueOptionFeature(sPrintTicketFeatureName);
            var x2 = _comparison.GetCurrentValueOptionFeature(sPrintTicketFeatureName);
        }

        /// <summary>
        /// Both tickets receive the same option name and dimensions. The media size is then read
        /// back from each.
        /// </summary>
        public void SetCurrentValueMediaSizeFeature(string sPrintTicketFeatureName, string sPrintTicketOptionName, int iWidthInMicrons, int iHeightInMicrons)
        {
            _primary.SetCurrentValueMediaSizeFeature(sPrintTicketFeatureName, sPrintTicketOptionName, iWidthInMicrons, iHeightInMicrons);
            _comparison.SetCurrentValueMediaSizeFeature(sPrintTicketFeatureName, sPrintTicketOptionName, iWidthInMicrons, iHeightInMicrons);

            var x1 = _primary.GetCurrentValueMediaSizeFeature(sPrintTicketFeatureName);
            var x2 = _comparison.GetCurrentValueMediaSizeFeature(sPrintTicketFeatureName);
        }

        /// <summary>
        /// Commits the primary ticket before the comparison ticket. An exception from the first
        /// commit leaves the second ticket uncommitted.
        /// </summary>
        public void CommitPrintTicketChanges()
        {
             _primary.CommitPrintTicketChanges();
            _comparison.CommitPrintTicketChanges();
        }

        /// <summary>
        /// Only the primary ticket is serialized. The comparison ticket's XML is not consulted
        /// here.
        /// </summary>
        public string GetPrintTicketAsXmlString(bool prettyPrintedXml)
        {
            string retVal = _primary.GetPrintTicketAsXmlString(prettyPrintedXml);

            return retVal;
        }

        /// <summary>
        /// Returns null regardless of either wrapped ticket, so callers must handle a null result.
        /// </summary>
        internal XElement GetPrintTicketAsXmlXElement()
        {
            return null;
        }


        /// <summary>
        /// Also returns null and reads neither ticket.
        /// </summary>
        internal XElement GetPrintCapabilitiesAsXml()
        {
            return null;
        }

        /// <summary>
        /// Serialized from the primary ticket only, with prettyPrintedXml passed through unchanged.
        /// </summary>
        public string GetPrintCapabilitiesAsXmlString(bool prettyPrintedXml)
        {
            string retVal = _primary.GetPrintCapabilitiesAsXmlString(prettyPrintedXml);

            return retVal;
        }

        /// <summary>
        /// Has no body, so the given XElement does not reach either wrapped ticket.
        /// </summary>
        internal void SavePrintTicket(XElement ticketXmlToSave)
        {
        }

        /// <summary>
        /// String-valued features follow the same pattern: read both, return the primary value.
        /// </summary>
        public string GetCurrentValueStringFeature(string sPrintTicketFeatureName)
        {
            string retVal = _primary.GetCurrentValueStringFeature(sPrintTicketFeatureName);
            string comp = _comparison.GetCurrentValueStringFeature(sPrintTicketFeatureName);

            return retVal;
        }

        /// <summary>
        /// The password is read from both tickets, and the primary ticket's value is returned.
        /// </summary>
        public string GetCurrentValueJobSimpleSecurePrintPassword()
        {
            string retVal = _primary.GetCurrentValueJobSimpleSecurePrintPassword();
            string comp = _comparison.GetCurrentValueJobSimpleSecurePrintPassword();

            return retVal;
        }

        /// <summary>
        /// Reads the encoded settings from both tickets and hands back the primary ticket's string
        /// as received.
        /// </summary>
        public string GetCurrentValueBase64EncodedCompleteDocSettings()
        {
            string retVal = _primary.GetCurrentValueBase64EncodedCompleteDocSettings();
            string comp = _comparison.GetCurrentValueBase64EncodedCompleteDocSettings();

            return retVal;
        }

        /// <summary>
        /// Returns the primary ticket's XML after the comparison ticket has also produced its own.
        /// </summary>
        public string GetJobObrefenPublicDocSettingsXml()
        {
            string retVal = _primary.GetJobObrefenPublicDocSettingsXml();
            string comp = _comparison.GetJobObrefenPublicDocSettingsXml();

            return retVal;
        }

        /// <summary>
        /// Pushes the same XML string to both tickets, then reads the XML back from each in the
        /// same order.
        /// </summary>
        public void SetJobObrefenPublicDocSettingsXml(string sUpdatedJobObrefenPublicDocSettingsXml)
        {
            _primary.SetJobObrefenPublicDocSettingsXml(sUpdatedJobObrefenPublicDocSettingsXml);
            _comparison.SetJobObrefenPublicDocSettingsXml(sUpdatedJobObrefenPublicDocSettingsXml);

            var x1 = _primary.GetJobObrefenPublicDocSettingsXml();
            var x2 = _comparison.GetJobObrefenPublicDocSettingsXml();
        }

        /// <summary>
        /// The support check runs on both tickets. The primary ticket's answer decides the result.
        /// </summary>
        public bool IsSecurePrintSupported()
        {
            bool retVal = _primary.IsSecurePrintSupported();
            bool comp = _comparison.IsSecurePrintSupported();

            return retVal;
        }

        /// <summary>
        /// Applies the string to both tickets, then reads the feature back from each.
        /// </summary>
        public void SetCurrentValueStringFeature(string sPrintTicketFeatureName, string csNewValue)
        {
            _primary.SetCurrentValueStringFeature(sPrintTicketFeatureName, csNewValue);
            _comparison.SetCurrentValueStringFeature(sPrintTicketFeatureName, csNewValue);

            var x1 = _primary.GetCurrentValueStringFeature(sPrintTicketFeatureName);
            var x2 = _comparison.GetCurrentValueStringFeature(sPrintTicketFeatureName);
        }

        /// <summary>
        /// Sets the same encoded string on both tickets, primary first, and then reads it back from
        /// each.
        /// </summary>
        public void SetCurrentValueBase64EncodedCompleteDocSettings(string sNewBase64EncodedCompleteDocSettings)
        {
            _primary.SetCurrentValueBase64EncodedCompleteDocSettings(sNewBase64EncodedCompleteDocSettings);
            _comparison.SetCurrentValueBase64EncodedCompleteDocSettings(sNewBase64EncodedCompleteDocSettings);

            var x1 = _primary.GetCurrentValueBase64EncodedCompleteDocSettings();
            var x2 = _comparison.GetCurrentValueBase64EncodedCompleteDocSettings();
        }

        /// <summary>
        /// Removes the feature from both tickets, then reads the secure-print password back from
        /// each.
        /// </summary>
        public void RemoveSecurePrintFeature()
        {
            _primary.RemoveSecurePrintFeature();
            _comparison.RemoveSecurePrintFeature();

            var x1 = _primary.GetCurrentValueJobSimpleSecurePrintPassword();
            var x2 = _comparison.GetCurrentValueJobSimpleSecurePrintPassword();
        }

        /// <summary>
        /// A constant that names this wrapper, not either of the tickets it holds.
        /// </summary>
        public string GetPrintTicketImplementationNameForDebug()
        {
            return "TestingPrintTicket";
        }

        /// <summary>
        /// Returns null and reads neither ticket.
        /// </summary>
        internal XDocument GetPrintCapabilitiesAsXmlDocument()
        {
            return null;
        }
    }
}
