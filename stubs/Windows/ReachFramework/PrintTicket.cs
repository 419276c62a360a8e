// Stand-in for the print-ticket part of the .NET Framework's ReachFramework assembly (System.Printing
// and System.Printing.Interop), which Mono lacks. Programs are built against the framework's own
// assembly; this one, copied beside them, is loaded in its place under Mono (on Windows the
// framework's copy in the GAC wins). Only the members the project calls are here.
//
// A PrintTicket is a Print Schema document; its Duplexing, OutputColor, Stapling and PagesPerSheet
// are the public keywords JobDuplexAllDocumentsContiguously, PageOutputColor,
// JobStapleAllDocuments and JobNUpAllDocumentsContiguously. The driver's DEVMODE can't be had: a
// DEVMODE made here is the 220-byte public part (device name, dmSize and dmDriverExtra set) followed
// by DriverExtraSize bytes of driver data, which hold the print ticket as UTF-8 XML, padded with
// zeros, so that every DEVMODE of a queue has the same size, as a driver's do.
using System;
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

    public sealed class PrintTicket
    {
        internal static readonly XNamespace Psf = "http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";
        internal static readonly XNamespace Psk = "http://schemas.microsoft.com/windows/2003/08/printing/printschemakeywords";
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        internal readonly XDocument Document;

        public PrintTicket()
        {
            Document = new XDocument(new XElement(Psf + "PrintTicket", new XAttribute("version", "1"),
                new XAttribute(XNamespace.Xmlns + "psf", Psf), new XAttribute(XNamespace.Xmlns + "psk", Psk),
                new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema")));
        }

        public PrintTicket(Stream xmlStream)
        {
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

        public int? PagesPerSheet
        {
            get
            {
                XElement value = Feature("JobNUpAllDocumentsContiguously")?.Descendants(Psf + "ScoredProperty")
                    .FirstOrDefault(p => IsKeyword(p, "PagesPerSheet"))?.Element(Psf + "Value");
                return value == null ? (int?)null : Int32.Parse(value.Value);
            }
            set
            {
                Feature("JobNUpAllDocumentsContiguously")?.Remove();
                if (value != null)
                {
                    Document.Root.Add(new XElement(Psf + "Feature", new XAttribute("name", Keyword("JobNUpAllDocumentsContiguously")),
                        new XElement(Psf + "Option", new XElement(Psf + "ScoredProperty", new XAttribute("name", Keyword("PagesPerSheet")),
                            new XElement(Psf + "Value", new XAttribute(Xsi + "type", "xsd:integer"), value.Value)))));
                }
            }
        }

        // The ticket's features, each replaced by the one of the same name in the delta.
        internal PrintTicket MergedWith(PrintTicket delta)
        {
            PrintTicket merged = new PrintTicket(GetXmlStream());
            if (delta != null)
            {
                foreach (XElement feature in delta.Document.Root.Elements(Psf + "Feature"))
                {
                    merged.Feature(LocalName((string)feature.Attribute("name")))?.Remove();
                    merged.Document.Root.Add(new XElement(feature));
                }
            }
            return merged;
        }

        private XElement Feature(string sKeyword)
        {
            return Document.Root.Elements(Psf + "Feature").FirstOrDefault(f => IsKeyword(f, sKeyword));
        }

        // A feature missing from the ticket reads as null; an option this ticket doesn't know as Unknown.
        private T? GetOption<T>(string sFeatureKeyword) where T : struct
        {
            XElement feature = Feature(sFeatureKeyword);
            if (feature == null)
            {
                return null;
            }
            T value;
            return Enum.TryParse(LocalName((string)feature.Element(Psf + "Option")?.Attribute("name")), out value) ? value : default(T);
        }

        // Null or Unknown leaves the feature out, so the device's default applies.
        private void SetOption<T>(string sFeatureKeyword, T? value) where T : struct
        {
            Feature(sFeatureKeyword)?.Remove();
            if (value != null && Convert.ToInt32(value.Value) != 0)
            {
                Document.Root.Add(new XElement(Psf + "Feature", new XAttribute("name", Keyword(sFeatureKeyword)),
                    new XElement(Psf + "Option", new XAttribute("name", Keyword(value.Value.ToString())))));
            }
        }

        private string Keyword(string sName)
        {
            string sPrefix = Document.Root.GetPrefixOfNamespace(Psk);
            if (sPrefix == null)
            {
                sPrefix = "psk";
                Document.Root.SetAttributeValue(XNamespace.Xmlns + sPrefix, Psk);
            }
            return sPrefix + ":" + sName;
        }

        private bool IsKeyword(XElement element, string sName)
        {
            string sQualifiedName = (string)element.Attribute("name") ?? "";
            int iColon = sQualifiedName.IndexOf(':');
            return iColon > 0 && LocalName(sQualifiedName) == sName && element.GetNamespaceOfPrefix(sQualifiedName.Substring(0, iColon)) == Psk;
        }

        private static string LocalName(string sQualifiedName)
        {
            return sQualifiedName == null ? "" : sQualifiedName.Substring(sQualifiedName.IndexOf(':') + 1);
        }
    }

    public sealed class PrintCapabilities
    {
        public PrintCapabilities(Stream xmlStream)
        {
            Document = XDocument.Load(xmlStream);
        }

        internal XDocument Document { get; private set; }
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
            _sDeviceName = deviceName;
        }

        public PrintTicket ConvertDevModeToPrintTicket(byte[] devMode)
        {
            int iSize = BitConverter.ToUInt16(devMode, ksDmSizeOffset);
            int iDriverExtra = BitConverter.ToUInt16(devMode, ksDmDriverExtraOffset);
            string sTicket = Encoding.UTF8.GetString(devMode, iSize, Math.Min(iDriverExtra, devMode.Length - iSize)).TrimEnd('\0');
            return sTicket.Length == 0 ? new PrintTicket() : new PrintTicket(new MemoryStream(Encoding.UTF8.GetBytes(sTicket)));
        }

        public byte[] ConvertPrintTicketToDevMode(PrintTicket printTicket, BaseDevModeType baseType)
        {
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

        public void Dispose()
        {
        }
    }
}
