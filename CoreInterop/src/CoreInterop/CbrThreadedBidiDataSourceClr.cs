/*
 * Owns a native threaded bidi data source, the native driver property bag and the managed
 * property-bag access wrapper, and frees all three together on Dispose. Only an explicit Dispose
 * call releases anything, because the disposing flag gates all cleanup.
 */
namespace CoreInterop
{
    public partial class CbrThreadedBidiDataSourceClr : IDataSourceClr, System.IDisposable
    {
        private InteropPrinterPropertyBagAccessClr m_hInteropDriverPropertyBagAccessClr;

        private unsafe ObrefenDriverPropertyBag* m_poDriverPropertyBag;

        private unsafe CbrThreadedBidiDataSource* m_poCbrThreadedBidiDataSource;

        /// <summary>
        /// Releases the data source first, then the driver property bag, then the access wrapper.
        /// Each native object goes through its Destroy call before its memory is deleted. Each
        /// field is set to null afterwards, so a second call finds nothing and does nothing.
        /// </summary>
        private unsafe void ReleaseNativeResources()
        {
            CbrThreadedBidiDataSource* intPtr = m_poCbrThreadedBidiDataSource;
            if (intPtr != null)
            {
                Module1.DestroyCbrThreadedBidiDataSource(intPtr);
                Module1.delete((void*)intPtr, 448UL);
            }
            m_poCbrThreadedBidiDataSource = null;
            ObrefenDriverPropertyBag* intPtr2 = m_poDriverPropertyBag;
            if (intPtr2 != null)
            {
                Module1.DestroyDriverPropertyBag(intPtr2);
                Module1.delete((void*)intPtr2, 208UL);
            }
            m_poDriverPropertyBag = null;
            InteropPrinterPropertyBagAccessClr interopPrinterPropertyBagAccessClr = m_hInteropDriverPropertyBagAccessClr;
            if (interopPrinterPropertyBagAccessClr != null)
            {
                interopPrinterPropertyBagAccessClr.Dispose();
            }
            m_hInteropDriverPropertyBagAccessClr = null;
        }

        /// <summary>
        /// With disposing false nothing is released, so the native objects stay allocated.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseNativeResources();
            }
        }

        /// <summary>
        /// KeepAlive holds this object reachable until cleanup has finished, so it cannot be
        /// collected partway through.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }
    }
}
