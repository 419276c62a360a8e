#pragma warning disable 1591 // Ignore missing XML comment warnings

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
    /// <summary>
    /// DelimiterTag
    /// </summary>
    public partial class DelimiterTag
    {
        // responseposition - all ipp responses beging with a
        // version_number 2 bytes
        //    operation-id_or_status_code(2 bytes,signed-short)
        //    requestid              (4bytes,signed-integer)
        //

        public const int IPP_HEADER_POSITION = 8;
        /* end of header(len=8)*/

        public const int IPP_ATTR_BEGIN_POS = 9;
        //status message=STX+messagetype+message

        //delimiter tags
        public const byte IPP_DELIMITER_TAG_END_OF_ATTRIBUTES = 0x03;
        public const byte IPP_DELIMITER_TAG_PRINTER_ATTRIBUTES = 0x04;
        public const byte IPP_DELIMITER_TAG_JOB_ATTRIBUTES = 0x05;

        //Major IPP Version Numbers
        public const byte MAJOR_VERSION_1 = 0x01;

        //Minor IPP Version Numbers
        public const byte MINOR_VERSION_1 = 0x01;
        public const byte MINOR_VERSION_0 = 0x00;

        //Defines
        public const int UNKNOWN = -1;
        public const int NO_INPUT = -1;

        public enum IppUpdate
        {
            ADD_ONLY,		//Using this, both the existing and new files are sent to the printer for updation
            REPLACE			//Using this, previous files are deleted from printer and only new files are sent
        } ;
    }
}

#pragma warning restore 1591 // Restore warnings
