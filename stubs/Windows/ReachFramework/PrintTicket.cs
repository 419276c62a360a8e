// Stand-in for the print-ticket part of the .NET Framework's ReachFramework assembly (System.Printing
// and System.Printing.Interop), which Mono lacks. Programs are built against the framework's own
// assembly; this one, copied beside them, is loaded in its place under Mono (on Windows the
// framework's copy in the GAC wins). Only the members the project calls are here.
//
// A PrintTicket is a Print Schema document, and its typed settings are the features of the
// public keywords (Duplexing is JobDuplexAllDocumentsContiguously, OutputColor PageOutputColor,
// and so on); PrintCapabilities lists the options of the same features. The driver's DEVMODE
// can't be had: a DEVMODE made here is the 220-byte public part (device name, dmSize and
// dmDriverExtra set) followed by DriverExtraSize bytes of driver data, which hold the print ticket
// as UTF-8 XML, padded with zeros, so that every DEVMODE of a queue has the same size, as a
// driver's do.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

[assembly: AssemblyVersion("4.0.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("System.Printing")]

namespace System.Printing
{
    public enum Duplexing { Unknown = 0, OneSided = 1, TwoSidedShortEdge = 2, TwoSidedLongEdge = 3 }

    public enum OutputColor { Unknown = 0, Color = 1, Grayscale = 2, Monochrome = 3 }

    public enum Stapling
    {
        Unknown = 0, SaddleStitch = 1, StapleBottomLeft = 2, StapleBottomRight = 3, StapleDualLeft = 4, StapleDualRight = 5,
        StapleDualTop = 6, StapleDualBottom = 7, StapleTopLeft = 8, StapleTopRight = 9, None = 10
    }

    public enum PrintTicketScope { PageScope = 0, DocumentScope = 1, JobScope = 2 }

    public enum Collation { Unknown = 0, Collated = 1, Uncollated = 2 }

    public enum PageOrientation { Unknown = 0, Landscape = 1, Portrait = 2, ReverseLandscape = 3, ReversePortrait = 4 }

    public enum InputBin { Unknown = 0, AutoSelect = 1, Cassette = 2, Tractor = 3, AutoSheetFeeder = 4, Manual = 5 }

    // Only Unknown: callers read such options from the ticket's XML instead.
    public enum PageMediaType { Unknown = 0 }

    /// <summary>
    /// Only Unknown, unlike the framework's enum, which names the standard paper sizes; so every
    /// PageMediaSize option reads as Unknown here, and PageMediaSizeCapability gives one Unknown
    /// for each offered size.
    /// </summary>
    public enum PageMediaSizeName { Unknown = 0 }

    public sealed class PageMediaSize
    {
        internal PageMediaSize(PageMediaSizeName? pageMediaSizeName)
        {
            PageMediaSizeName = pageMediaSizeName;
        }

        public PageMediaSizeName? PageMediaSizeName { get; private set; }
    }

    public sealed class PageResolution
    {
        internal PageResolution(int? x, int? y)
        {
            X = x;
            Y = y;
        }

        public int? X { get; private set; }

        public int? Y { get; private set; }
    }

    public sealed class PrintTicket
    {
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        internal readonly XDocument Document;

        public PrintTicket()
        {
            Document = new XDocument(new XElement(PrintSchema.Psf + "PrintTicket", new XAttribute("version", "1"),
                new XAttribute(XNamespace.Xmlns + "psf", PrintSchema.Psf), new XAttribute(XNamespace.Xmlns + "psk", PrintSchema.Psk),
                new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema")));
        }

        public PrintTicket(Stream xmlStream)
        {
            // Malformed XML fails here with XDocument's XmlException, where the framework throws
            // FormatException; a well-formed document that is no print ticket is taken as it is.
            Document = XDocument.Load(xmlStream);
        }

        public MemoryStream GetXmlStream()
        {
            MemoryStream stream = new MemoryStream();
            Document.Save(stream);
            stream.Position = 0;
            return stream;
        }

        public Duplexing? Duplexing
        {
            get { return GetOption<Duplexing>("JobDuplexAllDocumentsContiguously"); }
            set { SetOption("JobDuplexAllDocumentsContiguously", value); }
        }

        public OutputColor? OutputColor
        {
            get { return GetOption<OutputColor>("PageOutputColor"); }
            set { SetOption("PageOutputColor", value); }
        }

        public Stapling? Stapling
        {
            get { return GetOption<Stapling>("JobStapleAllDocuments"); }
            set { SetOption("JobStapleAllDocuments", value); }
        }

        public Collation? Collation
        {
            get { return GetOption<Collation>("DocumentCollate"); }
        }

        public PageOrientation? PageOrientation
        {
            get { return GetOption<PageOrientation>("PageOrientation"); }
        }

        public InputBin? InputBin
        {
            get { return GetOption<InputBin>("JobInputBin"); }
        }

        public PageMediaType? PageMediaType
        {
            get { return GetOption<PageMediaType>("PageMediaType"); }
        }

        public PageMediaSize PageMediaSize
        {
            get
            {
                PageMediaSizeName? name = GetOption<PageMediaSizeName>("PageMediaSize");
                return name == null ? null : new PageMediaSize(name);
            }
        }

        public PageResolution PageResolution
        {
            get
            {
                XElement option = PrintSchema.Feature(Document, "PageResolution")?.Element(PrintSchema.Psf + "Option");
                return option == null ? null : new PageResolution(PrintSchema.ScoredValue(option, "ResolutionX"), PrintSchema.ScoredValue(option, "ResolutionY"));
            }
        }

        public int? PagesPerSheet
        {
            get
            {
                XElement option = PrintSchema.Feature(Document, "JobNUpAllDocumentsContiguously")?.Element(PrintSchema.Psf + "Option");
                return option == null ? null : PrintSchema.ScoredValue(option, "PagesPerSheet");
            }
            set
            {
                PrintSchema.Feature(Document, "JobNUpAllDocumentsContiguously")?.Remove();
                if (value != null)
                {
                    Document.Root.Add(new XElement(PrintSchema.Psf + "Feature", new XAttribute("name", Keyword("JobNUpAllDocumentsContiguously")),
                        new XElement(PrintSchema.Psf + "Option", new XElement(PrintSchema.Psf + "ScoredProperty", new XAttribute("name", Keyword("PagesPerSheet")),
                            new XElement(PrintSchema.Psf + "Value", new XAttribute(Xsi + "type", "xsd:integer"), value.Value)))));
                }
            }
        }

        public int? CopyCount
        {
            get
            {
                XElement value = PrintSchema.Named(Document.Root.Elements(PrintSchema.Psf + "ParameterInit"), "JobCopiesAllDocuments")?.Element(PrintSchema.Psf + "Value");
                return value == null ? (int?)null : Int32.Parse(value.Value);
            }
            set
            {
                PrintSchema.Named(Document.Root.Elements(PrintSchema.Psf + "ParameterInit"), "JobCopiesAllDocuments")?.Remove();
                // Any value is written, zero and negatives included, where the framework's setter
                // throws ArgumentOutOfRangeException for a count below 1.
                if (value != null)
                {
                    Document.Root.Add(new XElement(PrintSchema.Psf + "ParameterInit", new XAttribute("name", Keyword("JobCopiesAllDocuments")),
                        new XElement(PrintSchema.Psf + "Value", new XAttribute(Xsi + "type", "xsd:integer"), value.Value)));
                }
            }
        }

        // The ticket's features, each replaced by the one of the same name in the delta.
        internal PrintTicket MergedWith(PrintTicket delta)
        {
            // Unlike a driver's merge and validation, nothing is checked against the capabilities,
            // and only the delta's Feature elements are taken, so its ParameterInit values such as
            // the copy count are lost.
            PrintTicket merged = new PrintTicket(GetXmlStream());
            if (delta != null)
            {
                foreach (XElement feature in delta.Document.Root.Elements(PrintSchema.Psf + "Feature"))
                {
                    PrintSchema.Feature(merged.Document, PrintSchema.LocalName((string)feature.Attribute("name")))?.Remove();
                    merged.Document.Root.Add(new XElement(feature));
                }
            }
            return merged;
        }

        // A feature missing from the ticket reads as null; an option this ticket doesn't know as Unknown.
        private T? GetOption<T>(string sFeatureKeyword) where T : struct
        {
            XElement feature = PrintSchema.Feature(Document, sFeatureKeyword);
            return feature == null ? (T?)null : PrintSchema.OptionValue<T>(feature.Element(PrintSchema.Psf + "Option"));
        }

        // Null or Unknown leaves the feature out, so the device's default applies.
        private void SetOption<T>(string sFeatureKeyword, T? value) where T : struct
        {
            PrintSchema.Feature(Document, sFeatureKeyword)?.Remove();
            if (value != null && Convert.ToInt32(value.Value) != 0)
            {
                Document.Root.Add(new XElement(PrintSchema.Psf + "Feature", new XAttribute("name", Keyword(sFeatureKeyword)),
                    new XElement(PrintSchema.Psf + "Option", new XAttribute("name", Keyword(value.Value.ToString())))));
            }
        }

        private string Keyword(string sName)
        {
            string sPrefix = Document.Root.GetPrefixOfNamespace(PrintSchema.Psk);
            if (sPrefix == null)
            {
                sPrefix = "psk";
                Document.Root.SetAttributeValue(XNamespace.Xmlns + sPrefix, PrintSchema.Psk);
            }
            return sPrefix + ":" + sName;
        }
    }

    /// <summary>
    /// The options a device offers for each feature, from its PrintCapabilities document.
    /// </summary>
    public sealed class PrintCapabilities
    {
        private readonly XDocument _document;

        public PrintCapabilities(Stream xmlStream)
        {
            _document = XDocument.Load(xmlStream);
        }

        public ReadOnlyCollection<Duplexing> DuplexingCapability { get { return Options<Duplexing>("JobDuplexAllDocumentsContiguously"); } }

        public ReadOnlyCollection<Collation> CollationCapability { get { return Options<Collation>("DocumentCollate"); } }

        public ReadOnlyCollection<OutputColor> OutputColorCapability { get { return Options<OutputColor>("PageOutputColor"); } }

        public ReadOnlyCollection<PageMediaSize> PageMediaSizeCapability
        {
            get { return new ReadOnlyCollection<PageMediaSize>(Options<PageMediaSizeName>("PageMediaSize").Select(n => new PageMediaSize(n)).ToList()); }
        }

        public ReadOnlyCollection<PageMediaType> PageMediaTypeCapability { get { return Options<PageMediaType>("PageMediaType"); } }

        public ReadOnlyCollection<Stapling> StaplingCapability { get { return Options<Stapling>("JobStapleAllDocuments"); } }

        public ReadOnlyCollection<PageOrientation> PageOrientationCapability { get { return Options<PageOrientation>("PageOrientation"); } }

        public ReadOnlyCollection<int> PagesPerSheetCapability
        {
            get
            {
                XElement feature = PrintSchema.Feature(_document, "JobNUpAllDocumentsContiguously");
                IEnumerable<int?> values = feature == null ? Enumerable.Empty<int?>() : feature.Elements(PrintSchema.Psf + "Option").Select(o => PrintSchema.ScoredValue(o, "PagesPerSheet"));
                return new ReadOnlyCollection<int>(values.Where(v => v != null).Select(v => v.Value).ToList());
            }
        }

        public int? MaxCopyCount
        {
            get
            {
                XElement parameter = PrintSchema.Named(_document.Root.Elements(PrintSchema.Psf + "ParameterDef"), "JobCopiesAllDocuments");
                XElement value = PrintSchema.Named(parameter?.Elements(PrintSchema.Psf + "Property") ?? Enumerable.Empty<XElement>(), "MaxValue", PrintSchema.Psf)?.Element(PrintSchema.Psf + "Value");
                return value == null ? (int?)null : Int32.Parse(value.Value);
            }
        }

        private ReadOnlyCollection<T> Options<T>(string sFeatureKeyword) where T : struct
        {
            XElement feature = PrintSchema.Feature(_document, sFeatureKeyword);
            return new ReadOnlyCollection<T>(feature == null ? new List<T>() : feature.Elements(PrintSchema.Psf + "Option").Select(o => PrintSchema.OptionValue<T>(o)).ToList());
        }
    }

    // Print Schema names: features, options and properties are named by qualified names.
    internal static class PrintSchema
    {
        internal static readonly XNamespace Psf = "http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";
        internal static readonly XNamespace Psk = "http://schemas.microsoft.com/windows/2003/08/printing/printschemakeywords";

        internal static XElement Feature(XDocument document, string sKeyword)
        {
            return Named(document.Root.Elements(Psf + "Feature"), sKeyword);
        }

        internal static XElement Named(IEnumerable<XElement> elements, string sName, XNamespace ns = null)
        {
            return elements.FirstOrDefault(e => IsNamed(e, sName, ns ?? Psk));
        }

        // The option's keyword as a T, or Unknown (0) when T has no such name.
        internal static T OptionValue<T>(XElement option) where T : struct
        {
            T value;
            return Enum.TryParse(LocalName((string)option?.Attribute("name")), out value) ? value : default(T);
        }

        internal static int? ScoredValue(XElement option, string sPropertyKeyword)
        {
            XElement value = Named(option.Elements(Psf + "ScoredProperty"), sPropertyKeyword)?.Element(Psf + "Value");
            return value == null ? (int?)null : Int32.Parse(value.Value);
        }

        internal static string LocalName(string sQualifiedName)
        {
            return sQualifiedName == null ? "" : sQualifiedName.Substring(sQualifiedName.IndexOf(':') + 1);
        }

        private static bool IsNamed(XElement element, string sName, XNamespace ns)
        {
            string sQualifiedName = (string)element.Attribute("name") ?? "";
            int iColon = sQualifiedName.IndexOf(':');
            return iColon > 0 && LocalName(sQualifiedName) == sName && element.GetNamespaceOfPrefix(sQualifiedName.Substring(0, iColon)) == ns;
        }
    }

    public struct ValidationResult
    {
        private readonly PrintTicket _validatedPrintTicket;

        internal ValidationResult(PrintTicket validatedPrintTicket)
        {
            _validatedPrintTicket = validatedPrintTicket;
        }

        public PrintTicket ValidatedPrintTicket
        {
            get { return _validatedPrintTicket; }
        }
    }

    public class PrintQueueException : Exception
    {
        // The HRESULT of ERROR_INVALID_PRINTER_NAME.
        public PrintQueueException(string sMessage)
            : base(sMessage)
        {
            HResult = unchecked((int)0x80070709);
        }
    }
}

namespace System.Printing.Interop
{
    public enum BaseDevModeType { UserDefault = 0, PrinterDefault = 1 }

    public sealed class PrintTicketConverter : IDisposable
    {
        public const int DevModeSize = 220;
        public const int DriverExtraSize = 16384;
        private const int ksDmSizeOffset = 68;
        private const int ksDmDriverExtraOffset = 70;

        private readonly string _sDeviceName;

        public PrintTicketConverter(string deviceName, int clientPrintSchemaVersion)
        {
            // The schema version is ignored and the device name isn't checked, while the
            // framework's constructor throws ArgumentOutOfRangeException for a version out of
            // range and PrintQueueException when it can't bind to the named printer.
            _sDeviceName = deviceName;
        }

        public PrintTicket ConvertDevModeToPrintTicket(byte[] devMode)
        {
            // The public DEVMODE fields are ignored, unlike the driver's conversion, which turns
            // them into ticket settings; only the driver data is read, so a DEVMODE whose driver
            // data is empty or all zeros gives an empty PrintTicket.
            int iSize = BitConverter.ToUInt16(devMode, ksDmSizeOffset);
            int iDriverExtra = BitConverter.ToUInt16(devMode, ksDmDriverExtraOffset);
            string sTicket = Encoding.UTF8.GetString(devMode, iSize, Math.Min(iDriverExtra, devMode.Length - iSize)).TrimEnd('\0');
            return sTicket.Length == 0 ? new PrintTicket() : new PrintTicket(new MemoryStream(Encoding.UTF8.GetBytes(sTicket)));
        }

        public byte[] ConvertPrintTicketToDevMode(PrintTicket printTicket, BaseDevModeType baseType)
        {
            // baseType is ignored, and every public field but the device name, dmSize and
            // dmDriverExtra stays zero, whereas the framework builds the DEVMODE from the user or
            // printer default and the ticket's settings.
            byte[] ticket = printTicket.GetXmlStream().ToArray();
            if (ticket.Length > DriverExtraSize)
            {
                throw new ArgumentException("The print ticket doesn't fit in the driver's DEVMODE.");
            }
            byte[] devMode = new byte[DevModeSize + DriverExtraSize];
            byte[] deviceName = Encoding.Unicode.GetBytes(_sDeviceName.Length > 31 ? _sDeviceName.Substring(0, 31) : _sDeviceName);
            Buffer.BlockCopy(deviceName, 0, devMode, 0, deviceName.Length);
            BitConverter.GetBytes((ushort)DevModeSize).CopyTo(devMode, ksDmSizeOffset);
            BitConverter.GetBytes((ushort)DriverExtraSize).CopyTo(devMode, ksDmDriverExtraOffset);
            Buffer.BlockCopy(ticket, 0, devMode, DevModeSize, ticket.Length);
            return devMode;
        }

        /// <summary>
        /// Holds nothing to release, unlike the framework's converter, which releases its print
        /// ticket provider here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
