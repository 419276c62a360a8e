/*
 * Builds the display order of the output trays. It reads each tray's extension value from the data
 * model, ranks it with a fixed position table, and keeps the trays' original list indices in
 * ascending rank. SortTrayList fills the shared sortedTrayList, which GetSortedTrayList returns as
 * it is and rebuilds first only when asked to. Every tray is tagged with the same output-device
 * family, read once from the output tray parameters, and that family matters only for the
 * position-list tray.
 */
using CoreInterop;
using static ObbeNo.DataModelIdsClr;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel
{
    public class TraySorterUtility
    {
        /// <summary>
        /// One tray's entry holds its index in the data model's output tray list, its extension
        /// value and the family used when ranking it.
        /// </summary>
        public struct UITraySortStruct
        {
            public uint CollectionIndex;
            public ValueEnum Tray;
            public ValueEnum Family;

            public UITraySortStruct(uint _iIndex, ValueEnum _eTray, ValueEnum _eFamily)
            {
                CollectionIndex = _iIndex;
                Tray = _eTray;
                Family = _eFamily;
            }
        }
        private IFeatureManagerProvider _featureManagerProvider;
        private IDataModelFeatureServices _dataModelFeatureServices;

        public TraySorterUtility(IFeatureManagerProvider featureManagerProvider, IDataModelFeatureServices dataModelFeatureServices)
        {
            _featureManagerProvider = featureManagerProvider;
            _dataModelFeatureServices = dataModelFeatureServices;
        }

        /// <summary>
        /// The list is empty until the first call with resetList true. The same instance is cleared
        /// and refilled on each reset, so callers holding it see the new order.
        /// </summary>
        List<uint> sortedTrayList = new List<uint>();

        public List<uint> GetSortedTrayList(bool resetList)
        {
            if (resetList)
            {
                SortTrayList();
            }
            return sortedTrayList;
        }

        /// <summary>
        /// Sorting logic for output trays.
        /// </summary>
        /// <param name="second">Source desc for comparison.</param>
        /// <param name="first">Source desc for comparison.</param>
        /// <returns>-1,0,1 for each sorting rules.</returns>
        private int SortTrays(UITraySortStruct second, UITraySortStruct first)
        {
            // List.Sort passes its two items here as (second, first), and the method returns 1
            // when the second parameter ranks later, so trays sort by ascending position, with
            // Auto (1) before Upper (2). Both ranks use the first item's family, which equals the
            // second's because SortTrayList gives every entry the same one.
            int iFirstValue = GetSortPosition(first.Tray, first.Family);
            int iSecondValue = GetSortPosition(second.Tray, first.Family);

            if (iFirstValue < iSecondValue)
            {
                return 1;
            }
            else if (iFirstValue > iSecondValue)
            {
                return -1;
            }

            return 0;
        }

        private int GetSortPosition(ValueEnum eValue, ValueEnum eFamily)
        {
            // Positions start at 1, rise by one per check, and the first matching check wins. The
            // traced order is Auto 1, Upper 2, Lower 3, the six values after Lower 4 to 9, the
            // value after External DFE 10, Main Offset and its next seven 11 to 18, bins 19 to 34,
            // Main Offset plus 8 and 9 at 35 and 36, Position List 37, External DFE 38 and Default
            // 39.
            int iValue = 1;

            // first item in the list is "Auto"
            if (eValue == ValueEnum.OUTTRAY_AUTOMATIC)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_UPPER)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_LOWER)
            {
                return iValue;
            }
            iValue += 1;
            // The checks from here on compare against enum values counted from a base member, so
            // the ranking depends on how those members are numbered.
            if (eValue == ValueEnum.OUTTRAY_LOWER + 1)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_LOWER + 2)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_LOWER + 3)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_LOWER + 4)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_LOWER + 5)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_LOWER + 6)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_EXTERNAL_DFE + 1)
            {
                return iValue;
            }
            // offset trays
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_MAIN_OFFSET)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_MAIN_OFFSET + 1)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_MAIN_OFFSET + 2)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_MAIN_OFFSET + 3)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_MAIN_OFFSET + 4)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_MAIN_OFFSET + 5)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_MAIN_OFFSET + 6)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_MAIN_OFFSET + 7)
            {
                return iValue;
            }
            // Bins
            iValue += 1;
            // Bins rank in interleaved pairs of offsets, 0, 4, 1, 5, 2, 6, 3, 7 and then 8, 12, 9,
            // 13, 10, 14, 11, 15, taking positions 19 to 34.
            if (eValue == ValueEnum.OUTTRAY_BINS)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_BINS + 4)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_BINS + 1)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_BINS + 5)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_BINS + 2)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_BINS + 6)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_BINS + 3)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_BINS + 7)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_BINS + 8)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_BINS + 12)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_BINS + 9)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_BINS + 13)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_BINS + 10)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_BINS + 14)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_BINS + 11)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_BINS + 15)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_MAIN_OFFSET + 8)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_MAIN_OFFSET + 9)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_POSITION_LIST)
            {
                // With the tray-extension output device family, the position-list tray ranks 0,
                // ahead of Auto. With any other family it takes 37.
                if (eFamily == ValueEnum.FEMARAMA_TRAY_EXTENSION_OUTPUT_DEVICE_FAMILY)
                {
                    return iValue = 0;
                }
                else
                {
                    return iValue;
                }
            }
            // DFE
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_EXTERNAL_DFE)
            {
                return iValue;
            }
            iValue += 1;
            if (eValue == ValueEnum.OUTTRAY_DEFAULT)
            {
                return iValue;
            }
            // Any value not listed also gets 39, so it ties with Default at the end of the order.
            return iValue;
        }

        private void SortTrayList()
        {
            // Clearing first keeps indices from an earlier sort out of the rebuilt list.
            sortedTrayList.Clear();

            ValueEnum eOutputDevice = ValueEnum.OUTTRAY_DEFAULT;
            // The family is read once and shared by every entry, and OUTTRAY_DEFAULT is passed in
            // as the starting value.
            using (OptionFeatureRefClr parameterData = (_dataModelFeatureServices.GetFeatureRefClr(new FeatureIdentifierClr(FeatureEnum.FR_OUTPUT_TRAY_PARAMETERS))) as OptionFeatureRefClr)
            {
                eOutputDevice = parameterData.GetCurrentOptionValue(eOutputDevice);
            }

            List<UITraySortStruct> trayCollection = new List<UITraySortStruct>();

            FeatureIdentifierClr id = new FeatureIdentifierClr(FeatureEnum.FR_OUTPUT_TRAY);
            uint uiMaxCount = 0;
            // Only the item count is read here, and each ref is disposed by its using block as
            // soon as its value has been read.
            using (ListOfValuesRefClr outputTrayElement = (_dataModelFeatureServices.GetFeatureRefClr(id)) as ListOfValuesRefClr)
            {
                uiMaxCount = outputTrayElement.GetNumberOfListOfValuesItems();
            }

            for (uint i = 0; i < uiMaxCount; i++)
            {
                ValueEnum eCurrentValue = ValueEnum.OUTTRAY_DEFAULT;
                // Each tray's extension is read at index i of the output tray list. The index is
                // kept as CollectionIndex so the sorted result can refer back to the data model's
                // order.
                using (OptionFeatureRefClr trayElement = _dataModelFeatureServices.GetFeatureRefClr(new FeatureIdentifierClr(FeatureEnum.FR_OUTPUT_TRAY, i, FeatureEnum.FR_OUTTRAY_EXTENSION)) as OptionFeatureRefClr)
                {
                    eCurrentValue = trayElement.GetCurrentOptionValue(eCurrentValue);
                }

                UITraySortStruct newElement = new UITraySortStruct(i, eCurrentValue, eOutputDevice);
                trayCollection.Add(newElement);
            }

            // List.Sort is not stable, so trays with equal positions, such as two unlisted values,
            // may come out in either order.
            trayCollection.Sort(SortTrays);

            foreach (UITraySortStruct sortedElement in trayCollection)
            {
                // Only the original indices are kept. For example, extension values Lower, Auto
                // and Upper at indices 0, 1 and 2 yield 1, 2, 0.
                sortedTrayList.Add(sortedElement.CollectionIndex);
            }
        }
    }
}
