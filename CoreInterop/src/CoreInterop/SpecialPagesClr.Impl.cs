/*
 * Implements the native-facing functions of the selection and summary-list handles, each of which
 * holds a list of item pointers and a cursor. Iteration goes resetIndex, then hasMore and getNext
 * until getNext runs out, and every iteration over the same handle shares the one cursor. The
 * summary list destroys its items when destroyed, while a selection only clears its pointers, so
 * selected items belong to the summary list. Summary item wrappers read their fields through the
 * native pointer, sort by order value then starting page, and are equal only when they wrap the
 * same pointer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CoreInterop
{
    /// <summary>
    /// The special pages wrappers' halves: the native selection and summary list functions they
    /// call, and the summary line accessors.
    /// </summary>
    public partial class SelectedSpecialPageItemsClr
    {
        public unsafe SelectedSpecialPageItemsClr()
        {
            // Each selection gets its own Impl behind a new native handle.
            m_poSelectedSpecialPageItems = NativeHandle.Create<SelectedSpecialPageItems>(new SelectedSpecialPageItems.Impl());
        }

        private static unsafe void newDestructorCall(SelectedSpecialPageItems* p)
        {
            // Clearing only drops the pointers; the summary items themselves are not destroyed
            // here. A handle with no Impl is still released.
            SelectedSpecialPageItems.Impl oItems = SelectedSpecialPageItems.Of(p);
            if (oItems != null)
            {
                oItems.Clear();
            }
            NativeHandle.Release(p);
        }

        /// <summary>
        /// Frees the handle whatever ulSize says.
        /// </summary>
        private static unsafe void Delete(void* p, ulong ulSize) => NativeHandle.Free(p);

        private static unsafe bool areAnySelected(SelectedSpecialPageItems* p) => SelectedSpecialPageItems.Of(p).Items.Count > 0;

        private static unsafe uint getNumberSelected(SelectedSpecialPageItems* p) => (uint)SelectedSpecialPageItems.Of(p).Items.Count;

        /// <summary>
        /// True when every item shares the first item's order. An empty selection returns true,
        /// because the loop never runs and items[0] is never read.
        /// </summary>
        private static unsafe bool areItemsOfOneType(SelectedSpecialPageItems* p)
        {
            List<IntPtr> items = SelectedSpecialPageItems.Of(p).Items;
            foreach (IntPtr pItem in items)
            {
                if (SpecialPageSummaryItem.Of((SpecialPageSummaryItem*)pItem).Order != SpecialPageSummaryItem.Of((SpecialPageSummaryItem*)items[0]).Order)
                {
                    return false;
                }
            }
            return true;
        }

        private static unsafe void addSelectedItem(SelectedSpecialPageItems* p, SpecialPageSummaryItem* pItem) => SelectedSpecialPageItems.Of(p).Add(pItem);

        private static unsafe void empty(SelectedSpecialPageItems* p) => SelectedSpecialPageItems.Of(p).Clear();

        private static unsafe SpecialPageSummaryItem* getFirstSelectedItem(SelectedSpecialPageItems* p)
        {
            SelectedSpecialPageItems.Impl oItems = SelectedSpecialPageItems.Of(p);
            // Null when nothing is selected.
            return oItems.Items.Count > 0 ? (SpecialPageSummaryItem*)oItems.Items[0] : null;
        }

        private static unsafe void resetIndex(SelectedSpecialPageItems* p) => SelectedSpecialPageItems.Of(p).Cursor = 0;

        /// <summary>
        /// Stays false once the cursor reaches the item count, until resetIndex is called.
        /// </summary>
        private static unsafe bool hasMoreSelectedItems(SelectedSpecialPageItems* p) => SelectedSpecialPageItems.Of(p).Cursor < SelectedSpecialPageItems.Of(p).Items.Count;

        private static unsafe SpecialPageSummaryItem* getNextSelectedItem(SelectedSpecialPageItems* p)
        {
            SelectedSpecialPageItems.Impl oItems = SelectedSpecialPageItems.Of(p);
            // Returns the item at the cursor and then advances it. With two items, cursor 0 gives
            // the first and 1 the second; at 2 it gives null until resetIndex sets it back to 0.
            return oItems.Cursor < oItems.Items.Count ? (SpecialPageSummaryItem*)oItems.Items[oItems.Cursor++] : null;
        }
    }

    public partial class SpecialPagesSummaryItemListClr
    {
        internal unsafe SpecialPagesSummaryItemListClr(SpecialPagesSummaryItemList* poList)
        {
            m_poSpecialPagesSummaryItemList = poList;
        }

        /// <summary>
        /// Every summary line, in summary order.
        /// </summary>
        public List<SpecialPageSummaryItemClr> GetSpecialPagesSummaryItems()
        {
            List<SpecialPageSummaryItemClr> items = new List<SpecialPageSummaryItemClr>();
            // Resetting first makes the result complete even after an earlier, partial iteration;
            // the cursor is left at the end.
            ResetIndex();
            while (HasMoreItems())
            {
                items.Add(GetNextItem());
            }
            return items;
        }

        private static unsafe void newDestructorCall(SpecialPagesSummaryItemList* p)
        {
            SpecialPagesSummaryItemList.Impl oList = SpecialPagesSummaryItemList.Of(p);
            if (oList != null)
            {
                // The list owns its items and destroys each one before its handle is released.
                foreach (IntPtr pItem in oList.Items)
                {
                    SpecialPageSummaryItem.Destroy((SpecialPageSummaryItem*)pItem);
                }
            }
            NativeHandle.Release(p);
        }

        private static unsafe void Delete(void* p, ulong ulSize) => NativeHandle.Free(p);

        private static unsafe bool isEmpty(SpecialPagesSummaryItemList* p) => SpecialPagesSummaryItemList.Of(p).Items.Count == 0;

        private static unsafe uint getSize(SpecialPagesSummaryItemList* p) => (uint)SpecialPagesSummaryItemList.Of(p).Items.Count;

        private static unsafe void resetIndex(SpecialPagesSummaryItemList* p) => SpecialPagesSummaryItemList.Of(p).Cursor = 0;

        private static unsafe bool hasMoreItems(SpecialPagesSummaryItemList* p) => SpecialPagesSummaryItemList.Of(p).Cursor < SpecialPagesSummaryItemList.Of(p).Items.Count;

        private static unsafe SpecialPageSummaryItem* getNextItem(SpecialPagesSummaryItemList* p)
        {
            SpecialPagesSummaryItemList.Impl oList = SpecialPagesSummaryItemList.Of(p);
            return oList.Cursor < oList.Items.Count ? (SpecialPageSummaryItem*)oList.Items[oList.Cursor++] : null;
        }

        private static unsafe uint CountOrder(SpecialPagesSummaryItemList* p, params SpecialPageSummaryItemClr.OrderEnumClr[] aeOrders)
        {
            // Counts items whose order is any of aeOrders; the cover count passes both cover
            // orders, so front and back covers are counted together.
            uint uiCount = 0;
            foreach (IntPtr pItem in SpecialPagesSummaryItemList.Of(p).Items)
            {
                if (Array.IndexOf(aeOrders, (SpecialPageSummaryItemClr.OrderEnumClr)SpecialPageSummaryItem.Of((SpecialPageSummaryItem*)pItem).Order) >= 0)
                {
                    uiCount++;
                }
            }
            return uiCount;
        }

        private static unsafe uint getNumberOfCoverSummaryItems(SpecialPagesSummaryItemList* p) => CountOrder(p, SpecialPageSummaryItemClr.OrderEnumClr.ORDER_COVER_FRONT, SpecialPageSummaryItemClr.OrderEnumClr.ORDER_COVER_BACK);

        private static unsafe uint getNumberOfExceptionSummaryItems(SpecialPagesSummaryItemList* p) => CountOrder(p, SpecialPageSummaryItemClr.OrderEnumClr.ORDER_EXCEPTION);

        private static unsafe uint getNumberOfInsertSummaryItems(SpecialPagesSummaryItemList* p) => CountOrder(p, SpecialPageSummaryItemClr.OrderEnumClr.ORDER_INSERT);
    }

    public partial class SpecialPageSummaryItemClr
    {
        private unsafe SpecialPageSummaryItem.Impl Item => SpecialPageSummaryItem.Of(m_krSpecialPageSummaryItem);

        public OrderEnumClr GetOrder() => (OrderEnumClr)Item.Order;

        public uint GetStartingPage() => Item.StartingPage;

        public uint GetQuantity() => Item.Quantity;

        public string GetPagesControlString() => Item.PagesControlString;

        public bool IsFrontCoverItem() => GetOrder() == OrderEnumClr.ORDER_COVER_FRONT;

        public bool IsBackCoverItem() => GetOrder() == OrderEnumClr.ORDER_COVER_BACK;

        public bool IsInsertItem() => GetOrder() == OrderEnumClr.ORDER_INSERT;

        public bool IsExceptionItem() => GetOrder() == OrderEnumClr.ORDER_EXCEPTION;

        /// <summary>
        /// Wraps the summary item's underlying special page item in a new SpecialPageItemClr on
        /// each call.
        /// </summary>
        public unsafe SpecialPageItemClr GetSpecialPageItemClr() => new SpecialPageItemClr(Item.Item);

        /// <summary>
        /// "Front cover", "Back cover", "Insert" or "Exception", the pages, and with fVerbose the
        /// quantity.
        /// </summary>
        public string GetDumpDisplayString([MarshalAs(UnmanagedType.U1)] bool fVerbose)
        {
            // Any order that is not a front cover, back cover or insert is shown as Exception.
            // With fVerbose and a quantity of 2, " x2" is appended after the pages.
            string sKind = IsFrontCoverItem() ? "Front cover" : IsBackCoverItem() ? "Back cover" : IsInsertItem() ? "Insert" : "Exception";
            return sKind + " " + GetPagesControlString() + (fVerbose ? " x" + GetQuantity() : "");
        }

        /// <summary>
        /// Summary order: by kind (front cover, exceptions, inserts, back cover), then by first
        /// page.
        /// </summary>
        public virtual int CompareTo(SpecialPageSummaryItemClr other)
        {
            if (other == null)
            {
                // Null sorts before every item.
                return 1;
            }
            int iDiff = ((int)GetOrder()).CompareTo((int)other.GetOrder());
            // Order values compare as numbers first. At equal order, starting pages 3 and 7 give a
            // negative result, so page 3 sorts first.
            return iDiff != 0 ? iDiff : GetStartingPage().CompareTo(other.GetStartingPage());
        }

        public override unsafe bool Equals(object o)
        {
            // Two wrappers of the same runtime type are equal only when they wrap the same native
            // summary item, which matches GetHashCode below.
            return o != null && GetType() == o.GetType() && m_krSpecialPageSummaryItem == ((SpecialPageSummaryItemClr)o).m_krSpecialPageSummaryItem;
        }

        public virtual bool Equals(SpecialPageSummaryItemClr left, SpecialPageSummaryItemClr right)
        {
            // left must not be null, since Equals is called on it.
            return left.Equals(right);
        }

        public override unsafe int GetHashCode()
        {
            return ((IntPtr)m_krSpecialPageSummaryItem).GetHashCode();
        }

        public virtual int GetHashCode(SpecialPageSummaryItemClr target)
        {
            return target.GetHashCode();
        }
    }

    public partial class SpecialPageItemClr
    {
        public string GetDumpDisplayString([MarshalAs(UnmanagedType.U1)] bool fVerbose)
        {
            // The identifier is disposed once its display string has been read.
            using (FeatureIdentifierClr hoCollection = GetFeatureIdentifierClr())
            {
                return hoCollection.DisplayString + (fVerbose ? " (" + GetProcessingStatus() + ")" : "");
            }
        }
    }
}
