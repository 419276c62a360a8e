/*
 * Gives managed callers static access to the native execution context dictionary, and owns one
 * native lifetime object that is freed on Dispose. Each static method fetches the dictionary again
 * through GetExecutionContextDictionary and hands it to the matching native function, so managed
 * code never holds the dictionary between calls. ExecutionContextEnum values cross the boundary as
 * plain ints. Disposal follows the same pattern as the other wrappers: Destructor destroys and
 * frees the native object, then nulls the pointer.
 */
using System;

using Obrefen.Printers.Extensions.Common.Utility;

namespace CoreInterop
{
    /// <summary>
    /// ExecutionContext exposes methods for static calls relating to
    /// determining the context in which code is executing.
    /// </summary>
    public class ExecutionContextClr : System.IDisposable
    {        
        /// <summary>
        /// Native lifetime object owned by this instance; it is null after Destructor.
        /// </summary>
        unsafe private ExecutionContextLifetime *m_pExecutionContextLifetime = null;

        /// <summary>
        /// Destroys the object before releasing its memory, then clears the field so a second call
        /// does nothing.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "Native owns this object, cannot depend on GC to free")]
        private unsafe void Destructor()
        {
            ExecutionContextLifetime* poTemp = m_pExecutionContextLifetime;
            if (poTemp != null)
            {
                xrCoreInteropClrCLRExecutionContextLifetime.Destructor(poTemp);
                xrCoreInteropClrCLRMemory.Delete((void*)poTemp, 16ul);
            }
            m_pExecutionContextLifetime = null;
        }

        #region External Entry Point Methods

        unsafe public static ExecutionContextEnum GetMostRecentContext()
        {
            // The native function returns an integer, which is cast to ExecutionContextEnum
            // without a range check.
            return (ExecutionContextEnum)xrCoreInteropClrCLRExecutionContextLifetime.GetMostRecentContext(xrCoreInteropClrCLRExecutionContextLifetime.GetExecutionContextDictionary());
        }


        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        unsafe public static bool DoesContextInformationDictionaryEntryExist(ExecutionContextEnum eExecutionContext)
        {
            // Looks up the enum's integer value in the native dictionary; the return is marshaled
            // as a one-byte bool.
            return xrCoreInteropClrCLRExecutionContextLifetime.DoesContextInformationDictionaryEntryExist(xrCoreInteropClrCLRExecutionContextLifetime.GetExecutionContextDictionary(), (int)eExecutionContext);
        }

        unsafe public static void RemoveContextInformationDictionaryEntry(ExecutionContextEnum eExecutionContext)
        {
            // Removes one context's entry from the native dictionary.
            xrCoreInteropClrCLRExecutionContextLifetime.RemoveContextInformationDictionaryEntry(xrCoreInteropClrCLRExecutionContextLifetime.GetExecutionContextDictionary(), (int)eExecutionContext);
        }

        unsafe public static void RemoveAllContextInformationDictionaryEntries()
        {
            // Clears every entry from the dictionary.
            xrCoreInteropClrCLRExecutionContextLifetime.RemoveAllContextInformationDictionaryEntries(xrCoreInteropClrCLRExecutionContextLifetime.GetExecutionContextDictionary());
        }

        #endregion External Entry Point Methods

        #region IDisposable Members

        /// <summary>
        /// Only bDisposing true reaches Destructor.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bDisposing)
        {
            if (bDisposing)
            {
                Destructor();
            }
        }


        public void Dispose()
        {
			// Frees native state before suppressing finalization.
			this.Dispose(true);
			System.GC.SuppressFinalize(this);

            GC.KeepAlive(this);
        }
       
        #endregion     

    }
}
