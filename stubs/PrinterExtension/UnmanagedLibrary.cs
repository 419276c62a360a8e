// Stands in for loading the driver's native DLL (LoadLibrary/GetProcAddress through
// UnmanagedLibrary) and for the DLL's exports that the project calls. The exports work on the
// host folder described in PrinterExtensionHost.cs; no native code is loaded.
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

namespace Microsoft.Samples.Printing.PrinterExtension
{
    public sealed class UnmanagedLibrary : IDisposable
    {
        private readonly string _sLibraryPath;

        public UnmanagedLibrary(string sLibraryPath, bool fThrowOnError)
        {
            _sLibraryPath = sLibraryPath;
        }

        // A delegate of the caller's type over the export of that name, or null when the library
        // has no such export. Arguments and results are converted as marshalling would (enums and
        // integers).
        public TDelegate GetUnmanagedFunction<TDelegate>(string sFunctionName) where TDelegate : class
        {
            MethodInfo export = typeof(DriverLibraryExports).GetMethod(sFunctionName, BindingFlags.Public | BindingFlags.Static);
            if (export == null)
            {
                return null;
            }
            MethodInfo invoke = typeof(TDelegate).GetMethod("Invoke");
            ParameterExpression[] parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression call = Expression.Call(export, parameters.Zip(export.GetParameters(), (a, p) => (Expression)Expression.Convert(a, p.ParameterType)));
            Expression body = (invoke.ReturnType == typeof(void)) ? call : Expression.Convert(call, invoke.ReturnType);
            return Expression.Lambda<TDelegate>(body, parameters).Compile();
        }

        public void Dispose()
        {
        }
    }

    internal static class DriverLibraryExports
    {
        private static readonly string[] s_bidiDataFlags = { "BELMEREN_COLOR", "BELMEREN_MONO", "SNMP", "UNKNOWN" };

        // Asks the device at the address (Devices/<address>.txt) for its SysObjectID. Returns the
        // index of how it answered in s_bidiDataFlags; a device that isn't there, or that doesn't
        // answer to the community, gives UNKNOWN and no SysObjectID.
        public static int GetBidiDataViaBelmerenOrSnmp(string sIpOrHostName, string sSnmpReadCommunityName, StringBuilder szSysObjectIdOut)
        {
            var device = PrinterExtensionHost.ReadSettings(Path.Combine(PrinterExtensionHost.RootDirectory, "Devices", PrinterExtensionHost.ToFileName(sIpOrHostName ?? "") + ".txt"));
            string sCommunity, sSysObjectId, sFlag;
            if (!device.TryGetValue("SysObjectID", out sSysObjectId) ||
                (device.TryGetValue("Community", out sCommunity) && (sCommunity != sSnmpReadCommunityName)))
            {
                return Array.IndexOf(s_bidiDataFlags, "UNKNOWN");
            }
            szSysObjectIdOut.Append(sSysObjectId);
            int iFlag = device.TryGetValue("BidiDataFlag", out sFlag) ? Array.IndexOf(s_bidiDataFlags, sFlag) : -1;
            return (iFlag < 0) ? Array.IndexOf(s_bidiDataFlags, "SNMP") : iFlag;
        }

        // Installs the driver on the queue and records the outcome in its xModelSwitchResult
        // printer data (1 done, 0 failed).
        public static bool SetDriverForPrintQueue(string sPrinterName, string sNewDriverName, StringBuilder szLogMessageText)
        {
            bool fDone = PrinterExtensionHost.QueueExists(sPrinterName) && Directory.Exists(PrinterExtensionHost.DriverDirectory(sNewDriverName));
            if (PrinterExtensionHost.QueueExists(sPrinterName))
            {
                if (fDone)
                {
                    PrinterExtensionHost.SetDriverName(sPrinterName, sNewDriverName);
                }
                string sResultPath = PrinterExtensionHost.PrinterDataPath(sPrinterName, "xModelSwitchResult");
                Directory.CreateDirectory(Path.GetDirectoryName(sResultPath));
                File.WriteAllText(sResultPath, fDone ? "1" : "0");
            }
            szLogMessageText.Append(String.Format("'{0}': {1} driver '{2}'.", sPrinterName, fDone ? "installed" : "failed to install", sNewDriverName));
            return fDone;
        }

        // Nothing to reconcile: the host keeps no per-user default printer state.
        public static int ForceUpdateofDefaultPrinterForAllInteractiveUsers(string sPrinterName)
        {
            return 0;
        }

        // The host has no modern UI apps.
        public static int IsMouseOverAModernUiApp()
        {
            return 0;
        }

        // The default queue (DefaultPrinter) if its driver is a V4 driver, else the first queue
        // with one; 0 when there is none.
        public static uint TryGetDefaultOrFallbackSupportedVoyagerQueue(string sAppPath, StringBuilder sbQueueName, StringBuilder sbPrinterDriverId)
        {
            string sDefault = PrinterExtensionHost.ReadText(Path.Combine(PrinterExtensionHost.RootDirectory, "DefaultPrinter"));
            string sQueueName = new[] { sDefault }.Concat(PrinterExtensionHost.QueueNames())
                .FirstOrDefault(q => PrinterExtensionHost.GetPrinterDriverId(q).Length > 0);
            if (sQueueName == null)
            {
                return 0;
            }
            sbQueueName.Append(sQueueName);
            sbPrinterDriverId.Append(PrinterExtensionHost.GetPrinterDriverId(sQueueName));
            return 1;
        }

        // The V4 driver ids of all queues, comma separated.
        public static void GetAllV4InstalledQueueDriverGuidsAssociatedWithPath(string sPath, StringBuilder szResults, int iSize)
        {
            string sIds = String.Join(",", PrinterExtensionHost.QueueNames().Select(PrinterExtensionHost.GetPrinterDriverId).Where(id => id.Length > 0).Distinct(StringComparer.OrdinalIgnoreCase));
            szResults.Append(sIds.Length < iSize ? sIds : "");
        }
    }
}
