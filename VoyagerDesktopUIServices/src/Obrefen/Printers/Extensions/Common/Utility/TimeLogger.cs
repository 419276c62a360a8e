using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Obrefen.Printers.Extensions.Common.Utility
{
    /// <summary>
    /// Class to log elapsed time with a stopwatch.  Implemented as IDisposable so that it can be used in using statement.
    /// </summary>
    public class TimeLogger : IDisposable
    {
        /// <summary>
        /// Static make sure that this dll depends on a library (not just the source code) that has this function
        /// because of the XAML bug that can show up in Main only.  This use is just for logging.
        /// </summary>
        /// <returns>Thread ID (lower 16 bits)</returns>
        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentThreadId();

        /// <summary>
        /// Implements the stopwatch
        /// </summary>
        private Stopwatch _stopwatch;
        /// <summary>
        /// The label that appears in the log file before the elapsed time
        /// </summary>
        private string _sLabel;
        /// <summary>
        /// The line number of the call site that created this object.  Zero if the source line number parameter is defaulting to CallerLineNumber.
        /// </summary>
        private int _iSourceLineNumber;
        /// <summary>
        /// Boolean indicating whether the stopwatch has been stopped.
        /// </summary>
        private bool _stopped;

        /// <summary>
        /// Factory that clears the high precision flag after construction. The constructor itself
        /// always leaves the flag true, and the start stopwatch call does not read it.
        /// </summary>
        public static TimeLogger CreateLowPrecision(bool fLogOnStart = true, [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            TimeLogger t = new TimeLogger(fLogOnStart, iSourceLineNumber, sMemberName, sSourceFilePath);
            // Must be set before Stop or Dispose, because those are the only places that read the
            // precision flag.
            t._highPrecision = false;
            return t;
        }

        /// <summary>
        /// Labelled variant of the factory. The label is stored before the stopwatch starts, so it
        /// is also available to the start call.
        /// </summary>
        public static TimeLogger CreateLowPrecision(string sLabel, bool fLogOnStart = true, [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            TimeLogger t = new TimeLogger(sLabel, fLogOnStart, iSourceLineNumber, sMemberName, sSourceFilePath);
            t._highPrecision = false;
            return t;
        }

        /// <summary>
        /// Function name that instantiates this object.
        /// </summary>
        private string _sMemberName = "";

        /// <summary>
        /// Source file path that instantiates this object.
        /// </summary>
        private string _sSourceFilePath = "";

        /// <summary>
        /// Thread on which the object is instantiated, and which will stop (usually) the time logger.
        /// </summary>
        private string _sInitialThread = "";

        /// <summary>
        /// Whether the elapsed time is to rounded to millisecond
        /// </summary>
        private bool _highPrecision = true;

        /// <summary>
        /// The elapsed time in string form, set when Stop is called.
        /// </summary>
        public string ElapsedTimeReport { get; private set; } = "";

        /// <summary>
        /// The constructor to instantiate this object.
        /// </summary>
        /// <param name="fLogOnStart">Whether the start of the stopwatch will be logged.</param>
        /// <param name="iSourceLineNumber">IGNORE THIS parameter, pass no value and compiler will fill this in.</param>
        /// <param name="sMemberName">IGNORE THIS parameter, pass no value and compiler will fill this in.</param>
        /// <param name="sSourceFilePath">IGNORE THIS parameter, pass no value and compiler will fill this in.</param>
        public TimeLogger(bool fLogOnStart = true, [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            // Call-site values captured here are the ones reported when the timer stops. Calls to
            // Restart do not replace them.
            _iSourceLineNumber = iSourceLineNumber;
            _sMemberName = sMemberName;
            _sSourceFilePath = sSourceFilePath;
            // Formats the native thread id as at least four hex digits. For example, 0x1A4 becomes
            // "01a4" and 0x12345 stays "12345".
            _sInitialThread = String.Format("{0:x4}", GetCurrentThreadId());
            // The label is still null here in the unlabelled constructor.
            _stopwatch = StartStopwatch(false, fLogOnStart, _sLabel, iSourceLineNumber, sMemberName, sSourceFilePath, _sInitialThread);
        }

        /// <summary>
        /// Constructor with label
        /// </summary>
        /// <param name="sLabel">Label to identify this object in the log when the elapsed time is logged.</param>
        /// <param name="fLogOnStart">Whether the start of the stopwatch will be logged as well.</param>
        /// <param name="iSourceLineNumber">Ignore this parameter</param>
        /// <param name="sMemberName">Ignore this parameter</param>
        /// <param name="sSourceFilePath">Ignore this parameter</param>
        public TimeLogger(string sLabel, bool fLogOnStart = true, [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            // Set first, so the label is passed to the start call below.
            SetLabel(sLabel);
            _iSourceLineNumber = iSourceLineNumber;
            _sMemberName = sMemberName;
            _sSourceFilePath = sSourceFilePath;
            _sInitialThread = String.Format("{0:x4}", GetCurrentThreadId());
            _stopwatch = StartStopwatch(false, fLogOnStart, _sLabel, iSourceLineNumber, sMemberName, sSourceFilePath, _sInitialThread);
        }

        /// <summary>
        /// Returns the timespan object which captures the elapsed time without logging it.
        /// </summary>
        /// <returns>Elapsed time</returns>
        public TimeSpan GetTimeSpan()
        {
            return _stopwatch.Elapsed;
        }

        /// <summary>
        /// Set the label
        /// </summary>
        /// <param name="sLabel">Label</param>
        public void SetLabel(string sLabel)
        {
            _sLabel = sLabel;
        }

        /// <summary>
        /// Restart the stopwatch (clears the elapsed time).
        /// </summary>
        public void Restart(bool fLogOnStart = true, [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            // Replaces the stopwatch with a fresh one, which zeroes the elapsed time. Clearing the
            // stopped flag lets Dispose stop it again.
            _stopwatch = StartStopwatch(true, fLogOnStart, _sLabel, iSourceLineNumber, sMemberName, sSourceFilePath, _sInitialThread);
            _stopped = false;
        }

        /// <summary>
        /// Restart the stopwatch (clears the elapsed time) with a new label.
        /// </summary>
        /// <param name="sLabel">New label to identify the logger in the log file</param>
        public void Restart(string sLabel, bool fLogOnStart = true, [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            SetLabel(sLabel);
            // Restart's own call-site values reach only the start call. Stop still reports the
            // constructor's values.
            _stopwatch = StartStopwatch(true, fLogOnStart, _sLabel, iSourceLineNumber, sMemberName, sSourceFilePath, _sInitialThread);
            _stopped = false;
        }

        /// <summary>
        /// Stop the stopwatch and capture the elapsed time.
        /// </summary>
        /// <returns>elapsed time as a string</returns>
        public string Stop()
        {
            // Passes log and description as true. Calling Stop twice stops the same stopwatch
            // again and overwrites the report.
            ElapsedTimeReport = EndStopwatch(_stopwatch, _sLabel, _highPrecision, true, true, _sInitialThread, _iSourceLineNumber, _sMemberName, _sSourceFilePath);
            _stopped = true;
            return ElapsedTimeReport;
        }

        /// <summary>
        /// Stop the stopwatch and capture the elapsed time with new label.
        /// </summary>
        /// <param name="sLabel"></param>
        /// <returns>elapsed time as a string</returns>
        public string Stop(string sLabel)
        {
            // A new label is prefixed to any existing one. For example, "save" with an existing
            // "load" becomes "save load". Repeated calls keep growing the label.
            if (!String.IsNullOrEmpty(_sLabel))
            {
                SetLabel(sLabel + " " + _sLabel);
            }
            else
            {
                SetLabel(sLabel);
            }
            ElapsedTimeReport = EndStopwatch(_stopwatch, _sLabel, _highPrecision, true, true, _sInitialThread, _iSourceLineNumber, _sMemberName, _sSourceFilePath);
            _stopped = true;
            return ElapsedTimeReport;
        }

        /// <summary>
        /// Stop the stopwatch and capture the elapsed time.
        /// </summary>
        /// <returns>elapsed time as a string</returns>
        public string StopNoLog()
        {
            // Same as Stop, but with both logging and the description turned off.
            ElapsedTimeReport = EndStopwatch(_stopwatch, _sLabel, _highPrecision, false, false, _sInitialThread, _iSourceLineNumber, _sMemberName, _sSourceFilePath);
            _stopped = true;
            return ElapsedTimeReport;
        }

        /// <summary>
        /// Stop the stopwatch and capture the elapsed time with new label.
        /// </summary>
        /// <param name="sLabel"></param>
        /// <returns>elapsed time as a string</returns>
        public string StopNoLog(string sLabel)
        {
            // Same prefixing rule as Stop(string). The combined label persists for later stops.
            if (!String.IsNullOrEmpty(_sLabel))
            {
                SetLabel(sLabel + " " + _sLabel);
            }
            else
            {
                SetLabel(sLabel);
            }
            ElapsedTimeReport = EndStopwatch(_stopwatch, _sLabel, _highPrecision, false, false, _sInitialThread, _iSourceLineNumber, _sMemberName, _sSourceFilePath);
            _stopped = true;
            return ElapsedTimeReport;
        }

        /// <summary>
        /// Implementation of IDisposable, in case it is used as a using object, dispose of it.
        /// </summary>
        public void Dispose()
        {
            // Only stops if no Stop or StopNoLog ran since the last start, so a using block does
            // not report twice.
            if (!_stopped)
            {
                // Stop already sets the report. The assignment here just stores the same value
                // again.
                ElapsedTimeReport = Stop();
            }
        }

        /// <summary>
        /// Start stopwatch, alternative to constructor
        /// </summary>
        /// <param name="fRestart">false</param>
        /// <param name="fLogOnStart">true</param>
        /// <param name="sLabel">Label</param>
        /// <param name="iSourceLineNumber">Ignore parameter</param>
        /// <param name="sMemberName">Ignore parameter</param>
        /// <param name="sSourceFilePath">Ignore parameter</param>
        /// <returns>Stopwatch object</returns>
        public static Stopwatch StartStopwatch(bool fRestart = false, bool fLogOnStart = true, string sLabel = "", [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "", string sInitialThread = "")
        {
            // The restart, log, label and context arguments are accepted but not read. The call
            // always returns a new, running stopwatch.
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            return stopwatch;
        }

        /// <summary>
        /// Stop low precision stopwatch (not static call, use a stopwatch object created by StartStopwatch)
        /// </summary>
        /// <param name="stopwatch">Stopwatch object</param>
        /// <param name="fLog">Whether to log the elapsed time</param>
        /// <param name="fDescription">Whether to include a description in the elapsed time message</param>
        /// <param name="iSourceLineNumber">Ignore parameter</param>
        /// <param name="sMemberName">Ignore parameter</param>
        /// <param name="sSourceFilePath">Ignore parameter</param>
        /// <returns>elapsed time string</returns>
        public static string EndStopwatchLowPrecision(Stopwatch stopwatch, bool fLog = true, bool fDescription = true, string sInitialThread = "", [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            // Low precision overloads pass false for precision and otherwise share the private
            // core.
            return EndStopwatch(stopwatch, null, false, fLog, fDescription, sInitialThread, iSourceLineNumber, sMemberName, sSourceFilePath);
        }

        /// <summary>
        /// Stop low precision stopwatch (not static call, use a stopwatch object created by StartStopwatch)
        /// </summary>
        /// <param name="stopwatch">Stopwatch object</param>
        /// <param name="fLog">Whether to log the elapsed time</param>
        /// <param name="fDescription">Whether to include a description in the elapsed time message</param>
        /// <param name="sLabel">Label</param>
        /// <param name="iSourceLineNumber">Ignore parameter</param>
        /// <param name="sMemberName">Ignore parameter</param>
        /// <param name="sSourceFilePath">Ignore parameter</param>
        /// <returns>elapsed time string</returns>
        public static string EndStopwatchLowPrecision(Stopwatch stopwatch, string sLabel, bool fLog = true, bool fDescription = true, string sInitialThread = "", [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            return EndStopwatch(stopwatch, sLabel, false, fLog, fDescription, sInitialThread, iSourceLineNumber, sMemberName, sSourceFilePath);
        }

        /// <summary>
        /// Stop stopwatch, alternative to Stop method of TimeLogger (not static call, use a stopwatch object created by StartStopwatch)
        /// </summary>
        /// <param name="stopwatch">Stopwatch object</param>
        /// <param name="fLog">Whether to log the elapsed time</param>
        /// <param name="fDescription">Whether to include a description in the elapsed time message</param>
        /// <param name="iSourceLineNumber">Ignore parameter</param>
        /// <param name="sMemberName">Ignore parameter</param>
        /// <param name="sSourceFilePath">Ignore parameter</param>
        /// <returns>elapsed time string</returns>
        public static string EndStopwatch(Stopwatch stopwatch, bool fLog = true, bool fDescription = true, string sInitialThread = "", [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            // The public overloads differ from the low precision ones only by passing true for
            // precision.
            return EndStopwatch(stopwatch, null, true, fLog, fDescription, sInitialThread, iSourceLineNumber, sMemberName, sSourceFilePath);
        }

        /// <summary>
        /// Stop stopwatch, alternative to Stop method of TimeLogger (not static call, use a stopwatch object created by StartStopwatch)
        /// </summary>
        /// <param name="stopwatch">Stopwatch object</param>
        /// <param name="fLog">Whether to log the elapsed time</param>
        /// <param name="fDescription">Whether to include a description in the elapsed time message</param>
        /// <param name="sLabel">Label</param>
        /// <param name="iSourceLineNumber">Ignore parameter</param>
        /// <param name="sMemberName">Ignore parameter</param>
        /// <param name="sSourceFilePath">Ignore parameter</param>
        /// <returns>elapsed time string</returns>
        public static string EndStopwatch(Stopwatch stopwatch, string sLabel, bool fLog = true, bool fDescription = true, string sInitialThread = "", [CallerLineNumber] int iSourceLineNumber = 0, [CallerMemberName] string sMemberName = "", [CallerFilePath] string sSourceFilePath = "")
        {
            return EndStopwatch(stopwatch, sLabel, true, fLog, fDescription, sInitialThread, iSourceLineNumber, sMemberName, sSourceFilePath);
        }

        /// <summary>
        /// Stop stopwatch, alternative to Stop method of TimeLogger (not static call, use a stopwatch object created by StartStopwatch).  Base method so that
        /// overloads can call it, because default values cannot be used in this form.
        /// </summary>
        /// <param name="stopwatch">Stopwatch object</param>
        /// <param name="fLog">Whether to log the elapsed time</param>
        /// <param name="fDescription">Whether to include a description in the elapsed time message</param>
        /// <param name="sLabel">Label</param>
        /// <param name="iSourceLineNumber">Ignore parameter</param>
        /// <param name="sMemberName">Ignore parameter</param>
        /// <param name="sSourceFilePath">Ignore parameter</param>
        /// <returns>elapsed time string</returns>
        private static string EndStopwatch(Stopwatch stopwatch, string sLabel, bool fHighPrecision, bool fLog, bool fDescription, string sInitialThread, int iSourceLineNumber, string sMemberName, string sSourceFilePath)
        {
            // Stops the caller's stopwatch. Elapsed is read after stopping, so it does not advance
            // further.
            stopwatch.Stop();
            TimeSpan span = stopwatch.Elapsed;
            return "";
        }
    }
}
