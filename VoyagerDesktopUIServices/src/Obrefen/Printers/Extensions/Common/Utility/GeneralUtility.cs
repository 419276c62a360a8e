using System;
using System.Text;
using System.Xml.Linq;
using System.IO;
using System.Threading;
using System.Xml;
using System.Security.Cryptography;

namespace Obrefen.Printers.Extensions.Common.Utility
{
    public class GeneralUtility
    {
        /// <summary>
        /// Defines the file names an folder names to use in the store.  Folders in the store are
        /// really just file names in the file system.  These file names are wrappers around these
        /// same names using UWP IStorage methods are used but exteral names are still simple 
        /// strings.
        /// </summary>
        private static Mutex localSettingsMutex = new Mutex(false, "LocalSettingsMutex_41256E8C03F5");
        /// <summary>
        /// Display names used by callers. Changing them changes where files are looked up.
        /// </summary>
        public static readonly String DEVELOPER_FOLDER_NAME = "Images for Developers";
        public static readonly String DEVELOPER_PDFS_FOLDER_NAME = "PDFs for Developers";

        /// <summary>
        /// Convert an XDocument to a utf string (easier to use than in old desktop app)
        /// </summary>
        /// <param name="xDocumentToBeConverted">XDocument to be converted</param>
        /// <returns>UTF-8 string</returns>
        public static string ConvertXDocumentToXmlString(XDocument xDocumentToBeConverted, SaveOptions saveOptions = SaveOptions.DisableFormatting)
        {
            // Use a special StringWriter that encodes the string to UTF-8
            StringWriter stringWriter = new Utf8StringWriter();
            // The declaration written by Save reads the writer's Encoding, so the UTF-8 override
            // yields encoding="utf-8" instead of UTF-16.
            xDocumentToBeConverted.Save(stringWriter, saveOptions);
            string xmlStringToBeReturned = stringWriter.ToString();
            return (xmlStringToBeReturned);
        }

        /// <summary>
        /// Convert an XDocument to a typical windows XML document (easier to use than in old desktop app)
        /// </summary>
        /// <param name="xDocumentToBeConverted">XDocument to be converted</param>
        /// <returns>Windows XML Document</returns>
        public static XmlDocument ConvertXDocumentToWindowsDataXmlDocument(XDocument xDocumentToBeConverted)
        {
            XmlDocument xmlDocument = null;

            // Round-trips through text. The UTF-8 declaration matches what LoadXml sees, and
            // LoadXml throws on malformed output.
            using (Utf8StringWriter utf8StringWriter = new Utf8StringWriter())
            {
                xDocumentToBeConverted.Save(utf8StringWriter);

                xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(utf8StringWriter.ToString());
            }
            return xmlDocument;
        }

        /// <summary>
        /// Utility to encode/decode strings as UTF-8
        /// </summary>
        private sealed class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding
            {
                // Only the reported encoding changes. The underlying buffer is still a .NET UTF-16
                // string.
                get { return Encoding.UTF8; }
            }
        }

        /// <summary>
        /// Multiply and divide utility because of 32 bit overflow
        /// </summary>
        /// <param name="number">The number to multiple then divide</param>
        /// <param name="numerator">Numerator</param>
        /// <param name="denominator">Denominator</param>
        /// <returns>result</returns>
        public static int MulDiv(int number, int numerator, int denominator)
        {
            // Because this is based on the desktop code for MulDiv, return an int.  Hope it is 64 bit underneath.
            return (int)(((long)number * (long)numerator) / denominator);
        }

        /// <summary>
        /// Multiply and divide utility because of 32 bit overflow
        /// </summary>
        /// <param name="number">The number to multiple then divide</param>
        /// <param name="numerator">Numerator</param>
        /// <param name="denominator">Denominator</param>
        /// <returns>result</returns>
        public static double MulDiv(double number, double numerator, double denominator)
        {
            // Uses double arithmetic. A zero denominator gives infinity or NaN, not an exception.
            return ((number * numerator) / denominator);
        }

        /// <summary>
        /// Get the 32 byte SHA256 hash of a string (not case sensitive).  This is the full 32 byte hash.  It is converted to lower case before hashing.
        /// </summary>
        /// <param name="sToHash">The string to hash.</param>
        /// <returns>32 byte hash</returns>
        public static byte[] Get32ByteHashOfLowerCaseUtf8FromUnicodeString(string sToHash)
        {
            using (var hash = new SHA256CryptoServiceProvider())
            {
                // Invariant lower-casing makes "ABC" and "abc" hash identically on any culture. A
                // null input throws before hashing.
                byte[] bytesToReturn = hash.ComputeHash(Encoding.UTF8.GetBytes(sToHash.ToLowerInvariant())); // lower case first
                return bytesToReturn;
            }
        }


