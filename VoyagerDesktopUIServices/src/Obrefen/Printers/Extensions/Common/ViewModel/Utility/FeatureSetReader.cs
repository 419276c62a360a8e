using System;
using System.Collections.Generic;
using System.Linq;
using Obrefen.Printers.Extensions.Common.Utility;
using System.Xml.Linq;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Utility
{
    /// <summary>
    /// The FeatureSetReader class is a static utility that has methods to read Feature Set data from UI data.
    /// </summary>
    public class FeatureSetReader
    {
        /// <summary>
        /// Reads the relevant section of UI Data based on the featureSetOrderingId to find the proper feature-set-order tag.
        /// Then finds the corresponding feature-set tag that matches the featureSetId, and use its summary-id attribute value
        /// to generates a SummaryData object.   
        /// </summary>
        /// <param name="featureSetOrderingId"></param>
        /// <param name="featureSetId"></param>
        /// <param name="uiDataDocument"></param>
        /// <param name="optionDefinitionElement"></param>
        /// <param name="summaryDefinitionElement"></param>
        /// <returns></returns>
        public static SummaryData GetSummaryDataForFeatureSet(string featureSetOrderingId, string featureSetId, 
                                                              XDocument uiDataDocument, XElement optionDefinitionElement, XElement summaryDefinitionElement)
        {
            // Any exception while reading the XML, such as a missing element or attribute, is
            // swallowed and the method returns null.
            try
            {
                // Get "feature-set-order" node for current featureSetOrderingId in uiData
                var foundFeatureSetOrder = from featureSetOrder in uiDataDocument.Root.Element("feature-set-order-lists").Elements("feature-set-order")
                                           where (string)featureSetOrder.Attribute("id") == featureSetOrderingId
                                           select featureSetOrder;
                // The query result is never null; the Count check is what detects a missing
                // ordering id, which asserts in debug and returns null.
                if (foundFeatureSetOrder == null || foundFeatureSetOrder.Count() == 0)
                {
                    ObrefenDebug.Assert(false, "Unable to find feature-set-order data with id=" + featureSetOrderingId + " in the UI Data.");
                    return null;
                }

                // Get the "feature-set" node for the given featureSetId.
                var foundFeatureSet = from featureSet in foundFeatureSetOrder.First().Elements("feature-set")
                                      where featureSet.Attribute("feature-set-id").Value == featureSetId
                                      select featureSet;
                // No matching feature set returns null without an assert, unlike a missing
                // ordering id.
                if (foundFeatureSet == null || foundFeatureSet.Count() == 0)
                {
                    return null;
                }

                // Generate a SummaryData object using the corresponding summary-id value.
                return SummaryData.CreateSummaryDataForSummaryId(foundFeatureSet.First().Attribute("summary-id").Value, optionDefinitionElement, summaryDefinitionElement);
            }
            catch { }
            // Also the result when an exception was swallowed above.
            return null;
        }

        /// <summary>
        /// For the given summaryId, return the list of featureSet names that have that summaryId.
        /// </summary>
        /// <param name="featureSetOrderingId"></param>
        /// <param name="summaryId"></param>
        /// <param name="uiDataDocument"></param>
        /// <returns></returns>
        public static List<string> GetFeatureSetNamesForSummary(string featureSetOrderingId, string summaryId, XDocument uiDataDocument)
        {
            // Returned empty, not null, when the ordering exists but no feature set has this
            // summary id.
            List<string> foundFeatureSets = new List<string>();

            // Get "feature-set-order" node for current featureSetOrderingId in uiData
            var listOfFeatureSetOrder = from featureSetOrder in uiDataDocument.Root.Element("feature-set-order-lists").Elements("feature-set-order")
                                        where (string)featureSetOrder.Attribute("id") == featureSetOrderingId
                                        select featureSetOrder;
            // Unlike the sibling methods there is no try block here, so a missing root section or
            // a feature-set without a summary-id attribute throws to the caller.
            if (listOfFeatureSetOrder == null || listOfFeatureSetOrder.Count() == 0)
            {
                ObrefenDebug.Assert(false, "Unable to find feature-set-order data with id=" + featureSetOrderingId + " in the UI Data.");
                // A missing ordering id returns null, so callers must tell null apart from an
                // empty list.
                return null;
            }

            // Get the list of "feature-set" nodes for the given summaryId.
            var foundFeatureSet = from featureSet in listOfFeatureSetOrder.First().Elements("feature-set")
                                  where featureSet.Attribute("summary-id").Value== summaryId
                                  select featureSet;
            if (foundFeatureSet == null || foundFeatureSet.Count() == 0)
            {
                return foundFeatureSets;
            }

            foreach (var found in foundFeatureSet)
            {
                // Names are added in document order; duplicates in the XML stay duplicated.
                foundFeatureSets.Add(found.Attribute("feature-set-id").Value);
            }

            return foundFeatureSets;
        }

        /// <summary>
        /// Given a feature set order id, retrieve the list of feature sets in the order listed in UI Data, returned as a
        /// List of FeatureSet enumerations.
        /// </summary>
        /// <param name="featureSetOrderingId"></param>
        /// <param name="uiDataDocument"></param>
        /// <returns></returns>
        public static List<FeatureSetEnum> GetOrderedFeatureSets(string featureSetOrderingId, XDocument uiDataDocument)
        {
            // Filled in document order, which is the display order the caller receives.
            List<FeatureSetEnum> orderedFeatureSetList = new List<FeatureSetEnum>();

            try
            {
                // Get "feature-set-order" node for current featureSetOrderingId in uiData
                var foundFeatureSetOrder = from featureSetOrder in uiDataDocument.Root.Element("feature-set-order-lists").Elements("feature-set-order")
                                           where (string)featureSetOrder.Attribute("id") == featureSetOrderingId
                                           select featureSetOrder;
                // A missing ordering id returns null after the assert, while an exception below
                // returns the partly filled list instead.
                if (foundFeatureSetOrder == null || foundFeatureSetOrder.Count() == 0)
                {
                    ObrefenDebug.Assert(false, "Unable to find feature-set-order data with id=" + featureSetOrderingId + " in the UI Data.");
                    return null;
                }

                // Iterates the children of every matching feature-set-order, so a duplicated id
                // would merge both lists.
                foreach (XElement foundFeatureSet in foundFeatureSetOrder.Elements())
                {
                    FeatureSetEnum? featureSetEnumValue = FeatureSetDictionary.ConvertFeatureSetEnumStringToEnum(foundFeatureSet.Attribute("feature-set-id").Value);
                    // Ids that do not map to a FeatureSetEnum are skipped and leave no gap in the
                    // order.
                    if (featureSetEnumValue != null)
                    {
                        orderedFeatureSetList.Add((FeatureSetEnum)featureSetEnumValue);
                    }
                }
            }
            catch { }

            return orderedFeatureSetList;
        }
    }
}
