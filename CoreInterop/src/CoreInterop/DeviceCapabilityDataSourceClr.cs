/*
 * Owns a native device capability data source, the native driver property bag and the managed
 * property-bag access wrapper it works with, and frees them together when disposed. Cleanup
 * happens only through an explicit Dispose, since the disposing flag gates it.
 */
namespace CoreInterop
{
    public partial class DeviceCapabilityDataSourceClr : IDataSourceClr, System.IDisposable
    {
        private InteropPrinterPropertyBagAccessClr m_hInteropPrinterPropertyBagAccessClr;

        private unsafe ObrefenDriverPropertyBag* m_poDriverPropertyBag;

        private unsafe DeviceCapabilityDataSource* m_poDeviceCapabilityDataSource;

        /// <summary>
        /// Order: the capability data source is destroyed and deleted first, then the property bag,
        /// then the wrapper is disposed. Every field is nulled after its release, which makes
        /// repeated calls harmless no-ops.
        /// </summary>
        private unsafe void ReleaseNativeResources()
        {
            DeviceCapabilityDataSource* intPtr = m_poDeviceCapabilityDataSource;
            if (intPtr != null)
            {
                Module1.DestroyDeviceCapabilityDataSource(intPtr);
                Module1.delete((void*)intPtr, 368UL);
            }
            m_poDeviceCapabilityDataSource = null;
            ObrefenDriverPropertyBag* intPtr2 = m_poDriverPropertyBag;
            if (intPtr2 != null)
            {
                Module1.DestroyDriverPropertyBag(intPtr2);
                Module1.delete((void*)intPtr2, 208UL);
            }
            m_poDriverPropertyBag = null;
            InteropPrinterPropertyBagAccessClr interopPrinterPropertyBagAccessClr = m_hInteropPrinterPropertyBagAccessClr;
            if (interopPrinterPropertyBagAccessClr != null)
            {
                interopPrinterPropertyBagAccessClr.Dispose();
            }
            m_hInteropPrinterPropertyBagAccessClr = null;
        }

        /// <summary>
        /// Passing false releases nothing, so unmanaged memory stays allocated.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseNativeResources();
            }
        }

        /// <summary>
        /// SuppressFinalize and KeepAlive follow the cleanup, so the object stays reachable until
        /// release completes.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }
    }
}
