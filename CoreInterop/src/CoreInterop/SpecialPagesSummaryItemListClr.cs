/*
 * Managed owner of a native list of special-page summary items. It exposes the list's size,
 * whether it is empty, separate counts of cover, exception and insert items, and a forward cursor.
 * Each accessor passes the stored pointer to the matching native function and then calls
 * GC.KeepAlive, so the wrapper stays reachable for the duration of the call. To iterate, call
 * ResetIndex, then HasMoreItems and GetNextItem until no items remain. Dispose runs the native
 * destructor and frees the memory.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Proxies;
using System.Runtime.ExceptionServices;

using ObbeNo;

namespace CoreInterop
{
    // CLR VERSION of SpecialPagesSummaryItemList Class defined
    // SpecialPagesSummaryItemList
    //
    public partial class SpecialPagesSummaryItemListClr : IDisposable
    {
        private unsafe SpecialPagesSummaryItemList* m_poSpecialPagesSummaryItemList;

        /// <summary>
        /// Destroys, frees, then clears the field; with the field cleared, a second call finds null
        /// and skips both steps.
        /// </summary>
        private unsafe void ReleaseSpecialPagesSummaryItemList()
        {
            SpecialPagesSummaryItemList* l_freeThisStickyPointer = this.m_poSpecialPagesSummaryItemList;
            if (l_freeThisStickyPointer != null)
            {
                newDestructorCall(l_freeThisStickyPointer);
                Delete((void *) l_freeThisStickyPointer, 32ul);
            }
            this.m_poSpecialPagesSummaryItemList = null;
        }

        /// <summary>
        /// Raw pointer that is still owned by this wrapper and becomes invalid after Dispose.
        /// </summary>
        public unsafe SpecialPagesSummaryItemList* GetSpecialPagesSummaryItemList()
        {
            return m_poSpecialPagesSummaryItemList;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsEmpty()
        {
            bool returnValue = (bool)isEmpty(m_poSpecialPagesSummaryItemList);
            GC.KeepAlive(this);
            return returnValue;
        }

        public unsafe uint GetSize()
        {
            uint returnValue = (uint)getSize(m_poSpecialPagesSummaryItemList);
            GC.KeepAlive(this);
            return returnValue;
        }

        public unsafe void ResetIndex()
        {
            resetIndex(m_poSpecialPagesSummaryItemList);
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool HasMoreItems()
        {
            bool returnValue = (bool)hasMoreItems(m_poSpecialPagesSummaryItemList);
            GC.KeepAlive(this);
            return returnValue;
        }

        /// <summary>
        /// Moves the native cursor forward one item and wraps it in a new managed object on each
        /// call.
        /// </summary>
        public unsafe SpecialPageSummaryItemClr GetNextItem()
        {
            SpecialPageSummaryItemClr returnValue =
                 new SpecialPageSummaryItemClr(getNextItem(m_poSpecialPagesSummaryItemList));
            GC.KeepAlive(this);
            return returnValue;
        }

        /// <summary>
        /// The three per-kind counts are each reported by native code; nothing here checks that
        /// they add up to GetSize.
        /// </summary>
        public unsafe uint GetNumberOfCoverSummaryItems()
        {
            uint returnValue = (uint)getNumberOfCoverSummaryItems(m_poSpecialPagesSummaryItemList);
            GC.KeepAlive(this);
            return returnValue;
        }

        public unsafe uint GetNumberOfExceptionSummaryItems()
        {
            uint returnValue = (uint)getNumberOfExceptionSummaryItems(m_poSpecialPagesSummaryItemList);
            GC.KeepAlive(this);
            return returnValue;
        }

        public unsafe uint GetNumberOfInsertSummaryItems()
        {
            uint returnValue = (uint)getNumberOfInsertSummaryItems(m_poSpecialPagesSummaryItemList);
            GC.KeepAlive(this);
            return returnValue;
        }

        public void Dump(DumpArgs dumpargs)
        {
            return;
        }

        /// <summary>
        /// Only explicit disposal frees the native list; a call with false leaves it alone.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                this.ReleaseSpecialPagesSummaryItemList();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);

            GC.KeepAlive(this);
        }
    }

} // namespace CoreInterop
