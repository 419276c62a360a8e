using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Globalization;
using CoreInterop;
using Microsoft.Win32;

namespace Obrefen.Printers.Extensions.Common.Utility
{
    /// <summary>
    /// Stable SHA-256 based identifiers. The same input gives the same output across runs.
    /// </summary>
    public class PersistentHash
    {
        /// <summary>
        /// Compute persistent hash string (alphanumeric only, persistent between versions of font library) for a given byte array.
        /// The string will contain numbers from 0-9 and upper case letters ('A' through 'F')
        /// The real hash's size itself depends upon the encoding, it is based on individual bytes.
        ///
        /// Will return upper case alphanumeric only string (and '-' sign) from bytes.  The final result will be
        /// the first 16 bytes (bytes 0-15) of the hash, of which there are 32.  Bytes 16-31 are not used.
        ///
        /// This is persistent - no random seeding of the hash is done during compute.  Each byte of the string is unrelated to
        /// the original string which could be simply large numbers of letters, or say, 40 letters and a symbol, whatever was given
        /// as input.
        ///
        /// The final result (16 bytes of hash) is converted to a hexadecimal string with the bytes separated by '-'.
        /// </summary>
        /// <param name="bytesToHash">Parameter.</param>
        /// <returns>Final result</returns>
        public static string ComputePersistentHashStringForBytes(byte[] bytesToHash)
        {
            using (var persistentHash = new SHA256CryptoServiceProvider())
            {
                // SHA-256 always yields 32 bytes. Only the first 16 are kept below.
                byte[] imposterBytes = persistentHash.ComputeHash(bytesToHash); // contains 32 bytes of hash
                byte[] realBytes = new byte[16];
                Buffer.BlockCopy(imposterBytes, 0, realBytes, 0, 16);
                // BitConverter gives upper-case pairs joined by "-", 47 characters for 16 bytes,
                // for example "0A-1B-...".
                return BitConverter.ToString(realBytes);
            }
        }

        /// <summary>
        /// Gets persistent hash string for the stream
        /// </summary>
        /// <param name="streamToHash">The stream</param>
        /// <returns>String</returns>
        public static string ComputePersistentHashStringForStream(Stream streamToHash)
        {
            using (var persistentHash = new SHA256CryptoServiceProvider())
            {
                // Hashes from the stream's current position to its end and leaves the stream
                // there.
                byte[] imposterBytes = persistentHash.ComputeHash(streamToHash); // contains 32 bytes of hash
                byte[] realBytes = new byte[16];
                Buffer.BlockCopy(imposterBytes, 0, realBytes, 0, 16);
                return BitConverter.ToString(realBytes);
            }
        }

        /// <summary>
        /// Gets persistent hash string for the string.
        /// </summary>
        /// <param name="stringToHash">The string</param>
        /// <returns>String</returns>
        public static String ComputePersistentHashStringForString(String stringToHash)
        {
            using (var persistentHash = new SHA256CryptoServiceProvider())
            {
                // Unlike the GeneralUtility hashes, no lower-casing is done, so the result is case
                // sensitive. Null input throws.
                byte[] imposterBytes = persistentHash.ComputeHash(Encoding.UTF8.GetBytes(stringToHash)); // contains 32 bytes of hash
                byte[] realBytes = new byte[16];
                Buffer.BlockCopy(imposterBytes, 0, realBytes, 0, 16);

                // new Guid(byte[]) treats the first three fields as little-endian. The text
                // therefore shows bytes 0 to 7 reordered, unlike the dashed byte string above.
                var guid = new Guid(realBytes);

                // Upper-cased "D" format: 36 characters with dashes in 8-4-4-4-12 groups.
                return guid.ToString("D", CultureInfo.InvariantCulture).ToUpperInvariant();
            }
        }
    }
}
