using System;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps {
    /// <summary>
    /// This class is the Exception class for the IPP Operations stack. All exceptions are
    /// treated as artifacts of a fault that can occur during the processing of an IPP operation.
    /// The purpose of this class and its supported techniques is to provide
    /// a degree of abstraction for potentially record-level implementation dependent
    /// exceptions.
    /// </summary>
    public class IppStackException : Exception {

        /// <summary>
        /// Constructor for an IppStackException. The cause defaults to null
        /// if no cause exception is supplied.
        /// </summary>
        /// <param name="message"> </param>
        public IppStackException( String message )
            : base( message ) {
            //This space intentionally not filled...
        }

        /// <summary>
        /// Constructor for IppStackException
        /// </summary>
        /// <param name="message"></param>
        /// <param name="cause"></param>
        public IppStackException( String message, Exception cause )
            : base( message, cause ) {
            //This space intentionally not filled...
        }
    }
}
