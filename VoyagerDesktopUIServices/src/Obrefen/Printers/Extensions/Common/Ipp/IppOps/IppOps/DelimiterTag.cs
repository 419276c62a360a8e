/*
 * Defines the IPP delimiter tag bytes and their display names, and classifies tag values.
 * validGroupTag accepts the tags that open an attribute group. validDelimiterTag adds
 * end-of-attributes, reserved and the maximum delimiter tag, and DataStream uses it to find where
 * a group ends. getTagName maps a tag byte to its name for display.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    public class DelimiterTag : Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack.DelimiterTag
    {
        public const byte RESERVED = 0x00;
        public static readonly string RESERVED_NAME = "Reserved Tag";

        public const byte OPERATION_ATTRIBUTES_TAG = 0x01;
        public static readonly string OPERATION_ATTRIBUTES_TAG_NAME = "Operation Attributes";

        public const byte JOB_ATTRIBUTES_TAG = 0x02;
        public static readonly string JOB_ATTRIBUTES_TAG_NAME = "Job Attributes";

        public const byte END_OF_ATTRIBUTES_TAG = unchecked((byte)0x03);
        public static readonly string END_OF_ATTRIBUTES_TAG_NAME = "End of Attributes";

        public const byte PRINTER_ATTRIBUTES_TAG = unchecked((byte)0x04);
        public static readonly string PRINTER_ATTRIBUTES_TAG_NAME = "Printer Attributes";

        public const byte UNSUPPORTED_ATTRIBUTES_TAG = unchecked((byte)0x05);
        public static readonly string UNSUPPORTED_ATTRIBUTES_TAG_NAME = "Unsupported Attributes";

        public const byte SUBSCRIPTION_ATTRIBUTES_TAG = unchecked((byte)0x06);
        public static readonly string SUBSCRIPTION_ATTRIBUTES_TAG_NAME = "Subscription Attributes";

        public const byte EVENT_NOTIFICATIONS_ATTRIBUTES_TAG = unchecked((byte)0x07);
        public static readonly string EVENT_NOTIFICATIONS_ATTRIBUTES_TAG_NAME = "Event Notifications Attributes";

        public const byte MAXIMUM_DELIMITER_TAG = unchecked((byte)0x0F);
        public static readonly string MAXIMUM_DELIMITER_TAG_NAME = "Maximum Delimiter Tag";

        /// <summary>
        /// Excludes END_OF_ATTRIBUTES_TAG and RESERVED. For example, 0x04 gives true and 0x03 gives
        /// false.
        /// </summary>
        public static bool validGroupTag(int i)
        {
            if ((i == OPERATION_ATTRIBUTES_TAG) || (i == JOB_ATTRIBUTES_TAG) ||
                                      (i == PRINTER_ATTRIBUTES_TAG) || (i == UNSUPPORTED_ATTRIBUTES_TAG) | (i == SUBSCRIPTION_ATTRIBUTES_TAG) || (i == EVENT_NOTIFICATIONS_ATTRIBUTES_TAG)) return true;
            else return false;
        }

        /// <summary>
        /// Accepts exactly 0x00 to 0x07 and 0x0F. Values 0x08 to 0x0E return false, so DataStream
        /// would read such tags as ordinary attributes.
        /// </summary>
        public static bool validDelimiterTag(int i)
        {
            if ((i == END_OF_ATTRIBUTES_TAG) || (validGroupTag(i)) || (i == RESERVED) || (i == MAXIMUM_DELIMITER_TAG)) return true;
            else return false;
        }

        /// <summary>
        /// Any tag without a case maps to the empty string.
        /// </summary>
        public static string getTagName(byte tag)
        {
            switch (tag)
            {
                case RESERVED: return RESERVED_NAME;

                case OPERATION_ATTRIBUTES_TAG: return OPERATION_ATTRIBUTES_TAG_NAME;

                case JOB_ATTRIBUTES_TAG: return JOB_ATTRIBUTES_TAG_NAME;

                case END_OF_ATTRIBUTES_TAG: return END_OF_ATTRIBUTES_TAG_NAME;

                case PRINTER_ATTRIBUTES_TAG: return PRINTER_ATTRIBUTES_TAG_NAME;

                case UNSUPPORTED_ATTRIBUTES_TAG: return UNSUPPORTED_ATTRIBUTES_TAG_NAME;

                case SUBSCRIPTION_ATTRIBUTES_TAG: return SUBSCRIPTION_ATTRIBUTES_TAG_NAME;

                case EVENT_NOTIFICATIONS_ATTRIBUTES_TAG: return EVENT_NOTIFICATIONS_ATTRIBUTES_TAG_NAME;

                case MAXIMUM_DELIMITER_TAG: return MAXIMUM_DELIMITER_TAG_NAME;

                default: return "";
            }
        }
    }
}
