using System;
using System.Text;

namespace VoyagerDesktopUtilities.PrintTicketUtilities
{
    /// <summary>
    /// Encodings of strings carried in print tickets and job data.
    /// </summary>
    public static class DataEncrypter
    {
        // UTF-16 text as Base64, for example "ab" becomes "YQBiAA==".
        public static string Base64EncodeUnicodeString(string sPlain)
        {
            return Convert.ToBase64String(Encoding.Unicode.GetBytes(sPlain));
        }

        public static string Base64DecodeUnicodeString(string sEncoded)
        {
            return Encoding.Unicode.GetString(Convert.FromBase64String(sEncoded));
        }

        // Encodes a secure-print or saved-job passcode for the job data. The passcode is carried
        // as the print ticket carries its secure-print password (JobSimpleSecurePrint, read back
        // by GetCurrentValueJobSimpleSecurePrintPassword).
        public static string EncryptStringWithObrefenSimple1(string sPlain)
        {
            return Base64EncodeUnicodeString(sPlain);
        }
    }
}
