/*
 * Managed owner of a native selection of special-page summary items. Each method passes the stored
 * pointer to the matching native function and then calls GC.KeepAlive, so this wrapper cannot be
 * collected while the native call still uses the pointer. Items are walked with a native cursor:
 * call ResetIndex, then loop over HasMoreSelectedItems and GetNextSelectedItem, with each item
 * returned in a new SpecialPageSummaryItemClr. Dispose destroys and frees the native object.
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
    // CLR VERSION of SelectedSpecialPageItems Class defined
    // SelectedSpecialPageItems
    //
    public partial class SelectedSpecialPageItemsClr : IDisposable
    {
        /// <summary>
        /// Native object owned by this wrapper; null after release.
        /// </summary>
        private unsafe SelectedSpecialPageItems* m_poSelectedSpecialPageItems;

        /// <summary>
        /// Runs the native destructor, then frees the block with its size, and nulls the field even
        /// when it was already null, so a second call does nothing.
        /// </summary>
        private unsafe void ReleaseSelectedSpecialPageItems()
        {
            SelectedSpecialPageItems* l_freeThisStickyPointer = this.m_poSelectedSpecialPageItems;
            if (l_freeThisStickyPointer != null)
            {
                newDestructorCall(l_freeThisStickyPointer);
                Delete((void *) l_freeThisStickyPointer, 32ul);
            }
            this.m_poSelectedSpecialPageItems = null;
        }

        /// <summary>
        /// Returns the raw pointer without transferring ownership; the pointer becomes invalid once
        /// this wrapper is disposed.
        /// </summary>
        public unsafe SelectedSpecialPageItems* GetSelectedSpecialPageItems()
        {
            return m_poSelectedSpecialPageItems;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool AreAnySelected()
        {
            bool returnValue = (bool)areAnySelected(m_poSelectedSpecialPageItems);
            GC.KeepAlive(this);
            return returnValue;
        }

        public unsafe uint GetNumberSelected()
        {
            uint returnValue = (uint)getNumberSelected(m_poSelectedSpecialPageItems);
            GC.KeepAlive(this);
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool AreItemsOfOneType()
        {
            bool returnValue = (bool)areItemsOfOneType(m_poSelectedSpecialPageItems);
            GC.KeepAlive(this);
            return returnValue;
        }

        public unsafe void AddSelectedItem(SpecialPageSummaryItemClr hoSpecialPageSummaryItem)
        {
            // Adds the item's underlying native object, read through GetSpecialPageSummaryItem.
            addSelectedItem(m_poSelectedSpecialPageItems, hoSpecialPageSummaryItem.GetSpecialPageSummaryItem());
            GC.KeepAlive(this);
        }

        public unsafe void Empty()
        {
            empty(m_poSelectedSpecialPageItems);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Wraps whatever the native call returns in a new managed object on every call, so two
        /// calls yield distinct wrappers.
        /// </summary>
        public unsafe SpecialPageSummaryItemClr GetFirstSelectedItem()
        {
            SpecialPageSummaryItemClr returnValue =
                 new SpecialPageSummaryItemClr(getFirstSelectedItem(m_poSelectedSpecialPageItems));
            GC.KeepAlive(this);
            return returnValue;
        }

        public unsafe void ResetIndex()
        {
            resetIndex(m_poSelectedSpecialPageItems);
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool HasMoreSelectedItems()
        {
            bool returnValue = (bool)hasMoreSelectedItems(m_poSelectedSpecialPageItems);
            GC.KeepAlive(this);
            return returnValue;
        }

        /// <summary>
        /// Each call advances the native cursor by one; pair it with HasMoreSelectedItems after
        /// ResetIndex.
        /// </summary>
        public unsafe SpecialPageSummaryItemClr GetNextSelectedItem()
        {
            SpecialPageSummaryItemClr returnValue =
                 new SpecialPageSummaryItemClr(getNextSelectedItem(m_poSelectedSpecialPageItems));
            GC.KeepAlive(this);
            return returnValue;
        }

        public void Dump(DumpArgs dumpargs)
        {
            return;
        }

        /// <summary>
        /// The native selection is released only on explicit disposal; a call with false leaves it
        /// alone.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                this.ReleaseSelectedSpecialPageItems();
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
