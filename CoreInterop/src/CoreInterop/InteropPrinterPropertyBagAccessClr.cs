/*
 * Lets native code read and write a managed IPrinterPropertyBag through callbacks. Each callback
 * takes native CXString pointers and reads their first field as a null-terminated UTF-16 character
 * pointer. It builds managed strings from that and forwards the call to the matching bag getter or
 * setter. A native InteropPrinterPropertyBagAccess object is held alongside and exposed as an
 * IPrinterPropertyBagAccess pointer. Disposing frees that native object only; the managed bag is
 * left untouched.
 */
namespace CoreInterop
{
    public partial class InteropPrinterPropertyBagAccessClr : System.IDisposable
    {
        /// <summary>
        /// One field per delegate type, covering the bool, integer, string, bytes and stream
        /// getters and setters declared below.
        /// </summary>
        private InteropPrinterPropertyBagAccessClr.GetPrinterPropertyBagBoolClrDelegate m_oGetPrinterPropertyBagBoolClrDelegate;

        private InteropPrinterPropertyBagAccessClr.GetPrinterPropertyBagIntegerClrDelegate m_oGetPrinterPropertyBagIntegerClrDelegate;

        private InteropPrinterPropertyBagAccessClr.GetPrinterPropertyBagStringClrDelegate m_oGetPrinterPropertyBagStringClrDelegate;

        private InteropPrinterPropertyBagAccessClr.GetPrinterPropertyBagBytesClrDelegate m_oGetPrinterPropertyBagBytesClrDelegate;

        private InteropPrinterPropertyBagAccessClr.GetPrinterPropertyBagStreamBufferClrDelegate m_oGetPrinterPropertyBagStreamBufferClrDelegate;

        private InteropPrinterPropertyBagAccessClr.GetPrinterPropertyBagStreamAsCPStringClrDelegate m_oGetPrinterPropertyBagStreamAsCPStringClrDelegate;

        private InteropPrinterPropertyBagAccessClr.GetPrinterPropertyBagCompressedStreamBufferClrDelegate m_oGetPrinterPropertyBagCompressedStreamBufferClrDelegate;

        private InteropPrinterPropertyBagAccessClr.SetPrinterPropertyBagBoolClrDelegate m_oSetPrinterPropertyBagBoolClrDelegate;

        private InteropPrinterPropertyBagAccessClr.SetPrinterPropertyBagIntegerClrDelegate m_oSetPrinterPropertyBagIntegerClrDelegate;

        private InteropPrinterPropertyBagAccessClr.SetPrinterPropertyBagStringClrDelegate m_oSetPrinterPropertyBagStringClrDelegate;

        private InteropPrinterPropertyBagAccessClr.SetPrinterPropertyBagBytesClrDelegate m_oSetPrinterPropertyBagBytesClrDelegate;

        private InteropPrinterPropertyBagAccessClr.SetPrinterPropertyBagStreamBufferClrDelegate m_oSetPrinterPropertyBagStreamBufferClrDelegate;

        /// <summary>
        /// Native access object; it is deleted in ReleaseNativeResources and handed out as an
        /// interface pointer by GetIPrinterPropertyBagAccess.
        /// </summary>
        private unsafe InteropPrinterPropertyBagAccess* m_poInteropPrinterPropertyBagAccess;

        /// <summary>
        /// Managed bag that every callback method forwards to.
        /// </summary>
        private Microsoft.Samples.Printing.PrinterExtension.Types.IPrinterPropertyBag m_hPrinterPropertyBag;

        /// <summary>
        /// The delegate types mirror the native callback signatures. Bools are marshalled as
        /// one-byte values (U1) in both directions.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe delegate bool GetPrinterPropertyBagBoolClrDelegate(CXString* krcsPrinterPropertyName);

        public unsafe delegate void GetPrinterPropertyBagBytesClrDelegate(CXString* krcsPrinterPropertyName, ByteBuffer* rbbBytes);

        public unsafe delegate void GetPrinterPropertyBagCompressedStreamBufferClrDelegate(CXString* krcsPrinterPropertyName, ByteBuffer* rbbDecompressedStreamContents);

        public unsafe delegate int GetPrinterPropertyBagIntegerClrDelegate(CXString* krcsPrinterPropertyName);

        public unsafe delegate void GetPrinterPropertyBagStreamAsCPStringClrDelegate(CXString* krcsPrinterPropertyName, CPString* rsStreamContents);

        public unsafe delegate void GetPrinterPropertyBagStreamBufferClrDelegate(CXString* krcsPrinterPropertyName, ByteBuffer* rbbStreamContents);

        public unsafe delegate void GetPrinterPropertyBagStringClrDelegate(CXString* krcsPrinterPropertyName, CXString* rcsValue);

        public unsafe delegate void SetPrinterPropertyBagBoolClrDelegate(CXString* krcsPrinterPropertyName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value);

