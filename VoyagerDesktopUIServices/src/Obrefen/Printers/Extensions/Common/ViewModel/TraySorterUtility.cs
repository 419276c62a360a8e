/*
 * Reads the device's tray list from the data model, drops one tray entry when a media type,
 * product capability and paper-supply condition all hold, orders the rest by a fixed rank per tray
 * value, and caches the resulting tray-list indices. GetSortedTrayList is the public method:
 * passing true runs SortTrayList, which reads paper supply, media type, the BELMEREN capability
 * and each F_TRAY_LIST entry, builds UITraySortStruct records and sorts them with SortTrays.
 * SortTrays ranks trays through GetSortPosition, and smaller ranks come first. Every call returns
 * the same list instance, so a later reset changes a list that earlier callers still hold.
 */
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    /// <summary>
    /// Builds the display order of the device's trays and caches it as a list of tray-list
    /// collection indices.
    /// </summary>
    public class TraySorterUtility
    {
        #region Public Methods

        /// <summary>
        /// A null dataModelManager throws a NullReferenceException at the GetFeatureManagerProvider
        /// call, before either field is set.
        /// </summary>
        public TraySorterUtility(IDataModelManager dataModelManager)
        {
            _featureManagerProvider = dataModelManager.GetFeatureManagerProvider();
            _dataModelManager = dataModelManager;
        }

        /// <summary>
        /// Returns the cached list without rebuilding unless resetList is true; before the first
        /// reset it is empty.
        /// </summary>
        public List<uint> GetSortedTrayList(bool resetList)
        {
            // With false the data model is not read at all, so the result reflects the trays as
            // they were at the last reset.
            if (resetList)
            {
                SortTrayList();
            }
            
            // The field itself is returned, not a copy, so a later call with resetList true clears
            // and refills this same list under any caller still holding it.
            return sortedTrayList;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gives descending order of sort position, with the parameter names swapped relative to
        /// their roles. The second tray's position is looked up with the first tray's family.
        /// </summary>
        private int SortTrays(UITraySortStruct second, UITraySortStruct first)
        {
            // The rank of the parameter named first is compared against that of second; both use
            // first.Family, which makes no difference when called from SortTrayList because every
            // record there carries the same family.
            int firstValue = GetSortPosition(first.Tray, first.Family);
            int secondvalue = GetSortPosition(second.Tray, first.Family);
            
            // Worked case: x is tray 2 (rank 3) and y is the standard tray (rank 1); firstValue 1
            // is less than secondvalue 3, so 1 is returned and tray 2 is placed after the standard
            // tray. Lower ranks therefore end up earlier in the list.
            if (firstValue<secondvalue)
            {
                return 1;
            }
            if (firstValue > secondvalue)
            {
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// Positions rise by one per step in the order checked below: standard tray is 1, tray 1 is
        /// 2, and so on. Inserting a new check shifts every later position.
        /// </summary>
        private int GetSortPosition(ValueEnum eValue, ValueEnum eFamily)
        {
            // Ranks start at 1 so that the special auto-tray value 0 below still sorts ahead of
            // the standard tray.
            int iReturnPos = 1;
            if (eValue == ValueEnum.E_TRAY_STANDARD_TRAY)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_TRAY_1)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_TRAY_2)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_TRAY_3)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_TRAY_4)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_TRAY_5)
            {
                return iReturnPos;
            }

            iReturnPos++;
            // Bypass gets rank 7, which places it between tray 5 (6) and tray 6 (8) rather than
            // after all numbered trays.
            if (eValue == ValueEnum.E_TRAY_BYPASS)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_TRAY_6)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_TRAY_7)
            {
                return iReturnPos;
            }

            iReturnPos++;
            // This entry ranks 10, right after tray 7; it is also the one entry SortTrayList may
            // drop.
            if (eValue == ValueEnum.E_TRAY_ANY_TRAY_EXCEPT_HEAVY_HEAVY_I_E_XTRA_HV_ANY_TRAY)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_VERTICAL_TRAY)
            {
                return iReturnPos;
            }

            iReturnPos++;
            // Insert trays 1 to 15 take ranks 12 to 26 in order.
            if (eValue == ValueEnum.E_TRAY_INSERT_TRAY_1)
            {
               return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_INSERT_TRAY_2)
            {
                 return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_INSERT_TRAY_3)
            {
                 return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_INSERT_TRAY_4)
            {
                 return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_INSERT_TRAY_5)
            {
                 return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_INSERT_TRAY_6)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_INSERT_TRAY_7)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_INSERT_TRAY_8)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_INSERT_TRAY_9)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_INSERT_TRAY_10)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_INSERT_TRAY_11)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_INSERT_TRAY_12)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_INSERT_TRAY_13)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_INSERT_TRAY_14)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_INSERT_TRAY_15)
            {
                return iReturnPos;
            }

            iReturnPos++;
            // Large capacity trays 1 to 11 take ranks 27 to 37 in order.
            if (eValue == ValueEnum.E_TRAY_LARGE_CAPACITY_TRAY_1)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_LARGE_CAPACITY_TRAY_2)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_LARGE_CAPACITY_TRAY_3)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_LARGE_CAPACITY_TRAY_4)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_LARGE_CAPACITY_TRAY_5)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_LARGE_CAPACITY_TRAY_6)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_LARGE_CAPACITY_TRAY_7)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_LARGE_CAPACITY_TRAY_8)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_LARGE_CAPACITY_TRAY_9)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_LARGE_CAPACITY_TRAY_10)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_LARGE_CAPACITY_TRAY_11)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_LHS_TOP_TRAY_10000_SHT_STD_SIZES_ONLY)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_RHS_TOP_TRAY_2500_SHT_LETTER_LEG_A4_ONLY)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_RHS_BOTTOM_TRAY_5000_SHT_LETTER_LEG_A4_ONLY)
            {
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_LHS_BOTTOM_TRAY)
            {
                return iReturnPos;
            }

            iReturnPos++;
            // Auto tray ranks 42 for any other family, so it then follows every fixed tray.
            if (eValue == ValueEnum.E_TRAY_AUTO_TRAY)
            {
                // For these two families auto tray returns 0, placing it apart from all other
                // trays.
                if (eFamily == ValueEnum.E_TRAY_SCORE_ID_GARTENIA_V4 || eFamily == ValueEnum.E_TRAY_SCORE_ID_GARTENIA_PHX_V4)
                {
                    return 0; // X & PHX Auto Tray is ranked first
                }
                return iReturnPos;
            }

            iReturnPos++;
            if (eValue == ValueEnum.E_TRAY_GARTENIA_OPTIONAL_TRAY4)
            {
                return iReturnPos;
            }

            iReturnPos++;
            // Unknown tray ranks 44, the highest rank reached by a named check.
            if (eValue == ValueEnum.E_TRAY_UNKNOWN)
            {
                return iReturnPos;
            }
            // An unrecognised tray gets one past the unknown-tray position and so sits at the far
            // end of the order.
            ObrefenDebug.Assert(false, "Unknown tray: " + eValue);
            // iReturnPos is not advanced after the unknown check, so an unrecognised value also
            // returns 44 and ties with E_TRAY_UNKNOWN.
            return iReturnPos;
        }

        /// <summary>
        /// Rebuilds sortedTrayList in place from the current data model; GetSortedTrayList calls it
        /// only when asked to reset.
        /// </summary>
        private void SortTrayList()
        {
            // The cache is cleared before the data-model reads below, so if one of them throws,
            // the list is left empty.
            sortedTrayList.Clear();

            ValueEnum eCurrentPageSelect = ValueEnum.E_TRAY_UNKNOWN;
            // The current paper-supply selection is stored as each tray's family, so every tray
            // shares the same family value.
            using (OptionFeatureRefClr paperSupplyOption = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.F_PAPER_SUPPLY)) as OptionFeatureRefClr)
            {
                // If the feature reference is not an OptionFeatureRefClr, the as cast yields null
                // and this call throws, leaving the cache cleared; the same holds for the
                // media-type and tray reads below.
                eCurrentPageSelect = paperSupplyOption.GetCurrentOptionValue(eCurrentPageSelect);
            }

            ValueEnum eMediaType = ValueEnum.E_TRAY_UNKNOWN;
            using (var mediaType = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.F_LB_MEDIA_TYPE)) as OptionFeatureRefClr)
            {
                eMediaType = mediaType.GetCurrentOptionValue(eMediaType);
            }
            // Only when a real media type is chosen and the product lacks BELMEREN capability is the
            // "any tray except heavy" entry filtered out.
            bool noMedia = (eMediaType == ValueEnum.E_LB_MEDIA_TYPE_NONE_UI || eMediaType == ValueEnum.E_LB_MEDIA_TYPE_STANDARD_UI);

            // Read once per rebuild; when true, no tray is filtered out whatever the media type.
            bool bBELMEREN = _dataModelManager.GetProductDataUtility().GetBelmerenCapabilityFromProductData();
            // Inside this method the name SortTrayList refers to this local list of records, while
            // the cached result lives in the field sortedTrayList.
            List<UITraySortStruct> SortTrayList = new List<UITraySortStruct>();

            FeatureIdentifierClr TrayListCollection = new FeatureIdentifierClr(FeatureEnum.F_TRAY_LIST);
            uint nNumberOftrays = 0;
            using (ListOfValuesRefClr trayListRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(TrayListCollection) as ListOfValuesRefClr)
            {
                // The count is read once; with zero trays the loop does not run and the cache
                // stays empty.
                nNumberOftrays = trayListRef.GetNumberOfListOfValuesItems();
            }
            for (uint i = 0; i < nNumberOftrays; ++i)
            {
                ValueEnum uiTrayValue = ValueEnum.E_TRAY_UNKNOWN;
                // Each tray's value is read from the F_JOB_TRAY item at index i of the tray-list
                // collection.
                using (OptionFeatureRefClr eachTray = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.F_TRAY_LIST, i, FeatureEnum.F_JOB_TRAY)) as OptionFeatureRefClr)
                {
                    uiTrayValue = eachTray.GetCurrentOptionValue(uiTrayValue);
                }
                // Worked case: media type is a real type, BELMEREN is false, paper supply is auto
                // and the tray is the any-tray-except-heavy entry, so both parts of the inner test
                // are false and that tray is skipped; change any one of these and it is kept.
                if (noMedia == false && bBELMEREN == false)
                {
                    // Filtering applies only to that tray entry while paper supply is auto
                    // selection; in every other case all trays are kept.
                    if((eCurrentPageSelect != ValueEnum.E_TRAY_SCORE_ID_AUTO) || (uiTrayValue != ValueEnum.E_TRAY_ANY_TRAY_EXCEPT_HEAVY_HEAVY_I_E_XTRA_HV_ANY_TRAY))
                    {
                        // The original collection index i is stored, so a skipped tray leaves a
                        // gap: with four trays and index 2 skipped, the cache holds only indices
                        // 0, 1 and 3 in some order.
                        UITraySortStruct traySortStruct = new UITraySortStruct(i, uiTrayValue, eCurrentPageSelect);                 
                        SortTrayList.Add(traySortStruct);
                    }
                }
                else
                {
                    UITraySortStruct traySortStruct = new UITraySortStruct(i, uiTrayValue, eCurrentPageSelect);
                    SortTrayList.Add(traySortStruct);
                } 
            }
            // List.Sort is not stable, so trays with equal positions may come out in any order.
            SortTrayList.Sort(SortTrays);
            // Only the collection indices are cached; tray values and families are dropped once
            // sorting is done.
            foreach (var item in SortTrayList)
            {
                sortedTrayList.Add(item.CollectionIndex);
            }
        }

        /// <summary>
        /// One tray-list entry during sorting: its index in F_TRAY_LIST, its tray value and the
        /// paper-supply selection used as its family for ranking.
        /// </summary>
        public struct UITraySortStruct
        {
            public UITraySortStruct(uint _iIndex, ValueEnum _eTray, ValueEnum _eFamily)
            {
                CollectionIndex = _iIndex;
                Tray = _eTray;
                Family = _eFamily;
            }

            /// <summary>
            /// Mutable public fields; the struct is copied by value into the list, so later changes
            /// to a local copy do not affect the stored entry.
            /// </summary>
            public uint CollectionIndex;
            public ValueEnum Tray, Family;
        }
        
        /// <summary>
        /// Created once per instance and only cleared and refilled afterwards, never replaced,
        /// which is why returned references stay linked to it.
        /// </summary>
        private List<uint> sortedTrayList = new List<uint>();
        private IFeatureManagerProvider _featureManagerProvider;
        private IDataModelManager _dataModelManager;

        #endregion
    }
}
