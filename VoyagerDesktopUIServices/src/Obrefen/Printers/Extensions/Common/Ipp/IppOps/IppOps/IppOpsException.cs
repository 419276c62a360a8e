using System;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps {
    /// <summary>
    /// This class is the Exception class of the ipp Operation package. All exceptions are
    /// treated as artifacts of the the fault that cause the exception.
    /// The purpose of this class and its supported techniques is to provide
    /// a degree of abstraction for potentially record-level implementation dependent
    /// exceptions.
    /// </summary>
    public class IppOpsException : Exception {
        /// <summary>
        /// Both stay null unless the three- or four-argument constructor supplies them, so handlers
        /// must check before use.
        /// </summary>
        private OperationRequest operationRequest;
        private iOperationResponse operationResponse;

        /// <summary>
        /// Constructor for an IppOpsException. The cause defaults to null
        /// if no cause exception is supplied.
        /// </summary>
        /// <param name="message"> </param>
        public IppOpsException(String message)
            : base(message) {
            //This space intentionally not filled...
        }

        /// <summary>
        /// Constructor for IppOpsException
        /// </summary>
        /// <param name="message"></param>
        /// <param name="cause"></param>
        public IppOpsException(String message, Exception cause)
            : base(message, cause) {
                //This space intentionally not filled...
        }

        /// <summary>
        /// Constructor for IppOpsException
        /// </summary>
        /// <param name="message"></param>
        /// <param name="cause"></param>
        /// <param name="opRequest"></param>
        public IppOpsException(String message, Exception cause, OperationRequest opRequest) :
            base(message, cause) {
            operationRequest = opRequest;
        }

        /// <summary>
        /// Constructor for IppOpsException
        /// </summary>
        /// <param name="message"></param>
        /// <param name="cause"></param>
        /// <param name="opRequest"></param>
        /// <param name="opResponse"></param>
        public IppOpsException(String message, Exception cause, OperationRequest opRequest, iOperationResponse opResponse) :
          base(message, cause) {
          operationRequest = opRequest;
          operationResponse = opResponse;
        }

        /// <summary>
        /// If the call to the operation that threw the exception was occuring when this exception was
        /// thrown this property will contain the operation request passed in to that operation/
        /// 
        /// If the operation response can not be obtained when this property false it can also 
        /// indicate this exception was thrown while processing the current operation.  In this situation
        /// an examination of the exception's error message should be undertaken to determine what error condition is indicated.
        /// 
        /// </summary>
        public OperationRequest OperationRequest {
            // Null when the exception was built with one of the two shorter constructors.
            get { return operationRequest; }
        }

        /// <summary>
        /// If this exception is thrown because of a protocol error entity or non-protocol error during building 
        /// and sending an IPP operation request, this property will reference an OperationResponse object, and that
        /// object will at least reference the response code to indicate what response error versions 
        /// the network printer can respond to. (e.g. for a status code of 0x0503, the printer is indicating it 
        /// can sending an IppVersion 1.0 or 1.1 compliant response to an Ipp request).
        /// </summary>
        public iOperationResponse OperationResponse
        {
          // Null unless the four-argument constructor was used, and also null when that
          // constructor received null.
          get { return operationResponse; }
        }
    }
}
