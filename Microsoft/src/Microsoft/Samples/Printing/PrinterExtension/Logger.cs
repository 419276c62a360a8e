/*
 * A lock on the instance serializes calls from several threads of this process. Each call creates
 * the folder when missing, then appends one line stamped with local time to the millisecond. Only
 * IOException is swallowed.
 */
using System;
using System.IO;

namespace Microsoft.Samples.Printing.PrinterExtension
{
    /// <summary>
    /// Appends time-stamped lines to a log file; a line that can't be written is dropped.
    /// </summary>
    public class Logger
    {
        private readonly string _sLogFilePath;

        public Logger(string sLogFilePath)
        {
            _sLogFilePath = sLogFilePath;
        }

        public void LogMessage(string sMessage)
        {
            lock (this)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_sLogFilePath));
                    File.AppendAllText(_sLogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + sMessage + Environment.NewLine);
                }
                catch (IOException)
                {
                }
            }
        }

        public void LogMessage(string sFormat, params object[] args)
        {
            // String.Format runs before the lock, so a format string that doesn't match its
            // arguments throws here and nothing is written.
            LogMessage(String.Format(sFormat, args));
        }
    }
}
