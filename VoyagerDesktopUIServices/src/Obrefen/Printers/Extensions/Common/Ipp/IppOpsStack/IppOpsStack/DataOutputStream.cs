/*
 * Writes short, int and long values to the underlying stream in big-endian order, one byte at a
 * time with the most significant byte first.
 */
using System.Text;
using System.IO;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
    internal class DataOutputStream : BinaryWriter
    {
        public DataOutputStream(Stream output) : base(output) { }

        public DataOutputStream(Stream output, Encoding encoding)
            : base(output, encoding)
        {
        }

        /// <summary>
        /// Each cast to byte selects BinaryWriter's single-byte Write rather than these overrides.
        /// 0x0102 writes 01 then 02, and -1 writes FF FF, because the arithmetic shift keeps the
        /// sign bits and the mask trims them to one byte.
        /// </summary>
        public override void Write(short value)
        {
            // Big-endian byte order, so MSB first
            Write((byte)((value >> 8) & 0xff));
            Write((byte)((value >> 0) & 0xff));
        }

        public override void Write(int value)
        {
            // Big-endian byte order, so MSB first
            Write((byte)((value >> 24) & 0xff));
            Write((byte)((value >> 16) & 0xff));
            Write((byte)((value >> 8) & 0xff));
            Write((byte)((value >> 0) & 0xff));
        }

        /// <summary>
        /// The long mask 0xffL takes each byte from the 64-bit value before it is narrowed.
        /// </summary>
        public override void Write(long value)
        {
            // Big-endian byte order, so MSB first
            Write((byte)((value >> 56) & 0xffL));
            Write((byte)((value >> 48) & 0xffL));
            Write((byte)((value >> 40) & 0xffL));
            Write((byte)((value >> 32) & 0xffL));
            Write((byte)((value >> 24) & 0xffL));
            Write((byte)((value >> 16) & 0xffL));
            Write((byte)((value >> 8) & 0xffL));
            Write((byte)((value >> 0) & 0xffL));
        }
    }
}
