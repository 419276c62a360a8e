/*
 * Holds a connection's state as an int code, and the value's range classifies it. Positive values
 * below 100 mean open, 100 and above mean busy, and negative values mean closed. The predicates
 * test these ranges rather than exact codes, so any new code is classified by where its value
 * falls. getStringValue and ToString give text for logging, and copy returns an independent
 * snapshot.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    using System.Runtime.CompilerServices;

    public class ConnectionState
    {
        /// <summary>
        /// Open codes must stay positive and below BUSY_BUILD_REQUEST, because isOpen relies on
        /// that range.
        /// </summary>
        public const int OPEN_READY = 1;
        public const int OPEN_ABORTED_BY_CLIENT = 2;

        /// <summary>
        /// Busy codes start at 100, and isBusy treats any value of 100 or more as busy.
        /// </summary>
        public const int BUSY_BUILD_REQUEST = 100;          //  Client is Busy
        public const int BUSY_SEND_REQUEST = 101;
        public const int BUSY_GET_RESPONSE = 102;

        /// <summary>
        /// Closed codes are negative, and isClosed treats any value below zero as closed.
        /// </summary>
        public const int CLOSED = -1;
        public const int CLOSED_BY_PRINTER = -2;                  //  Printer closed, read access on InputStream has died
        public const int CLOSED_ABORTED_BY_CLIENT = -3;
        public const int CLOSED_TIMEOUT = -4;
        public const int CLOSED_BY_EXCEPTION = -5;

        internal const string EMPTY_STRING = "";

        private int currentState = CLOSED;

        public ConnectionState()
        {
            this.currentState = CLOSED;
        }

        public ConnectionState(int state)
        {
            this.currentState = state;
        }

        /// <summary>
        /// Synchronized locks this instance while the code is written. get reads the code without
        /// taking that lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set(int state)
        {
            this.currentState = state;
        }

        public int get()
        {
            return currentState;
        }

        public bool isBusy()
        {
            if (this.currentState >= BUSY_BUILD_REQUEST)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The exact complement of isBusy: open states, closed states and 0 all count as not busy.
        /// For example, CLOSED_TIMEOUT (-4) is below 100, so the result is true.
        /// </summary>
        public bool isNotBusy()
        {
            if (this.currentState < BUSY_BUILD_REQUEST)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// For example, OPEN_ABORTED_BY_CLIENT (2) gives true. A code of 0 is neither open nor
        /// closed.
        /// </summary>
        public bool isOpen()
        {
            if (this.currentState > 0 && this.currentState < BUSY_BUILD_REQUEST)
            {
                return true;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        internal void closed()
        {
            this.currentState = CLOSED;
        }

        public bool isClosed()
        {
            if (this.currentState < 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Codes without a case, such as 0, yield the empty string, so ToString then returns just
        /// its prefix.
        /// </summary>
        public string getStringValue()
        {
            switch (this.currentState)
            {
                case BUSY_BUILD_REQUEST:
                    return "Busy - Building Request Byte Array ";

                case BUSY_SEND_REQUEST:
                    return "Busy - Sending Request ";

                case BUSY_GET_RESPONSE:
                    return "Busy - Processing the response ";

                case OPEN_READY:
                    return "Open ";

                case OPEN_ABORTED_BY_CLIENT:
                    return "Open, previously aborted ";

                case CLOSED:
                    return "Closed ";

                case CLOSED_BY_PRINTER:
                    return "Closed - by Server ";

                case CLOSED_ABORTED_BY_CLIENT:
                    return "Closed - aborted by client ";

                case CLOSED_TIMEOUT:
                    return "Closed - no usage timeout ";

                case CLOSED_BY_EXCEPTION:
                    return "Closed - exception caught ";

                default:
                    return EMPTY_STRING;
            }
        }

        public override string ToString()
        {
            return "Connection State - " + getStringValue();
        }

        /// <summary>
        /// Returns a new instance holding the same code, so later set calls on either object do not
        /// affect the other.
        /// </summary>
        public ConnectionState copy()
        {
            return new ConnectionState(this.currentState);
        }
    }
}
