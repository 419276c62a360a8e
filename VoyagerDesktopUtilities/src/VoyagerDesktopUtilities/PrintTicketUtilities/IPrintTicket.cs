/*
 * Declares the value types that carry print-ticket data between an IAbstractPrintTicket and its
 * callers. These are an enum naming the XML namespaces a feature can belong to, the current
 * media-size selection, one selectable option with its namespace and constraint, a media-size
 * option that also carries dimensions, and a min/max range. All structs are plain public fields
 * with no validation.
 */
using Microsoft.Samples.Printing.PrinterExtension.Types;

namespace VoyagerDesktopUtilities.PrintTicketUtilities
{
    public enum PrintTicketNamespace
    {
        PSK,
        NS000x,
        XSI,
        XSD,
        PSF,
        PSF2,
        PSKV11,
        PSKV12,
        Unknown,
        // Names that 005's print ticket interop uses: for the namespaces above, that member's
        // number; the others take new numbers.
        UNDEFINED = Unknown,
        OBREFEN = NS000x,
        /// <summary>
        /// Unknown is 8, so these extra names continue at 9 to 13 without colliding; UNDEFINED
        /// equals 8 and OBREFEN equals 1.
        /// </summary>
        NONE = 9,
        FX = 10,
        ICM = 11,
        VOYAGER_EXTENSIONS = 12,
        FUTURE = 13
    }



    public struct MediaSizeFeatureValue
    {
        public string sSelectedPrintTicketMediaSizeName;
        /// <summary>
        /// Dimensions are unsigned here, while the interface's media-size setter takes signed
        /// widths and heights.
        /// </summary>
        public uint uiWidthInMicrons;
        public uint uiHeightInMicrons;
    }

    public struct OptionValueCapability
    {
        public string sOptionName;
        public string sOptionDisplayName;
        public PrintTicketNamespace xmlNamespace;
        public string sXmlNamespaceUri;
        public PrintSchemaConstrainedSetting eConstrainedSetting;
    }

    public struct MediaSizeOptionValueCapability
    {
        public string sOptionName;
        public string sOptionDisplayName;
        public PrintTicketNamespace xmlNamespace;
        public string sXmlNamespaceUri;
        public PrintSchemaConstrainedSetting eConstrainedSetting;
        public uint uiWidthInMicrons;
        public uint uiHeightInMicrons;
    }
    public struct RangeCapabilityWRT
    {
        /// <summary>
        /// XmlOnlyPrintTicket returns 0 and 0 when it finds no range, and a minimum of 1 when it
        /// reads a copies maximum.
        /// </summary>
        public int iMin;
        public int iMax;
    }
}
