/*
 * Turns a summary XML element into a SummaryData object. It reads the image, an optional height
 * index, the presentation type, the name, and one item per line element. Each line becomes either
 * a plain SummaryItemData or, when it has an options child, a SummaryItemWithOptionsData resolved
 * against the option definitions element. Failures are written to Debug output and never thrown. A
 * partly filled object, or a null item, can therefore come back to the caller.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Xml.Linq;

using CoreInterop;
using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Data;

namespace VoyagerDesktopUIServices.ViewModel.Data
{
    public class SummaryData
    {
        /// <summary>
        /// STANDARD_SUMMARY is member 0 and is what PresentationType holds when the presentation
        /// string matches no case.
        /// </summary>
        public enum SummaryPresentationType
        {
            STANDARD_SUMMARY,
            PAPER_SUMMARY,
            ADVANCED_PAPER_SUMMARY,
            FINISHING_SUMMARY,
            ADVANCED_FINISHING_SUMMARY,
            LAYOUT_SUMMARY,
            COVERS_SUMMARY,
            COLOR_BY_WORDS_SUMMARY,
        }

        public SummaryData()
        {
        }

        public List<SummaryItemData> SummaryItems { set; get; }
        public StringData SummaryName { set; get; }
        public ImageData Image { set; get; }
        public SummaryPresentationType PresentationType { set; get; }
        /// <summary>
        /// Null when the summary element has no height-index child.
        /// </summary>
        public int? HeightIndex { set; get; }

        /// <summary>
        /// Scans the items in order and returns the first one whose leaf feature enum matches, or
        /// null if none does. SummaryItems must have been filled first, because a null list makes
        /// the foreach throw.
        /// </summary>
        public SummaryItemData GetSummaryItemDataForFeature(FeatureEnum feature)
        {
            foreach (SummaryItemData summaryItemData in SummaryItems)
            {
                if (summaryItemData.Feature.GetLeafFeatureEnumClr() == feature)
                {
                    return summaryItemData;
                }
            }
            return null;
        }

        /// <summary>
        /// Always returns a new object. If an exception stops the try block early, the fields set
        /// so far stay and the rest keep their defaults. For example, if parsing fails before the
        /// list is created, SummaryItems stays null.
        /// </summary>
        internal static SummaryData InitializeFromParentElement(XElement xDataElement, XElement xOptionDefinitionsElement)
        {
            SummaryData summaryData = new SummaryData();

            try
            {
                XElement xSummaryElement = xDataElement.Element("summary");

                summaryData.Image = DataUtility.ReadImageFromParent(xSummaryElement);

                XElement heightIndexElement = xSummaryElement.Element("height-index");
                if (heightIndexElement != null)
                {
                    // A non-numeric value makes int.Parse throw FormatException. That exception is
                    // caught below and ends parsing, so the presentation, name and items are never
                    // read.
                    summaryData.HeightIndex = int.Parse(heightIndexElement.Value);
                }

                string presentationType = xSummaryElement.Element("presentation").Value;
                switch (presentationType)
                {
                    case "standard-summary":
                        summaryData.PresentationType = SummaryPresentationType.STANDARD_SUMMARY;
                        break;
                    case "paper-summary":
                        summaryData.PresentationType = SummaryPresentationType.PAPER_SUMMARY;
                        break;
                    case "advanced-paper-summary":
                        summaryData.PresentationType = SummaryPresentationType.ADVANCED_PAPER_SUMMARY;
                        break;
                    case "covers-summary":
                        summaryData.PresentationType = SummaryPresentationType.COVERS_SUMMARY;
                        break;
                    case "finishing-summary":
                        summaryData.PresentationType = SummaryPresentationType.FINISHING_SUMMARY;
                        break;
                    case "layout-summary":
                        summaryData.PresentationType = SummaryPresentationType.LAYOUT_SUMMARY;
                        break;
                    case "color-by-words-summary":
                        summaryData.PresentationType = SummaryPresentationType.COLOR_BY_WORDS_SUMMARY;
                        break;
                    case "advanced-finishing-summary":
                        summaryData.PresentationType = SummaryPresentationType.ADVANCED_FINISHING_SUMMARY;
                        break;
                }
                // Color-by-words summaries are given no name; every other type reads the feature
                // name from the summary element.
                if(summaryData.PresentationType == SummaryPresentationType.COLOR_BY_WORDS_SUMMARY)
                {
                    summaryData.SummaryName = null;
                }
                else
                {
                    summaryData.SummaryName = DataUtility.ReadFeatureNameFromParentElement(xSummaryElement);
                }

                summaryData.SummaryItems = new List<SummaryItemData>();
                // Descendants returns every nested line element in document order, not only direct
                // children.
                IEnumerable<XElement> lines = xSummaryElement.Descendants("line");

                foreach (XElement line in lines)
                {
                    // CreateSummaryItem returns null when it fails, and that null is added to the
                    // list as it is.
                    SummaryItemData summaryItemData = CreateSummaryItem(line, xOptionDefinitionsElement);
                    summaryData.SummaryItems.Add(summaryItemData);
                }

            }
            catch (Exception ex)
            {
                Debug.WriteLine("Could not populate summary data based on selections");
                Debug.WriteLine("Exception was: " + ex.ToString());
            }

            return summaryData;
        }

        /// <summary>
        /// The type attribute selects the item type, and a missing or unrecognised value keeps
        /// SELECTED_OPTION. An options child then decides which factory builds the item. Any
        /// exception is logged, and null is returned.
        /// </summary>
        private static SummaryItemData CreateSummaryItem(XElement summaryItemElement, XElement xOptionDefinitionsElement)
        {
            SummaryItemData summaryItemData = null;

            try
            {
                SummaryItemData.SummaryItemType type = SummaryItemData.SummaryItemType.SELECTED_OPTION;
                XAttribute typeAttribute = summaryItemElement.Attribute("type");
                if (typeAttribute != null)
                {
                    if (typeAttribute.Value == "toggle")
                    {
                        type = SummaryItemData.SummaryItemType.TOGGLE;
                    }
                    else if (typeAttribute.Value == "dfa-finishing")
                    {
                        type = SummaryItemData.SummaryItemType.DFA_FINISHING;
                    }
                    else if (typeAttribute.Value == "media-weight")
                    {
                        type = SummaryItemData.SummaryItemType.MEDIA_WEIGHT;
                    }
                    else if (typeAttribute.Value == "media-by-name")
                    {
                        type = SummaryItemData.SummaryItemType.MEDIA_BY_NAME;
                    }
                    else if (typeAttribute.Value == "inserter-tray")
                    {
                        type = SummaryItemData.SummaryItemType.INSERTER_TRAY;
                    }
                }

                if (summaryItemElement.Element("options") == null)
                {
                    summaryItemData = SummaryItemData.CreateFromParentElement(summaryItemElement, type);
                }
                else
                {
                    summaryItemData = SummaryItemWithOptionsData.CreateFromSummaryItemElement(summaryItemElement, type, xOptionDefinitionsElement);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Could not populate summary item data for summary item - skipping");
                Debug.WriteLine("Exception was: " + ex.ToString());
            }

            return summaryItemData;
        }
    }
}
