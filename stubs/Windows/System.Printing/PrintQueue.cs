// Stand-in for the print-queue part of the .NET Framework's System.Printing assembly, which Mono
// lacks; it is loaded in place of the framework's as ReachFramework's stand-in is (see
// PrintTicket.cs there). Only the members the project calls are here. The queues are those of the
// print host folder (environment variable VOYAGER_HOST_DIR, see stubs/PrinterExtension):
//   Queues/<queue>/PrintTicket.xml         the queue's default print ticket (its default DEVMODE),
//                                          also its user default here
//   Queues/<queue>/PrintCapabilities.xml   the queue's print capabilities
//   Queues/<queue>/Shared                  present when the queue is shared
//   DefaultPrinter                         name of the default queue
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Printing
{
    public enum PrintSystemDesiredAccess
    {
        None = 0, UsePrinter = 8, AdministratePrinter = 0x000F000C, EnumerateServer = 0x00020002, AdministrateServer = 0x000F0001
    }

    public abstract class PrintSystemObject : IDisposable
    {
        public virtual string Name { get; set; }

        public abstract void Commit();

        public void Dispose()
        {
        }

        internal static string HostDirectory
        {
            get
            {
                string sRoot = Environment.GetEnvironmentVariable("VOYAGER_HOST_DIR");
                return String.IsNullOrEmpty(sRoot) ? Path.Combine(Path.GetTempPath(), "VoyagerHost") : sRoot;
            }
        }

        // As the print host folder names queues: characters a file name can't hold are %XX, and
        // names are matched without regard to case, as the spooler matches them.
        internal static string QueueDirectory(string sQueueName)
        {
            string sQueues = Path.Combine(HostDirectory, "Queues");
            string sFileName = String.Concat(sQueueName.Select(c => "\\/:*?\"<>|%".IndexOf(c) >= 0 ? String.Format("%{0:X2}", (int)c) : c.ToString()));
            return (Directory.Exists(sQueues) ? Directory.GetDirectories(sQueues).FirstOrDefault(d => String.Equals(Path.GetFileName(d), sFileName, StringComparison.OrdinalIgnoreCase)) : null) ?? Path.Combine(sQueues, sFileName);
        }
    }

    public class PrintServer : PrintSystemObject
    {
        public PrintServer()
        {
        }

        // A remote server, named like \\server.
        public PrintServer(string path)
        {
            Name = path;
        }

        public PrintQueueCollection GetPrintQueues()
        {
            string sQueues = Path.Combine(HostDirectory, "Queues");
            IEnumerable<string> queueNames = Directory.Exists(sQueues) ? Directory.GetDirectories(sQueues).Select(d => Uri.UnescapeDataString(Path.GetFileName(d))) : Enumerable.Empty<string>();
            return new PrintQueueCollection(queueNames.Select(n => new PrintQueue(new PrintServer(), n)).ToList());
        }

        public override void Commit()
        {
        }
    }

    public sealed class LocalPrintServer : PrintServer
    {
        public LocalPrintServer()
        {
        }

        public static PrintQueue GetDefaultPrintQueue()
        {
            string sDefaultPrinterPath = Path.Combine(HostDirectory, "DefaultPrinter");
            if (!File.Exists(sDefaultPrinterPath))
            {
                throw new PrintQueueException("There is no default printer.");
            }
            return new PrintQueue(new LocalPrintServer(), File.ReadAllText(sDefaultPrinterPath).Trim());
        }
    }

    public class PrintQueueCollection : IEnumerable<PrintQueue>
    {
        private readonly List<PrintQueue> _printQueues;

        internal PrintQueueCollection(List<PrintQueue> printQueues)
        {
            _printQueues = printQueues;
        }

        public IEnumerator<PrintQueue> GetEnumerator()
        {
            return _printQueues.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class PrintQueue : PrintSystemObject
    {
        private readonly string _sQueueDirectory;

        public PrintQueue(PrintServer printServer, string printQueueName)
            : this(printServer, printQueueName, PrintSystemDesiredAccess.UsePrinter)
        {
        }

        // Throws PrintQueueException when there is no such queue.
        public PrintQueue(PrintServer printServer, string printQueueName, PrintSystemDesiredAccess desiredAccess)
        {
            Name = String.IsNullOrEmpty(printServer.Name) ? printQueueName : printServer.Name + "\\" + printQueueName;
            _sQueueDirectory = QueueDirectory(Name);
            if (!Directory.Exists(_sQueueDirectory))
            {
                throw new PrintQueueException("No print queue named '" + Name + "'.");
            }
            DefaultPrintTicket = ReadDefaultTicket();
            UserPrintTicket = DefaultPrintTicket;
        }

        public bool IsShared
        {
            get { return File.Exists(Path.Combine(_sQueueDirectory, "Shared")); }
        }

        public PrintTicket DefaultPrintTicket { get; set; }

        public PrintTicket UserPrintTicket { get; set; }

        public ValidationResult MergeAndValidatePrintTicket(PrintTicket basePrintTicket, PrintTicket deltaPrintTicket, PrintTicketScope scope)
        {
            return new ValidationResult(basePrintTicket.MergedWith(deltaPrintTicket));
        }

        public PrintCapabilities GetPrintCapabilities()
        {
            return new PrintCapabilities(GetPrintCapabilitiesAsXml());
        }

        public MemoryStream GetPrintCapabilitiesAsXml()
        {
            string sCapabilitiesPath = Path.Combine(_sQueueDirectory, "PrintCapabilities.xml");
            if (!File.Exists(sCapabilitiesPath))
            {
                throw new PrintQueueException("The queue '" + Name + "' has no print capabilities.");
            }
            return new MemoryStream(File.ReadAllBytes(sCapabilitiesPath));
        }

        // The default ticket is written back as the queue's default.
        public override void Commit()
        {
            if (DefaultPrintTicket != null)
            {
                File.WriteAllBytes(Path.Combine(_sQueueDirectory, "PrintTicket.xml"), DefaultPrintTicket.GetXmlStream().ToArray());
            }
        }

        private PrintTicket ReadDefaultTicket()
        {
            string sTicketPath = Path.Combine(_sQueueDirectory, "PrintTicket.xml");
            return File.Exists(sTicketPath) ? new PrintTicket(new MemoryStream(File.ReadAllBytes(sTicketPath))) : null;
        }
    }
}
