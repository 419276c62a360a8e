/*
 * Builds an HTTP Digest Authorization header line from a credential source and a server challenge
 * held in an AuthInfo. Each call first advances the nonce count stored on the AuthInfo. It then
 * checks the credentials and the challenge's qop and algorithm. Next it computes the response from
 * A1 and A2 values encoded through an Md5 helper, and assembles the header fields. Failures inside
 * that computation are logged and rethrown.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
	using Obrefen.Printers.Extensions.Common.Utility;
	using System;
	using System.Net;
	using System.Security.Cryptography;
	using System.Text;

        public class DigestAuth : Authenticate
        {

            private const bool DEBUG = false;

            private bool cancelExit = false;
            private string response;
            private int nonce_count = 0;

            private static readonly string MD5 = "MD5";

            /// <summary>
            /// Recreated on each call, and again before A2 is encoded.
            /// </summary>
            private Md5 md5;

            private void LogAssert(bool condition, string message)
            {
            }

            public DigestAuth(iCredentialsSource credentials) : base(credentials)
            {
            }

            protected internal override string doAuthorization(iCredentialsSource credentials, AuthInfo info)
            {
                // Runs before the credential check, so the count on the AuthInfo advances even
                // when the call returns an empty string.
                this.populate(info);

                // Zeroconf 1.1
                // Exit if username or password are empty so to cancel the job in case of card unavailable
                if ((credentials.Username.Length == 0) || (credentials.Password.Length == 0))
                {
                    // An empty username or password yields an empty string instead of a header.
                    return "";
                }
                // Zeroconf 1.1

                // A quality/qop of "auth" is recommended. "auth-int" isn't supported.
                if (info.Quality != null)
                {
                    // Only auth passes, compared case-insensitively. Any other qop throws before
                    // anything is encoded, and is not logged because this check sits outside the
                    // try.
                    if (!info.Quality.Equals("auth", StringComparison.OrdinalIgnoreCase))
                    {
                        throw new CryptographicException("qop=" + info.Quality);
                    }
                }

                // Tell the provider to use the appropriate algorithm.
                if ((info.Algorithm == null) || info.Algorithm.Equals(MD5) || info.Algorithm.Equals("MD5-sess"))
                {
                    // The algorithm must match MD5 or MD5-sess exactly, case included. A missing
                    // algorithm is treated as MD5; anything else throws CryptographicException
                    // outside the try.
                    md5 = new Md5();                    
                }
                else
                {
                    throw new CryptographicException(info.Algorithm);
                }

                string authorization = "";

        try
        {
            // A1 is user:realm:password, so user alice, realm print and password pw give
            // alice:print:pw before encoding. A null realm leaves an empty field between the
            // colons.
            string userPassRealm = credentials.Username + ":" + info.Realm + ":" + credentials.Password;
            string a1Md5 = md5.Encode(System.Text.Encoding.ASCII.GetBytes(userPassRealm));

            if ((info.Algorithm != null) && info.Algorithm.Equals("MD5-sess"))
            {
                // For MD5-sess, the encoded A1 is encoded again together with the server nonce and
                // the client nonce.
                a1Md5 = a1Md5 + ":" + info.Nonce + ":" + info.Cnonce;
                a1Md5 = md5.Encode(System.Text.Encoding.ASCII.GetBytes(a1Md5));
            }

            // Need to know the ALGORITHM used later on when the
            // authorization header is built.
            string ALGORITHM = null;
            if (info.Algorithm == null)
            {
                ALGORITHM = MD5;
            }
            else
            {
                ALGORITHM = info.Algorithm;
            }

            LogAssert(DEBUG, "doAuthorization A1Md5: "+a1Md5);

            md5 = new Md5();
            // A2 pairs the request method with the Domain value, which serves as the digest URI
            // both here and in the uri header field.
            string a2 = info.Method + ":" + info.Domain;
            string a2Md5 = md5.Encode(System.Text.Encoding.ASCII.GetBytes(a2));


            string unhashedDigest = null;
            // The count is written as uppercase hex padded to eight digits: 1 becomes 00000001 and
            // 26 becomes 0000001A.
            StringBuilder nonceCounter = new StringBuilder(nonce_count.ToString("X2").PadLeft(8, '0'));

            if (info.Quality == null)
            {
                // Without qop, the response covers only A1, the nonce and A2; with qop it also
                // covers nc, cnonce and qop.
                unhashedDigest = a1Md5 + ":" + info.Nonce + ":" + a2Md5;
            }
            else
            {
                // A null Cnonce adds an empty field here, while the header below leaves cnonce
                // out.
                unhashedDigest = a1Md5 + ":" + info.Nonce + ":" + nonceCounter.ToString() + ":" + info.Cnonce + ":" + info.Quality + ":" + a2Md5;
            }
            // hashedDigest will become the "response" value for the
            // authorization header.
            response = md5.Encode(System.Text.Encoding.ASCII.GetBytes(unhashedDigest));
                    
            // This next section builds the Authorization header.

            string doubleQuote = "\"";
            string comma = ", ";
            string usernameValue = doubleQuote + credentials.Username + doubleQuote;
            string realmValue = doubleQuote + info.Realm + doubleQuote;
            string nonceValue = doubleQuote + info.Nonce + doubleQuote;
            string uriValue = doubleQuote + info.Domain + doubleQuote;
            string responseValue = doubleQuote + response + doubleQuote;
            string opaqueValue = doubleQuote + info.Opaque + doubleQuote;

            // username, realm, nonce, uri and algorithm are always sent quoted. qop is quoted but
            // nc is not, opaque appears only when the challenge had one, and response always comes
            // last.
            authorization = "Authorization: Digest username=" + usernameValue + comma + "realm=" + realmValue + comma + "nonce=" + nonceValue + comma + "uri=" + uriValue;

            authorization = authorization + comma + "algorithm=" + doubleQuote + ALGORITHM + doubleQuote;

            if (info.Quality != null)
            {
                authorization = authorization + comma + "qop=" + doubleQuote + info.Quality + doubleQuote;
                authorization = authorization + comma + "nc=" + nonceCounter.ToString();
                if (info.Cnonce != null)
                {
                    authorization = authorization + comma + "cnonce=" + doubleQuote + info.Cnonce + doubleQuote;
                }
            }

            if (info.Opaque != null)
            {
                authorization = authorization + comma + "opaque=" + opaqueValue;
            }
            authorization = authorization + comma + "response=" + responseValue;            
        }
        catch (System.IO.IOException ex)
        {
            // IO failures and every other exception raised while building the header go through
            // both logging calls and are then rethrown to the caller.
            string message = ex.ToString();
            Logging.Log1(message, 0xdd, "doAuthorization", @"D:\git_workspaces\V4\Free_DA\src\VoyagerCommonSource\Ipp\IppOpsStack\IppOpsStack\DigestAuth.cs");
            Logging.LogErr(ex.ToString(), 0xde, "doAuthorization", @"D:\git_workspaces\V4\Free_DA\src\VoyagerCommonSource\Ipp\IppOpsStack\IppOpsStack\DigestAuth.cs");
            throw ex;
        }
        catch (Exception ex)
        {
            string message = ex.ToString();
            Logging.Log1(message, 0xe4, "doAuthorization", @"D:\git_workspaces\V4\Free_DA\src\VoyagerCommonSource\Ipp\IppOpsStack\IppOpsStack\DigestAuth.cs");
            Logging.LogErr(ex.ToString(), 0xe5, "doAuthorization", @"D:\git_workspaces\V4\Free_DA\src\VoyagerCommonSource\Ipp\IppOpsStack\IppOpsStack\DigestAuth.cs");
            throw ex;
        }
                return authorization;

            } //doAuthorization(...)

            /// <summary>
            /// cancelExit is never assigned in this class, so this reports false.
            /// </summary>
            public bool CancelExit
            {
                get
                {
                    return cancelExit;
                }
            }

            /// <summary>
            /// Copies the shared count in, increments it and writes back the new value, which the
            /// header uses.
            /// </summary>
            private void populate(AuthInfo auth)
            {
                // A fresh AuthInfo holds 0, so the first header sends nc=00000001 and leaves 1
                // stored for the next call.
                this.nonce_count = auth.Nonce_count;                
                auth.Nonce_count = ++nonce_count;
            }
        } //// End class DigestAuth
}
