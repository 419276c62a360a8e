using System.Runtime.CompilerServices;

using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.Utility
{
    /// <summary>
    /// Thin forwarders to the native core library. Each method takes the caller's line, member and
    /// file through caller-info attributes, so callers must leave those three parameters at their
    /// defaults or the log points at the wrong place.
    /// </summary>
    public static class Logging
    {
        /// <summary>
        /// Write a line to the error log (which is always written to, no matter the log level)
        /// </summary>
        /// <param name="sToLog"></param>
        /// <param name="iSourceLineNumber"></param>
        /// <param name="sMemberName"></param>
        /// <param name="sSourceFilePath"></param>
        public static void LogErr(string sToLog, [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            // The native signature orders member, file, line, unlike the C# parameter order of
            // line, member, file. Keep the reordering when adding levels.
            LowLevelUtilitiesForCSharp.LogErrImpl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// Write a line to the log at Flow1 log_detail_level
        /// </summary>
        /// <param name="sToLog"></param>
        /// <param name="iSourceLineNumber"></param>
        /// <param name="sMemberName"></param>
        /// <param name="sSourceFilePath"></param>
        public static void LogFlow1(string sToLog, [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            // Forwards the message and call-site context unchanged. Whether the line is written at
            // the current detail level is up to the native side.
            LowLevelUtilitiesForCSharp.LogFlow1Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// Write a line to the log at Flow2 log_detail_level
        /// </summary>
        /// <param name="sToLog"></param>
        /// <param name="iSourceLineNumber"></param>
        /// <param name="sMemberName"></param>
        /// <param name="sSourceFilePath"></param>
        public static void LogFlow2(string sToLog, [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            LowLevelUtilitiesForCSharp.LogFlow2Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// Write a line to the log at Flow3 log_detail_level
        /// </summary>
        /// <param name="sToLog"></param>
        /// <param name="iSourceLineNumber"></param>
        /// <param name="sMemberName"></param>
        /// <param name="sSourceFilePath"></param>
        public static void LogFlow3(string sToLog, [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            LowLevelUtilitiesForCSharp.LogFlow3Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// Write a line to the log at log level 1, lowest log level.  Use the more specific log level functions when appropriate instead of this one.
        /// </summary>
        /// <param name="sToLog"></param>
        /// <param name="iSourceLineNumber"></param>
        /// <param name="sMemberName"></param>
        /// <param name="sSourceFilePath"></param>
        public static void Log1(string sToLog, [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            // Level 1 goes through its own native entry point. Prefer the Flow or Err methods
            // where they fit.
            LowLevelUtilitiesForCSharp.Log1Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// Write a line to the log at log level 2, higher log level than 1.  Use the more specific log level functions when appropriate instead of this one.
        /// </summary>
        /// <param name="sToLog"></param>
        /// <param name="iSourceLineNumber"></param>
        /// <param name="sMemberName"></param>
        /// <param name="sSourceFilePath"></param>
        public static void Log2(string sToLog, [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            LowLevelUtilitiesForCSharp.Log2Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }
        /// <summary>
        /// High level logging with implementation in C++ ManagedCoreLibrary.  Logs will include the function and line number of the call site.
        /// </summary>
        /// <param name="sToLog">The log message.</param>
        /// <param name="iSourceLineNumber">Line number of call site.  Should be ignored at call sites by being left at default value.</param>
        /// <param name="sMemberName">Function name of call site.  Should be ignored at call sites by being left at default value.</param>
        /// <param name="sSourceFilePath">File path of call site.  Should be ignored at call sites by being left at default value.</param>
        public static void Log3(string sToLog, [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            // The call-site values come from the compiler at the point where Log3 is called, not
            // from this wrapper, because the attributes sit on this method's own parameters.
            LowLevelUtilitiesForCSharp.Log3Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// Same contract as Log3, forwarded to the native level 4 entry point.
        /// </summary>
        public static void Log4(string sToLog, [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            LowLevelUtilitiesForCSharp.Log4Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// Same contract as Log3, forwarded to the native level 5 entry point.
        /// </summary>
        public static void Log5(string sToLog, [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            LowLevelUtilitiesForCSharp.Log5Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

    }
}
