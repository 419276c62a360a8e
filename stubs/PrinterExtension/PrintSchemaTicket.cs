// Stands in for the Windows printer-extension print-schema objects (IPrintSchemaTicket,
// IPrintSchemaCapabilities and their features and options) over the queue's PrintTicket.xml and
// PrintCapabilities.xml files of the host folder (see PrinterExtensionHost.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Samples.Printing.PrinterExtension.Types;

namespace Microsoft.Samples.Printing.PrinterExtension
{
    internal static class PrintSchema
    {
        public static readonly XNamespace Psf = "http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";
        public static readonly XNamespace Psk = "http://schemas.microsoft.com/windows/2003/08/printing/printschemakeywords";

        // The qualified name in the element's "name" (or other) attribute, such as psk:ISOA4.
        public static XName QualifiedName(XElement element, string sAttribute = "name")
        {
            string sValue = (string)element.Attribute(sAttribute);
            if (String.IsNullOrEmpty(sValue))
            {
                return null;
            }
            int iColon = sValue.IndexOf(':');
            XNamespace ns = (iColon < 0) ? element.GetDefaultNamespace() : element.GetNamespaceOfPrefix(sValue.Substring(0, iColon));
            return (ns ?? XNamespace.None) + sValue.Substring(iColon + 1);
        }

        public static XElement Find(XElement root, string sKind, XName name)
        {
            return root.Descendants(Psf + sKind).FirstOrDefault(e => QualifiedName(e) == name);
        }

        // The psf:Value of a named psf:Property or psf:ScoredProperty child.
        public static string ValueOf(XElement element, string sKind, XName name)
        {
            XElement property = element.Elements(Psf + sKind).FirstOrDefault(p => QualifiedName(p) == name);
            return (property == null) ? null : (string)property.Element(Psf + "Value");
        }
    }

    internal class PrintSchemaOption : IPrintSchemaOption
    {
        internal readonly XElement Element;

        protected PrintSchemaOption(XElement element)
        {
            Element = element;
        }

        // N-up and page media size options carry their own values, as the host's options do.
        public static PrintSchemaOption Create(XElement element, XName featureName)
        {
            if (featureName.LocalName == "PageMediaSize")
            {
                return new PrintSchemaPageMediaSizeOption(element);
            }
            return featureName.LocalName.Contains("NUp") ? new PrintSchemaNUpOption(element) : new PrintSchemaOption(element);
        }

        public string Name { get { return PrintSchema.QualifiedName(Element)?.LocalName; } }
        public string XmlNamespace { get { return PrintSchema.QualifiedName(Element)?.NamespaceName; } }
        public string DisplayName { get { return PrintSchema.ValueOf(Element, "Property", PrintSchema.Psk + "DisplayName") ?? Name; } }

        public PrintSchemaConstrainedSetting Constrained
        {
            get
            {
                switch (PrintSchema.QualifiedName(Element, "constrained")?.LocalName)
                {
                    case "PrintTicketSettings": return PrintSchemaConstrainedSetting.PrintTicket;
                    case "AdminSettings": return PrintSchemaConstrainedSetting.Admin;
                    case "DeviceSettings": return PrintSchemaConstrainedSetting.Device;
                    default: return PrintSchemaConstrainedSetting.None;
                }
            }
        }

        protected uint ScoredValue(string sName)
        {
            string sValue = PrintSchema.ValueOf(Element, "ScoredProperty", PrintSchema.Psk + sName);
            return (sValue == null) ? 0 : UInt32.Parse(sValue);
        }
    }

    internal sealed class PrintSchemaNUpOption : PrintSchemaOption, IPrintSchemaNUpOption
    {
        public PrintSchemaNUpOption(XElement element) : base(element) { }
        public uint PagesPerSheet { get { return ScoredValue("PagesPerSheet"); } }
    }

    internal sealed class PrintSchemaPageMediaSizeOption : PrintSchemaOption, IPrintSchemaPageMediaSizeOption
    {
        public PrintSchemaPageMediaSizeOption(XElement element) : base(element) { }
        public uint WidthInMicrons { get { return ScoredValue("MediaSizeWidth"); } }
        public uint HeightInMicrons { get { return ScoredValue("MediaSizeHeight"); } }
    }

    internal sealed class PrintSchemaFeature : IPrintSchemaFeature
    {
        internal readonly XElement Element;
        private readonly Action _save;

        // save is null for a capabilities feature, which can't be changed.
        public PrintSchemaFeature(XElement element, Action save)
        {
            Element = element;
            _save = save;
        }

        public string DisplayName
        {
            get { return PrintSchema.ValueOf(Element, "Property", PrintSchema.Psk + "DisplayName") ?? PrintSchema.QualifiedName(Element).LocalName; }
        }

