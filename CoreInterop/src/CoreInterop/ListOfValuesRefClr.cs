/*
 * Adds item counting and deletion for a native list-of-values reference. Each operation is a
 * direct call into Module1 followed by GC.KeepAlive, so this wrapper stays reachable until the
 * native call has returned.
 */
using System;

namespace CoreInterop
{
    public partial class ListOfValuesRefClr : FeatureRefClr
    {
        private unsafe ListOfValuesRef* m_roListOfValuesRef;

        protected override void Dispose(bool disposeManagedCode)
        {
            try
            {
            }
            finally
            {
                base.Dispose(disposeManagedCode);
            }
        }

        public unsafe uint GetNumberOfListOfValuesItems()
        {
            uint result = Module1.GetNumberOfListOfValuesItems(m_roListOfValuesRef);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void DeleteListOfValuesItem(uint uiIndex)
        {
            // Out-of-range indexes are ignored. With 3 items, index 3 deletes nothing, and an
            // empty list never deletes.
            uint uiCount = Module1.GetNumberOfListOfValuesItems(m_roListOfValuesRef);
            if (uiCount > 0 && uiIndex < uiCount)
                Module1.DeleteListOfValuesItem(m_roListOfValuesRef, uiIndex);
            GC.KeepAlive(this);
        }

        public unsafe void DeleteAllListOfValuesItems()
        {
            Module1.DeleteAllListOfValuesItems(m_roListOfValuesRef);
            GC.KeepAlive(this);
        }
    }
}
