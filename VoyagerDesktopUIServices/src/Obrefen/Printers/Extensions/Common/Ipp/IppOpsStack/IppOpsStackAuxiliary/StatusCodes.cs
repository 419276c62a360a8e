/*
 * Names the 16-bit status codes that an IPP response carries in bytes 2 and 3, for comparison with
 * IppResponseReader.IppStatusCode. The high byte gives the class: 0x00 success, 0x03 redirection,
 * 0x04 client error, 0x05 server error. The low byte picks the specific case.
 */
#pragma warning disable 1591 // Ignore missing XML comment warnings

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStackAuxiliary
{
	/// <summary>
	/// <p>
	/// 	This class is to map an Ipp Status Code to a constant.
	/// </p>
	/// </summary>
	public class StatusCodes
	{
		/// <summary>
		/// These are static readonly rather than const, so they work in if comparisons but cannot
		/// be used as case labels in a switch.
		/// </summary>
		public static readonly short STATUS_CODE_SUCCESSFUL         = (0x0000);
		public static readonly short STATUS_CODE_SUCCESSFUL_OK_IGNORED_OR_SUBSTITUTED    = (0x0001);
		public static readonly short STATUS_CODE_SUCCESSFUL_OK_CONFLICTING_ATTRIBUTES    = (0x0002);
		public static readonly short STATUS_CODE_REDIRECTION_OTHER_SITE_DEPRECATED   = (0x0300);
		/// <summary>
		/// CLIENT_ERROR and CLIENT_ERROR_BAD_REQUEST share 0x0400, so a code that equals one always
		/// equals the other. Testing for the whole class needs the high byte: code &gt;&gt; 8 ==
		/// 0x04 covers 0x0400 to 0x040E.
		/// </summary>
		public static readonly short STATUS_CODE_CLIENT_ERROR        = (0x0400);
		public static readonly short STATUS_CODE_CLIENT_ERROR_BAD_REQUEST        = (0x0400);
		public static readonly short STATUS_CODE_CLIENT_ERROR_FORBIDDEN     = (0x0401);
		public static readonly short STATUS_CODE_CLIENT_ERROR_NOT_AUTHENTICATED  = (0x0402);
		public static readonly short STATUS_CODE_CLIENT_ERROR_NOT_AUTHORIZED     = (0x0403);
		public static readonly short STATUS_CODE_CLIENT_ERROR_NOT_POSSIBLE       = (0x0404);
		public static readonly short STATUS_CODE_CLIENT_ERROR_TIMEOUT            = (0x0405);
		public static readonly short STATUS_CODE_CLIENT_ERROR_NOT_FOUND          = (0x0406);
		public static readonly short STATUS_CODE_CLIENT_ERROR_GONE               = (0x0407);
		public static readonly short STATUS_CODE_CLIENT_ERROR_REQUEST_ENTITY_TOO_LARGE     = (0x0408);
		public static readonly short STATUS_CODE_CLIENT_ERROR_REQUEST_VALUE_TOO_LONG       = (0x0409);
		public static readonly short STATUS_CODE_CLIENT_ERROR_DOCUMENT_FORMAT_NOT_SUPPORTED = (0x040A);
		public static readonly short STATUS_CODE_CLIENT_ERROR_ATTRIBUTES_OR_VALUES_NOT_SUPPORTED = (0x040B);
		public static readonly short STATUS_CODE_CLIENT_ERROR_URI_SCHEME_NOT_SUPPORTED	= (0x040C);
		public static readonly short STATUS_CODE_CLIENT_ERROR_CHARSET_NOT_SUPPORTED       = (0x040D);
		public static readonly short STATUS_CODE_CLIENT_ERROR_CONFLICTING_ATTRIBUTES      = (0x040E);
		/// <summary>
		/// SERVER_ERROR likewise equals SERVER_ERROR_INTERNAL_ERROR at 0x0500.
		/// </summary>
		public static readonly short STATUS_CODE_SERVER_ERROR               = (0x0500);
		public static readonly short STATUS_CODE_SERVER_ERROR_INTERNAL_ERROR    = (0x0500);
		public static readonly short STATUS_CODE_SERVER_ERROR_OPERATION_NOT_SUPPORTED  = (0x0501);
		public static readonly short STATUS_CODE_SERVER_ERROR_SERVICE_UNAVAILABLE = (0x0502);
		public static readonly short STATUS_CODE_SERVER_ERROR_VERSION_NOT_SUPPORTED = (0x0503);
		public static readonly short STATUS_CODE_SERVER_ERROR_DEVICE_ERROR      = (0x0504);
	}
}
