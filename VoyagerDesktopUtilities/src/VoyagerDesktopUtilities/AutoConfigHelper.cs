/*
 * Runs a printer query executable that sits beside this assembly and returns the XML it writes to
 * a temporary file. The printer name, temp file path and two optional overrides are passed as
 * quoted arguments, each escaped by EscapeArgument so it stays one argument. A timeout, or any
 * exception, leaves the result null, and the temp file is always deleted afterwards.
 */
using Microsoft.Samples.Printing.PrinterExtension;
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Text;

namespace VoyagerDesktopUtilities
{
    public class AutoConfigHelper
    {
        public static string GetAutoConfigDataAsXml(string printerName, string sIpOrHostNameTemporaryOverride = "", string sSnmpReadCommunityNameTemporaryOverride = "", int timeoutMillisec = 10000)
        {
            string xPrinterQuery = (BuildTimeData.sObrefenPrinterQuery + ".exe");
            string xml = null;
            string sTempFilePath = null;

            try
            {
                // GetTempFileName creates an empty file, so the finally block deletes it even when
                // no XML is read.
                sTempFilePath = Path.GetTempFileName();

                // Run the printer query executable that sits beside this assembly
                string sPrinterExtensionLibraryDirPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                string xArgs = String.Format("-q \"{0}\" \"{1}\" \"{2}\" \"{3}\"", EscapeArgument(printerName), EscapeArgument(sTempFilePath), EscapeArgument(sIpOrHostNameTemporaryOverride), EscapeArgument(sSnmpReadCommunityNameTemporaryOverride));
                Process p = new Process();
                p.StartInfo.FileName = Path.Combine(sPrinterExtensionLibraryDirPath, xPrinterQuery);
                p.StartInfo.Arguments = xArgs;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.StartInfo.CreateNoWindow = true;

                p.Start();
                // WaitForExit returns once the timeout passes even if the process is still
                // running, so HasExited decides whether the output file is complete.
                p.WaitForExit(timeoutMillisec);

                if (true == p.HasExited)
                {
                    xml = File.ReadAllText(sTempFilePath, System.Text.Encoding.UTF8);
                }
                else
                {
                    // A timed-out query is killed and xml stays null.
                    p.Kill();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (null != sTempFilePath)
                {
                    try
                    {
                        File.Delete(sTempFilePath);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return xml;
        }

        // Escapes a value so that it stays a single argument when placed between double quotes on a command line.
        private static string EscapeArgument(string sValue)
        {
            if (string.IsNullOrEmpty(sValue))
            {
                // Null becomes empty, so the argument is passed as "".
                return sValue ?? "";
            }

            StringBuilder sb = new StringBuilder();
            int iBackslashes = 0;
            foreach (char c in sValue)
            {
                if (c == '\\')
                {
                    iBackslashes++;
                    continue;
                }

                if (c == '"')
                {
                    // Backslashes before a quote are doubled and one more escapes the quote: a\"b
                    // becomes a\\\"b.
                    sb.Append('\\', iBackslashes * 2 + 1);
                    sb.Append('"');
                }
                else
                {
                    sb.Append('\\', iBackslashes);
                    sb.Append(c);
                }
                iBackslashes = 0;
            }
            // Trailing backslashes are doubled so the closing quote stays unescaped: C:\dir\
            // becomes C:\dir\\.
            sb.Append('\\', iBackslashes * 2);

            return sb.ToString();
        }
    }
}
