// Stands in for the Windows printer-extension library (printerextension.dll, reached through the
// Microsoft printer-extension sample's managed adapters): the interfaces and the enum that the
// project calls, in the sample's namespace. The file-backed host behind them is in
// PrinterExtensionHost.cs.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Samples.Printing.PrinterExtension.Types
{
    public enum PrintSchemaConstrainedSetting
    {
        None,
        PrintTicket,
        Admin,
        Device
    }

    public interface IPrinterExtensionContext
    {
        IPrinterQueue Queue { get; }
        IPrinterPropertyBag DriverProperties { get; }
        IPrinterPropertyBag UserProperties { get; }
    }

    public interface IPrinterQueue
    {
        string Name { get; }

        // The queue property bag.
        IPrinterPropertyBag GetProperties();
    }

    // A missing property throws, as the host does.
    public interface IPrinterPropertyBag
    {
        bool GetBool(string name);
        void SetBool(string name, bool value);
        int GetInt(string name);
        void SetInt(string name, int value);
        string GetString(string name);
        void SetString(string name, string value);
        void SetBytes(string name, byte[] value);
        Stream GetReadStream(string name);
    }

    public interface IPrinterExtensionRequest
    {
        void Complete();
        void Cancel(int hr, string logMessage);
    }

    public interface IPrintSchemaOption
    {
        string Name { get; }
        string XmlNamespace { get; }
        string DisplayName { get; }
        PrintSchemaConstrainedSetting Constrained { get; }
    }

    public interface IPrintSchemaNUpOption : IPrintSchemaOption
    {
        uint PagesPerSheet { get; }
    }

    public interface IPrintSchemaPageMediaSizeOption : IPrintSchemaOption
    {
        uint WidthInMicrons { get; }
        uint HeightInMicrons { get; }
    }

    public interface IPrintSchemaFeature
    {
        string DisplayName { get; }
        IPrintSchemaOption SelectedOption { get; set; }
    }

    public interface IPrintSchemaCapabilities
    {
        IPrintSchemaFeature GetFeature(string name, string xmlNamespace);
        IEnumerable<IPrintSchemaOption> GetOptions(IPrintSchemaFeature feature);
        uint JobCopiesAllDocumentsMinValue { get; }
        uint JobCopiesAllDocumentsMaxValue { get; }
        Stream GetReadStream();
    }

    public interface IPrintSchemaTicket
    {
        IPrintSchemaCapabilities GetCapabilities();
        IPrintSchemaFeature GetFeature(string name, string xmlNamespace);
        uint JobCopiesAllDocuments { get; set; }
        Stream GetReadStream();
        Stream GetWriteStream();
    }
}
