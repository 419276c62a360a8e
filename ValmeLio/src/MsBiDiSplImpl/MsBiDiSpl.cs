/*
 * Reads a printer's IP address or hardware id through the bidirectional-communication COM
 * interfaces declared here. Each public method first stores the queue name in a shared field and
 * then calls QueryQueueWithBiDiSchema. That method creates fresh spooler and request objects,
 * binds to the queue and sends a Get for one schema. It returns the type of the first output value
 * along with a pointer to its data. The public methods turn that pointer into a string only when
 * the type is BIDI_STRING, and otherwise return an empty string.
 */
using System;
using System.Runtime.InteropServices;

namespace ValmeLio.MsBiDiSplImpl
{
    public partial class MsBiDiSpl
    {
        #region Declarations of Enums and Structures

        /// <summary>
        /// Values count up from BIDI_NULL = 0, so BIDI_STRING is 4; QueryQueueWithBiDiSchema
        /// returns 0 whenever it gets no data.
        /// </summary>
        internal enum BIDI_TYPE : uint { BIDI_NULL = 0, BIDI_INT, BIDI_FLOAT, BIDI_BOOL, BIDI_STRING, BIDI_TEXT, BIDI_ENUM, BIDI_BLOB };
        #endregion

        #region Declarations of Implementations

        //
        //Declarations of the IBidiRequest and IBidiSpl interfaces.
        //
        [Guid("D580DC0E-DE39-4649-BAA8-BF0B85A03A97")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IBidiSpl
        {
            /// <summary>
            /// These interfaces derive from IUnknown, so their method order must match the native
            /// vtable layout, and members cannot be reordered or inserted.
            /// </summary>
            void BindDevice([In] string prnName, [In] int access);
            void UnbindDevice();
            void SendRecv([In] string action,
                           [In, MarshalAs(UnmanagedType.Interface)] IBidiRequest req);
        }
        [Guid("8F348BD7-4B47-4755-8A9D-0F422DF3DC89")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IBidiRequest
        {
            void SetSchema([In] string schema);
            void SetInputData([In] uint type, [In] byte pData, [In] uint size);
            void GetResult(out uint uHRes);
            void GetOutputData([In] uint index, [MarshalAs(UnmanagedType.LPWStr)] out string schema, out uint type, out IntPtr ppData, out uint size);
            void GetEnumCount([Out] UIntPtr pTotal);
        }

        internal IBidiSpl miBidiSpl;	//IBidiSpl Interface
        internal BidiSpl mBidiSpl;		//Bidi SPL

        internal IBidiRequest miBidiRequest;  //IBidiRequest
        internal BidiRequest mBidiRequest;    //BidiReuqest Object

        //
        //Constants
        //
        internal const string MSBIDI_SCHEMA_STATUS_STATE = "\\Printer.Status.Summary:State";

        internal const string MSBIDI_SCHEMA_DEVINFO_HWID = "\\Printer.DeviceInfo:HardwareId";
        internal const string MSBIDI_SCHEMA_IP_ADDRESS = "\\Printer.DeviceInfo.NetworkingInfo:IPAddress";
        internal const string MSBIDI_SCHEMA_IP_ADDRESS2 = "\\Printer.DeviceInfo.NetworkInfo:IPAddress";
        /// <summary>
        /// Set by each public method before querying; QueryQueueWithBiDiSchema binds to whatever
        /// name is held here.
        /// </summary>
        internal string mStrQueueName = "";
        #endregion

        #region Internal Methods
        /// <summary>
        /// Returns the output type and sets pData only when the request succeeds. If any setup step
        /// throws, or GetResult reports a nonzero code, it returns 0 and pData stays IntPtr.Zero.
        /// </summary>
        internal uint QueryQueueWithBiDiSchema([In] string strSchema, out IntPtr pData)
        {
            uint Type = 0;
            uint outRes = 0;
            pData = IntPtr.Zero;

            try
            {
                mBidiSpl = new BidiSpl();
                miBidiSpl = (IBidiSpl)mBidiSpl;

                mBidiRequest = new BidiRequest();
                miBidiRequest = (IBidiRequest)mBidiRequest;

                miBidiSpl.BindDevice(mStrQueueName, 1);
                miBidiRequest.SetSchema(strSchema);
                miBidiSpl.SendRecv("Get", miBidiRequest);

            }
            catch (Exception)
            {
                return 0;
            }

            // A result of 0 means success, and only then is output entry 0 read.
            miBidiRequest.GetResult(out outRes);

            if (outRes == 0)
            {
                string schema;
                uint size = 0;

                miBidiRequest.GetOutputData(0, out schema, out Type, out pData, out size);
            }

            miBidiSpl.UnbindDevice();

            return Type;
        }
        #endregion

        #region API to be called from Administration class

        public string GetIPAddress([In] string strQueueName)
        {
            mStrQueueName = strQueueName;
            string strIPAddr = "";
            IntPtr pData = IntPtr.Zero;
            // Two schema spellings are tried: when the NetworkingInfo query yields type 0, the
            // NetworkInfo spelling is queried next. A nonzero type that is not a string skips that
            // fallback and leads to an empty result.
            uint type = QueryQueueWithBiDiSchema(MSBIDI_SCHEMA_IP_ADDRESS, out pData);
            if (0 == type)
            {
                type = QueryQueueWithBiDiSchema(MSBIDI_SCHEMA_IP_ADDRESS2, out pData);
            }
            if (IntPtr.Zero != pData && (uint)BIDI_TYPE.BIDI_STRING == type)
            {
                // PtrToStringAuto reads the buffer as UTF-16 on Windows.
                strIPAddr = Marshal.PtrToStringAuto(pData);
            }
            return strIPAddr;
        }

        public string GetDevInfoHWID([In] string strQueueName)
        {
            mStrQueueName = strQueueName;
            string stHwid = "";
            IntPtr pData = IntPtr.Zero;
            uint type = QueryQueueWithBiDiSchema(MSBIDI_SCHEMA_DEVINFO_HWID, out pData);

            if (IntPtr.Zero != pData && (uint)BIDI_TYPE.BIDI_STRING == type)
            {
                stHwid = Marshal.PtrToStringAuto(pData);
            }

            return stHwid;
        }
        #endregion
    }
}