        public unsafe delegate void SetPrinterPropertyBagBytesClrDelegate(CXString* krcsPrinterPropertyName, ByteBuffer* value);

        public unsafe delegate void SetPrinterPropertyBagIntegerClrDelegate(CXString* krcsPrinterPropertyName, int value);

        public unsafe delegate void SetPrinterPropertyBagStreamBufferClrDelegate(CXString* krcsPrinterPropertyName, ByteBuffer* value);

        public unsafe delegate void SetPrinterPropertyBagStringClrDelegate(CXString* krcsPrinterPropertyName, CXString* value);

        /// <summary>
        /// Returns the bag's bool value for the named property. Any exception thrown by the bag
        /// propagates to the caller.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool GetPrinterPropertyBagBoolClr(CXString* krcsPrinterPropertyName)
        {
            bool result;
            try
            {
                // The first field of the CXString is taken as a char pointer, and new string
                // copies characters up to the first null character.
                string propertyName = new string(*(char**)krcsPrinterPropertyName);
                result = this.m_hPrinterPropertyBag.GetBool(propertyName);
            }
            finally
            {
                // Keeps this wrapper reachable until the bag call returns or throws, even though
                // only a field of it is used.
                System.GC.KeepAlive(this);
            }
            return result;
        }

        /// <summary>
        /// Same pattern as the bool getter, but it returns the bag's integer value unchanged.
        /// </summary>
        public unsafe int GetPrinterPropertyBagIntegerClr(CXString* krcsPrinterPropertyName)
        {
            int result;
            try
            {
                string propertyName = new string(*(char**)krcsPrinterPropertyName);
                result = this.m_hPrinterPropertyBag.GetInt(propertyName);
            }
            finally
            {
                System.GC.KeepAlive(this);
            }
            return result;
        }

        /// <summary>
        /// Writes a bool under the property name. The marshalled one-byte value arrives here as a
        /// managed bool.
        /// </summary>
        public unsafe void SetPrinterPropertyBagBoolClr(CXString* krcsPrinterPropertyName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
        {
            try
            {
                string propertyName = new string(*(char**)krcsPrinterPropertyName);
                this.m_hPrinterPropertyBag.SetBool(propertyName, value);
            }
            finally
            {
                System.GC.KeepAlive(this);
            }
        }

        public unsafe void SetPrinterPropertyBagIntegerClr(CXString* krcsPrinterPropertyName, int value)
        {
            try
            {
                string propertyName = new string(*(char**)krcsPrinterPropertyName);
                this.m_hPrinterPropertyBag.SetInt(propertyName, value);
            }
            finally
            {
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Both the name and the value are copied out of native CXStrings before the bag is
        /// updated, so later native changes do not affect the stored string.
        /// </summary>
        public unsafe void SetPrinterPropertyBagStringClr(CXString* krcsPrinterPropertyName, CXString* value)
        {
            try
            {
                string propertyName = new string(*(char**)krcsPrinterPropertyName);
                string propertyValue = new string(*(char**)value);
                this.m_hPrinterPropertyBag.SetString(propertyName, propertyValue);
            }
            finally
            {
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// ConverterClr turns the native ByteBuffer into a managed byte array, which is then stored
        /// under the property name.
        /// </summary>
        public unsafe void SetPrinterPropertyBagBytesClr(CXString* krcsPrinterPropertyName, ByteBuffer* value)
        {
            try
            {
                string propertyName = new string(*(char**)krcsPrinterPropertyName);
                byte[] bytes = ConverterClr.ToByteArray(value);
                this.m_hPrinterPropertyBag.SetBytes(propertyName, bytes);
            }
            finally
            {
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Destroys and deletes the native access object, then nulls the pointer. A second call
        /// therefore does nothing.
        /// </summary>
        private unsafe void ReleaseNativeResources()
        {
            InteropPrinterPropertyBagAccess* intPtr = m_poInteropPrinterPropertyBagAccess;
            if (intPtr != null)
            {
                Module1.DestroyInteropPrinterPropertyBagAccess(intPtr);
                Module1.delete((void*)intPtr, 104UL);
            }
            m_poInteropPrinterPropertyBagAccess = null;
        }

        /// <summary>
        /// Returns the same native pointer, viewed as an interface pointer. After Dispose this
        /// pointer is null.
        /// </summary>
        public unsafe IPrinterPropertyBagAccess* GetIPrinterPropertyBagAccess()
        {
            return (IPrinterPropertyBagAccess*)m_poInteropPrinterPropertyBagAccess;
        }

        /// <summary>
        /// Cleanup runs only when disposing is true; a false argument leaves the native object
        /// allocated.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseNativeResources();
            }
        }

        /// <summary>
        /// After release, finalization is suppressed and KeepAlive prevents the object from being
        /// collected before cleanup ends.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }
    }
}
