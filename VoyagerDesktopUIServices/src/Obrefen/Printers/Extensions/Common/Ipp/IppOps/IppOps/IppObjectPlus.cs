using System;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps {

    /// <summary>
    /// An <b>IppObjectPlus</b> is an extended Ipp Object that has all the attributes and methods of the <b>IppObject</b>
    /// plus the ability to stream documents and jobs to printers.  Because it can do everything an <b>IppObject</b> can do and 
    /// stream information, if an application is going to stream data to a destination, it should use this class 
    /// and all its major clients like the <see cref="OperationRequest.DocumentStreamUser"/> attribute with it.
    /// </summary>
    public class IppObjectPlus : IppObject {
        /// <summary>
        /// Runs the base parameterless constructor, so the connection timeout is 0.
        /// </summary>
        public IppObjectPlus() 
        {

        }

    
          

        public IppObjectPlus(double connectionTimeOutInMinutes) : base(connectionTimeOutInMinutes) {

        }

        public IppObjectPlus(bool eventLogging)
          : base(eventLogging)
        {
        }


        public IppObjectPlus(double connectionTimeOutInMinutes,bool eventLogging)
            : base(connectionTimeOutInMinutes, eventLogging)
        {
        }

        
        public IppObjectPlus(IppObjectConfig ippObjectConfig) : base(ippObjectConfig) {

        }

        /// <summary>
        /// Submits a standard IPP "Print-Job" Ipp operation to a device.
        /// </summary>
        /// <param name="opRequest"></param>
        ///     <param name="documentStreamUser"></param>
        /// <seealso cref="OperationRequest">Request</seealso>
        /// <seealso cref="DocumentStreamUser">DocumentStreamUser</seealso>
        /// <seealso cref="OperationResponse">OperationResponse</seealso>
        /// <returns></returns>
        public override iOperationResponse printJob(OperationRequest opRequest, iDocumentStreamUser documentStreamUser) {
            iOperationResponse response = null;
            // A null stream user falls back to the plain printJob, which also clears any streaming
            // state and job ticket already on the request.
            if (documentStreamUser == null) {
                response = printJob(opRequest);
            } else {
          opRequest.OperationName = Operation.PRINT_JOB_NAME;
          opRequest.OperationID = Operation.PRINT_JOB_ID;
          // Clears any progress observer set on the request; chunk size and job ticket are kept.
          opRequest.DocumentStreamUser = documentStreamUser;
          response = ippConnection.submitIppOperation(opRequest);
            }
            return response;
        }

        /// <summary>
        /// Submits a standard IPP "Print-Job" IPP operation to a device.
        /// 
        /// This method has not been tested and may come out of beta with a different prototype.
        /// 
        /// It builds a multi-document job, and guarantees that the last document is only streamed until the full
        /// document has been transmitted.  The observerSupport must be able to return a boolean true or false from its
        /// finishedStreaming() method.  If the observerSupport cannot do this, this streaming method will not work as desired.
        /// 
        /// If observerSupport instance does respond to finishedStreaming() with true and its all-data-transmitted-progress observer reports with 100%, and
        /// also reports it rings with 100%, then the streamingUser will be asked to sendData with the packet set to true.  Without this
        /// behavior this signature of the printJob method will generate a protocol error, since without streaming there is no way to 
        /// guarantee when to stop the streaming of data (on the last document to stream).
        /// </summary>
        /// <param name="opRequest"></param>
        /// <param name="observerSupport"></param>
        /// <seealso cref="OperationRequest">Request</seealso>
        /// <seealso cref="DocumentStreamUser">DocumentStreamUser</seealso>
        /// <seealso cref="OperationResponse">OperationResponse</seealso>
        /// <returns></returns>
        public iOperationResponse printJob(OperationRequest opRequest, iProgressObserverSupport observerSupport) {
          iOperationResponse response = null;
          // A null observer falls back to the plain printJob and its full reset of streaming
          // state.
          if (observerSupport == null) {
            response = printJob(opRequest);
          } else {
            opRequest.OperationName = Operation.PRINT_JOB_NAME;
            opRequest.OperationID = Operation.PRINT_JOB_ID;
            // Clears any document stream user on the request, since a request holds at most one of
            // the two.
            opRequest.ProgressObserverSupport = observerSupport;
            response = ippConnection.submitIppOperation(opRequest);
          }
          return response;
        }

        /// <summary>
        /// Submits a standard IPP "Print-Job" Ipp operation to a device.
        /// Allows the sending of a print job ticket file that
        /// contains all the IPP attributes to be sent with the Print-Job Ipp request. The print job ticket data should
        /// be set up to follow the Ipp Print job operation attribute/value set.
        /// Note:  The attribute Associator does not check for attribute values that the printer at the network address 
        /// already says it does not support.  In other words no checking occurs on the ticket file, except for the fact that the
        /// attributes and values should string together to form a valid Ipp operation request.  The methods manner of using the 
        /// printJobTicketFile contents to possibly "override" what is already set on an Operation Request.  (e.g. the ticket file's information
        /// wins out over the same attribute already set via setOperationAttribute(...)).  The last attribute wins though, so the opposite
        /// is true too.  A method like setOperationAttribute(..) will override any pre-existing values, usually setup by the ticket file.
        /// </summary>
        /// <param name="opRequest"></param>
        /// <param name="jobTicketFileName"></param>
        /// <seealso cref="OperationRequest">Request</seealso>
        /// <seealso cref="Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppStreaming.DocumentStreamUser">DocumentStreamUser</seealso>
        /// <seealso cref="OperationResponse">Response</seealso>
        /// <returns></returns>
        public iOperationResponse printJob(OperationRequest opRequest, String jobTicketFileName) {
            iOperationResponse response = null;
            // A null file name falls back to the plain printJob, which also removes a ticket set
            // on an earlier call.
            if (jobTicketFileName == null) {
                response = printJob(opRequest);
            } else {
          opRequest.OperationName = Operation.PRINT_JOB_NAME;
          opRequest.OperationID = Operation.PRINT_JOB_ID;
          // Only the file name is stored; streaming settings already on the request are kept and
          // go out with the ticket.
          opRequest.JobTicket = jobTicketFileName;
          response = ippConnection.submitIppOperation(opRequest);
            }
            return response;
        }


        /// <summary>
        /// There are 2 models for streaming a job, Single Threaded and Multi-Threaded. Multi-threaded uses the Parallel Framework and
        /// periodically checks the queue for new data to send.  Single Threaded is simpler and is useful to expert users.
        /// <para>
        /// This method supports single Threaded streaming.
        /// </para>
        /// </summary>
        /// <param name="opRequest"></param>
        /// <returns>An <see cref="IppStream">IppStream </see> instance that can stream a Print-Job to the printer and has been setup for
        /// a default chunk size to transmit printjob jata to the printer in.  This value is 8000 bytes.
        /// </returns>
        public iIppStream openPrintJobStream(OperationRequest opRequest) {
          opRequest.OperationName = Operation.PRINT_JOB_NAME;
          opRequest.OperationID = Operation.PRINT_JOB_ID;
          // Any non-negative size switches single-threaded streaming on in
          // OperationRequest.StreamChunkSize, so opening a stream always leaves the request in
          // streaming mode.
          opRequest.StreamChunkSize = 8000;
          return (ippConnection.getIppStream(opRequest));
        }

        /// <summary>
        /// There are 2 models for streaming a job, Single Threaded and Mutli-Threaded. Multi-threaded uses the Parallel Framework and
        /// periodically checks the queue for new data to send.  Single Threaded is simpler and is useful to expert users.
        /// <para>
        /// This method supports single Threaded streaming.
        /// </para>
        /// </summary>
        /// <param name="opRequest"></param>
        /// <param name="chunkSize">Allows the setting of the byte size of a chunk of streamed data to send to the printer.</param>
        /// <returns>An <see cref="IppStream">IppStream </see> instance that can stream a Print-Job to the printer and has been setup for
        /// a special chunkSie to transmit printjob jata to the printer in.
        /// </returns>
        public iIppStream openPrintJobStream(OperationRequest opRequest, int chunkSize) {
            // Negative sizes are rejected here, before the request is changed; StreamChunkSize
            // alone would store them as streaming off. Zero passes and still turns streaming on.
            if (chunkSize < 0 ) {
                throw new IppOpsException("E106 - Chunk Size is invalid");
            }
            opRequest.OperationName = Operation.PRINT_JOB_NAME;
            opRequest.OperationID = Operation.PRINT_JOB_ID;
            opRequest.StreamChunkSize = chunkSize;
            return (ippConnection.getIppStream(opRequest));
        }

        


        /// <summary>
        /// This method opens up a stream capable of sending data to a printer using a Document Stream.  Note that this inner workings assumes that the only document to be sent by the SDK user is the only document that must be streamed to the printer.  This method builds 
        /// the job, and makes sure the message.
        /// </summary>
        /// <param name="opRequest"></param>
        /// <returns>An <see cref="IppStream">IppStream </see> instance that can stream a Send-Document to the printer and has been setup for
        /// a default chunk size to transmit printjob jata to the printer in.  This value is 8000 bytes.
        /// </returns>
        public iIppStream openSendDocumentStream(OperationRequest opRequest) {
            // Same default of 8000 bytes as openPrintJobStream; the request is re-labelled as
            // Send-Document.
            opRequest.OperationName = Operation.SEND_DOCUMENT_ID_NAME;
            opRequest.OperationID = Operation.SEND_DOCUMENT_ID;
            opRequest.StreamChunkSize = 8000;
           return (ippConnection.getIppStream(opRequest));
        }


        /// <summary>
        /// This method opens up a stream capable of sending data to a printer using a Document Stream.  Note that this inner workings assumes that the only document to be sent by the SDK user is the only document that must be streamed to the printer.  This method builds 
        /// the job, and makes sure the message.
        /// </summary>
        /// <param name="opRequest"></param>
        /// <param name="chunkSize">Allows the settings of the chunk size to transmit to the printer.  Can be overridden by the method, printJob(opRequest,streamUser).</param>
        /// <returns>An <see cref="IppStream">IppStream </see> instance that can stream a Send-Document to the printer and has been setup for
        /// a special chunkSie to transmit printjob jata to the printer in.
        /// </returns>
        public iIppStream openSendDocumentStream(OperationRequest opRequest, int chunkSize) {
            // Same check as openPrintJobStream(opRequest, chunkSize).
            if (chunkSize < 0) {
                throw new IppOpsException("E106 - Chunk Size is invalid");
            }
            opRequest.OperationName = Operation.SEND_DOCUMENT_ID_NAME;
            opRequest.OperationID = Operation.SEND_DOCUMENT_ID;
            opRequest.StreamChunkSize = chunkSize;
            return (ippConnection.getIppStream(opRequest));
        }


        /// <summary>
        /// Submits a standard IPP "Send-Document" Ipp operation to a device.
        /// </summary>
        /// <param name="opRequest"></param>
        ///     <param name="documentStreamUser"></param>
        /// <seealso cref="OperationRequest">Request</seealso>
        /// <seealso cref="IppStreamUser">IppStreamUser</seealso>
        /// <seealso cref="OperationResponse">Response</seealso>
        /// <returns></returns>
        public iOperationResponse sendDocument(OperationRequest opRequest, iDocumentStreamUser documentStreamUser) {
            iOperationResponse response = null;
            // Null falls back to the plain sendDocument, which resets streaming, observer and
            // ticket state.
            if (documentStreamUser == null) {
                response = sendDocument(opRequest);
            } else {
          opRequest.OperationName = Operation.SEND_DOCUMENT_ID_NAME;
          opRequest.OperationID = Operation.SEND_DOCUMENT_ID;
          // Clears any progress observer on the request.
          opRequest.DocumentStreamUser = documentStreamUser;
          response = ippConnection.submitIppOperation(opRequest);
            }
            return response;
        }

				/// <summary>
				/// Submits a standard IPP "Send-Document" Ipp operation to a device.
				/// 
				/// This method has not been tested and may come out of beta with a different prototype.
				/// 
				/// It builds a multi-document job, and guarantees that the last document is only streamed until the full
				/// document has been transmitted.  The observerSupport must be able to return a boolean true or false from its
				/// finishedStreaming() method.  If the observerSupport cannot do this, this streaming method will not work as desired.
				/// 
				/// If observerSupport instance does respond to finishedStreaming() with true and its all-data-transmitted-progress observer reports with 100%, and
				/// also reports it rings with 100%, then the streamingUser will be asked to sendData with the packet set to true.  Without this
				/// behavior this signature of the printJob method will generate a protocol error, since without streaming there is no way to 
				/// guarantee when to stop the streaming of data (on the last document to stream).
				/// </summary>
				/// <param name="opRequest"></param>
				///     <param name="observerSupport"></param>
				/// <seealso cref="OperationRequest">Request</seealso>
				/// <seealso cref="OperationResponse">Response</seealso>
				/// <returns></returns>
        public iOperationResponse sendDocument(OperationRequest opRequest, iProgressObserverSupport observerSupport) {
          iOperationResponse response = null;
          // Null falls back to the plain sendDocument and its reset.
          if (observerSupport == null) {
            response = sendDocument(opRequest);
          } else {
            opRequest.OperationName = Operation.SEND_DOCUMENT_ID_NAME;
            opRequest.OperationID = Operation.SEND_DOCUMENT_ID;
            // Clears any document stream user on the request.
            opRequest.ProgressObserverSupport = observerSupport;
            response = ippConnection.submitIppOperation(opRequest);
          }
          return response;
          
        }



        /// <summary>
        /// Submits an Ipp operation to the printer at the network address  specified in the OperationRequest, and returns the
        /// <see cref="OperationResponse">Response</see> from the printer.  The operation must correspond to one of the operations
        /// this SDK knows about.
        /// Use this operation when raw performance is required.
        /// </summary>
        /// <param name="opRequest"></param>
        ///     <param name="opID"></param>
        /// <seealso cref="OperationRequest">Request</seealso>
        /// <seealso cref="IppStreamUser">IppStreamUser</seealso>
        /// <seealso cref="OperationResponse">Response</seealso>
        /// <returns></returns>
        public iOperationResponse doOperation(OperationRequest opRequest, short opID) {
            iOperationResponse response = null;
            // The ID is not checked with validateOperationID. An ID unknown to getOperationName is
            // still sent as given, with the E107 message text stored as the operation name. For
            // example, 0x4002 goes out labelled with the E107 text.
            opRequest.OperationName = Operation.getOperationName(opID);
            opRequest.OperationID = opID;
            response = ippConnection.submitIppOperation(opRequest);
            return response;
        }

        /// <summary>
        /// Asks the connection to abort the operation in process and returns whether the request was aborted.
        /// </summary>
        /// <returns></returns>
        public bool abortRequest() {
          // Returns whatever the connection reports; this object keeps no abort state of its own.
          bool aborted = ippConnection.abortRequest();
          return aborted;
        }

        internal bool requestHasBeenAborted(){
          return ippConnection.requestHasBeenAborted();
        }


        /// <summary>
        /// Allows the instantiation of an IppStream, to manually control
        /// streaming operations
        /// </summary>
        /// <returns></returns>
        public iIppStream getIppStream(){
          // Builds a separate connection. It has no packet event forwarding and no certificate
          // settings from this object, and later changes to IPPMajorVersion or IPPMinorVersion do
          // not reach it. The IppConnection itself is returned as the iIppStream.
          IppConnection ippStreamConnection = new IppConnection();
          // An interval of 0 means no timeout, as documented on ConnectionTimeOutInterval.
          ippStreamConnection.TimeOutInterval = 0;
          ippStreamConnection.InputOutputTimeOut = 5000; // 5 seconds
          ippStreamConnection.IPPMajorVersion = IPPMajorVersion;
          ippStreamConnection.IPPMinorVersion = IPPMinorVersion;
          return ippStreamConnection;
        }
    }
}
