/*
 * Holds a native AttributeBytesIndexedList pointer and releases it through Destructor when
 * Dispose() is called. The disposal steps match those of the other wrapper classes.
 */
using System;

namespace CoreInterop
{
    public partial class JobObrefenCompleteDocSettingsClr : System.IDisposable
    {        
        /// <summary>
        /// Native list owned by this instance.
        /// </summary>
        unsafe private AttributeBytesIndexedList *m_pAttributeBytesIndexedList = null;

        #region IDisposable Members

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bDisposing)
        {
            if (bDisposing)
            {
                Destructor();
            }
        }


        /// <summary>
        /// Runs Dispose(true), which calls Destructor, and then suppresses finalization.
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