        public IPrintSchemaOption SelectedOption
        {
            get
            {
                XElement option = Element.Element(PrintSchema.Psf + "Option");
                return (option == null) ? null : PrintSchemaOption.Create(option, PrintSchema.QualifiedName(Element));
            }
            set
            {
                if (_save == null)
                {
                    throw new InvalidOperationException("The capabilities can't be changed.");
                }
                XElement source = ((PrintSchemaOption)value).Element;
                Element.Elements(PrintSchema.Psf + "Option").Remove();
                Element.Add(new XElement(PrintSchema.Psf + "Option", source.Attribute("name"), source.Elements(PrintSchema.Psf + "ScoredProperty")));
                // Each change is saved to the ticket file at once, where a Windows print ticket
                // object only changes the ticket it holds.
                _save();
            }
        }
    }

    internal sealed class FilePrintSchemaCapabilities : IPrintSchemaCapabilities
    {
        private readonly string _sPath;
        private readonly XDocument _document;

        public FilePrintSchemaCapabilities(string sPath)
        {
            _sPath = sPath;
            _document = XDocument.Load(sPath);
        }

        public IPrintSchemaFeature GetFeature(string name, string xmlNamespace)
        {
            XElement feature = PrintSchema.Find(_document.Root, "Feature", XName.Get(name, xmlNamespace));
            return (feature == null) ? null : new PrintSchemaFeature(feature, null);
        }

        // The feature may come from the ticket: its options are those the capabilities list.
        public IEnumerable<IPrintSchemaOption> GetOptions(IPrintSchemaFeature feature)
        {
            XName featureName = PrintSchema.QualifiedName(((PrintSchemaFeature)feature).Element);
            XElement capabilityFeature = PrintSchema.Find(_document.Root, "Feature", featureName);
            if (capabilityFeature == null)
            {
                return Enumerable.Empty<IPrintSchemaOption>();
            }
            return capabilityFeature.Elements(PrintSchema.Psf + "Option").Select(o => (IPrintSchemaOption)PrintSchemaOption.Create(o, featureName)).ToList();
        }

        private uint CopiesLimit(string sLimit)
        {
            XElement parameter = PrintSchema.Find(_document.Root, "ParameterDef", PrintSchema.Psk + "JobCopiesAllDocuments");
            string sValue = (parameter == null) ? null : PrintSchema.ValueOf(parameter, "Property", PrintSchema.Psf + sLimit);
            return (sValue == null) ? 0 : UInt32.Parse(sValue);
        }

        public uint JobCopiesAllDocumentsMinValue { get { return CopiesLimit("MinValue"); } }
        public uint JobCopiesAllDocumentsMaxValue { get { return CopiesLimit("MaxValue"); } }

        public Stream GetReadStream()
        {
            return new MemoryStream(File.ReadAllBytes(_sPath));
        }
    }

    internal sealed class FilePrintSchemaTicket : IPrintSchemaTicket
    {
        private readonly string _sPath;
        private readonly string _sCapabilitiesPath;

        public FilePrintSchemaTicket(string sPath, string sCapabilitiesPath)
        {
            _sPath = sPath;
            _sCapabilitiesPath = sCapabilitiesPath;
        }

        public IPrintSchemaCapabilities GetCapabilities()
        {
            return new FilePrintSchemaCapabilities(_sCapabilitiesPath);
        }

        public IPrintSchemaFeature GetFeature(string name, string xmlNamespace)
        {
            XDocument document = XDocument.Load(_sPath);
            XElement feature = PrintSchema.Find(document.Root, "Feature", XName.Get(name, xmlNamespace));
            // Each call loads its own copy of the ticket file, so features got by separate calls
            // don't see each other's changes, and a save through one overwrites what another saved
            // after it was got; the features of one Windows ticket object share that one ticket.
            return (feature == null) ? null : new PrintSchemaFeature(feature, () => document.Save(_sPath));
        }

        // One copy when the ticket doesn't say.
        public uint JobCopiesAllDocuments
        {
            get
            {
                XElement parameter = PrintSchema.Find(XDocument.Load(_sPath).Root, "ParameterInit", PrintSchema.Psk + "JobCopiesAllDocuments");
                return (parameter == null) ? 1 : (uint)parameter.Element(PrintSchema.Psf + "Value");
            }
            set
            {
                XDocument document = XDocument.Load(_sPath);
                XElement parameter = PrintSchema.Find(document.Root, "ParameterInit", PrintSchema.Psk + "JobCopiesAllDocuments");
                if (parameter == null)
                {
                    parameter = new XElement(PrintSchema.Psf + "ParameterInit", new XAttribute("name", document.Root.GetPrefixOfNamespace(PrintSchema.Psk) + ":JobCopiesAllDocuments"));
                    document.Root.Add(parameter);
                }
                parameter.SetElementValue(PrintSchema.Psf + "Value", value);
                document.Save(_sPath);
            }
        }

        public Stream GetReadStream()
        {
            return new MemoryStream(File.ReadAllBytes(_sPath));
        }

        public Stream GetWriteStream()
        {
            return new FileStream(_sPath, FileMode.Create);
        }
    }
}
