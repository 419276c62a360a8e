using System.Runtime.CompilerServices;

using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.Utility
{
    /// <summary>
    /// Builds debug context strings from compiler-supplied call-site information. The text itself
    /// is produced natively.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// Get context information that is accurate given the compiler rules regarding having function/line number as default
        /// values where the attribute is involved.  Use it to construct debug messages.
        /// </summary>
        /// <param name="iSourceLineNumber">Ignore when calling</param>
        /// <param name="sMemberName">Ignore when calling</param>
        /// <param name="sSourceFilePath">Ignore when calling</param>
        /// <returns>Context string</returns>
        public static string GetContextInformationWithNoStackForDebugging([CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            // Passing explicit values for the attributed parameters replaces the caller's real
            // context. Leave them out at call sites.
            return LowLevelUtilitiesForCSharp.GetContextInformationWithNoStackForDebugging(sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// Gets a context information string delimited by newlines.  Use it for debug messages.
        /// </summary>
        /// <param name="iSourceLineNumber">Ignore</param>
        /// <param name="sMemberName">Ignore</param>
        /// <param name="sSourceFilePath">Ignore</param>
        /// <returns>string</returns>
        public static string GetFullContextDescriptionForDebugging([CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            // Same native argument order as the logging calls: member, file, then line.
            return LowLevelUtilitiesForCSharp.GetFullContextDescriptionForDebugging(sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// Shows a message box useful for debugging.  Do not call in production code.  Do not call except when Debugger.IsAttached is false.  If the Debugger is attached, use a breakpoint instead.
        /// </summary>
        /// <param name="sMessage">The message.  The other classes in this namespace can be used to construct this message with useful debug information, context, and stack trace.</param>
        /// <param name="sCaption">Dialog caption</param>
        public static void MessageBoxForDebuggingOnly(string sMessage, string sCaption)
        {
            // Shows a modal dialog through the native library, so the calling thread blocks until
            // it is dismissed.
            LowLevelUtilitiesForCSharp.MessageBoxForDebuggingOnlyImpl(sMessage, sCaption);
        }
    }
}
