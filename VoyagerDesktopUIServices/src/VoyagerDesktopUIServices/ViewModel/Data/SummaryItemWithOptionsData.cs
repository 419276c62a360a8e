/*
 * Extends a summary item with a list of options and two flags. The factory reads the feature and
 * the option IDs from the line element. It then looks up each ID in the option-definitions element
 * and appends all options found. Errors are logged and the partly built item is still returned.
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
    public class SummaryItemWithOptionsData : SummaryItemData
    {
        public SummaryItemWithOptionsData(SummaryItemType type) : base(type)
        {
        }

        public List<OptionData> Options { get; set; }
        /// <summary>
        /// Read from the for-summary-purposes-only setting, with false when it is absent.
        /// </summary>
        public bool IsForSummaryPurposesOnly { get; set; }
        /// <summary>
        /// Read from the no-minimum-supported-values setting, with false when it is absent.
        /// </summary>
        public bool NoMinimumSupportedValues { get; set; }

        /// <summary>
        /// The return type is the base class, so callers have to cast to reach Options and the
        /// flags.
        /// </summary>
        internal static SummaryItemData CreateFromSummaryItemElement(XElement summaryItemElement, SummaryItemType type, XElement xOptionDefinitionsElement)
        {
            SummaryItemWithOptionsData summaryItemData = new SummaryItemWithOptionsData(type);

            try
            {
                summaryItemData.Feature = DataUtility.ReadFeatureFromParentElement(summaryItemElement);
                summaryItemData.Options = new List<OptionData>();
                List<string> xOptionIdList = DataUtility.ReadOptionIdsFromParentElement(summaryItemElement);
                // Each ID can add zero or more options, appended in ID order. The out values for
                // enable, icon, availability and stock image are discarded.
                foreach (string xOptionId in xOptionIdList)
                {
                    Boolean enable;
                    ImageData icon;
                    Boolean available;
                    ImageData imageStockType;
                    summaryItemData.Options.AddRange(DataUtility.ReadOptionsFromParentElement(xOptionId, xOptionDefinitionsElement, out enable, out icon, out available, out imageStockType));
                }
                // Both flags are read after the options. An exception while building options skips
                // them, so they stay false.
                summaryItemData.IsForSummaryPurposesOnly = DataUtility.ReadBooleanFromParentElement(summaryItemElement, "for-summary-purposes-only", false);
                summaryItemData.NoMinimumSupportedValues = DataUtility.ReadBooleanFromParentElement(summaryItemElement, "no-minimum-supported-values", false);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Could not populate options with options summary item");
                Debug.WriteLine("Exception was: " + ex.ToString());
            }

            return summaryItemData;
        }
    }
}
