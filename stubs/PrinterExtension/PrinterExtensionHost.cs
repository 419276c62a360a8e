// Stands in for the Windows print host behind the printer-extension library and the spooler: it
// keeps the state of the print queues in a folder, named by the environment variable
// VOYAGER_HOST_DIR (default: VoyagerHost under the temp folder):
//   Queues/<queue>/DriverName            driver (INF model) of the queue, a folder under Drivers/
//   Queues/<queue>/Port                  port name, monitor, description, protocol (one a line)
//   Queues/<queue>/PrinterData/<name>    printer data values
//   Queues/<queue>/QueueProperties/, UserProperties/   property bags, one file a property
//   Queues/<queue>/PrintTicket.xml       the queue's default print ticket (its default DEVMODE)
//   Queues/<queue>/PrintCapabilities.xml
//   Queues/<queue>/DriverEvent.txt       a pending driver event (ReasonId=, SourceApplication=,
//                                        WindowModal=); DriverEventResult.txt gets its outcome
//   Queues/<queue>/PrinterQuery.xml      what the printer-query program reports for the queue
//   Drivers/<driver>/                    driver property bag (PrinterDriverID, ProductData.xml, ...)
//   Devices/<ip or host name>.txt        what a device answers over BiDi (Community=, SysObjectID=,
//                                        BidiDataFlag=)
//   DefaultPrinter                       name of the default queue
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Samples.Printing.PrinterExtension.Types;

// The printer-query stand-in (PrinterQuery/) answers from the same folder.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ObrefenPrinterQuery")]

namespace Microsoft.Samples.Printing.PrinterExtension
{
    internal static class PrinterExtensionHost
    {
        public static string RootDirectory
        {
            get
            {
                string sRoot = Environment.GetEnvironmentVariable("VOYAGER_HOST_DIR");
                return String.IsNullOrEmpty(sRoot) ? Path.Combine(Path.GetTempPath(), "VoyagerHost") : sRoot;
            }
        }

        // Characters a Windows file name can't hold are written as %XX.
        public static string ToFileName(string sName)
        {
            return String.Concat(sName.Select(c => "\\/:*?\"<>|%".IndexOf(c) >= 0 ? String.Format("%{0:X2}", (int)c) : c.ToString()));
        }

        // Queue names are matched without regard to case, as the spooler matches them.
        public static string QueueDirectory(string sQueueName)
        {
            string sQueues = Path.Combine(RootDirectory, "Queues");
            string sFileName = ToFileName(sQueueName);
            return (Directory.Exists(sQueues) ? Directory.GetDirectories(sQueues).FirstOrDefault(d => String.Equals(Path.GetFileName(d), sFileName, StringComparison.OrdinalIgnoreCase)) : null) ?? Path.Combine(sQueues, sFileName);
        }

        public static bool QueueExists(string sQueueName)
        {
            return !String.IsNullOrEmpty(sQueueName) && Directory.Exists(QueueDirectory(sQueueName));
        }

        // Throws if there is no such queue, as opening a missing printer fails.
        public static string ExistingQueueDirectory(string sQueueName)
        {
            if (!QueueExists(sQueueName))
            {
                throw new ArgumentException("No print queue named '" + sQueueName + "'.");
            }
            return QueueDirectory(sQueueName);
        }

        public static IEnumerable<string> QueueNames()
        {
            string sQueues = Path.Combine(RootDirectory, "Queues");
            if (!Directory.Exists(sQueues))
            {
                return Enumerable.Empty<string>();
            }
            return Directory.GetDirectories(sQueues).Select(d => Uri.UnescapeDataString(Path.GetFileName(d))).OrderBy(n => n, StringComparer.Ordinal);
        }

        public static string DriverDirectory(string sDriverName)
        {
            return Path.Combine(RootDirectory, "Drivers", ToFileName(sDriverName));
        }

