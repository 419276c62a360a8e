// Stands in for the print spooler (winspool: OpenPrinter, GetPrinter/SetPrinter, printer data,
// ports, drivers) and the spooler's registry, as reached through PrintSpoolerApi of the
// printer-extension library. It works on the queues and drivers of the host folder described in
// PrinterExtensionHost.cs. The Logger parameter of
// IsV4CompatiblePrinterAssociatedWithLatestPrinterExtensionApp is declared as object, because
// Logger is a class of the project (002), which this library can't reference.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Microsoft.Win32;

namespace Microsoft.Samples.Printing.PrinterExtension
{
    public class PrintSpoolerApi
    {
        public enum AccessRightFlags : uint
        {
            PRINTER_ALL_ACCESS = 0x000F000C
        }

        public const uint PRINTER_ACCESS_USE = 0x00000008;

        // The reason id of the print-preferences driver event; a queue set up for the printer
        // extension app holds it in its "PrinterExtensionReason" printer data.
        private const string ksPrintPreferencesReasonId = "EC8F261F-267C-469F-B5D6-3933023C29CC";

        [StructLayout(LayoutKind.Sequential)]
        public struct PrinterDefaults
        {
            public IntPtr pDatatype;
            public IntPtr pDevMode;
            public uint DesiredAccess;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct PRINTER_INFO_8
        {
            public IntPtr pDevMode;
        }

        // The leading fields of a DEVMODE, up to the sizes that give its length.
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DEVMODE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmDeviceName;
            public ushort dmSpecVersion;
            public ushort dmDriverVersion;
            public ushort dmSize;
            public ushort dmDriverExtra;
        }

        public struct DRIVER_INFO_3
        {
            public string pName;
        }

        private static readonly Dictionary<IntPtr, string> s_openPrinters = new Dictionary<IntPtr, string>();
        private static int s_iLastHandle;

        private static string QueueOf(IntPtr hPrinter)
        {
            lock (s_openPrinters)
            {
                string sQueueName;
                if (!s_openPrinters.TryGetValue(hPrinter, out sQueueName))
                {
                    // An unknown handle throws here, where a winspool call returns FALSE and sets
                    // ERROR_INVALID_HANDLE.
                    throw new ArgumentException("Invalid printer handle.");
                }
                return sQueueName;
            }
        }

        public static bool OpenPrinter(string sPrinterName, ref IntPtr hPrinter, ref PrinterDefaults printerDefaults)
        {
            if (!PrinterExtensionHost.QueueExists(sPrinterName))
            {
                return false;
            }
            // printerDefaults is ignored, so opening an existing queue always succeeds and hands
            // out the next counter value as the handle; winspool's OpenPrinter checks the desired
            // access and can refuse it, for example PRINTER_ALL_ACCESS on a local printer without
            // administrator rights.
            lock (s_openPrinters)
            {
                hPrinter = new IntPtr(++s_iLastHandle);
                s_openPrinters[hPrinter] = sPrinterName;
            }
            return true;
        }

        public static bool ClosePrinter(IntPtr hPrinter)
        {
            lock (s_openPrinters)
            {
                return s_openPrinters.Remove(hPrinter);
            }
        }

        // Level 8 only: a PRINTER_INFO_8 followed by the queue's default DEVMODE, made as the
        // DEVMODE conversion's stand-in makes it: 220 bytes, then 16384 of driver data that hold
        // the queue's default print ticket.
        public static bool GetPrinter(IntPtr hPrinter, uint dwLevel, IntPtr pPrinter, uint cbBuf, ref uint pcbNeeded)
        {
            string sTicketPath = Path.Combine(PrinterExtensionHost.ExistingQueueDirectory(QueueOf(hPrinter)), "PrintTicket.xml");
            byte[] ticket = File.Exists(sTicketPath) ? File.ReadAllBytes(sTicketPath) : new byte[0];
            byte[] devMode = new byte[(ticket.Length == 0) ? 0 : 220 + 16384];
            if (devMode.Length > 0)
            {
                BitConverter.GetBytes((ushort)220).CopyTo(devMode, 68);
                BitConverter.GetBytes((ushort)16384).CopyTo(devMode, 70);
                ticket.CopyTo(devMode, 220);
            }
            int iInfoSize = Marshal.SizeOf(typeof(PRINTER_INFO_8));
            pcbNeeded = (uint)(iInfoSize + devMode.Length);
            // Only level 8 is served and a failure sets no last error, where winspool's GetPrinter
            // supports the other levels too and fails a short buffer with
            // ERROR_INSUFFICIENT_BUFFER.
            if ((dwLevel != 8) || (pPrinter == IntPtr.Zero) || (cbBuf < pcbNeeded))
            {
                return false;
            }
            PRINTER_INFO_8 info = new PRINTER_INFO_8 { pDevMode = (devMode.Length == 0) ? IntPtr.Zero : pPrinter + iInfoSize };
            Marshal.StructureToPtr(info, pPrinter, false);
            if (devMode.Length > 0)
            {
                Marshal.Copy(devMode, 0, info.pDevMode, devMode.Length);
            }
            return true;
        }

