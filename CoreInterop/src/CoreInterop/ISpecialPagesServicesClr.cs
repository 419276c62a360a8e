/*
 * Declares the special-pages contract. Page strings are parsed into page numbers for inserts or
 * into page ranges for exceptions. A collection is prepared and identified by a
 * FeatureIdentifierClr, and that identifier is then handed to the add, edit-and-create or
 * cancel-removal calls. Selections of summary items drive deleting, promoting and demoting.
 * Observers register at a priority for one combined change notification.
 */
namespace CoreInterop
{
    using System.Collections.Generic;
    using static ObbeNo.ObserverEnumsClr;
    using static ObbeNo.DataModelIdsClr;

    /// <summary>
    /// Covers, inserts and page exceptions of the job: their collections in the data model, the
    /// page lists they apply to, and the summary the UI lists. DataModelManagerClr implements it.
    /// </summary>
    public interface ISpecialPagesServicesClr
    {
        /// <summary>
        /// Raised once for any change to a special-pages feature.
        /// </summary>
        delegate void SpecialPagesFeaturesChangedDelegate();

        /// <summary>
        /// How a page list may end when its last range is left open ("5-").
        /// </summary>
        enum OpenEndedRangePolicyEnum
        {
            UNTIL_END_OF_COLLATION_ALLOWED,
            BEGINNING_OF_NEXT_COLLATION_ALLOWED,
            SP_END_OF_JOB_BY_DEFAULT_FOR_INSERTS,
            SP_END_OF_JOB_BY_DEFAULT_FOR_EXCEPTIONS
        }

        /// <summary>
        /// Returned by GetListOfPagesForInserts and GetListOfPageRangesForExceptions to report how
        /// the page string was judged.
        /// </summary>
        enum GetPagesResultEnum
        {
            SP_PAGES_OK,
            SP_PAGES_SYNTAX_ERROR,
            SP_PAGES_OUT_OF_RANGE,
            SP_PAGES_OVERLAP
        }

        void RegisterForAnySpecialPagesFeatureChanges(SpecialPagesFeaturesChangedDelegate hoHandlerToNotify, ObserverPriorityEnum eObserverPriority);
        void UnregisterForAnySpecialPagesFeatureChanges(SpecialPagesFeaturesChangedDelegate hoHandlerToNotify, ObserverPriorityEnum eObserverPriority);
        SpecialPagesSummaryItemListClr CreateSpecialPagesSummaryItemList();
        /// <summary>
        /// The parsed result comes back through the ref list: single page numbers for inserts here,
        /// and PageRangeClr ranges for exceptions in the next method.
        /// </summary>
        GetPagesResultEnum GetListOfPagesForInserts(string sPages, OpenEndedRangePolicyEnum eOpenEndedRangePolicy, ref List<uint> rhoListOfPages);
        GetPagesResultEnum GetListOfPageRangesForExceptions(string sPages, OpenEndedRangePolicyEnum eOpenEndedRangePolicy, ref List<PageRangeClr> rhoListOfPageRanges);
        /// <summary>
        /// The returned identifier is the hoCollection that AddInserts, EditAndCreateInserts and
        /// RemoveInsertCollectionforAddOrEditDueToCancelOrError take, so this call comes first; the
        /// exception methods pair up the same way.
        /// </summary>
        FeatureIdentifierClr InitializeAnInsertCollectionForAddOrEdit(SelectedSpecialPageItemsClr hoSelectedItems);
        FeatureIdentifierClr InitializeAnExceptionCollectionForAddOrEdit(SelectedSpecialPageItemsClr hoSelectedItems);
        void AddInserts(List<uint> hoListOfPages, FeatureIdentifierClr hoCollection);
        void AddExceptions(List<PageRangeClr> hoListOfPageRanges, FeatureIdentifierClr hoCollection);
        void EditAndCreateInserts(SelectedSpecialPageItemsClr hoSelectedItems, List<uint> hoListOfPages, FeatureIdentifierClr hoCollection);
        void EditAndCreateExceptions(SelectedSpecialPageItemsClr hoSelectedItems, List<PageRangeClr> hoListOfPageRanges, FeatureIdentifierClr hoCollection);
        void RemoveInsertCollectionforAddOrEditDueToCancelOrError(FeatureIdentifierClr hoCollection);
        void RemoveExceptionCollectionforAddOrEditDueToCancelOrError(FeatureIdentifierClr hoCollection);
        /// <summary>
        /// The selection is passed by ref, so the implementation can change or replace the caller's
        /// selection; the same holds for promoting and demoting.
        /// </summary>
        void DeleteItems(ref SelectedSpecialPageItemsClr rhoSelectedItems);
        void PromoteInserts(ref SelectedSpecialPageItemsClr rhoSelectedItems);
        void DemoteInserts(ref SelectedSpecialPageItemsClr rhoSelectedItems);
        bool AreSelectedInsertsPromotable(SelectedSpecialPageItemsClr hoSelectedItems);
        bool AreSelectedInsertsDemotable(SelectedSpecialPageItemsClr hoSelectedItems);
        bool AssignSpecificIndexToSpecialPagesFeatureIdentifierClr(ref FeatureIdentifierClr rhoFeatureIdentifier, FeatureEnum eGroupFeature, uint uiIndex);
    }
}
