// Stands in for the Microsoft printer-extension sample's managed adapters over the Windows
// printer-extension COM API (PrinterExtensionManager and its event arguments, the extension
// context, and the event logger the vendor added to them). The queues and driver events come
// from the host folder described in PrinterExtensionHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Samples.Printing.PrinterExtension.Types;

namespace Microsoft.Samples.Printing.PrinterExtension
{
    public class PrinterExtensionContext : IPrinterExtensionContext
    {
        internal PrinterExtensionContext(string sQueueName)
        {
            string sQueueDirectory = PrinterExtensionHost.ExistingQueueDirectory(sQueueName);
            Queue = new HostPrinterQueue(sQueueName);
            DriverProperties = new FilePropertyBag(PrinterExtensionHost.DriverDirectory(PrinterExtensionHost.GetDriverName(sQueueName)));
            UserProperties = new FilePropertyBag(Path.Combine(sQueueDirectory, "UserProperties"));
        }

        public IPrinterQueue Queue { get; private set; }
        public IPrinterPropertyBag DriverProperties { get; private set; }
        public IPrinterPropertyBag UserProperties { get; private set; }
    }

    public class PrinterExtensionEventArgs : EventArgs, IPrinterExtensionContext
    {
        private readonly PrinterExtensionContext _context;

        internal PrinterExtensionEventArgs(PrinterExtensionContext context, Dictionary<string, string> request)
        {
            _context = context;
            string sQueueDirectory = PrinterExtensionHost.QueueDirectory(context.Queue.Name);
            string sValue;
            ReasonId = new Guid(request["ReasonId"]);
            SourceApplication = request.TryGetValue("SourceApplication", out sValue) ? sValue : "";
            WindowModal = request.TryGetValue("WindowModal", out sValue) && Boolean.Parse(sValue);
            Ticket = new FilePrintSchemaTicket(Path.Combine(sQueueDirectory, "PrintTicket.xml"), Path.Combine(sQueueDirectory, "PrintCapabilities.xml"));
            Request = new HostPrinterExtensionRequest(sQueueDirectory);
            EventLogger = new EventProfiler();
        }

        public Guid ReasonId { get; private set; }
        public IPrinterQueue Queue { get { return _context.Queue; } }
        public IPrinterPropertyBag DriverProperties { get { return _context.DriverProperties; } }
        public IPrinterPropertyBag UserProperties { get { return _context.UserProperties; } }
        public IPrintSchemaTicket Ticket { get; private set; }
        public IPrinterExtensionRequest Request { get; private set; }
        public string SourceApplication { get; private set; }
        public bool WindowModal { get; private set; }
        // The host gives no parent window.
        public IntPtr WindowParent { get { return IntPtr.Zero; } }
        public EventProfiler EventLogger { get; private set; }
    }

    public class PrinterQueuesEnumeratedEventArgs : EventArgs, IEnumerable<IPrinterExtensionContext>
    {
        private readonly List<IPrinterExtensionContext> _contexts;

        internal PrinterQueuesEnumeratedEventArgs(List<IPrinterExtensionContext> contexts)
        {
            _contexts = contexts;
        }

        public IEnumerator<IPrinterExtensionContext> GetEnumerator()
        {
            return _contexts.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    // Writes each event with the time since the profiler was made to the trace listeners.
    public class EventProfiler
    {
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        public void AddEvent(string sEvent)
        {
            Trace.WriteLine(String.Format("{0,8} ms: {1}", _stopwatch.ElapsedMilliseconds, sEvent));
        }
    }

    public class PrinterExtensionManager
    {
        public event EventHandler<PrinterExtensionEventArgs> OnDriverEvent;
        public event EventHandler<PrinterQueuesEnumeratedEventArgs> OnPrinterQueuesEnumerated;

        // Raises OnPrinterQueuesEnumerated with the queues whose driver has this id, then
        // OnDriverEvent for each of those queues with a pending DriverEvent.txt (which is used up).
        public void EnableEvents(Guid printerDriverId)
        {
            // Events are raised inside this call, on the caller's thread, before it returns,
            // whereas the sample's manager registers with the Windows printer-extension manager
            // and raises them later as its COM callbacks arrive.
            List<PrinterExtensionContext> contexts = PrinterExtensionHost.QueueNames()
                .Where(q => Guid.TryParse(PrinterExtensionHost.GetPrinterDriverId(q), out Guid id) && id == printerDriverId)
                .Select(q => new PrinterExtensionContext(q)).ToList();

            OnPrinterQueuesEnumerated?.Invoke(this, new PrinterQueuesEnumeratedEventArgs(contexts.Cast<IPrinterExtensionContext>().ToList()));

            foreach (PrinterExtensionContext context in contexts)
            {
                string sRequestPath = Path.Combine(PrinterExtensionHost.QueueDirectory(context.Queue.Name), "DriverEvent.txt");
                if (File.Exists(sRequestPath))
                {
                    Dictionary<string, string> request = PrinterExtensionHost.ReadSettings(sRequestPath);
                    File.Delete(sRequestPath);
                    OnDriverEvent?.Invoke(this, new PrinterExtensionEventArgs(context, request));
                }
            }
        }
    }
}
