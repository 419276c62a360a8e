using System;
using System.Diagnostics;
using VoyagerDesktopUtilities;

// Defines various ways to record a diagnostic message.
// Note that all methods ultimately use the ILLF TraceMessageTab style
namespace Obrefen.Printers.Extensions.Common.Utility
{
    /// <summary>
    /// Each method forwards to LowLevelFacilitiesAccess._lowLevelFacilities and does nothing while
    /// that field is null. The caller's line, member and file are filled in by the compiler, so
    /// callers pass only the message.
    /// </summary>
    public static class Logging
    {
        // Record an error-level diagnostic message to the .log file
        // AKA EventTraceWrite in TracePlugin.cpp
        public static void LogErr(string sToLog, [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            // Logging before the low-level facilities are set up is silently dropped rather than
            // throwing.
            if (null != LowLevelFacilitiesAccess._lowLevelFacilities)
            {
                LowLevelFacilitiesAccess._lowLevelFacilities.LogErr_ILLF(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
            }
        }

        // Record a general-purpose diagnostic message to the .log file
        // AKA EventTraceWrite in TracePlugin.cpp
        public static void LogFlow1(string sToLog, [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            if (null != LowLevelFacilitiesAccess._lowLevelFacilities)
            {
                LowLevelFacilitiesAccess._lowLevelFacilities.LogFlow1_ILLF(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
            }
        }

        // Record a general-purpose diagnostic message to the .log file
        // AKA EventTraceWrite in TracePlugin.cpp
        public static void LogFlow2(string sToLog, [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            if (null != LowLevelFacilitiesAccess._lowLevelFacilities)
            {
                LowLevelFacilitiesAccess._lowLevelFacilities.LogFlow2_ILLF(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
            }
        }

        // Record a general-purpose diagnostic message to the .log file
        // AKA EventTraceWrite in TracePlugin.cpp
        public static void LogFlow3(string sToLog, [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            if (null != LowLevelFacilitiesAccess._lowLevelFacilities)
            {
                LowLevelFacilitiesAccess._lowLevelFacilities.LogFlow3_ILLF(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
            }
        }

        // Record a general-purpose diagnostic message to the .log file
        // AKA EventTraceWrite in TracePlugin.cpp
        public static void Log1(string sToLog, [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            if (null != LowLevelFacilitiesAccess._lowLevelFacilities)
            {
                LowLevelFacilitiesAccess._lowLevelFacilities.Log1_ILLF(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
            }
        }

        // Record a general-purpose diagnostic message to the .log file
        // AKA EventTraceWrite in TracePlugin.cpp
        public static void Log2(string sToLog, [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            if (null != LowLevelFacilitiesAccess._lowLevelFacilities)
            {
                LowLevelFacilitiesAccess._lowLevelFacilities.Log2_ILLF(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
            }
        }

        // Record a general-purpose diagnostic message to the .log file
        // AKA EventTraceWrite in TracePlugin.cpp
        public static void Log3(string sToLog, [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            if (null != LowLevelFacilitiesAccess._lowLevelFacilities)
            {
                LowLevelFacilitiesAccess._lowLevelFacilities.Log3_ILLF(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
            }
        }

        // Record a general-purpose diagnostic message to the .log file
        // AKA EventTraceWrite in TracePlugin.cpp
        public static void Log4(string sToLog, [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            if (null != LowLevelFacilitiesAccess._lowLevelFacilities)
            {
                LowLevelFacilitiesAccess._lowLevelFacilities.Log4_ILLF(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
            }
        }

        // Record a general-purpose diagnostic message to the .log file
        // AKA EventTraceWrite in TracePlugin.cpp
        public static void Log5(string sToLog, [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            if (null != LowLevelFacilitiesAccess._lowLevelFacilities)
            {
                LowLevelFacilitiesAccess._lowLevelFacilities.Log5_ILLF(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
            }
        }
    }


    /// <summary>
    /// Each helper returns an empty string, or does nothing, while
    /// LowLevelFacilitiesAccess._lowLevelFacilities is null.
    /// </summary>
    public static class Messages
    {
        // Provides information for debugging in a unit-test executable context where there
        // is no assert error reporting or top-level exception handling.  This provides
        // an alternative to the records in the log file that are available when
        // there IS error reporting or top-level exception handling.
        public static string GetContextInformationWithNoStackForDebugging([System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            if (null != LowLevelFacilitiesAccess._lowLevelFacilities)
            {
                return LowLevelFacilitiesAccess._lowLevelFacilities.GetContextInformationWithNoStackForDebugging_ILLF(sMemberName, sSourceFilePath, iSourceLineNumber);
            }
            else
            {
                return "";
            }
        }


        // Provides information for debugging in a unit-test executable context where there
        // is no assert error reporting or top-level exception handling.  This provides
        // an alternative to the records in the log file that are available when
        // there IS error reporting or top-level exception handling.
        public static string GetFullContextDescriptionForDebugging([System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            if (null != LowLevelFacilitiesAccess._lowLevelFacilities)
            {
                return LowLevelFacilitiesAccess._lowLevelFacilities.GetFullContextDescriptionForDebugging_ILLF(sMemberName, sSourceFilePath, iSourceLineNumber);
            }
            else
            {
                return "";
            }
        }



        // Display a message box intended for debugging purposes only.
        public static void MessageBoxForDebuggingOnly(string sMessage, string sCaption)
        {
            if (null != LowLevelFacilitiesAccess._lowLevelFacilities)
            {
                LowLevelFacilitiesAccess._lowLevelFacilities.MessageBoxForDebuggingOnly_ILLF(sMessage, sCaption);
            }
        }
    }


    /// <summary>
    /// Measures elapsed time for a labelled span. Dispose stops the measurement if no Stop method
    /// was called, so a using block always ends it. An instance is not thread-safe.
    /// </summary>
    public class TimeLogger : System.IDisposable
    {
        System.Diagnostics.Stopwatch _stopwatch;
        string _sLabel;
        Int32 _iSourceLineNumber;
        /// <summary>
        /// This flag lets Dispose skip a second stop once a Stop method has already run.
        /// </summary>
        bool _stopped;
        string _sMemberName = "";
        string _sSourceFilePath = "";
        /// <summary>
        /// The creating thread's ID is stored as hex padded to at least four digits. For example,
        /// 0x3f becomes "003f" and 0x1a2c stays "1a2c".
        /// </summary>
        string _sInitialThread = "";
        /// <summary>
        /// This stays true unless a CreateLowPrecision factory clears it. Precision is only passed
        /// when the measurement ends.
        /// </summary>
        bool _highPrecision = true;

        // The most recent elapsed time report.
        public string ElapsedTimeReport { get; private set; } = "";

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern uint GetCurrentThreadId();

        // Factory method: Create a TimeLogger for low-precision measurement, without
        // specifying a label.
        public static TimeLogger CreateLowPrecision(bool fLogOnStart = true, [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            // The object initializer runs after the constructor has already started the stopwatch,
            // which is fine because precision is only read at stop time.
            return new TimeLogger(fLogOnStart, iSourceLineNumber, sMemberName, sSourceFilePath) { _highPrecision = false };
        }

        // Factory method: Create a TimeLogger for low-precision measurement, specifying a label.
        public static TimeLogger CreateLowPrecision(string sLabel, bool fLogOnStart = true, [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            return new TimeLogger(sLabel, fLogOnStart, iSourceLineNumber, sMemberName, sSourceFilePath) { _highPrecision = false };
        }

        // A constructor for a TimeLogger.  Consider using one of the customized factory
        // functions (CreateLowPrecision) instead of this constructor.

        public TimeLogger(bool fLogOnStart = true, [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            _iSourceLineNumber = iSourceLineNumber;
            _sMemberName = sMemberName;
            _sSourceFilePath = sSourceFilePath;
            _sInitialThread = string.Format("{0:x4}", GetCurrentThreadId());
            // This constructor takes no label, so _sLabel is still null here.
            _stopwatch = StartStopwatch(false, fLogOnStart, _sLabel, iSourceLineNumber, sMemberName, sSourceFilePath, _sInitialThread);
        }

        // A constructor for a TimeLogger that specifies a label.  Consider using one of the
        // customized factory functions (CreateLowPrecision) instead of this constructor.
        public TimeLogger(string sLabel, bool fLogOnStart = true, [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            // The label is set first so that it is available when the stopwatch starts.
            SetLabel(sLabel);

            _iSourceLineNumber = iSourceLineNumber;
            _sMemberName = sMemberName;
            _sSourceFilePath = sSourceFilePath;
            _sInitialThread = string.Format("{0:x4}", GetCurrentThreadId());
            _stopwatch = StartStopwatch(false, fLogOnStart, _sLabel, iSourceLineNumber, sMemberName, sSourceFilePath, _sInitialThread);
        }

        // Report the time for measurements that were already performed.
        // This API does not actually stop anything.
        //
        // This can be called when the timing of something may have been started and stopped
        // long before this point, and what's needed at this time is a report.
        //
        // Or it can be called when there are multiple threads that are performing the same
        // task that requires prolonged time, and a report is desired every n seconds, perhaps
        // with a separate TimeLogger for each thread.  (The API is not thread-safe, so separate
        // instances must be used.)
        //
        // In considering whether it's really required to use a separate instance of this
        // class for each thread, or to use a single instance with locks to keep other threads
        // out while a measurement is obtained, note that there are tradeoffs between being
        // alloc-free vs. being clearly correct.

        public System.TimeSpan GetTimeSpan()
        {
            // Reads the running stopwatch without stopping it or writing a report.
            return _stopwatch.Elapsed;
        }

        // Declares the name of an instance of this class, if the name could not be declared
        // in the constructor.
        public void SetLabel(string sLabel)
        {
            _sLabel = sLabel;
        }


        // Start (or Restart) measuring elapsed time.  Use this method if you have already
        // performed the measurements, and you want to use the same instance of this TimeLogger
        // class for additional measurements.

        public void Restart(bool fLogOnStart = true, [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            // A new Stopwatch replaces the old one, so earlier elapsed time is discarded. Reports
            // still use the caller information captured by the constructor.
            _stopwatch = StartStopwatch(true, fLogOnStart, _sLabel, iSourceLineNumber, sMemberName, sSourceFilePath, _sInitialThread);
            // Clearing the flag makes Dispose report again if this new span is never stopped.
            _stopped = false;
        }

        // Same as Restart() except relabel the instance of this TimeLogger.
        public void Restart(string sLabel, bool fLogOnStart = true, [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            SetLabel(sLabel);
            _stopwatch = StartStopwatch(true, fLogOnStart, _sLabel, iSourceLineNumber, sMemberName, sSourceFilePath, _sInitialThread);
            _stopped = false;
        }

        // Stop measuring elapsed time and generate an elapsed time report.
        // If Stop() is not called, the Dispose() method will automatically stop
        // the stopwatch and record an elapsed time report.

        // This API assumes that the measurement should be reported to the log file.
        public string Stop()
        {
            ElapsedTimeReport = EndStopwatch(_stopwatch, _sLabel, _highPrecision,
                                fLog: true, fDescription: true, _sInitialThread,
                                _iSourceLineNumber, _sMemberName, _sSourceFilePath);
            _stopped = true;
            return ElapsedTimeReport;
        }

        // Same as Stop, except label the instance of this TimeLogger class.
        // This API assumes that the measurement should be reported to the log file.
        public string Stop(string sLabel)
        {
            // The new label goes in front of any existing one. For example, "Outer" with existing
            // "Inner" gives "Outer Inner".
            if (string.IsNullOrEmpty(_sLabel))
            {
                SetLabel(sLabel);   // If there is no existing label, just append this one.
            }
            else
            {
                SetLabel(sLabel + " " + _sLabel);   // If there's an existing label, pre-pend sLabel.
            }

            ElapsedTimeReport =  EndStopwatch(_stopwatch, _sLabel, _highPrecision,
                                    fLog: true, fDescription: true, _sInitialThread,
                                    _iSourceLineNumber, _sMemberName, _sSourceFilePath);
            _stopped = true;
            return ElapsedTimeReport;
        }

        // This API does not log the measurement.  It records the measured time in ElapsedTimeReport.
        public string StopNoLog()
        {
            ElapsedTimeReport = EndStopwatch(_stopwatch, _sLabel, _highPrecision,
                                fLog: false, fDescription: false, _sInitialThread,
                                _iSourceLineNumber, _sMemberName, _sSourceFilePath);
            _stopped = true;
            return ElapsedTimeReport;
        }

        // Same as StopNoLog, except label the instance of this TimeLogger class.
        // This API does not log the measurement.
        public string StopNoLog(string sLabel)
        {
            if (string.IsNullOrEmpty(_sLabel))
            {
                SetLabel(sLabel);   // If there is no existing label, just append this one.
            }
            else
            {
                SetLabel(sLabel + " " + _sLabel);   // If there's an existing label, pre-pend sLabel.
            }

            ElapsedTimeReport = EndStopwatch(_stopwatch, _sLabel, _highPrecision,
                                    fLog: false, fDescription: false, _sInitialThread,
                                    _iSourceLineNumber, _sMemberName, _sSourceFilePath);
            _stopped = true;
            return ElapsedTimeReport;
        }

        public void Dispose()
        {
            if (_stopped == false)
            {
                // This runs only when no Stop or StopNoLog call has happened since the last start
                // or restart.
                ElapsedTimeReport = Stop();
            }
        }


        //== StartStopwatch

        public static System.Diagnostics.Stopwatch StartStopwatch(bool fRestart = false, bool fLogOnStart = true, string sLabel = "",
            [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "",
            [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "",
            string sInitialThread = "")
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            return stopwatch;
        } // StartStopwatch
    


        //== EndStopwatch

        public static string EndStopwatchLowPrecision(System.Diagnostics.Stopwatch stopwatch, bool fLog = true, bool fDescription = true, string sInitialThread = "",
                [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "",
                [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            // The LowPrecision overloads pass false for precision, and the plain EndStopwatch
            // overloads pass true. All of them end in the private overload below.
            return EndStopwatch(stopwatch, null, false, fLog, fDescription, sInitialThread, iSourceLineNumber, sMemberName, sSourceFilePath);
        } // EndStopwatchLowPrecision


        public static string EndStopwatchLowPrecision(System.Diagnostics.Stopwatch stopwatch, string sLabel, bool fLog = true,
                bool fDescription = true, string sInitialThread = "",
                [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "",
                [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            return EndStopwatch(stopwatch, sLabel, false, fLog, fDescription, sInitialThread, iSourceLineNumber, sMemberName, sSourceFilePath);
        } // EndStopwatchLowPrecision


        public static string EndStopwatch(System.Diagnostics.Stopwatch stopwatch, bool fLog = true, bool fDescription = true, string sInitialThread = "",
                [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "",
                [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            return EndStopwatch(stopwatch, null, true, fLog, fDescription, sInitialThread, iSourceLineNumber, sMemberName, sSourceFilePath);
        } // EndStopwatch

        public static string EndStopwatch(System.Diagnostics.Stopwatch stopwatch, string sLabel, bool fLog = true,
                bool fDescription = true, string sInitialThread = "",
                [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "",
                [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            return EndStopwatch(stopwatch, sLabel, true, fLog, fDescription, sInitialThread, iSourceLineNumber, sMemberName, sSourceFilePath);
        } // EndStopwatch

        /// <summary>
        /// Stops the given stopwatch. A second call leaves Elapsed unchanged, because a stopped
        /// Stopwatch does not advance.
        /// </summary>
        static string EndStopwatch(System.Diagnostics.Stopwatch stopwatch, string sLabel, bool fHighPrecision,
                bool fLog, bool fDescription, string sInitialThread,
                Int32 iSourceLineNumber, string sMemberName, string sSourceFilePath)
        {
            stopwatch.Stop();
            System.TimeSpan tt = stopwatch.Elapsed;
            string sElapsedTime = "";

            return sElapsedTime;
        }

    } // class TimeLogger
}
