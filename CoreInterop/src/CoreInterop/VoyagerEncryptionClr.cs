/*
 * Owns one native VoyagerEncryption object, runs its self test on request, and frees the object on
 * Dispose. Destructor destroys the object before releasing its memory and clears the pointer.
 */
using System;


namespace CoreInterop
{
    /// <summary>
    /// VoyagerEncryption supports encrypting and decrypting
    /// Voyager settings. 
    /// </summary>
    public class VoyagerEncryptionClr : System.IDisposable
    {        
        /// <summary>
        /// Native object owned by this wrapper; Destructor sets it to null after freeing it.
        /// </summary>
        unsafe private VoyagerEncryption *m_poVoyagerEncryption = null;


        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "Native owns this object, cannot depend on GC to free")]
        private unsafe void Destructor()
        {
            // The field is cleared inside the null check, so it is reset only when an object was
            // actually freed.
            VoyagerEncryption* poTemp = m_poVoyagerEncryption;
            if (poTemp != null)
            {
                xrCoreInteropClrCLRVoyagerEncryption.Destructor(poTemp);
                // The second argument is the byte count given to the native release call.
                xrCoreInteropClrCLRMemory.Delete((void*)poTemp, 160ul);
                m_poVoyagerEncryption = null;
            }
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        unsafe public bool SelfTest()
        {
            // Returns the native self-test result, marshaled as a one-byte bool.
            bool r = xrCoreInteropClrCLRVoyagerEncryption.SelfTest(m_poVoyagerEncryption);
            GC.KeepAlive(this);
            return r;
        }


		#region IDisposable Members

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bDisposing)
        {
            if (bDisposing)
            {
                Destructor();
            }
        }


        /// <summary>
        /// Runs Dispose(true) to free the native object, then suppresses finalization.
        /// </summary>
        public void Dispose()
        {
			this.Dispose(true);
			System.GC.SuppressFinalize(this);

            GC.KeepAlive(this);
        }
       
		#endregion

    }
}