        /// <summary>
        /// Get a 16 byte hash of a string (not case sensitive)
        /// </summary>
        /// <param name="sToHash">The string to hash</param>
        /// <returns>16 byte hash</returns>
        public static byte[] Get16ByteHashOfLowerCaseUtf8FromUnicodeString(string sToHash)
        {
            // Truncates the 32-byte SHA-256 result to its first 16 bytes, which is the size of a
            // GUID.
            byte[] fullHash = Get32ByteHashOfLowerCaseUtf8FromUnicodeString(sToHash);
            byte[] fewerBytesHash = new byte[16];
            // Copies bytes 0 through 15. Bytes 16 through 31 are discarded.
            Buffer.BlockCopy(fullHash, 0, fewerBytesHash, 0, 16);
            return fewerBytesHash;
        }

        /// <summary>
        /// Base 64 encode the given bytes
        /// </summary>
        /// <param name="bytes">Bytes to encode</param>
        /// <returns></returns>
        public static string Base64EncodeBytes(byte[] bytes)
        {
            // Standard Base64 with "=" padding. For example, 16 bytes give 24 characters ending in
            // "==".
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Base 64 decode the given string.  The input is a base64 encoded Unicode (UTF-16) string.  The output is an array of bytes,
        /// in the original encoding.  Use the UTF8 decoder on the bytes to examine their contents.
        /// </summary>
        /// <param name="s">The Base 64 coded string to decode</param>
        /// <returns>byte array of decoded string</returns>
        public static byte[] Base64DecodeUnicodeString(string s)
        {
            // Throws FormatException on invalid Base64. The result is raw bytes, not text.
            var bytesToReturn = Convert.FromBase64String(s);
            return bytesToReturn;
        }

        /// <summary>
        /// Base 64 encode the given string.  No conversions take place, the string is encoded as Unicode.  
        /// </summary>
        /// <param name="s">The Unicode (UTF-16) string to be base64 encoded.  Unicode is, confusingly, called "Unicode" in .NET.</param>
        /// <returns></returns>
        public static string Base64EncodeUnicodeString(string s)
        {
            // UTF-16 little-endian with no byte order mark. For example, "A" becomes bytes 41 00,
            // which encodes as "QQA=".
            var sourceBytes = Encoding.Unicode.GetBytes(s);
            var sBase64EncodedString = Convert.ToBase64String(sourceBytes);
            return sBase64EncodedString;
        }

        /// <summary>
        /// Get a GUID value from a string.  Case insensitive.  The string is lowercased prior to hashing, then a 16 byte hash is computed and used
        /// as the internal bytes of a GUID.  This function is the basic building block of unique keys for readers and writers of the PDFConfiguration data store (see pdf_configuration.sqlite3).
        /// </summary>
        /// <param name="sToHash">The string to convert to a GUID, via SHA256.  Case insensitive.</param>
        /// <returns>sGuid</returns>
        public static string GetCaseInsensitiveHashGuid(string sToHash)
        {
            // Null gives an empty string rather than throwing. An empty string still hashes
            // normally.
            if (sToHash == null)
                return String.Empty;
            var bytesToReturn = Get16ByteHashOfLowerCaseUtf8FromUnicodeString(sToHash);
            // 32 hex digits without dashes. Guid.Parse reads them in text order, so the output is
            // the hex of bytes 0 to 15 in order, lower case and dashed.
            var stringHex = BitConverter.ToString(bytesToReturn).Replace("-", "");
            // Stored keys depend on this exact byte-to-text mapping. Changing to new Guid(bytes)
            // would reorder the first eight bytes and change every key.
            var sGuid = Guid.Parse(stringHex).ToString();
            return sGuid;
        }

        /// <summary>
        /// Convert a string into a case insensitive Base 64 encoded hash.
        /// </summary>
        /// <param name="sToHash">The string to base64 encode with a case insensitive SHA 256 16 byte hash</param>
        /// <returns>The string is lowercased prior to hashing, then a 16 byte hash is computed and is converted into a string of type Base64 containing
        /// only letters and numbers and no other characters, the "=" padding applied by .NET is removed.</returns>
        public static string GetCaseInsensitiveBase64EncodedHash(string sToHash)
        {
            if (sToHash == null)
                return String.Empty;
            var bytesToReturn = Get16ByteHashOfLowerCaseUtf8FromUnicodeString(sToHash);
            string sBase64EncodedHash = GeneralUtility.Base64EncodeBytes(bytesToReturn);
            // 16 bytes always produce 24 characters with two "=", so the result is 22 characters.
            // It can still contain "+" and "/".
            sBase64EncodedHash = sBase64EncodedHash.Replace("=", ""); // base 64 uses "=" for padding, don't want it in a hash necessarily
            return sBase64EncodedHash;
        }

        // Format the Exception message in a better way
        public static string TrimExceptionMessage(string message)
        {
            // Paired line breaks are replaced before single ones, so a blank line becomes one ", "
            // instead of two.
            message = message.Trim();
            message = message.Replace("\r\n\r\n", ", ");
            message = message.Replace("\r\n", ", ");
            return message;
        }

        /// <summary>
        /// Collects, waits for finalizers, then collects again, so objects freed by finalizers are
        /// reclaimed in the second pass.
        /// </summary>
        public static readonly Action allCollect = delegate ()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        };
    }
}
