/*
 * Byte values of the IPP delimiter tags that open each attribute group, or end the attribute list,
 * in an encoded message.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
	public partial class DelimiterTag
	{
		public const byte RESERVED_TAG = 0;
		public const byte OPERATION_ATTRIBUTES = 1;
		public const byte JOB_ATTRIBUTES = 2;
		public const byte END_OF_ATTRIBUTES = 3;
		public const byte PRINTER_ATTRIBUTES = 4;
		public const byte UNSUPPORTED_ATTRIBUTES = 5;
		public const byte SUBSCRIPTION_ATTRIBUTES = 6;
		public const byte EVENT_NOTIFICATIONS_ATTRIBUTES = 7;
		/// <summary>
		/// Upper bound of the delimiter tag range.
		/// </summary>
		public const byte MAXIMUM_DELIMITER = (byte)(0x0F);
	}
}
