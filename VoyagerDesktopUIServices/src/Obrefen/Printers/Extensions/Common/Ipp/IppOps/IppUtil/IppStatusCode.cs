/*
 * Turns one integer IPP status code, given at construction, into a readable keyword string. A
 * single static lookup table is shared by all instances and built once, when the type is first
 * used. getStatusCodeMsg looks the stored code up in that table. Any code not in the table is
 * formatted as hexadecimal instead, so every int gives some string.
 */
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStackAuxiliary;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppUtil {
    /// <summary>
    /// Gives the RFC 8011 keyword of an IPP status code, e.g. 0x0000 is "successful-ok" and
    /// 0x0406 is "client-error-not-found".
    /// </summary>
    public class IppStatusCode {
        /// <summary>
        /// The collection initializer calls Add for each entry, so a repeated key throws when the
        /// type is first initialised; each constant may appear only once.
        /// </summary>
        private static readonly Dictionary<int, string> statusCodeMsgs = new Dictionary<int, string>() {
            { StatusCodes.STATUS_CODE_SUCCESSFUL, "successful-ok" },
            { StatusCodes.STATUS_CODE_SUCCESSFUL_OK_IGNORED_OR_SUBSTITUTED, "successful-ok-ignored-or-substituted-attributes" },
            { StatusCodes.STATUS_CODE_SUCCESSFUL_OK_CONFLICTING_ATTRIBUTES, "successful-ok-conflicting-attributes" },
            { StatusCodes.STATUS_CODE_REDIRECTION_OTHER_SITE_DEPRECATED, "redirection-other-site" },
            { StatusCodes.STATUS_CODE_CLIENT_ERROR_BAD_REQUEST, "client-error-bad-request" },
            { StatusCodes.STATUS_CODE_CLIENT_ERROR_FORBIDDEN, "client-error-forbidden" },
            { StatusCodes.STATUS_CODE_CLIENT_ERROR_NOT_AUTHENTICATED, "client-error-not-authenticated" },
            { StatusCodes.STATUS_CODE_CLIENT_ERROR_NOT_AUTHORIZED, "client-error-not-authorized" },
            { StatusCodes.STATUS_CODE_CLIENT_ERROR_NOT_POSSIBLE, "client-error-not-possible" },
            { StatusCodes.STATUS_CODE_CLIENT_ERROR_TIMEOUT, "client-error-timeout" },
            { StatusCodes.STATUS_CODE_CLIENT_ERROR_NOT_FOUND, "client-error-not-found" },
            { StatusCodes.STATUS_CODE_CLIENT_ERROR_GONE, "client-error-gone" },
            { StatusCodes.STATUS_CODE_CLIENT_ERROR_REQUEST_ENTITY_TOO_LARGE, "client-error-request-entity-too-large" },
            { StatusCodes.STATUS_CODE_CLIENT_ERROR_REQUEST_VALUE_TOO_LONG, "client-error-request-value-too-long" },
            { StatusCodes.STATUS_CODE_CLIENT_ERROR_DOCUMENT_FORMAT_NOT_SUPPORTED, "client-error-document-format-not-supported" },
            { StatusCodes.STATUS_CODE_CLIENT_ERROR_ATTRIBUTES_OR_VALUES_NOT_SUPPORTED, "client-error-attributes-or-values-not-supported" },
            { StatusCodes.STATUS_CODE_CLIENT_ERROR_URI_SCHEME_NOT_SUPPORTED, "client-error-uri-scheme-not-supported" },
            { StatusCodes.STATUS_CODE_CLIENT_ERROR_CHARSET_NOT_SUPPORTED, "client-error-charset-not-supported" },
            { StatusCodes.STATUS_CODE_CLIENT_ERROR_CONFLICTING_ATTRIBUTES, "client-error-conflicting-attributes" },
            { StatusCodes.STATUS_CODE_SERVER_ERROR_INTERNAL_ERROR, "server-error-internal-error" },
            { StatusCodes.STATUS_CODE_SERVER_ERROR_OPERATION_NOT_SUPPORTED, "server-error-operation-not-supported" },
            { StatusCodes.STATUS_CODE_SERVER_ERROR_SERVICE_UNAVAILABLE, "server-error-service-unavailable" },
            { StatusCodes.STATUS_CODE_SERVER_ERROR_VERSION_NOT_SUPPORTED, "server-error-version-not-supported" },
            { StatusCodes.STATUS_CODE_SERVER_ERROR_DEVICE_ERROR, "server-error-device-error" },
        };

        /// <summary>
        /// Set only by the constructor and never changed afterwards, so repeated calls to
        /// getStatusCodeMsg give the same text.
        /// </summary>
        private int statusCode;

        /// <summary>
        /// Any int is accepted, including negative and unlisted values.
        /// </summary>
        public IppStatusCode(int statusCode) {
            this.statusCode = statusCode;
        }

        /// <summary>
        /// A code with no keyword, such as -99 for no response, is given as its hexadecimal value.
        /// </summary>
        public string getStatusCodeMsg() {
            string msg;
            // TryGetValue returns false for a missing key instead of throwing, which sends
            // unlisted codes to the fallback below.
            if (statusCodeMsgs.TryGetValue(statusCode, out msg)) {
                return msg;
            }
            // X4 sets a minimum of four uppercase digits: 1234 gives "status-code-0x04D2", and -99
            // prints as its 32-bit two's complement, "status-code-0xFFFFFF9D".
            return "status-code-0x" + statusCode.ToString("X4");
        }
    }
}
