/*
 * Splits a raw IPP response into its fixed 8-byte header and the attribute bytes that follow. The
 * constructor reads the two version bytes, the big-endian status code and request ID, and logs the
 * last two. It copies everything after the header into IppResponse, where an attribute decoder
 * such as DecodeAttributeValue can read it. The properties only return these stored values. Null
 * input is logged and raised as an IOException.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
	public class IppResponseReader : DelimiterTag
	{
        private byte ippMajorVersion;
        private byte ippMinorVersion;
        private short ippStatusCode;
        private int ippRequestID;

		private const byte CR = 13, LF = 10;

		private byte[] ippResponse;

        /// <summary>
        /// Explicit-layout overlay: the single bytes and the Int16 share the same memory, so
        /// setting Byte1 and Byte2 builds the 16-bit value in host byte order.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct UnionInt16
        {
            [FieldOffset(0)]
            public byte Byte1;
            [FieldOffset(1)]
            public byte Byte2;

            [FieldOffset(0)]
            public Int16 Int16Value;
        }

        [StructLayout(LayoutKind.Explicit)]
        private struct UnionInt32
        {
            [FieldOffset(0)]
            public byte Byte1;
            [FieldOffset(1)]
            public byte Byte2;
            [FieldOffset(2)]
            public byte Byte3;
            [FieldOffset(3)]
            public byte Byte4;

            [FieldOffset(0)]
            public Int32 Int32Value;
        }

		public IppResponseReader(byte[] httpResponseBytesData)
		{
			int length = 0;

			if (httpResponseBytesData != null)
			{
				try
				{
					length = httpResponseBytesData.Length;
					ippMajorVersion = httpResponseBytesData[0];
					ippMinorVersion = httpResponseBytesData[1];

                    // The status code arrives big-endian in bytes 2 and 3, and placing byte 3 at
                    // offset 0 reverses them. On a little-endian machine, wire bytes 0x04 0x00
                    // give Byte1 0x00, Byte2 0x04 and Int16Value 0x0400.
                    UnionInt16 ippStatusData = default(UnionInt16);
                    ippStatusData.Byte1 = httpResponseBytesData[3];
                    ippStatusData.Byte2 = httpResponseBytesData[2];
                    ippStatusCode = ippStatusData.Int16Value;

					Logging.Log1(IppStatusCode.ToString());
                    // The 4-byte request ID in bytes 4 to 7 is reversed the same way, so wire
                    // bytes 00 00 00 05 yield 5.
                    UnionInt32 requestIDData = default(UnionInt32);
                    requestIDData.Byte1 = httpResponseBytesData[7];
                    requestIDData.Byte2 = httpResponseBytesData[6];
                    requestIDData.Byte3 = httpResponseBytesData[5];
                    requestIDData.Byte4 = httpResponseBytesData[4];
                    ippRequestID = requestIDData.Int32Value;
					Logging.Log1(IppRequestID.ToString());

                    // Everything from byte 8 on is the attribute section. An input of exactly 8
                    // bytes yields an empty array. Anything shorter fails at a header index with
                    // IndexOutOfRangeException, which is logged and rethrown.
                    int index = 8;

                    ippResponse = new byte[length - index];

                    System.Buffer.BlockCopy(httpResponseBytesData, index, ippResponse, 0, length - index);
				}
				catch (IOException io)
				{
					string err = io.ToString();
					Logging.Log1(err);
					throw io;
				}
				catch (System.IndexOutOfRangeException ex)
				{
					string err = ex.ToString();
					Logging.Log1(err);
					throw ex;
				}
			}
			else
			{
				Logging.LogErr("In IppResponseReader, httpResponseBytesData no data");
				throw new System.IO.IOException("No Response received");
			}
		}

		public byte IppMajorVersion
		{
			get
			{
				return ippMajorVersion;
			}
		}

		public byte IppMinorVersion
		{
			get
			{
				return ippMinorVersion;
			}
		}

		public short IppStatusCode
		{
			get
			{
				return ippStatusCode;
			}
		}

		public int IppRequestID
		{
			get
			{
				return ippRequestID;
			}
		}

		public byte[] IppResponse
		{
			get
			{
				return ippResponse;
			}
		}
	}
}
