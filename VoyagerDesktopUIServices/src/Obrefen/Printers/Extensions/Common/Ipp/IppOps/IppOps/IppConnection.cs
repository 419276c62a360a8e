using System;
using System.Text.RegularExpressions;
using System.Net;
using Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack;
using Obrefen.Printers.Extensions.Common.Utility;
using System.IO;
using System.Security;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// IppConnection implements the IPP Operation client API to the IPP Operation Server. 
    /// Once a client obtains an instance of this object, the Operation Client API of the 
    /// IPP protocol is available from the methods of this class. 
    /// The API includes a Submit Operation method to the server as well as other supporting 
    /// methods for control of the connection.
    /// </summary>
    public class IppConnection : iIppStream
    {
        /// <summary>
        /// Units are whatever HttpCommunication expects; the value is passed through unchanged.
        /// </summary>
        private int connectionOpenTimeOut = 50;
        private int connectionInputOutputTimeOut;
        private int timeOutInterval;

        private CertificateInfo certificateInfo;

        /// <summary> 
        /// IPP status code representing Successful OK. 
        /// </summary>
        private const short SUCCESSFUL_OK = 0x0000;

        /// <summary> 
        /// Status value used before a request has returned a status. 
        /// </summary>
        private const int OUT_OF_RANGE = 0x0600;


        /// <summary> 
        /// Http communication session object 
        /// </summary>
        private HttpCommunication httpCommnSession;


        /// <summary> 
        /// current state of this object 
        /// </summary>
        private ConnectionState currentState;
        int largeFileSizeInMB = 1024;

        /// <summary> 
        /// the Printers url, read from the operation request
        /// </summary>
        private string connectedPrinter;

        /// <summary>
        /// the operation request of the current document stream
        /// </summary>
        private OperationRequest streamOpRequest;

        /// <summary>
        /// A chunk size of 0 from the client means "use the default".
        /// </summary>
        private static readonly int USE_DEFAULT_CHUNK_SIZE = 0;
        private static readonly int STREAMING_DEFAULT_CHUNK_SIZE = 8000;

        private static readonly int DEFAULT_CHUNK_SIZE = 4380;
        private static readonly int FIRST_ELEMENT = 0;

        /// <summary> 
        /// Connection has been closed based on an exception state.
        /// </summary>
        private static readonly int CLOSED_BY_EXCEPTION = -5;

        /// <summary>
        /// ready to start a new request
        /// </summary>
        private static readonly int OPEN_READY = 1;

        /// <summary> 
        /// an internally aborted request, request won't be resumed
        /// </summary>
        private static readonly int OPEN_ABORTED_BY_CLIENT = 2;

        /// <summary>
        /// states describing a busy request
        /// </summary>
        private static readonly int BUSY_BUILD_REQUEST = 100;

        /// <summary>
        /// state that indicates sending a request
        /// </summary>
        private static readonly int BUSY_SEND_REQUEST = 101;

        /// <summary> 
        /// state that indicates the request has been sent and this object is waiting for a response
        /// </summary>
        private static readonly int BUSY_GET_RESPONSE = 102;

        /// <summary> 
        /// closed states; connection is no longer valid
        /// </summary>
        private static readonly int CLOSED_BY_PRINTER = -2;

        /// <summary> 
        /// closed aborted by a client
        /// </summary>
        private static readonly int CLOSED_ABORTED_BY_CLIENT = -3;

        // IPP default port number
        private const int IPP_PORT = 631;

        // allow for events to drive IPP packet received
        internal EventHandler<IppPacketEventArgs> IppPacketReceived;

        /// <summary>
        /// Sent to each session at InitSession; set them before submitting.
        /// </summary>
        public byte IPPMajorVersion { get; set; }
        public byte IPPMinorVersion { get; set; }
        // allow for events to drive IPP packet sent
        internal EventHandler<IppPacketEventArgs> IppPacketSent;

        internal IppConnection()
        {
            this.currentState = new ConnectionState();
        }

        // Properties and initialization

        internal double TimeOutInterval
        {
            set
            {
                // Minutes in, milliseconds stored, truncated. For example 1.5 gives 90,000 and
                // 0.00001 gives 0.
                timeOutInterval = (int)(value * 60 * 1000);
            }
        }

        internal int OpenTimeOut
        {
            set
            {
                connectionOpenTimeOut = value;
            }
        }

        public int InputOutputTimeOut
        {
            set
            {
                connectionInputOutputTimeOut = value;
            }
        }

        /// <summary>
        /// Threshold in whole megabytes, compared with the truncated document size in
        /// CreateSession.
        /// </summary>
        public int LargFileSizeInMB
        {
            set { this.largeFileSizeInMB = value; }
        }

        private bool attemptExceptionRecovery;

        internal string StackVersion
        {
            get { return HttpCommunication.PackageVersion; }
        }

        public ConnectionState getConnectionStatus()
        {
            ConnectionState c = getState();
            return c.copy();
        }


        /// <summary>
        /// Utility method closes the connection to the Operation Request Server.
        /// if a connection is open. It may take up to a minute to complete the 
        /// close because the method sends/waits for a final response from the server.
        /// 
        /// An IppConnection client should always close the connection when it's operations
        /// are completed. Only one request can be in progress between the client and
        /// server and the close method waits for an inprocess request to be completed.
        /// The initial status of this object is closed, which means a close method invocation
        /// will just return.
        /// 
        /// Once closed, a client may open another connection using this object, if a subsequent
        /// operation request is submitted, opening a connection is automatic but it takes time
        /// to complete. The client would further notice a delay from the Operation Server
        /// on first response. 
        /// 
        /// This "first" connection may remain open for lengthy periods of time - until
        /// the client closes it or the server shutsdown. 
        /// 
        /// </summary>
        /// <returns>true, if the operation completed</returns>
        [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        internal bool closeConnection()
        {

            // In the open case, true is returned even if teardown throws, since the state is
            // already closed.
            bool opOK = false;
            if (this.currentState.isOpen())
            { // an open connection; try to close cleanly
                Logging.Log1("closeConnection: Closing open connection");
                this.currentState.closed();
                try
                {
                    opOK = true;
                    if (this.httpCommnSession != null)
                        this.httpCommnSession.teardown();
                }
                catch (Exception ioe)
                {
                    Logging.LogErr(ioe.ToString());
                }
            }
            else
            { // not open now, ensure socket gets closed
                Logging.Log1("closeConnection: Attempting close of non open connection");
                if (httpCommnSession != null)
                    httpCommnSession.CloseSession();
                // A state that is neither open nor closed, such as busy or aborted, returns false
                // after the socket is closed.
                if (this.currentState.isClosed())
                    opOK = true;
                else
                    opOK = false;

                Logging.Log1("closeConnection: Closed is " + opOK.ToString());
            }

            return opOK;
        }

        internal void acceptAllCertificates()
        {
            this.certificateInfo = new CertificateInfo();
        }

        internal void setCertificateAccept(iCertificateAccept certificateAccept)
        {
            this.certificateInfo = new CertificateInfo(certificateAccept);

        }


        [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void setState(ConnectionState newState)
        {
            Logging.Log1("Connection state set to " + newState.getStringValue());
            this.currentState = newState;
        }

        /// <summary>
        /// Synchronized locks this instance, the same lock used by closeConnection, setState and
        /// abortRequest.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        internal ConnectionState getState()
        {
            return this.currentState;
        }

        internal static IppOpsException processException(Exception cause, OperationRequest opRequest)
        {

            // An IppOpsException is returned as the same instance. Any other cause is wrapped as
            // E100 with the request attached.
            if (cause is IppOpsException)
            {
                IppOpsException ioe = (IppOpsException)cause;
                return ioe;
            }
            // create operations exception with cause
            return new IppOpsException("E100 - IppOps top level, refer to the cause exception in this chained exception ", cause, opRequest);
        }
        internal byte[] createByteArray(OperationRequest operationRequest)
        {
            try
            {
                return buildRequestByteArray(operationRequest);

            }
            catch (IppOpsException e)
            {
                // When building throws IppOpsException, the state is closed and the session from
                // InitSession is closed before rethrowing.
                currentState.closed();
                if (httpCommnSession != null)
                    httpCommnSession.CloseSession();
                throw e;
            }

        }

        internal void sendRequest(OperationRequest operationRequest, byte[] requestByteArray)
        {
            Logging.Log1("sendRequest: called");
            try
            {
                // The state gates each step. If abortRequest marked the request while it was being
                // built, the send is skipped here, and getOperationResponse then skips the read
                // and returns null.
                if (currentState.get() == BUSY_BUILD_REQUEST)
                {
                    currentState.set(BUSY_SEND_REQUEST);
                    sendRequestToPrinter(operationRequest, requestByteArray);
                }
                else
                    Logging.Log1("sendRequest: request ignored, state is " + currentState.getStringValue());
            }
            catch (WebException webEx)
            {
                if (webEx.Response != null)
                {
                    Logging.Log1("WebException thrown during sendRequestToPrinter");
                    var stream = webEx.Response.GetResponseStream();
                    var sr = new StreamReader(stream);

                    Logging.Log1(sr.ToString());
                    
                }
                // A WebException is rethrown with the state left at BUSY_SEND_REQUEST and the
                // session not closed.
                throw webEx;
            }
            catch (IOException ioe1)
            {
                Logging.LogErr(ioe1.ToString());
                // A missing document file always closes and throws E205, with no attempt to read a
                // response.
                if (ioe1 is FileNotFoundException)
                {
                    currentState.set(IppConnection.CLOSED_BY_EXCEPTION);
                    if (httpCommnSession != null)
                        httpCommnSession.CloseSession();
                    throw new IppStackException("E205 - Error when sending request to the printer ", ioe1);
                }
                else
                {
                    // If the HTTP response code indicates an IPP error, read the IPP response
                    iOperationResponse ior = null;
                    // An IOException whose message contains "ipp error" means the printer answered
                    // with an IPP status. The response is read from the session and carried in the
                    // IppOpsException thrown below.
                    if (ioe1.Message.Contains("ipp error"))
                    {
                        ResponseReader rr = new ResponseReader();
                        ior = rr.makeOperationResponse(this.httpCommnSession);
                        int statusCode = ior.IppStatusCode;
                        Logging.Log1("sendRequest: request ignored, state is " + currentState.getStringValue());
                    }

                    if (attemptExceptionRecovery)
                    {
                        Logging.Log1("sendRequest: attempting IOException recovery");
                        currentState.set(CLOSED_BY_PRINTER);
                        if (httpCommnSession != null)
                            httpCommnSession.CloseSession();
                    }
                    else
                    {
                        // mark connection as closed and send operation exception
                        currentState.set(IppConnection.CLOSED_BY_EXCEPTION);
                        if (httpCommnSession != null)
                            httpCommnSession.CloseSession();
                    }
                    // check of the HTTP exception was at the IPP level
                    if (ior != null)
                        throw new IppOpsException("E205 - Error when sending request to the printer : ipp_error",
                                                    ioe1, operationRequest, ior);
                    else
                        throw new IppStackException("E205 - Error when sending request to the printer ", ioe1);

                }
            }
            catch (ProtocolViolationException e2)
            {
                Logging.LogErr(e2.ToString());

                // With recovery on, a protocol violation is not thrown. The caller sees
                // CLOSED_BY_PRINTER and resubmits.
                if (attemptExceptionRecovery)
                {
                    Logging.Log1("sendRequest: attempting HttpException recovery");
                    currentState.set(CLOSED_BY_PRINTER);
                    if (httpCommnSession != null)
                        httpCommnSession.CloseSession();
                }
                else
                {
                    // mark connection as closed and send operation exception
                    currentState.set(IppConnection.CLOSED_BY_EXCEPTION);
                    if (httpCommnSession != null)
                        httpCommnSession.CloseSession();
                    throw new IppStackException("E205 - Error when sending request to the printer ", e2);
                }
            }
            catch (SecurityException e3)
            {
                // mark connection as closed and send operation exception
                Logging.LogErr(e3.ToString());
                currentState.set(IppConnection.CLOSED_BY_EXCEPTION);
                if (httpCommnSession != null)
                    httpCommnSession.CloseSession();
                throw new IppStackException("E205 - Error when sending request to the printer ", e3);
            }
        }


        internal iOperationResponse resubmitRequest(OperationRequest operationRequest, string stateMsg, string infoMsg)
        {
            bool noRecovery = true;
            Logging.Log1("Resubmitting request");
            return submitIppOperation(operationRequest, noRecovery);
        }

        internal void submitUsingCallback(OperationRequest operationRequest, HttpCommunication httpCommunicationSession)
        {
            // The client writes the document through this stream before the response is read, so
            // it must finish inside sendDocumentStream.
            iDocumentStreamUser dsu = (iDocumentStreamUser)operationRequest.DocumentStreamUser;
            iDocumentStream ds = new DocumentStream(httpCommunicationSession);
            dsu.sendDocumentStream(ds);
        }

        private iOperationResponse getOperationResponse(OperationRequest operationRequest,
                                                        HttpCommunication httpCommunicationSession)
        {
            iOperationResponse response = null;
            Logging.Log1("getOperationResponse: called");
            try
            {
                // A response is read only right after a send. Success always leaves the connection
                // OPEN_READY.
                if (currentState.get() == BUSY_SEND_REQUEST)
                {
                    currentState.set(BUSY_GET_RESPONSE);
                    Logging.Log1("getOperationResponse: created responseReader");
                    ResponseReader responseReader = new ResponseReader();
                    // Each response gets a new reader, whose packet event is forwarded to this
                    // connection's subscribers.
                    responseReader.IppPacketReceived += IppPktReceived;
                    response = responseReader.makeOperationResponse(httpCommunicationSession);
                    // The interval is only logged here; it takes effect through the session
                    // constructor.
                    if (timeOutInterval != 0)
                    {
                        Logging.Log1("getOperationResponse: timeOutInterval is " + timeOutInterval.ToString());
                    }
                    currentState.set(OPEN_READY);
                }
                else
                    Logging.Log1("getOperationResponse: response not read, state = " + currentState.getStringValue());
            }
            catch (Exception e)
            {
                Logging.LogErr(e.ToString());

                // With recovery on, nothing is thrown and null is returned. CLOSED_BY_PRINTER then
                // makes submitIppOperation resubmit. Otherwise the session closes and the error is
                // thrown through processException.
                if (attemptExceptionRecovery)
                {
                    Logging.LogErr("getOperationResponse attempting exception recovery");
                    currentState.set(CLOSED_BY_PRINTER);
                    if (httpCommnSession != null)
                        httpCommnSession.CloseSession();
                }
                else
                {
                    currentState.set(IppConnection.CLOSED_BY_EXCEPTION);
                    if (httpCommnSession != null)
                        httpCommnSession.CloseSession();
                    IppOpsException ioe = processException(e, operationRequest);
                    throw ioe;
                }
            }

            return response;
        }

        void IppPktReceived(Object sender, IppPacketEventArgs ipea)
        {
            // Without subscribers, a received packet raises nothing.
            if (this.IppPacketReceived != null)
                this.IppPacketReceived(sender, ipea);
        }



        internal iOperationResponse submitIppOperation(OperationRequest operationRequest)
        {
            bool useRecovery = true;
            return submitIppOperation(operationRequest, useRecovery);
        }

        internal iOperationResponse submitIppOperation(OperationRequest operationRequest, bool flag)
        {
            iOperationResponse retVal = null;
            httpCommnSession = InitSession(operationRequest);

            // prepare for next step
            currentState.set(BUSY_BUILD_REQUEST);

            // build the byte array, using IPP byte array rule set
            byte[] requestByteArray = createByteArray(operationRequest);

            // try to open a session
            CreateSession(operationRequest, requestByteArray.Length);
            Logging.Log1("submitIppOperation: opened seesion OK");

            // fire an event
            if (requestByteArray != null && this.IppPacketSent != null)
            {
                this.IppPacketSent(this, new IppPacketEventArgs { PacketBytes = requestByteArray, Message = "Send Packet" });
            }



            // send an ipp operation request to the printer
            sendRequest(operationRequest, requestByteArray);
            Logging.Log1("submitIppOperation: sent request OK");

            // printer disconnected during send request, is it there any more ?
            if (currentState.get() == IppConnection.CLOSED_BY_PRINTER)
            {
                Logging.Log1("submitIppOperation: connection closed during send request");
                return resubmitRequest(operationRequest,
                       "An open session may have been closed by the Printer",
                       "RESUBMITTING THE REQUEST - recovering from a putRequest exception");

            }

            // Using callback, read data and write to httpCommnSession output steam 
            if (operationRequest.ContainsDocumentStreamUser)
                submitUsingCallback(operationRequest, httpCommnSession);

            // read the response from the printer
            retVal = getOperationResponse(operationRequest, httpCommnSession);
            if (currentState.get() == IppConnection.CLOSED_BY_PRINTER)
            {
                return resubmitRequest(operationRequest,
                                       "An open session may have been closed by the Printer",
                                       "RESUBMITTING THE REQUEST, exception caught while reading the response");
            }
            return retVal;
        }

        /// <summary>
        /// Creates the Http communication session object for the received printer url,
        /// one time only connection
        /// </summary>
        /// <param name="operationRequest">the operation request submitted by the client</param>
        /// <exception cref="IppOpsException">thrown if an error occurs
        /// </exception>
        /// <returns>the Http communication session</returns>
        private HttpCommunication InitSession(OperationRequest operationRequest)
        {
            string url = "";
            Uri reqUrl = null;
            HttpCommunication httpCommnSession = null;
            iCredentialsSource credentialSource = new UserLogon();

            // get the printer's URL
            iAttributeGroup opAttrGroup = operationRequest.OperationAttrGroup;
            // printer-uri wins over job-uri. Only the first value of the attribute is used, and it
            // must be a string value.
            if (opAttrGroup.containsAttribute("printer-uri"))
            {
                iAttribute printerUriAttribute = opAttrGroup.getAttribute("printer-uri");
                iValueElement ve = printerUriAttribute.AttributeValue.getValueElement(IppConnection.FIRST_ELEMENT);
                url = ((iStringValue)ve).Value;
            }
            else if (opAttrGroup.containsAttribute("job-uri"))
            {
                // get the job id
                iAttribute jobUriAttribute = opAttrGroup.getAttribute("job-uri");
                iValueElement ve = jobUriAttribute.AttributeValue.getValueElement(IppConnection.FIRST_ELEMENT);
                url = ((iStringValue)ve).Value;

                int pos = url.LastIndexOf("/");
                url = url.Substring(0, pos); // remove the jobId
            }
            else
            {
                throw new IppOpsException("E209 - Operation Request does not contain either a printer-URI or job-URI attribute ");
            }

            Logging.Log1("createSession: URL is " + url);

            // build a URI from the Printer's URL
            try
            {
                Regex regex = new Regex("(?<![^/]/[^/]*):\\d+");
                // check if port number is encoded in uri, if no, 
                // let SetPort apply the default port to the uri
                if (regex.IsMatch(url))
                {
                    reqUrl = new Uri(url);
                }
                else
                {
                    reqUrl = new Uri(url);
                    reqUrl = reqUrl.SetPort(0);
                }
            }
            catch (Exception e)
            {
                Logging.LogErr(e.ToString());
                throw new IppOpsException("E104 - Exception caught when creating the URL object ", e);
            }

            Logging.Log1("createSession: connect timeout " + 
                                        this.connectionOpenTimeOut.ToString() + 
                                        ", io timeout " + connectionInputOutputTimeOut.ToString());

            // build the Http Session Communication object
            if(certificateInfo==null)
            httpCommnSession = new HttpCommunication(reqUrl, null, null, credentialSource,
                                                     timeOutInterval,connectionOpenTimeOut,
                                                     connectionInputOutputTimeOut);
            else //Secure send API
                httpCommnSession = new HttpCommunication(reqUrl, null, null, credentialSource,
                                                     timeOutInterval, connectionOpenTimeOut,
                                                     connectionInputOutputTimeOut, certificateInfo);

            


            // connectedPrinter is kept for the E200 message if opening the session fails.
            connectedPrinter = url;
            // IPP version bytes are copied into each new session, so changes take effect on the
            // next submit.
            httpCommnSession.IPPMajorVersion = this.IPPMajorVersion;
            httpCommnSession.IPPMinorVersion = this.IPPMinorVersion; 
            return httpCommnSession;
        }

        private void CreateSession(OperationRequest operationRequest, int requestByteArrayLength)
        {
            try
            {
                if (operationRequest.StreamingIsOff)
                {
                    // Unchunked length is request bytes + document + job ticket. For example 250 +
                    // 2,000,000 + 300 gives 2,000,550.
                    long fileLength = requestByteArrayLength;
                    long fileSizeInMB = 0;
                    if (operationRequest.DocContent != null &&
                        !string.IsNullOrWhiteSpace(operationRequest.DocContent))
                    {
                        FileInfo finfo = new FileInfo(operationRequest.DocContent);
                        fileLength += finfo.Length;
                        // Whole megabytes by integer division, counting the document only. For
                        // example 1,073,741,823 bytes gives 1023 and 1,073,741,824 gives 1024, so
                        // with the default threshold of 1024 only the second opens as a large
                        // print-job.
                        fileSizeInMB = finfo.Length / 1024 / 1024;
                        // The ticket adds to the length only if its file exists. A missing
                        // document file makes FileInfo.Length throw, and that ends as E200.
                        if (operationRequest.JobTicket != null &&
                            !string.IsNullOrWhiteSpace(operationRequest.JobTicket) &&
                            File.Exists(operationRequest.JobTicket))
                        {
                            finfo = new FileInfo(operationRequest.JobTicket);
                            fileLength += finfo.Length;
                        }
                    }

                    if (operationRequest.OperationName == Operation.PRINT_JOB_NAME && 
                        fileSizeInMB >= largeFileSizeInMB)
                        httpCommnSession.OpenSession(true, fileLength);
                    else
                        httpCommnSession.OpenSession(fileLength);
                }
                else //open session with chunking
                {
                    httpCommnSession.OpenSession();
                }
            }
            catch (Exception e)
            {
                Logging.LogErr(e.ToString());
                currentState.set(IppConnection.CLOSED_BY_EXCEPTION);
                if (httpCommnSession != null)
                    httpCommnSession.CloseSession();
                // The URL is kept for the message before connectedPrinter is cleared.
                string failedPrinter = connectedPrinter;
                connectedPrinter = "";
                throw new IppOpsException("E200 - Unable to open a Session with the printer " + failedPrinter, e);
            }
        }

        private void sendRequestToPrinter(OperationRequest operationRequest, byte[] requestByteArray)
        {
            int statusCode;

            // only print-job (2) and send-document (6) may carry document content
            if (operationRequest.OperationID == 2 ||
                operationRequest.OperationID == 6)
            {
                string docFileName;
                iProgressObserverSupport clientObserver;
                if (operationRequest.StreamingIsOff)
                {
                    docFileName = operationRequest.DocContent;

                    // no document content to send, send the request alone
                    if (docFileName == null || docFileName.Equals(""))
                    {
                        statusCode = httpCommnSession.SendHttpWebRequest(requestByteArray);
                        return;

                    }
                    else
                    {
                        // no progress observer object, send the request with the document file

                        if (operationRequest.ProgressObserverSupport == null)
                        {
                            // A non-null JobTicket is sent ahead of the document in the same
                            // request.
                            if (operationRequest.JobTicket == null)
                            {
                                statusCode = httpCommnSession.SendHttpWebRequest(
                                                    requestByteArray, docFileName, false, false, DEFAULT_CHUNK_SIZE);
                                return;
                            }
                            else
                            {
                                statusCode = httpCommnSession.SendHttpWebRequest(requestByteArray,
                                        operationRequest.JobTicket, docFileName,
                                        false, false, DEFAULT_CHUNK_SIZE);
                                return;
                            }
                        }
                        else
                        {
                            // with progress observer, use client's
                            // observer object to perform progress notification
                            clientObserver = (iProgressObserverSupport)operationRequest.ProgressObserverSupport;
                            statusCode = putRequestWithObserver(requestByteArray, docFileName, clientObserver);
                            return;
                        }
                    }
                }
                else
                {
                    // chunking case...

                    int chunkSize = DEFAULT_CHUNK_SIZE;
                    // Chunk sizes: single-threaded streaming uses StreamChunkSize, or 8000 when it
                    // is 0. A document stream user uses its ChunkSize, or 4380 when it is 0.
                    // Unchunked file sends always use 4380.
                    if (operationRequest.SingleThreadedStreamingOn)
                    {
                        chunkSize = operationRequest.StreamChunkSize;
                        if (chunkSize == USE_DEFAULT_CHUNK_SIZE)
                            chunkSize = STREAMING_DEFAULT_CHUNK_SIZE;
                    }
                    else
                    {
                        // document stream user case
                        iDocumentStreamUser dsu =
                                (iDocumentStreamUser)operationRequest.DocumentStreamUser;
                        chunkSize = dsu.ChunkSize;
                        if (chunkSize == USE_DEFAULT_CHUNK_SIZE)
                            chunkSize = DEFAULT_CHUNK_SIZE;
                    }
                    statusCode = httpCommnSession.SendHttpWebRequest(requestByteArray, chunkSize, true);
                    return;
                }

            }
            else
            {
                // any other operation
                statusCode = httpCommnSession.SendHttpWebRequest(requestByteArray);
                return;
            }
        }



        private int putRequestWithObserver(byte[] requestByteArray, string docFileName, iProgressObserverSupport clientObserver)
        {
            // Recovery is switched off for an observed send, so a later failure in sendRequest
            // closes and throws instead of resubmitting. The field stays false after this call.
            attemptExceptionRecovery = false;
            int sessionStatus = OUT_OF_RANGE;

            // determine size of data to be sent
            long length = 0;
            try
            {
                FileInfo finfo = new FileInfo(docFileName);
                // The observer is told file bytes + request bytes. For example a 10,000 byte file
                // and a 250 byte request give 10,250.
                length = finfo.Length + requestByteArray.Length;
            }
            catch (NullReferenceException e)
            {
                Logging.LogErr(e.ToString());
                length = requestByteArray.Length;
            }

            // progress notifier is represented by an inner interface of the server
            iProgressObserver observerProxy = clientObserver.getProgressObserver(length);


            // invoke putRequest "normally" but give it the notification proxy
            httpCommnSession.setProgressObserver(observerProxy);
            try
            {
                sessionStatus = httpCommnSession.SendHttpWebRequest(requestByteArray, docFileName, false, false, DEFAULT_CHUNK_SIZE);
            }
            catch (IOException ioe)
            {
                // Every failure reports done(false) to the observer before rethrowing.
                clientObserver.done(false);    // notify the client application
                throw ioe;
            }
            catch (WebException re)
            {
                clientObserver.done(false);    // notify the client application
                throw re;
            }
            catch (Exception e)
            {
                clientObserver.done(false);
                throw e;
            }

            // done(true) is reported only for status 0. OUT_OF_RANGE stays the value until a send
            // returns.
            if (sessionStatus == SUCCESSFUL_OK)
                clientObserver.done(true);
            else
                clientObserver.done(false);
            return sessionStatus;
        }

        [System.Runtime.CompilerServices.MethodImpl(
               System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        internal bool abortRequest()
        {
            Logging.Log1("abortRequest: called");

            // not busy not gonna abort
            if (currentState.isOpen() || currentState.isClosed())
                return false;


            bool retVal;
            // abort is initiated by client, state may or may not be busy
            if (currentState.get() == IppConnection.BUSY_SEND_REQUEST)
            {
                // request will be aborted, break the connection
                try
                {
                    if (httpCommnSession != null)
                        httpCommnSession.teardown();
                    currentState.set(CLOSED_ABORTED_BY_CLIENT);
                    retVal = true;
                }
                catch (Exception e)
                {
                    Logging.LogErr(e.ToString());
                    currentState.set(CLOSED_ABORTED_BY_CLIENT);
                    if (httpCommnSession != null)
                        httpCommnSession.CloseSession();
                    retVal = false;
                }
            }
            else
            {
                // Outside the send step the request is only marked. The state checks in
                // sendRequest and getOperationResponse then skip their step.
                currentState.set(OPEN_ABORTED_BY_CLIENT);
                return true;
            }
            return retVal;
        }

        internal bool requestHasBeenAborted()
        {
            int state = currentState.get();
            // Both the open and the closed abort marks count as aborted.
            if (state == OPEN_ABORTED_BY_CLIENT || state == CLOSED_ABORTED_BY_CLIENT)
                return true;
            return false;
        }


        private Byte[] buildRequestByteArray(OperationRequest operationRequest)
        {
            Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack.IppRequestWriter irw = null;
            iAttribute attribute = null;
            RequestWriter requestWriter = null;
            Byte[] ba = null;
            short opID = operationRequest.OperationID;

            try
            {
                // The writer is handed httpCommnSession, so InitSession must run before the
                // request bytes are built. This is why submitIppOperation and getIppStream create
                // the session first.
                irw = new Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack.IppRequestWriter(opID, httpCommnSession);
                requestWriter = new RequestWriter(irw);

                // get the Operation attributes first
                iAttributeGroup attrGroup = operationRequest.OperationAttrGroup;
                // Tag 1 opens the operation attributes group; tag 2 below opens the job template
                // group.
                requestWriter.writeDelimiterTag(1);

                // append the two required to begin the Request: charset and natural language
                attribute = attrGroup.getAttribute(0);
                requestWriter.writeAttribute(attribute);

                attribute = attrGroup.getAttribute(1);
                requestWriter.writeAttribute(attribute);

                // append the printer uri or the job uri depending on the operation
                if (attrGroup.containsAttribute("printer-uri"))
                {
                    attribute = attrGroup.getAttribute("printer-uri");
                    requestWriter.writeAttribute(attribute);

                    if (attrGroup.containsAttribute("job-id"))
                    {
                        attribute = attrGroup.getAttribute("job-id");
                        requestWriter.writeAttribute(attribute);
                    }
                }
                else
                {
                    attribute = attrGroup.getAttribute("job-uri");
                    requestWriter.writeAttribute(attribute);
                }

                // now all required are done, write optional ones
                // have to avoid writing a duplicate
                int lastIndex = attrGroup.indexOf(attribute) + 1;
                for (int i = lastIndex; i < attrGroup.size(); i++)
                {
                    attribute = attrGroup.getAttribute(i);
                    requestWriter.writeAttribute(attribute);
                }

                // add the job template attributes
                iAttributeGroup jobTemplateAttrGroup = operationRequest.JobTemplateAttrGroup;
                if (jobTemplateAttrGroup != null)
                {
                    requestWriter.writeDelimiterTag(2);
                    for (int i = 0; i < jobTemplateAttrGroup.size(); i++)
                    {
                        attribute = jobTemplateAttrGroup.getAttribute(i);
                        requestWriter.writeAttribute(attribute);
                    }
                }

                iAttrGroupSet subscTemplateAttrGroupSet = operationRequest.SubscriptionTemplateAttrGroup;
                iAttributeGroup subscTemplateAttributeGroup = null;
                if (subscTemplateAttrGroupSet != null)
                {
                    for (int i = 0; i < subscTemplateAttrGroupSet.size(); i++)
                    {
                        subscTemplateAttributeGroup = subscTemplateAttrGroupSet.getAttrGroup(i);
                        requestWriter.writeDelimiterTag(6);
                        for (int j = 0; j < subscTemplateAttributeGroup.size(); j++)
                        {
                            attribute = subscTemplateAttributeGroup.getAttribute(j);
                            requestWriter.writeAttribute(attribute);
                        }
                    }
                }

                iAttrGroupSet eventNotificationGroupSet = operationRequest.EventNotificationAttrGroup;
                iAttributeGroup eventNotificationAttributeGroup = null;
                if (eventNotificationGroupSet != null)
                {
                    for (int i = 0; i < eventNotificationGroupSet.size(); i++)
                    {
                        eventNotificationAttributeGroup = eventNotificationGroupSet.getAttrGroup(i);
                        requestWriter.writeDelimiterTag(6);
                        for (int j = 0; j < eventNotificationAttributeGroup.size(); j++)
                        {
                            attribute = eventNotificationAttributeGroup.getAttribute(j);
                            requestWriter.writeAttribute(attribute);
                        }
                    }
                }

                // The request is terminated before its bytes are taken, so no group can be added
                // after this call.
                irw.terminateRequest();
                ba = irw.getRequest();
            }
            catch (Exception e)
            {
                Logging.LogErr(e.ToString());
                throw new IppCommunicationException("E203 - Unable to create a byte array from the Operation Request ", e);
            }

            return ba; // return the request byte array
        }

        /// <summary>
        /// Same steps as submitIppOperation up to the send, with no response read. The state stays
        /// BUSY_SEND_REQUEST, so close() can read the response after the client writes.
        /// </summary>
        internal iIppStream getIppStream(OperationRequest operationRequest)
        {
            httpCommnSession = InitSession(operationRequest);

            // prepare for next step
            currentState.set(BUSY_BUILD_REQUEST);

            // build the byte array, using IPP byte array rule set
            byte[] requestByteArray = createByteArray(operationRequest);

            // try to open a session
            CreateSession(operationRequest, requestByteArray.Length);

            // send an ipp operation request to the printer
            sendRequest(operationRequest, requestByteArray);

            // this instance is returned to the client
            this.streamOpRequest = operationRequest;
            return this;
        }
        public void write(byte[] b, int offset, int len)
        {
            try
            {
                // Writing is refused unless the session's request stream can accept bytes. Any
                // failure, including no session, surfaces as E210.
                if (httpCommnSession.IsInputStreamCanWrite())
                {
                    // send the bytes
                    httpCommnSession.WriteRequestStream(b, offset, len);
                }
                else
                    throw new Exception("Stream not available to write");
            }
            catch (Exception e)
            {
                Logging.LogErr(e.ToString());
                throw new IppCommunicationException("E210 - Exception caught writing to Document Stream ", e);
            }
        }

        public iOperationResponse close()
        {
            iOperationResponse retVal = null;
            try
            {
                // close the input stream
                if (httpCommnSession != null)
                    httpCommnSession.closeInputStream();

                // for document-streaming get the response here
                retVal = getOperationResponse(this.streamOpRequest, httpCommnSession);
            }
            catch (IOException e)
            {
                Logging.LogErr(e.ToString());
                throw new IppCommunicationException("E211 - Exception caught closing Document Stream ", e);

            }
            finally
            {
                // The stored request is cleared even on failure, so a second close passes null to
                // getOperationResponse.
                this.streamOpRequest = null;
            }

            return retVal;
        }
    }
}
