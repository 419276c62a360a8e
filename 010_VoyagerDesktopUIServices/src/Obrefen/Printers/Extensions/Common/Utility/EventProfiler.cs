using System.Diagnostics;

namespace Obrefen.Printers.Extensions.Common.Utility
{
    /// <summary>
    /// Logs named events of a program's start with the time since the profiler was created, to
    /// see where start-up time goes.
    /// </summary>
    public class EventProfiler
    {
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();
        private long _lastEventMilliseconds;

        public void AddEvent(string eventName)
        {
            long now = _stopwatch.ElapsedMilliseconds;
            Logging.LogFlow1(string.Format("{0}: {1} ms (+{2} ms)", eventName, now, now - _lastEventMilliseconds));
            _lastEventMilliseconds = now;
        }
    }
}