        public static bool SetPrinter(IntPtr hPrinter, uint dwLevel, IntPtr pPrinter, uint command)
        {
            string sQueueDirectory = PrinterExtensionHost.ExistingQueueDirectory(QueueOf(hPrinter));
            // Only level 8 is taken and command is never read, where winspool's SetPrinter also
            // takes other levels and acts on commands such as pausing or resuming the queue.
            if (dwLevel != 8)
            {
                return false;
            }
            PRINTER_INFO_8 info = (PRINTER_INFO_8)Marshal.PtrToStructure(pPrinter, typeof(PRINTER_INFO_8));
            if (info.pDevMode != IntPtr.Zero)
            {
                DEVMODE header = (DEVMODE)Marshal.PtrToStructure(info.pDevMode, typeof(DEVMODE));
                byte[] devMode = new byte[header.dmSize + header.dmDriverExtra];
                Marshal.Copy(info.pDevMode, devMode, 0, devMode.Length);
                File.WriteAllText(Path.Combine(sQueueDirectory, "PrintTicket.xml"), System.Text.Encoding.UTF8.GetString(devMode, header.dmSize, header.dmDriverExtra).TrimEnd('\0'));
            }
            return true;
        }

        public static bool GetPrinterDataString(IntPtr hPrinter, string sValueName, ref string sValue)
        {
            string sPath = PrinterExtensionHost.PrinterDataPath(QueueOf(hPrinter), sValueName);
            if (!File.Exists(sPath))
            {
                return false;
            }
            sValue = File.ReadAllText(sPath);
            return true;
        }

        public static bool SetPrinterDataString(IntPtr hPrinter, string sValueName, string sValue)
        {
            string sPath = PrinterExtensionHost.PrinterDataPath(QueueOf(hPrinter), sValueName);
            Directory.CreateDirectory(Path.GetDirectoryName(sPath));
            File.WriteAllText(sPath, sValue);
            return true;
        }

        public static bool GetPrinterDataDword(string sPrinterName, string sValueName, out uint dwValue)
        {
            string sPath = PrinterExtensionHost.PrinterDataPath(sPrinterName, sValueName);
            dwValue = 0;
            return File.Exists(sPath) && UInt32.TryParse(File.ReadAllText(sPath).Trim(), out dwValue);
        }

        public static bool GetPrinterDriverName(IntPtr hPrinter, out string sDriverName)
        {
            sDriverName = PrinterExtensionHost.GetDriverName(QueueOf(hPrinter));
            return sDriverName.Length > 0;
        }

        public static bool GetPortInfo(string sPrinterName, out string sPortName, out string sMonitorName, out string sDescription, out string sProtocol)
        {
            string sPortPath = Path.Combine(PrinterExtensionHost.QueueDirectory(sPrinterName), "Port");
            string[] port = File.Exists(sPortPath) ? File.ReadAllLines(sPortPath) : new string[0];
            sPortName = port.ElementAtOrDefault(0) ?? "";
            sMonitorName = port.ElementAtOrDefault(1) ?? "";
            sDescription = port.ElementAtOrDefault(2) ?? "";
            sProtocol = port.ElementAtOrDefault(3) ?? "";
            return port.Length > 0;
        }

        public static void GetDriverInfo3(string sPrinterName, out DRIVER_INFO_3 driverInfo, out List<string> dependentFiles)
        {
            driverInfo = new DRIVER_INFO_3 { pName = PrinterExtensionHost.GetDriverName(sPrinterName) };
            string sDriverDirectory = PrinterExtensionHost.DriverDirectory(driverInfo.pName);
            dependentFiles = Directory.Exists(sDriverDirectory) ? Directory.GetFiles(sDriverDirectory).Select(Path.GetFileName).ToList() : new List<string>();
        }

        // The product data XML of the driver named, or of the driver of the queue named; "" if
        // there is none.
        public static string GetProductDataXmlFullPath(string sPrinterOrDriverName)
        {
            string sDriverName = PrinterExtensionHost.QueueExists(sPrinterOrDriverName) ? PrinterExtensionHost.GetDriverName(sPrinterOrDriverName) : sPrinterOrDriverName;
            string sPath = Path.Combine(PrinterExtensionHost.DriverDirectory(sDriverName), "ProductData.xml");
            return File.Exists(sPath) ? sPath : "";
        }

        public static string GetV4PrinterDriverIDByReverseEngineering(string sPrinterName)
        {
            return PrinterExtensionHost.GetPrinterDriverId(sPrinterName);
        }

        public static bool IsCompatibleVoyagerV4Driver(string sPrinterName)
        {
            return PrinterExtensionHost.GetPrinterDriverId(sPrinterName).Length > 0;
        }

        public static bool IsRemotePrinterConnection(string sPrinterName)
        {
            return sPrinterName.StartsWith("\\\\", StringComparison.Ordinal);
        }

        // Connections are named like ",,Server,Printer".
        public static string MakePrinterNameFromConnectionName(string sConnectionName)
        {
            string[] parts = sConnectionName.Split(',');
            return "\\\\" + parts[2] + "\\" + parts[3];
        }

        public static bool IsV4CompatiblePrinterAssociatedWithLatestPrinterExtensionApp(object logger, RegistryKey connection, string sConnectionName)
        {
            string sPrinterName = MakePrinterNameFromConnectionName(sConnectionName);
            if (!IsCompatibleVoyagerV4Driver(sPrinterName))
            {
                return false;
            }
            string sPath = PrinterExtensionHost.PrinterDataPath(sPrinterName, "PrinterExtensionReason");
            return File.Exists(sPath) && File.ReadAllText(sPath).Trim().Equals(ksPrintPreferencesReasonId, StringComparison.OrdinalIgnoreCase);
        }

        public IPrinterExtensionContext GetPrinterExtensionContextObject(string sPrinterName)
        {
            return new PrinterExtensionContext(sPrinterName);
        }
    }
}
