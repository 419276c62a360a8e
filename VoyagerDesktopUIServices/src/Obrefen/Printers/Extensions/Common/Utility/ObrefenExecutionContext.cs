using System;
using System.Collections.Generic;

namespace Obrefen.Printers.Extensions.Common.Utility
{
    /// <summary>
    /// Marks the code that runs inside a using block as one execution context (an entry of
    /// ExecutionContextEnum, optionally with a formatted description) in the log. Information
    /// added with AddContextInformation is kept for the whole process.
    /// </summary>
    public class ObrefenExecutionContext : IDisposable
    {
        /// <summary>
        /// Where the context was opened, written with the entry to the log.
        /// </summary>
        public enum ExecutionContextLocation
        {
            E_ADD_LOCATION,
            ECL_ExactLocationOneContextSource,
            ExLocationOutsideExplorerProcess,
            uiInitialisationBottom,
            IN_PROCESS_DISPLAY_ONLY
        }

        private static readonly Dictionary<ExecutionContextEnum, string> _contextInformation = new Dictionary<ExecutionContextEnum, string>();

        private readonly ExecutionContextEnum _eContext;
        private bool _disposed;

        public ObrefenExecutionContext(ExecutionContextEnum eContext)
            : this(eContext, ExecutionContextLocation.E_ADD_LOCATION)
        {
        }

        public ObrefenExecutionContext(ExecutionContextEnum eContext, ExecutionContextLocation eLocation)
        {
            _eContext = eContext;
            Logging.LogFlow3("Enter " + eContext + " at " + eLocation);
        }

        /// <summary>
        /// The description is formatted like string.Format.
        /// </summary>
        public ObrefenExecutionContext(ExecutionContextEnum eContext, string sFormat, params object[] args)
        {
            _eContext = eContext;
            Logging.LogFlow3("Enter " + eContext + " " + FormatDescription(sFormat, args));
        }

        /// <summary>
        /// A context known only by its description.
        /// </summary>
        public ObrefenExecutionContext(string sFormat, params object[] args)
            : this(ExecutionContextEnum.ECIE_NOT_SPECIFIED, sFormat, args)
        {
        }

        public ObrefenExecutionContext(ExecutionContextEnum eContext, ExecutionContextLocation eLocation, string sFormat, params object[] args)
        {
            _eContext = eContext;
            Logging.LogFlow3("Enter " + eContext + " at " + eLocation + " " + FormatDescription(sFormat, args));
        }

        private static string FormatDescription(string sFormat, object[] args)
        {
            try
            {
                return (args == null || args.Length == 0) ? sFormat : string.Format(sFormat, args);
            }
            catch (FormatException)
            {
                return sFormat;
            }
        }

        /// <summary>
        /// Adds (or replaces) a piece of process-wide context information, such as the queue name.
        /// </summary>
        public static void AddContextInformation(ExecutionContextEnum eContext, string sInformation)
        {
            lock (_contextInformation)
            {
                _contextInformation[eContext] = sInformation;
            }
            Logging.LogFlow2(eContext + " = " + sInformation);
        }

        public static void AddContextInformation(ExecutionContextEnum eContext, string sInformation, ExecutionContextLocation eLocation)
        {
            AddContextInformation(eContext, sInformation);
        }

        public static void RemoveContextInformation(ExecutionContextEnum eContext)
        {
            lock (_contextInformation)
            {
                _contextInformation.Remove(eContext);
            }
        }

        /// <summary>
        /// Contexts are not kept in a stack here, so one may end after a context opened later.
        /// </summary>
        public void AllowContextToBeRemovedOutOfOrder()
        {
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                _disposed = true;
                Logging.LogFlow3("Leave " + _eContext);
            }
        }
    }
}
