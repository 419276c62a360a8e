/*
 * Each printer-data read or write opens its own spooler handle and closes it afterwards; the
 * property bag is fetched once per instance. The installable options are stored as one
 * InstallableOptions element with a child per option, named after the option and holding its
 * value. The reader-writer is built on first use, gets this bag, and is reused for all later
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Samples.Printing.PrinterExtension.Types;

namespace Microsoft.Samples.Printing.PrinterExtension
{
    /// <summary>
    /// The Obrefen properties of one print queue, kept in the queue property bag as one XML
    /// document, and the queue's installable options, kept in its printer data.
    /// </summary>
    public sealed class QueuePropertyBag : IDisposable
    {
        private const string ksObrefenQueuePropertiesName = "ObrefenQueueProperties";
        private const string ksChangeCounterName = "ObrefenQueuePropertiesChangeCounter";
        private const string ksInstallableOptionsName = "InstallableOptions";

        /// <summary>
        /// Dispose sets this to null, so property-bag calls made after Dispose fail.
        /// </summary>
        private IPrinterPropertyBag _queueProperties;
        /// <summary>
        /// Built by the ObrefenQueuePropertiesReaderWriter getter and kept, so the reader and the
        /// writer work on the same object.
        /// </summary>
        private ObrefenQueuePropertiesReaderWriter _readerWriter = null;

        public QueuePropertyBag(IPrinterQueue queue)
        {
            PrintQueueName = queue.Name;
            _queueProperties = queue.GetProperties();
        }

        // Throws if there is no queue of that name.
        public QueuePropertyBag(string sPrinterName)
            : this(new PrintSpoolerApi().GetPrinterExtensionContextObject(sPrinterName).Queue)
        {
        }

        public string PrintQueueName { get; private set; }

        public ObrefenQueuePropertiesReaderWriter ObrefenQueuePropertiesReaderWriter
        {
            get { return _readerWriter ?? (_readerWriter = new ObrefenQueuePropertiesReaderWriter(this)); }
        }

        public ObrefenQueuePropertiesReader ObrefenQueuePropertiesReader
        {
            // Reached through the reader-writer property, so asking for the reader first also
            // creates the reader-writer.
            get { return ObrefenQueuePropertiesReaderWriter._reader; }
        }

        // A queue that has none yet gives the empty document.
        public string GetObrefenQueuePropertiesXmlString()
        {
            try
            {
                // Any exception from GetString, such as a value that was never set, yields the
                // default document instead.
                return _queueProperties.GetString(ksObrefenQueuePropertiesName);
            }
            catch (Exception)
            {
                return ObrefenQueuePropertiesReaderWriter.GetDefaultEmptyObrefenQueuePropertiesXmlString();
            }
        }

        // The change counter tells readers of the bag that the properties changed.
        public void SetObrefenQueuePropertiesXmlString(string contents, bool fUpdateChangeCounter)
        {
            _queueProperties.SetString(ksObrefenQueuePropertiesName, contents);
            if (fUpdateChangeCounter)
            {
                // A counter that can't be read counts as 0, so the first write stores 1.
                int iChangeCounter = 0;
                try
                {
                    iChangeCounter = _queueProperties.GetInt(ksChangeCounterName);
                }
                catch (Exception)
                {
                    // First change.
                }
                // Example: a stored counter of 4 becomes 5. The content is always set before the
                // counter changes.
                _queueProperties.SetInt(ksChangeCounterName, iChangeCounter + 1);
            }
        }

        // The options (name, value) read straight from the queue's printer data.
        public Dictionary<string, string> GetInstallableOptionsAndPrinterPropertiesUsingReverseEngineering()
        {
            string sOptions = "";
            // The lambda's bool is not checked; only the text left in sOptions decides the result.
            UsePrinterHandle(hPrinter => PrintSpoolerApi.GetPrinterDataString(hPrinter, ksInstallableOptionsName, ref sOptions));
            if (sOptions.Length == 0)
            {
                return new Dictionary<string, string>();
            }
            // Each child becomes one entry keyed by its local name, and two children with the same
            // name make ToDictionary throw. Example: a child Trays holding 3 gives Trays = 3.
            return XElement.Parse(sOptions).Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
        }

        public void SetInstallableOptions(Dictionary<string, string> installableOptions)
        {
            // Keys become element names, so a key that isn't a valid XML name throws. An empty
            // dictionary writes an empty element, which the reader turns back into an empty
            // dictionary.
            string sOptions = new XElement(ksInstallableOptionsName, installableOptions.Select(o => new XElement(o.Key, o.Value))).ToString(SaveOptions.DisableFormatting);
            UsePrinterHandle(hPrinter => PrintSpoolerApi.SetPrinterDataString(hPrinter, ksInstallableOptionsName, sOptions));
        }

        public void SetInstallableOptionsUsingReverseEngineering(Dictionary<string, string> installableOptions)
        {
            // Same stored form as SetInstallableOptions, so
            // GetInstallableOptionsAndPrinterPropertiesUsingReverseEngineering reads back what
            // either method wrote.
            SetInstallableOptions(installableOptions);
        }

        private void UsePrinterHandle(Func<IntPtr, bool> action)
        {
            IntPtr hPrinter = IntPtr.Zero;
            PrintSpoolerApi.PrinterDefaults printerDefaults = new PrintSpoolerApi.PrinterDefaults();
            // All access is requested even for a read, so a caller without it gets the exception
            // below on reads too.
            printerDefaults.DesiredAccess = (UInt32)PrintSpoolerApi.AccessRightFlags.PRINTER_ALL_ACCESS;
            if (!PrintSpoolerApi.OpenPrinter(PrintQueueName, ref hPrinter, ref printerDefaults))
            {
                throw new InvalidOperationException("Can't open the printer '" + PrintQueueName + "'.");
            }
            try
            {
                // The action's bool result is discarded; the finally block still closes the handle
                // if the action throws.
                action(hPrinter);
            }
            finally
            {
                PrintSpoolerApi.ClosePrinter(hPrinter);
            }
        }

        public void Dispose()
        {
            // No spooler handle is held between calls, so dropping the reference is all there is
            // to release.
            _queueProperties = null;
        }
    }
}
