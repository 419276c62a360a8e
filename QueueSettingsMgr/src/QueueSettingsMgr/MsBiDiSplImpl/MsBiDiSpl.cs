/*
 * Reads printer properties from a print queue through the Windows bidirectional spooler COM
 * interfaces. QueryQueueWithBiDiSchema creates a new BidiSpl and BidiRequest, binds them to the
 * queue named in mStrQueueName, issues a "Get" for one schema path and returns the type and
 * pointer of the first output value. The public getters first store the queue name, then query and
 * turn a BIDI_STRING result into a managed string. All calls share the instance fields, so each
 * query replaces the previous COM objects and queue name.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace QueueSettingsMgr.MsBiDiSplImpl
{
    public partial class MsBiDiSpl
    {
        /// <summary>
        /// With InterfaceIsIUnknown, method order must match the native vtable order; reordering or
        /// inserting members would call the wrong native slot.
        /// </summary>
        [ComImport, Guid("8F348BD7-4B47-4755-8A9D-0F422DF3DC89")]
        [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
        public interface IBidiRequest
        {
            void SetSchema([In] string schema);
            void SetInputData([In] uint type, [In] byte pData, [In] uint size);
            void GetResult(out uint uHRes);
            void GetOutputData([In] uint index, [MarshalAs(UnmanagedType.LPWStr)] out string schema, out uint type, out IntPtr ppData, out uint size);
            void GetEnumCount([Out] UIntPtr pTotal);
        };

        [ComImport, Guid("D580DC0E-DE39-4649-BAA8-BF0B85A03A97")]
        [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
        public interface IBidiSpl
        {
            void BindDevice([In] string prnName, [In] int access);
            void UnbindDevice();
            void SendRecv([In] string action, [In, MarshalAs(UnmanagedType.Interface)] IBidiRequest req);
        };

        /// <summary>
        /// Mirrors the Windows BIDI_TYPE values that GetOutputData reports; callers compare against
        /// BIDI_STRING (4).
        /// </summary>
        internal enum BIDI_TYPE : uint
        {
            BIDI_NULL = 0,
            BIDI_INT = 1,
            BIDI_FLOAT = 2,
            BIDI_BOOL = 3,
            BIDI_STRING = 4,
            BIDI_TEXT = 5,
            BIDI_ENUM = 6,
            BIDI_BLOB = 7
        };

        // Make queue schema here
        internal const string MSBIDI_SCHEMA_STATUS_STATE = @"\Printer.Status.Summary:State";
        internal const string MSBIDI_SCHEMA_DEVINFO_HWID = @"\Printer.DeviceInfo:HardwareId";
        internal const string MSBIDI_SCHEMA_IP_ADDRESS = @"\Printer.DeviceInfo.NetworkingInfo:IPAddress";
        /// <summary>
        /// The same IPAddress property under a NetworkInfo path; GetIPAddress tries it only when
        /// the NetworkingInfo path returns no type.
        /// </summary>
        internal const string MSBIDI_SCHEMA_IP_ADDRESS2 = @"\Printer.DeviceInfo.NetworkInfo:IPAddress";

        internal MsBiDiSpl.BidiSpl mBidiSpl;
        internal MsBiDiSpl.IBidiSpl miBidiSpl;
        internal MsBiDiSpl.BidiRequest mBidiRequest;
        internal MsBiDiSpl.IBidiRequest miBidiRequest;
        internal string mStrQueueName = "";


/// <summary>
/// Returns 0 with pData set to IntPtr.Zero if creation, binding or sending throws, or if GetResult
/// reports a nonzero status. Otherwise it returns the BIDI_TYPE of output index 0 together with its
/// data pointer. UnbindDevice is reached only when the send step succeeded.
/// </summary>
internal uint QueryQueueWithBiDiSchema([In] string strSchema, out IntPtr pData)
        {
            uint uOutType = 0;
            uint uhres = 0;
            string pSchema;
            pData = IntPtr.Zero;
            
            try
            {
                mBidiSpl = new MsBiDiSplImpl.MsBiDiSpl.BidiSpl();
                miBidiSpl = (MsBiDiSplImpl.MsBiDiSpl.IBidiSpl)mBidiSpl;

                mBidiRequest = new MsBiDiSplImpl.MsBiDiSpl.BidiRequest();
                miBidiRequest = (MsBiDiSplImpl.MsBiDiSpl.IBidiRequest)mBidiRequest;

                // Bind to local queue.
                miBidiSpl.BindDevice(mStrQueueName, 1);

                // Send request.
               miBidiRequest.SetSchema(strSchema);

                // Issue Get.
                miBidiSpl.SendRecv("Get", miBidiRequest);          
            }
            catch (System.Exception)
            {
                return 0;
            }

            // Check for errors from Get before continuing.
            miBidiRequest.GetResult(out uhres);

            // A zero result code means the Get succeeded; only then is output index 0 read.
            if (uhres == 0)
            {
                // Get the data from the response.
                uint uSize = 0;
                miBidiRequest.GetOutputData(0, out pSchema, out uOutType, out pData, out uSize);
            }

            miBidiSpl.UnbindDevice();
              
            return uOutType;
        }

        public string GetIPAddress([In] string strQueueName)
        {
            mStrQueueName = strQueueName;
            string strData = "";
            IntPtr pBytes = IntPtr.Zero;
            // Example: if the first query throws or fails, it returns 0 and the NetworkInfo path
            // is tried. A first result of any other nonzero type, such as BIDI_INT, skips the
            // fallback and the method returns "".
            uint uType = QueryQueueWithBiDiSchema(MSBIDI_SCHEMA_IP_ADDRESS, out pBytes);
            if (uType == 0)
                uType = QueryQueueWithBiDiSchema(MSBIDI_SCHEMA_IP_ADDRESS2, out pBytes);
            
            if (pBytes != IntPtr.Zero && uType == (uint)MsBiDiSpl.BIDI_TYPE.BIDI_STRING)
                strData = Marshal.PtrToStringAuto(pBytes);

            return strData;
        }

        public string GetDevInfoHWID([In] string strQueueName)
        {
            mStrQueueName = strQueueName;
            string strData = "";
            IntPtr pBytes = IntPtr.Zero;
            // No fallback schema here; any failure or a type other than BIDI_STRING returns the
            // empty string.
            uint uType = this.QueryQueueWithBiDiSchema(MSBIDI_SCHEMA_DEVINFO_HWID, out pBytes);
            if (pBytes != IntPtr.Zero && uType == (uint)MsBiDiSpl.BIDI_TYPE.BIDI_STRING)
                strData = Marshal.PtrToStringAuto(pBytes);
            return strData;
        }
    }
}
