/*
 * Reads multi-byte integers in big-endian order, and reads exact byte counts from streams and
 * sockets. Each fails with EndOfStreamException when data runs out. The integer reads go through
 * ReadBytesRequired, so a short stream throws instead of yielding a partial value.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
	using System;
    using System.Linq;
    using System.Net.Sockets;
    using System.Text;
    using System.IO;

    public class DataInputStream : BinaryReader
    {
        public DataInputStream(Stream input) : base(input)
        {
        }

        public DataInputStream(Stream input, Encoding encoding)
            : base(input, encoding)
        {
        }

        public override Int32 ReadInt32() 
        {
            var bytes = ReadBytesRequired(4);
            // Reversing turns the big-endian wire bytes into the order BitConverter expects on a
            // little-endian host: bytes 00 00 01 02 become 02 01 00 00 and read as 258.
            Array.Reverse(bytes);
            return BitConverter.ToInt32(bytes, 0); ;
        }

        public override Int16 ReadInt16()
        {
            var bytes = ReadBytesRequired(2);
            Array.Reverse(bytes);
            return BitConverter.ToInt16(bytes, 0);
        }

        public override Int64 ReadInt64()
        {
            var bytes = ReadBytesRequired(8);
            Array.Reverse(bytes);
            return BitConverter.ToInt64(bytes, 0); ;
        }

        /// <summary>
        /// Call BinaryReader's ReadBytes(Int32) and throws exception if
        /// sufficient number of bytes are not available
        /// </summary>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] ReadBytesRequired(int byteCount)
        {
            // BinaryReader.ReadBytes returns fewer bytes at the end of the stream instead of
            // throwing, so the length check turns a short read into an error.
            var result = ReadBytes(byteCount);

            if (result.Length != byteCount)
                throw new EndOfStreamException(String.Format("{0} bytes required from stream, but only {1} returned.", byteCount,
                    result.Length));

            return result;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }

    public static class ExtendedDataInputStream
    {
        /// <summary>
        /// Keeps reading into the rest of the buffer until it is full. A read returning zero before
        /// then means the stream ended, and the method throws. An empty buffer returns at once.
        /// </summary>
        public static void ReadFully(this Stream stream, byte[] buffer)
        {
            var totalBytesRead = 0;

            while (true)
            {
                var bytesRead = stream.Read(buffer, totalBytesRead, buffer.Length - totalBytesRead);

                totalBytesRead = totalBytesRead + bytesRead;
                if (bytesRead <= 0 || totalBytesRead >= buffer.Length)
                    break;
        }
            if (totalBytesRead < buffer.Length)
                throw new EndOfStreamException();
    }
        public static void ReadSocketFully(this Socket socket, byte[] buffer)
        {
            var totalBytesRead = 0;

            while (true)
            {
                // Same loop as ReadFully; Receive returning zero means the peer closed the
                // connection before the buffer filled.
                var bytesRead = socket.Receive(buffer, totalBytesRead, buffer.Length - totalBytesRead, SocketFlags.None);

                totalBytesRead = totalBytesRead + bytesRead;
                if (bytesRead <= 0 || totalBytesRead >= buffer.Length)
                    break;
            }
            if (totalBytesRead < buffer.Length)
                throw new EndOfStreamException();
        }
    }
}
