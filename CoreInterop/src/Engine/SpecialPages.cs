using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using static ObbeNo.DataModelIdsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// One line of the special pages summary.
    /// </summary>
    internal sealed class SpecialPageEntry
    {
        public SpecialPageSummaryItemOrder Order;
        public uint StartingPage;
        public uint Quantity;
        public string Pages = "";
        public SettingPath Collection;
    }

    /// <summary>
    /// The summary order of special pages (the values of SpecialPageSummaryItemClr.OrderEnumClr).
    /// </summary>
    internal enum SpecialPageSummaryItemOrder
    {
        CoverFront = 1,
        Exception = 2,
        Insert = 3,
        CoverBack = 4
    }

    /// <summary>
    /// The job's covers, inserts and exceptions in the data model:
    /// <list type="bullet">
    /// <item>covers: COVERS_OPTION (none, front, back, front and back); each cover's settings in
    /// its collection, FEAT_FRONT_COVER or FEAT_BACK_COVER;</item>
    /// <item>inserts: the list INSERT_LIST, one item an insert with the page it follows
    /// (FEAT_PAGE_INSERTS_AFTER, 0 before the first page), the number of sheets
    /// (FEAT_PAGE_INSERTS_COUNT) and its media; INSERT_LIST_FEATURE_ACTIVE while the list holds
    /// any;</item>
    /// <item>exceptions: the list EXCEPTION_LIST, one item an exception with its pages
    /// (FEAT_EXCEPTION_PAGE_RANGE, "5-7", "5", or "5-" to the end of the job) and its settings;
    /// EXCEPTION_LIST_FEATURE_ACTIVE while the list holds any.</item>
    /// </list>
    /// An item being added has no pages yet and is not in the summary until it gets them.
    /// </summary>
    internal static class SpecialPages
    {
        public static readonly SettingPath Covers = SettingPath.Of(FeatureEnum.COVERS_OPTION);
        public static readonly SettingPath FrontCover = SettingPath.Of(FeatureEnum.FEAT_FRONT_COVER);
        public static readonly SettingPath BackCover = SettingPath.Of(FeatureEnum.FEAT_BACK_COVER);
        public static readonly SettingPath Inserts = SettingPath.Of(FeatureEnum.INSERT_LIST);
        public static readonly SettingPath Exceptions = SettingPath.Of(FeatureEnum.EXCEPTION_LIST);
        public static readonly SettingPath InsertsActive = SettingPath.Of(FeatureEnum.INSERT_LIST_FEATURE_ACTIVE);
        public static readonly SettingPath ExceptionsActive = SettingPath.Of(FeatureEnum.EXCEPTION_LIST_FEATURE_ACTIVE);
        public const FeatureEnum InsertAfterPage = FeatureEnum.FEAT_PAGE_INSERTS_AFTER;
        public const FeatureEnum InsertCount = FeatureEnum.FEAT_PAGE_INSERTS_COUNT;
        public const FeatureEnum ExceptionPages = FeatureEnum.FEAT_EXCEPTION_PAGE_RANGE;

        /// <summary>
        /// The last page of a range that runs to the end of the job.
        /// </summary>
        public const uint EndOfJob = uint.MaxValue;

        /// <summary>
        /// The highest page number a page list may name.
        /// </summary>
        public const uint LastPage = 99999;

        /// <summary>
        /// The features whose changes are special pages changes.
        /// </summary>
        public static readonly FeatureEnum[] Features =
        {
            FeatureEnum.COVERS_OPTION, FeatureEnum.FEAT_FRONT_COVER, FeatureEnum.FEAT_BACK_COVER, FeatureEnum.INSERT_LIST,
            FeatureEnum.EXCEPTION_LIST, FeatureEnum.INSERT_LIST_FEATURE_ACTIVE, FeatureEnum.EXCEPTION_LIST_FEATURE_ACTIVE
        };

        #region Summary

        public static List<SpecialPageEntry> Summary(DataModel oModel)
        {
            List<SpecialPageEntry> entries = new List<SpecialPageEntry>();
            ValueEnum eCovers = CoversValue(oModel);
            if (eCovers == ValueEnum.E_COVERS_FRONT_ONLY || eCovers == ValueEnum.E_COVERS_FRONT_AND_BACK_SAME || eCovers == ValueEnum.E_COVERS_FRONT_AND_BACK_DIFFERENT)
            {
                entries.Add(new SpecialPageEntry { Order = SpecialPageSummaryItemOrder.CoverFront, Quantity = 1, Collection = FrontCover });
            }
            List<SpecialPageEntry> exceptions = new List<SpecialPageEntry>();
            uint uiExceptions = oModel.CountListItems(SettingsLayer.Current, Exceptions);
            for (uint i = 0; i < uiExceptions; i++)
            {
                SettingPath oItem = ExceptionItem(i);
                uint uiFrom;
                uint uiTo;
                if (TryGetExceptionRange(oModel, oItem, out uiFrom, out uiTo))
                {
                    exceptions.Add(new SpecialPageEntry
                    {
                        Order = SpecialPageSummaryItemOrder.Exception, StartingPage = uiFrom, Quantity = uiTo == EndOfJob ? 0 : uiTo - uiFrom + 1,
                        Pages = RangeText(uiFrom, uiTo), Collection = oItem
                    });
                }
            }
            entries.AddRange(exceptions.OrderBy(e => e.StartingPage));
            List<SpecialPageEntry> inserts = new List<SpecialPageEntry>();
            uint uiInserts = oModel.CountListItems(SettingsLayer.Current, Inserts);
            for (uint i = 0; i < uiInserts; i++)
            {
                SettingPath oItem = InsertItem(i);
                uint uiAfter;
                if (TryGetInsertPage(oModel, oItem, out uiAfter))
                {
                    inserts.Add(new SpecialPageEntry
                    {
                        Order = SpecialPageSummaryItemOrder.Insert, StartingPage = uiAfter, Quantity = InsertSheets(oModel, oItem),
                        Pages = uiAfter == 0 ? "" : uiAfter.ToString(CultureInfo.InvariantCulture), Collection = oItem
                    });
                }
            }
            // List order within one page is the order the inserts go in.
            entries.AddRange(inserts.OrderBy(e => e.StartingPage));
            if (eCovers == ValueEnum.E_COVERS_BACK_ONLY || eCovers == ValueEnum.E_COVERS_FRONT_AND_BACK_SAME || eCovers == ValueEnum.E_COVERS_FRONT_AND_BACK_DIFFERENT)
            {
                entries.Add(new SpecialPageEntry { Order = SpecialPageSummaryItemOrder.CoverBack, Quantity = 1, Collection = BackCover });
            }
            return entries;
        }

        private static ValueEnum CoversValue(DataModel oModel)
        {
            object oValue;
            if (oModel.TryGetValue(SettingsLayer.Current, Covers, out oValue) || oModel.TryGetEffectiveDefault(Covers, out oValue))
            {
                return oValue is ValueEnum ? (ValueEnum)oValue : ValueEnum.E_COVERS_NONE;
            }
            return ValueEnum.E_COVERS_NONE;
        }

        public static SettingPath InsertItem(uint uiIndex) => Inserts.WithLeafIndex((int)uiIndex);

        public static SettingPath ExceptionItem(uint uiIndex) => Exceptions.WithLeafIndex((int)uiIndex);

        public static bool TryGetInsertPage(DataModel oModel, SettingPath oItem, out uint uiAfter)
        {
            object oValue;
            uiAfter = 0;
            if (oModel.TryGetValue(SettingsLayer.Current, oItem.Append(InsertAfterPage), out oValue) && oValue is int && (int)oValue >= 0)
            {
                uiAfter = (uint)(int)oValue;
                return true;
            }
            return false;
        }

        private static uint InsertSheets(DataModel oModel, SettingPath oItem)
        {
            object oValue;
            return oModel.TryGetValue(SettingsLayer.Current, oItem.Append(InsertCount), out oValue) && oValue is int && (int)oValue > 0 ? (uint)(int)oValue : 1;
        }

        public static bool TryGetExceptionRange(DataModel oModel, SettingPath oItem, out uint uiFrom, out uint uiTo)
        {
            object oValue;
            uiFrom = uiTo = 0;
            if (!oModel.TryGetValue(SettingsLayer.Current, oItem.Append(ExceptionPages), out oValue) || !(oValue is string))
            {
                return false;
            }
            List<Tuple<uint, uint>> ranges;
            if (ParsePages((string)oValue, true, out ranges) != ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_OK || ranges.Count != 1)
            {
                return false;
            }
            uiFrom = ranges[0].Item1;
            uiTo = ranges[0].Item2;
            return true;
        }

        public static string RangeText(uint uiFrom, uint uiTo)
        {
            string sFrom = uiFrom.ToString(CultureInfo.InvariantCulture);
            return uiTo == EndOfJob ? sFrom + "-" : uiTo == uiFrom ? sFrom : sFrom + "-" + uiTo.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region Page lists

        /// <summary>
        /// Reads a page list: pages and ranges separated by commas ("1, 3, 5-7"); with
        /// fOpenEndAllowed the last range may be left open ("9-"), running to the end of the job.
        /// Pages start at 1 and go up to LastPage; a range's first page is not after its last.
        /// </summary>
        public static ISpecialPagesServicesClr.GetPagesResultEnum ParsePages(string sPages, bool fOpenEndAllowed, out List<Tuple<uint, uint>> ranges)
        {
            ranges = new List<Tuple<uint, uint>>();
            string[] parts = (sPages ?? "").Split(',');
            if (parts.All(p => p.Trim().Length == 0))
            {
                return ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_SYNTAX_ERROR;
            }
            for (int i = 0; i < parts.Length; i++)
            {
                string sPart = parts[i].Trim();
                if (sPart.Length == 0)
                {
                    return ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_SYNTAX_ERROR;
                }
                int iDash = sPart.IndexOf('-');
                string sFrom = iDash < 0 ? sPart : sPart.Substring(0, iDash).Trim();
                string sTo = iDash < 0 ? sPart : sPart.Substring(iDash + 1).Trim();
                uint uiFrom;
                uint uiTo;
                if (!TryParsePage(sFrom, out uiFrom))
                {
                    return ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_SYNTAX_ERROR;
                }
                if (iDash >= 0 && sTo.Length == 0)
                {
                    if (!fOpenEndAllowed || i != parts.Length - 1)
                    {
                        return ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_OUT_OF_RANGE;
                    }
                    uiTo = EndOfJob;
                }
                else if (!TryParsePage(sTo, out uiTo))
                {
                    return ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_SYNTAX_ERROR;
                }
                if (uiFrom == 0 || uiFrom > LastPage || (uiTo != EndOfJob && (uiTo > LastPage || uiTo < uiFrom)))
                {
                    return ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_OUT_OF_RANGE;
                }
                ranges.Add(Tuple.Create(uiFrom, uiTo));
            }
            return ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_OK;
        }

        private static bool TryParsePage(string sPage, out uint uiPage)
        {
            uiPage = 0;
            return sPage.Length > 0 && sPage.All(char.IsDigit) && uint.TryParse(sPage, NumberStyles.None, CultureInfo.InvariantCulture, out uiPage);
        }

        /// <summary>
        /// The pages inserts go after: every page of every range, in order, each once.
        /// </summary>
        public static ISpecialPagesServicesClr.GetPagesResultEnum PagesForInserts(string sPages, out List<uint> pages)
        {
            pages = new List<uint>();
            List<Tuple<uint, uint>> ranges;
            ISpecialPagesServicesClr.GetPagesResultEnum eResult = ParsePages(sPages, false, out ranges);
            if (eResult != ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_OK)
            {
                return eResult;
            }
            SortedSet<uint> unique = new SortedSet<uint>();
            foreach (Tuple<uint, uint> oRange in ranges)
            {
                for (uint uiPage = oRange.Item1; uiPage <= oRange.Item2; uiPage++)
                {
                    unique.Add(uiPage);
                }
            }
            pages.AddRange(unique);
            return eResult;
        }

        /// <summary>
        /// The ranges exceptions cover, in order; ranges that share a page overlap and are
        /// refused.
        /// </summary>
        public static ISpecialPagesServicesClr.GetPagesResultEnum RangesForExceptions(string sPages, out List<Tuple<uint, uint>> ranges)
        {
            ISpecialPagesServicesClr.GetPagesResultEnum eResult = ParsePages(sPages, true, out ranges);
            if (eResult != ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_OK)
            {
                return eResult;
            }
            ranges = ranges.OrderBy(r => r.Item1).ToList();
            for (int i = 1; i < ranges.Count; i++)
            {
                if (ranges[i].Item1 <= ranges[i - 1].Item2)
                {
                    return ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_OVERLAP;
                }
            }
            return eResult;
        }

        #endregion

        #region Changes

        /// <summary>
        /// A new item at the end of a list, which exists (it holds its sheet count, or an empty page
        /// list) but has no pages yet.
        /// </summary>
        public static SettingPath NewItem(DataModel oModel, SettingPath oList)
        {
            SettingPath oItem = oList.WithLeafIndex((int)oModel.CountListItems(SettingsLayer.Current, oList));
            if (oList == Inserts)
            {
                oModel.SetValue(SettingsLayer.Current, oItem.Append(InsertCount), 1);
            }
            else
            {
                oModel.SetValue(SettingsLayer.Current, oItem.Append(ExceptionPages), "");
            }
            return oItem;
        }

        /// <summary>
        /// Gives the collection the first of the places and a copy of it each of the others (new
        /// items at the end of its list); no places removes it.
        /// </summary>
        public static void Place<T>(DataModel oModel, SettingPath oCollection, IList<T> places, FeatureEnum ePlaceFeature, Func<T, object> placeValue)
        {
            SettingPath oList = ListOf(oCollection);
            if (oList == null)
            {
                return;
            }
            if (places == null || places.Count == 0)
            {
                RemoveItem(oModel, oCollection);
                return;
            }
            List<KeyValuePair<SettingPath, object>> settings = RelativeSettings(oModel, oCollection);
            oModel.SetValue(SettingsLayer.Current, oCollection.Append(ePlaceFeature), placeValue(places[0]));
            for (int i = 1; i < places.Count; i++)
            {
                SettingPath oCopy = oList.WithLeafIndex((int)oModel.CountListItems(SettingsLayer.Current, oList));
                foreach (KeyValuePair<SettingPath, object> oSetting in settings)
                {
                    oModel.SetValue(SettingsLayer.Current, oCopy.Append(oSetting.Key), oSetting.Value);
                }
                oModel.SetValue(SettingsLayer.Current, oCopy.Append(ePlaceFeature), placeValue(places[i]));
            }
            UpdateActive(oModel);
        }

        /// <summary>
        /// The list an item of the inserts or exceptions belongs to, or null.
        /// </summary>
        public static SettingPath ListOf(SettingPath oItem)
        {
            if (oItem == null || oItem.Count < 1 || oItem[0].Index < 0)
            {
                return null;
            }
            SettingPath oList = SettingPath.Of(oItem[0].Feature);
            return oList == Inserts || oList == Exceptions ? oList : null;
        }

        /// <summary>
        /// The values under an item, by their paths below it.
        /// </summary>
        private static List<KeyValuePair<SettingPath, object>> RelativeSettings(DataModel oModel, SettingPath oItem)
        {
            List<KeyValuePair<SettingPath, object>> settings = new List<KeyValuePair<SettingPath, object>>();
            foreach (SettingPath oPath in oModel.PathsUnder(SettingsLayer.Current, oItem))
            {
                object oValue;
                if (oPath.Count > oItem.Count && oModel.TryGetValue(SettingsLayer.Current, oPath, out oValue))
                {
                    settings.Add(new KeyValuePair<SettingPath, object>(oPath.Skip(oItem.Count), oValue));
                }
            }
            return settings;
        }


        public static void RemoveItem(DataModel oModel, SettingPath oItem)
        {
            SettingPath oList = ListOf(oItem);
            if (oList != null)
            {
                oModel.DeleteListItem(SettingsLayer.Current, oList, (uint)oItem[0].Index);
                UpdateActive(oModel);
            }
        }

        /// <summary>
        /// Removes items of the lists, the highest index first so the others keep theirs; a cover
        /// is removed from COVERS_OPTION.
        /// </summary>
        public static void RemoveItems(DataModel oModel, IEnumerable<SettingPath> items)
        {
            foreach (SettingPath oItem in items.Where(i => ListOf(i) != null).OrderByDescending(i => i[0].Index))
            {
                RemoveItem(oModel, oItem);
            }
            foreach (SettingPath oCover in items.Where(i => i == FrontCover || i == BackCover))
            {
                ValueEnum eCovers = CoversValue(oModel);
                bool fFront = (eCovers == ValueEnum.E_COVERS_FRONT_ONLY || eCovers == ValueEnum.E_COVERS_FRONT_AND_BACK_SAME || eCovers == ValueEnum.E_COVERS_FRONT_AND_BACK_DIFFERENT) && oCover != FrontCover;
                bool fBack = (eCovers == ValueEnum.E_COVERS_BACK_ONLY || eCovers == ValueEnum.E_COVERS_FRONT_AND_BACK_SAME || eCovers == ValueEnum.E_COVERS_FRONT_AND_BACK_DIFFERENT) && oCover != BackCover;
                oModel.SetValue(SettingsLayer.Current, Covers, fFront ? ValueEnum.E_COVERS_FRONT_ONLY : fBack ? ValueEnum.E_COVERS_BACK_ONLY : ValueEnum.E_COVERS_NONE);
            }
        }

        private static void UpdateActive(DataModel oModel)
        {
            oModel.SetValue(SettingsLayer.Current, InsertsActive, Summary(oModel).Any(e => e.Order == SpecialPageSummaryItemOrder.Insert));
            oModel.SetValue(SettingsLayer.Current, ExceptionsActive, Summary(oModel).Any(e => e.Order == SpecialPageSummaryItemOrder.Exception));
        }

        /// <summary>
        /// The insert that goes in just before (iDirection -1) or after (+1) an insert at the same
        /// page, or null.
        /// </summary>
        public static SettingPath Neighbour(DataModel oModel, SettingPath oInsert, int iDirection)
        {
            uint uiPage;
            if (ListOf(oInsert) != Inserts || !TryGetInsertPage(oModel, oInsert, out uiPage))
            {
                return null;
            }
            List<SpecialPageEntry> samePage = Summary(oModel).Where(e => e.Order == SpecialPageSummaryItemOrder.Insert && e.StartingPage == uiPage).ToList();
            int iPosition = samePage.FindIndex(e => e.Collection == oInsert);
            int iOther = iPosition + iDirection;
            return iPosition >= 0 && iOther >= 0 && iOther < samePage.Count ? samePage[iOther].Collection : null;
        }

        /// <summary>
        /// Exchanges the settings of two items of a list.
        /// </summary>
        public static void Swap(DataModel oModel, SettingPath oFirst, SettingPath oSecond)
        {
            List<KeyValuePair<SettingPath, object>> first = RelativeSettings(oModel, oFirst);
            List<KeyValuePair<SettingPath, object>> second = RelativeSettings(oModel, oSecond);
            foreach (KeyValuePair<SettingPath, object> oSetting in first)
            {
                oModel.SetValue(SettingsLayer.Current, oFirst.Append(oSetting.Key), null);
            }
            foreach (KeyValuePair<SettingPath, object> oSetting in second)
            {
                oModel.SetValue(SettingsLayer.Current, oSecond.Append(oSetting.Key), null);
            }
            foreach (KeyValuePair<SettingPath, object> oSetting in second)
            {
                oModel.SetValue(SettingsLayer.Current, oFirst.Append(oSetting.Key), oSetting.Value);
            }
            foreach (KeyValuePair<SettingPath, object> oSetting in first)
            {
                oModel.SetValue(SettingsLayer.Current, oSecond.Append(oSetting.Key), oSetting.Value);
            }
        }

        #endregion
    }
}