        public static string ReadText(string sPath)
        {
            return File.Exists(sPath) ? File.ReadAllText(sPath).Trim() : "";
        }

        public static string GetDriverName(string sQueueName)
        {
            return ReadText(Path.Combine(ExistingQueueDirectory(sQueueName), "DriverName"));
        }

        public static void SetDriverName(string sQueueName, string sDriverName)
        {
            File.WriteAllText(Path.Combine(ExistingQueueDirectory(sQueueName), "DriverName"), sDriverName);
        }

        // The V4 printer driver id of the queue's driver, or "".
        public static string GetPrinterDriverId(string sQueueName)
        {
            return QueueExists(sQueueName) ? ReadText(Path.Combine(DriverDirectory(GetDriverName(sQueueName)), "PrinterDriverID")) : "";
        }

        public static string PrinterDataPath(string sQueueName, string sValueName)
        {
            return Path.Combine(ExistingQueueDirectory(sQueueName), "PrinterData", ToFileName(sValueName));
        }

        // Lines of "Name=Value"; later lines win.
        public static Dictionary<string, string> ReadSettings(string sPath)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (File.Exists(sPath))
            {
                foreach (string sLine in File.ReadAllLines(sPath))
                {
                    int iEquals = sLine.IndexOf('=');
                    if (iEquals > 0)
                    {
                        settings[sLine.Substring(0, iEquals).Trim()] = sLine.Substring(iEquals + 1).Trim();
                    }
                }
            }
            return settings;
        }
    }

    // A property bag kept as a folder, one file a property.
    internal sealed class FilePropertyBag : IPrinterPropertyBag
    {
        private readonly string _sDirectory;

        public FilePropertyBag(string sDirectory)
        {
            _sDirectory = sDirectory;
        }

        private string PathOf(string sName)
        {
            return Path.Combine(_sDirectory, PrinterExtensionHost.ToFileName(sName));
        }

        private void Write(string sName, byte[] value)
        {
            Directory.CreateDirectory(_sDirectory);
            File.WriteAllBytes(PathOf(sName), value);
        }

        public string GetString(string name)
        {
            return File.ReadAllText(PathOf(name));
        }

        public void SetString(string name, string value)
        {
            Write(name, System.Text.Encoding.UTF8.GetBytes(value ?? ""));
        }

        public bool GetBool(string name)
        {
            return Boolean.Parse(GetString(name).Trim());
        }

        public void SetBool(string name, bool value)
        {
            SetString(name, value.ToString());
        }

        public int GetInt(string name)
        {
            return Int32.Parse(GetString(name).Trim());
        }

        public void SetInt(string name, int value)
        {
            SetString(name, value.ToString());
        }

        public void SetBytes(string name, byte[] value)
        {
            Write(name, value);
        }

        public Stream GetReadStream(string name)
        {
            return new MemoryStream(File.ReadAllBytes(PathOf(name)));
        }
    }

    internal sealed class HostPrinterQueue : IPrinterQueue
    {
        public HostPrinterQueue(string sName)
        {
            Name = sName;
        }

        public string Name { get; private set; }

        public IPrinterPropertyBag GetProperties()
        {
            return new FilePropertyBag(Path.Combine(PrinterExtensionHost.ExistingQueueDirectory(Name), "QueueProperties"));
        }
    }

    // Records the outcome of a driver event in DriverEventResult.txt of the queue.
    internal sealed class HostPrinterExtensionRequest : IPrinterExtensionRequest
    {
        private readonly string _sResultPath;

        public HostPrinterExtensionRequest(string sQueueDirectory)
        {
            _sResultPath = Path.Combine(sQueueDirectory, "DriverEventResult.txt");
        }

        public void Complete()
        {
            File.WriteAllText(_sResultPath, "Complete");
        }

        public void Cancel(int hr, string logMessage)
        {
            File.WriteAllText(_sResultPath, String.Format("Cancel 0x{0:X8} {1}", hr, logMessage));
        }
    }
}
