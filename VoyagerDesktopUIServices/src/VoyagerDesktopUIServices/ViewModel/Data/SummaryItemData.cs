/*
 * Holds one summary line: its item type and the feature it shows. The factory reads the feature
 * from the line element and still returns the item, with Feature left null, if reading fails.
 */
using System;
using System.Diagnostics;
using System.Xml.Linq;

using CoreInterop;

namespace VoyagerDesktopUIServices.ViewModel.Data
{
    public class SummaryItemData
    {
        public enum SummaryItemType
        {
            SELECTED_OPTION,
            TOGGLE,
            DFA_FINISHING,
            MEDIA_WEIGHT,
            MEDIA_BY_NAME,
            INSERTER_TRAY,
        }

        /// <summary>
        /// Type is fixed when the item is created, and Feature is filled in afterwards by the
        /// factory.
        /// </summary>
        public SummaryItemData(SummaryItemType type)
        {
            Type = type;
        }

        public SummaryItemType Type { get; set; }
        public FeatureIdentifierClr Feature { get; set; }

        /// <summary>
        /// Always returns an object. When ReadFeatureFromParentElement throws, the error goes to
        /// Debug output and Feature stays null.
        /// </summary>
        internal static SummaryItemData CreateFromParentElement(XElement summaryItemElement, SummaryItemType type)
        {
            SummaryItemData summaryItemData = new SummaryItemData(type);

            try
            {
                summaryItemData.Feature = Obrefen.Printers.Extensions.Common.Data.DataUtility.ReadFeatureFromParentElement(summaryItemElement);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Could not populate summary item");
                Debug.WriteLine("Exception was: " + ex.ToString());
            }

            return summaryItemData;
        }
    }
}
