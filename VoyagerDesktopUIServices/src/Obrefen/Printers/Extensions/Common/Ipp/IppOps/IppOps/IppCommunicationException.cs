/*
 * Reports failures while communicating, such as DocumentStream's E210 to E212 write, close and
 * flush errors. The two-argument form keeps the underlying exception as InnerException.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    using System;

    public class IppCommunicationException : Exception
    {
        public IppCommunicationException(string message)
            : base(message)
        {
        }

        public IppCommunicationException(string message, Exception cause)
            : base(message, cause)
        {
        }
    }
}
