/*
 * Stream helpers that write strings or integers as UTF-8 bytes. The println variants end each
 * write with CR LF (0x0D 0x0A).
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    using System;
    using System.Text;
    using System.IO;

    public static class Extension
    {
        public static void println(this Stream stream)
        {
            stream.WriteByte(0x0D);
            stream.WriteByte(0x0A);
        }

        /// <summary>
        /// A null inputString makes Encoding.GetBytes throw ArgumentNullException before anything
        /// is written.
        /// </summary>
        public static void println(this Stream stream, string inputString)
        {
            byte[] b = Encoding.UTF8.GetBytes(inputString);
            stream.Write(b, 0, b.Length);
            stream.WriteByte(0x0D);
            stream.WriteByte(0x0A);
        }

        /// <summary>
        /// The invariant culture keeps the digits and minus sign independent of the system locale.
        /// For example, -42 is written as the bytes of "-42" followed by CR LF.
        /// </summary>
        public static void println(this Stream stream, int input)
        {
            byte[] bytesToSend = Encoding.UTF8.GetBytes(input.ToString(System.Globalization.CultureInfo.InvariantCulture));
            stream.Write(bytesToSend, 0, bytesToSend.Length);
            stream.WriteByte(0x0D);
            stream.WriteByte(0x0A);
        }

        public static void print(this Stream stream, string inputString)
        {
            byte[] b = Encoding.UTF8.GetBytes(inputString);
            stream.Write(b, 0, b.Length);
        }

        /// <summary>
        /// Same conversion as the println overload but with no line ending.
        /// </summary>
        public static void print(this Stream stream, int input)
        {
            byte[] bytesToSend = Encoding.UTF8.GetBytes(input.ToString(System.Globalization.CultureInfo.InvariantCulture));
            stream.Write(bytesToSend, 0, bytesToSend.Length);
        }
    }
}
