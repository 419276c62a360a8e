#region Using Directives

using System;
using System.Collections;
using System.Net;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using System.Net.Sockets;
using System.Net.Security;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

using Obrefen.Printers.Extensions.Common.Utility;
#endregion

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
    /// <summary> Provides the <CODE>HttpCommunication</CODE> Class for the <CODE>IppPackage</CODE> to the printer.
    ///		Provides methods functionality to establish a valid <CODE>HTTP</CODE> connection to the <CODE>
    ///		destination</CODE> printer and exchange ipp packages.
    /// </summary>
    public class HttpCommunication
    {
        private const bool DEBUG = false;
        private const string CODE_VERSION = "1.1.2k";

        private const int HTTP_MAJOR_VER = 1;
        private const int HTTP_MINOR_VER = 1;
        private const int POLL_TIME = 100;

        private const int SOCKET_OPEN_POLL_TIME = 1;
        private const int IPP_PORT = 631;
        private const int HTTPS_PORT = 443;

        // HTTP request fields
        private const string METHOD = "POST";
        private const string ACCEPT = "application/ipp";
        private const string USER_AGENT = "Obrefen Client";
        private const string CONTENT_TYPE = "application/ipp";
        private const bool KEEP_ALIVE = true;

        private const string HEADER1 = "Cache-Control: no-cache";
        private const string HEADER2 = "Pragma: no-cache";

        // HTTP Connection objects
        private HttpWebRequest _httpWebRequest = null;
        private HttpWebResponse _httpWebResponse = null;
        internal Stream _requestStream = null;
        private volatile String _peerName = null;

        private Version httpVersion = new Version(HTTP_MAJOR_VER, HTTP_MINOR_VER);
       
        private bool _chunking = false;

        private short IPP_status = 0;
	    private const bool PERFORMANCE = false;
        private static int _requestID = 0;
        private string _filename = null;

        // OPERATION PARAMETERS
        private string jt = null;
        private short operation = -1;
        private System.Uri _jobURI = null;
        private int _chunkSize = 4096;

        // 	INIT PARAMETERS
         private int _connectionTimedOutInterval = 0;
         private int _so_timeout = 0;
         private int _io_timeout = 0;
	

         private int _port = -1;
         private System.Uri _url = null;
	
        private string _proxyHost = null;
        private string _proxyPort = null;

        private bool aborted = false;
	    private long progress = 0;

        private bool teardown_flag = false;
	    private iProgressObserver obs = null;
    
        // SECURITY VARIABLES
        private iCredentialsSource _logon = null;
        private Authenticate _auth = null;
        private volatile iCertificateValidation _callback;        
        
        internal System.Uri URL
        {
            get { return _url; }
        }

        internal bool Chunking
        {
            get { return _chunking; }
        }

        internal short Status
        {
            set { IPP_status = value; }
        }

        protected internal short Operation
        {
            set { operation = value; }
        }

        protected internal System.Uri JobURI
        {
           set { _jobURI = value; }
        }

        // IPP protocol version
        public byte IPPMajorVersion { get; set; }
        public byte IPPMinorVersion { get; set; }

        #region New logic for backlog TFS 9695

        protected AuthInfo authInfo;

        #endregion

        public String ProxyHost
        {
            get { return _proxyHost; }
        }
        public String ProxyPort
        {
            get { return _proxyPort; }
        }

        public iCredentialsSource CredentialSource
        {
            set { _logon = value; }
            get { return _logon; }
        }

        public int SO_Timeout
        {
            get { return _so_timeout; }
        }

        public int IO_Timeout
        {
            get { return _io_timeout; }
        }

        public iCertificateValidation CertificateValidation
        {
            set 
            { _callback = value; }
            get { return _callback; }
        }
	    
        public HttpCommunication(System.Uri uri, string proxyHost, string proxyPort, iCredentialsSource credentialSource,
                                 int con_timeout, int so_timedout, int io_timeout)
        {
            _url = uri;
            _port = uri.Port;
            _callback = null;

            // Port 0 means the caller gave no usable port; HTTPS falls back to 443 and every other
            // scheme to the IPP port 631.
            if (_url.Scheme.Equals(System.Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase))
            {
                if (uri.Port == 0)
                {
                    _port = HTTPS_PORT;
                    _url = UriExtensions.SetPort(_url, _port);
                }
                 
            }
            else if (uri.Port == 0)
            {
                _port = IPP_PORT;
                _url = UriExtensions.SetPort(_url, _port); ;
            }

            // This constructor always drops the proxy arguments, so requests built from it go
            // direct with no proxy.
            _proxyHost = null;
            _proxyPort = null;

            _logon = credentialSource;
            // Zero or negative connect and IO timeouts become -1, which HttpWebRequest treats as
            // infinite.
            _connectionTimedOutInterval = (0 >= con_timeout) ? -1 : con_timeout;
            // A socket timeout of zero or less becomes SOCKET_OPEN_POLL_TIME (1), which gives a
            // poll budget of 10 ticks in OpenSession.
            _so_timeout = (0 >= so_timedout) ? SOCKET_OPEN_POLL_TIME : so_timedout ;
            _io_timeout = (0 >= io_timeout) ? -1 : io_timeout;

            // Sets the process-wide callback; each request built by this instance also carries
            // its own callback, which takes precedence for that request.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
            
            IPP_status = 0;
            _peerName = uri.Host;
        }

        public HttpCommunication(System.Uri uri, string proxyHost, string proxyPort, iCredentialsSource credentialSource, int con_timeout, int so_timedout, int io_timeout, iCertificateValidation callback)
        {
            _url = uri;
            _port = uri.Port;
            _callback = callback;

            if (_url.Scheme.Equals(System.Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase))
            {
                if (uri.Port == 0)
                {
                    _port = HTTPS_PORT;
                    _url = UriExtensions.SetPort(_url, _port);
                }
            }
            else if (uri.Port == 0)
            {
                _port = IPP_PORT;
                _url = UriExtensions.SetPort(_url, _port); ;
            }

            _proxyHost = proxyHost;
            _proxyPort = proxyPort;

            _logon = credentialSource;
            _connectionTimedOutInterval = (0 >= con_timeout) ? -1 : con_timeout;
            _so_timeout = (0 >= so_timedout) ? SOCKET_OPEN_POLL_TIME : so_timedout;
            _io_timeout = (0 >= io_timeout) ? -1 : io_timeout;

            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);

            IPP_status = 0;
            _peerName = uri.Host;
        }

        /// <summary> This method is used to initialize the http web request.
        /// 	It initializes the <CODE>httpWebRequest</CODE> with default
        /// 	parameters which are defined as constants above.
        /// </summary>
        private void CreateWebRequest(bool chunking, long contentLength)
        {
            _httpWebRequest = (HttpWebRequest) HttpWebRequest.Create(_url);
            _httpWebRequest.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);

            if (_proxyHost != null)
            {
                if (_proxyPort == null)
                {
                    _httpWebRequest.Proxy = new WebProxy(_proxyHost);
                }
                else
                {
                    _httpWebRequest.Proxy = new WebProxy(_proxyHost, Convert.ToInt32(_proxyPort));
                }
            }
            else
            {
                _httpWebRequest.Proxy = null;
            }

            _httpWebRequest.ProtocolVersion = httpVersion;
            _httpWebRequest.Method = METHOD;

            _chunking = chunking;
            _httpWebRequest.SendChunked = _chunking;

            _httpWebRequest.Accept = ACCEPT;
            _httpWebRequest.UserAgent = USER_AGENT;
            
            _httpWebRequest.Headers.Add(HEADER1);
            _httpWebRequest.Headers.Add(HEADER2);
            _httpWebRequest.ContentType = CONTENT_TYPE;
            _httpWebRequest.KeepAlive = KEEP_ALIVE;
            _httpWebRequest.Timeout = _connectionTimedOutInterval;

            //for reading/writing, here default -1 infinite timeout
            _httpWebRequest.ReadWriteTimeout = _io_timeout;

            // Credentials go in only when both user name and password are non-empty;
            // PreAuthenticate lets later requests send Basic without waiting for a 401 first.
            if (_logon != null && !string.IsNullOrEmpty(_logon.Username) && !string.IsNullOrEmpty(_logon.Password))
            {
                var myCred = new CredentialCache
                {
                    {new Uri(_url.Scheme + "://" + _url.Host + ":" + _url.Port), "Basic",
                     new NetworkCredential(_logon.Username, _logon.Password)}
                };
                _httpWebRequest.Credentials = myCred;
                _httpWebRequest.PreAuthenticate = true;                

            }

            //set this condition after any authentication stuff, if set before causes error (Sending -1 contentLength, http doesn't allowing)
            if (_chunking)
            {
                // Turning off buffering makes each Write go straight to the wire instead of being
                // held to work out a length.
                _httpWebRequest.AllowWriteStreamBuffering = false; // sends it in chunks
            }
            else 
            {
                // The byte count written later must equal contentLength exactly, or HttpWebRequest
                // throws when the stream is closed.
                _httpWebRequest.ContentLength = contentLength;
            }
        }

        /// <summary> This method is used to terminate an already open connection.
        ///		It closes/shuts-down the <CODE>httpWebRequest</CODE>, <CODE>httpWebResponse</CODE> and the <CODE>
        ///		requestStream</CODE>. 
        /// </summary>
        public void CloseSession()
        {
            try
            {
                if (_httpWebRequest != null)
                {
                    _httpWebRequest.Abort();
                }
                if (_httpWebResponse != null)
                {
                    _httpWebResponse.Close();
                }
                if (_requestStream != null)
                {
                    _requestStream.Close();
                }
                _httpWebRequest = null;
                _httpWebResponse = null;
                _requestStream = null;
            }
            catch (Exception )
            {
                Logging.Log1("Exception closing the session.");
            }
        }

        /// <summary> Opens a session and sends Chunked requests.
        /// </summary>
        public void OpenSession ()
        {
            // The no-argument overload always streams chunked with an unknown length.
            _chunking = true;
            OpenSession(_chunking, -1);
        }

        public void OpenSession(long contentLenth)
        {
            OpenSession(false, contentLenth);
        }
        
        /// <summary> Open the session to perform the communication with given uri, this method can send Chunked encoding
        /// or non chunked requests with the given content length.
        /// </summary>
        /// <param name="chunked">if <code>false</code> it will send non chunked requests with the given content length
        /// and if set <code>true</code> this will send Chunked requests
        /// </param>
        public void OpenSession(bool chunked, long contentLength)
        {
            CreateWebRequest(chunked, contentLength);
            bool isConnected = false;
            bool isError = false;

            // Poll budget in ticks of POLL_TIME (100 ms); so_timeout of 5 gives 50 ticks, about 5
            // seconds, plus one extra tick because the check is strictly greater than.
            int openTimeout = _so_timeout*10;
            int sessionTryOpenCount = 0;
            
            Exception exception = null;

            //using thread to support the timeout interval                 
            var _thread = new Thread(() =>
            {
                try
                {
                    _requestStream = _httpWebRequest.GetRequestStream();
                    isError = false;
                    isConnected = true;
                   
                }
                catch (ThreadInterruptedException ex)
                {
                    Logging.LogErr("Could not getRequest (timed out or interrupted): Req" + ex.Message);
                    exception = ex;

                    isError = true;
                    isConnected = false;
                }
                catch (WebException ex)
                {
                    Logging.LogErr("Could not getResponse " + ex.Message + ":" + ex.Status.ToString());
                    exception = ex;

                    isError = true;
                    isConnected = false;
                }
                catch (Exception ex)
                {
                    Logging.LogErr("Could not getResponse " + ex.Message);
                    exception = ex;

                    isError = true;
                    isConnected = false;
                }
            }) {IsBackground = false}; //this thread should not be closed when parent thread close
 
            _thread.Start();
            // Exits only by connecting, by rethrowing the worker's exception, or by throwing
            // TimeoutException once the budget is spent.
            while (true)
            {
                if (isConnected)
                {
                    break;
                }

                if (isError)
                {
                    throw exception;
                }
                if (sessionTryOpenCount > openTimeout)
                {
                    if (_thread != null && _thread.IsAlive)
                    {
                        // Interrupt only reaches the worker if it is blocked in a wait, sleep or
                        // join; the join is capped at one second so this method still throws.
                        _thread.Interrupt();
                        _thread.Join(1000);

                    }
                    Logging.Log1("TimeoutException: Failed to establish connection to printer: " + _url);
                    Logging.Log1(
                        string.Format("SessionTryOpenCount: {0}, SessionOpenTimedOut: {1}", sessionTryOpenCount,
                            openTimeout));
                    throw new TimeoutException("Failed to establish connection to printer: " + _url);
                }
                else if (_callback != null)
                {
                    if (!_callback.isWaitingForUser())
                    {
                        sessionTryOpenCount++;
                    }
                }
                else
                {
                    sessionTryOpenCount++;
                }

                Thread.Sleep(POLL_TIME);
            }
        }


        /// <summary> This method is used to send an Http request with the Ipp request message in the
        /// 	request stream. The request stream is flushed and it sends an http request. If it
        /// 	 does not receive an Ok message from ipp it returns with the IPP status.
        /// </summary>
        /// <param name="requestByteArray">the byte representation of the Ipp reuqest that has to be
        /// 	 sent</param>
        /// 
        /// <returns> the ipp status after the HttpRequest has been sent.
        /// </returns>
        public short SendHttpWebRequest(byte[] requestByteArray)
        {
            IPP_status = 0;
            // Resets the chunking flag, but the request was already built by OpenSession, so
            // SendChunked is not changed here.
            _chunking = false;

            WriteRequestStream(requestByteArray, 0, requestByteArray.Length);
            FlushRequestStream();
            CloseRequestStream();
            Logging.Log1("IPP request written of length: {{{0}}}", requestByteArray.Length);
            SendHttpWebRequest();

            return IPP_status;
        }

        public short SendHttpWebRequest(byte[] requestByteArray, int chunkSize, bool streamingOn)
        {
            IPP_status = 0;
            _chunkSize = chunkSize;

            WriteRequestStream(requestByteArray, 0, requestByteArray.Length);            
            

            FlushRequestStream();

            // With streaming on, the stream stays open for more WriteRequestStream calls, and
            // closeInputStream finishes the request later.
            if (!streamingOn)
            {
                CloseRequestStream();
                Logging.Log1("IPP request written of length: {{{0}}}", requestByteArray.Length);
                SendHttpWebRequest();
            }
            return IPP_status;
        }

        public short SendHttpWebRequest(byte[] requestByteArray, string file, bool uri, bool chunking, int chunkSize)
        {
            return SendHttpWebRequest(requestByteArray, null, file, uri, chunking, chunkSize);
        }

        /// <summary>
        /// jobTicket, file - can be a URI or Local Paths
        /// Since we might be sending print ready docs from the file system directly, no file access can occur on URIs!!        
        /// </summary>
        /// <param name="requestByteArray"></param>
        /// <param name="jobTicket"></param>
        /// <param name="file"></param>
        /// <param name="uri"></param>
        /// <param name="chunking"></param>
        /// <param name="chunkSize"></param>
        /// <returns></returns>        
        public short SendHttpWebRequest(byte[] requestByteArray, string jobTicket, string file, bool uri, bool chunking, int chunkSize)
        {
            IPP_status = 0;
            // For local paths this checks that the file exists; for a URI it only checks that the
            // string parses.
            if (!setFileName(file, uri))
            {
                throw new FileNotFoundException(file);
            }

            jt = jobTicket;
            _chunking = chunking;
            _chunkSize = chunkSize;

            WriteRequestStream(requestByteArray, 0, requestByteArray.Length);
            FlushRequestStream();

            /* copies the given file to the destination stream */
            if (jobTicket != null && File.Exists(jobTicket))
            {
                FileStream fs = null;
                try
                {
                    fs = new FileStream(jobTicket, FileMode.Open, FileAccess.Read);
                    WriteRequestStream(fs);
                }
                catch (IOException ex)
                {
                    if (fs != null)
                    {
                        fs.Close();
                    }

                    // aborted is set by isAbortFromServer inside the write loop; _httpWebResponse
                    // is read here with no null check.
                    if (aborted)
                    {
                        // Abort occured from Server, Check the status
                        IPP_status = (short) _httpWebResponse.StatusCode;
                    }
                    throw ex;
                }
                catch (Exception ex1)
                {
                    if (fs != null)
                    {
                        fs.Close();
                    }
                    throw ex1;
                }

                if (fs != null)
                {
                    fs.Close();
                }
            }

            FlushRequestStream();

            /* copies the given file to the destination stream */
            FileStream fs1 = null;
            try
            {
                // The document is always opened as a local file, even when uri is true.
                fs1 = new FileStream(file, FileMode.Open, FileAccess.Read);
                WriteRequestStream(fs1);
            }
            catch (IOException ex2)
            {
                if (fs1 != null)
                {
                    fs1.Close();
                }

                if (aborted)
                {
                    //Abort occured from Server, Check the status
                    IPP_status = (short) _httpWebResponse.StatusCode;
                }
                throw ex2;
            }
            catch (Exception ex3)
            {
                if (fs1 != null)
                {
                    fs1.Close();
                }
                throw ex3;
            }

            if (fs1 != null)
            {
                fs1.Close();
            }

            FlushRequestStream();
            CloseRequestStream();

            SendHttpWebRequest();

            return IPP_status;
        }

        /// <summary> This method is used to send the http request and get the response.
        /// 	On an authentication challenge it answers with the credentials and requests the response again.
        /// </summary>
        public void SendHttpWebRequest()
        {
            try
            {
                _httpWebResponse =  (HttpWebResponse)_httpWebRequest.GetResponse();
            }
            catch (WebException ex)
            {
                Logging.LogErr(ex.ToString());
                // Anything other than a 401 carrying a response is logged and rethrown unchanged.
                if (ex.Response == null || ((HttpWebResponse)ex.Response).StatusCode != HttpStatusCode.Unauthorized)
                {
                    if (ex.Response != null)
                    {
                        Stream inputStream = ex.Response.GetResponseStream();
                        var reader = new StreamReader(inputStream);
                        Logging.Log1(reader.ToString());
                    }
                    throw ex;
                }

                Logging.Log1("WebException-unathorized");
                String authChallenge = ex.Response.Headers[HttpResponseHeader.WwwAuthenticate];

                Logging.Log1(authChallenge ?? string.Empty);
                // A 401 with an empty or missing WWW-Authenticate header is rethrown; a non-empty
                // one leads to one retry with credentials.
                if (authChallenge != null && !string.IsNullOrEmpty(authChallenge.Trim()))
                {
                    authInfo = parseAuthInfo(authChallenge, ex.Response.ResponseUri.Scheme);
                    // Always false, so the Digest branch never runs and _auth is only set to
                    // BasicAuth.
                    bool enableDigestAccess = false;
                    // When no usable credentials exist, the 401 is rethrown to the caller.
                    if (_logon != null &&
                        (!string.IsNullOrEmpty(_logon.Username) && !string.IsNullOrEmpty(_logon.Password)) &&
                        authInfo != null && !String.IsNullOrEmpty(authInfo.AuthType))
                    {
                        Logging.Log1(authInfo.ToString());

                        if (authInfo.AuthType.Equals("Basic"))
                        {
                            _auth = new BasicAuth(_logon);
                        }
                        else if (authInfo.AuthType.Equals("Digest") & enableDigestAccess)
                        {
                            _auth = new DigestAuth(_logon);
                        }
                        // If the scheme is not Basic, _auth may still be null here; parseAuthInfo
                        // already throws for anything except Basic.
                        if (_auth.isCancelled())
                        {
                            //honoring existing behaviour
                            throw new WebException("HTTP 401 - not authenticated");
                        }
                        _httpWebRequest.Headers.Add(_auth.getCredentials(authInfo));
                        // A second GetResponse on the same HttpWebRequest; any exception it throws
                        // is not caught and goes to the caller.
                        _httpWebResponse = (HttpWebResponse) _httpWebRequest.GetResponse();
                    }
                    else
                    {
                        throw ex;
                    }
                }
                else
                {
                    throw ex;
                }
            }
        }
        
        #region New logic for backlog TFS 9695

        private AuthInfo parseAuthInfo(String authChallenge, string ResponseUriScheme)
        {
            // The challenge is split on single spaces: the first token is the scheme and the rest
            // are name=value pairs, so a quoted realm that holds spaces is cut into pieces.
            IEnumerator chal = authChallenge.Split(' ').GetEnumerator();
            chal.MoveNext();
            String schema = chal.Current.ToString();

            Logging.Log1(_url.Host);
            string url = ResponseUriScheme + "://";
            // The authentication URL uses the scheme of the response and the host of the
            // configured URL; Domain is the last path segment.
            authInfo = new AuthInfo((url) + _url.Host, METHOD);
            authInfo.Domain = Path.GetFileName(_url.LocalPath);
            authInfo.AuthType = schema;

            Logging.Log1(schema);
            if (!schema.Equals("Basic"))
            {
                throw new WebException("Http Authentication Type Error");
            }
            string s;

            Hashtable parameters = new Hashtable();
            while (chal.MoveNext())
            {
                s = chal.Current.ToString();
                // Only the first '=' divides name from value, so any '=' after it is dropped from
                // the value; a token with no '=' gets an empty value.
                IEnumerator pair = s.Split('=').GetEnumerator();
                pair.MoveNext();
                string paramname = pair.Current.ToString();
                string paramvalue = pair.MoveNext() ? pair.Current.ToString() : string.Empty;
                // Removes a trailing comma, then the surrounding quotes, in that order; for
                // example realm="ipp", becomes ipp.
                if (paramvalue.EndsWith(","))
                {
                    paramvalue = paramvalue.Substring(0, paramvalue.Length - 1);

                }
                if (paramvalue.StartsWith("="))
                {
                    paramvalue = paramvalue.Substring(1);
                }
                if (paramvalue.Length >= 2 && paramvalue.StartsWith("\"") && paramvalue.EndsWith("\""))
                {
                    paramvalue = paramvalue.Substring(1, paramvalue.Length - 2);
                }
                // Hashtable.Add throws ArgumentException when the same parameter name appears
                // twice.
                parameters.Add(paramname, paramvalue);
            }
            if (schema.Equals("Basic"))
            {
                string realm;

                if ((realm = (string) parameters["realm"]) != null)
                {
                    authInfo.Realm = realm;
                }
            }

           
            return authInfo;
        }

        #endregion

        /// <summary> This method is used to retrieve the response from the input stream after an ipp
        /// 	request has been sent. It performs the following functions:
        /// 		- It gets the httpWebResponse and allocates it to a byte buffer.
        /// 		- It converts the byte buffer to an <CODE>IppResponseReader</CODE> and
        /// 			returns it to the calling function.
        /// </summary>
        /// <returns> the Ipp Response message recieved as a result of the HttpResponse
        /// </returns>
        public IppResponseReader getResponse()
        {
            byte[] buffer = null;
            
            // Any status other than 200 gives an IppResponseReader built on a null buffer.
            if (_httpWebResponse.StatusCode == HttpStatusCode.OK)
            {
                using (Stream inputStream = _httpWebResponse.GetResponseStream())
                {
                    buffer = StreamToByteArray(inputStream);
                }
            }

            return new IppResponseReader(buffer);
        }


        /// <summary> This method is used to write request in stream
        /// </summary>
        /// <param name="stream">Stream
        /// </param>
	    public int WriteRequestStream(Stream stream)
        {
            int totalBytesWritten = 0;
            // Resets the abort flag for each stream copy, so an abort left over from an earlier
            // copy does not block this one.
            aborted = false;

            var input = new byte[_chunkSize];
            int bytesRead = 0;
            // Teardown and server abort are checked only after each chunk is read, so one chunk of
            // up to _chunkSize bytes may already be in hand when the copy stops.
            while ((bytesRead = stream.Read(input, 0, input.Length)) > 0)
            {
                if (teardown_flag)
                {
                    throw new IOException("Server connection tear down");
                }
                if (isAbortFromServer())
                {
                    //Abort occured from Server, Check the status
                    throw new IOException("Http Stream not available to write/Aborted by the server");
                }

                // progress is a running total for this instance and is never reset, so the
                // observer sees bytes summed across all copies, not per file.
                progress += bytesRead;
                this._requestStream.Write(input, 0, bytesRead);

                totalBytesWritten += bytesRead;

                if (obs != null)
                {
                    obs.notify(progress);
                }

            }
            bytesRead = 0;
            Logging.Log1("Exiting RequestStream.write : {{{0}}} bytes wriiten", totalBytesWritten);
            Logging.Log1("Exiting RequestStream.write: {{{0}}} bytes so for", (int) progress);
            return totalBytesWritten;
        }

        /// <summary> This method is used to write request in stream
        /// </summary>
        /// <param name="input">input array with offest and length
        /// </param>
        public void WriteRequestStream(byte[] input, int offset, int len)
        {
            // Both guards run before every buffer write; isAbortFromServer throws IOException
            // itself when the response is already 200.
            if (teardown_flag)
            {
                throw new IOException("Server connection tear down");
            }
            if (isAbortFromServer())
            {
                //Abort occured from Server, Check the status
                throw new IOException("Http Stream not available to write/Aborted by the server");
            }

            _requestStream.Write(input, offset, len);
            FlushRequestStream();
        }

        /// <summary> This method is used to check if can write the request stream
        /// 
        /// </summary>
        ///  <returns> canWrite flag true = "to write"; false = "not to write"
        /// </returns>
        public bool IsInputStreamCanWrite()
        {
            bool bIsCanWrite = false;

            if (_requestStream != null)
            {
                return (_requestStream.CanWrite);
            }

            return (bIsCanWrite);
        }

        /// <summary> This method is used to close the request stream to make sure no extra data is left out in stream
        /// </summary>
        ///  <returns> status flag true = "OK"; false = "Not OK"
        /// </returns>
        public bool CloseRequestStream()
        {
            if (_requestStream != null)
            {
                _requestStream.Close();
            }

            return (true);
        }

        /// <summary> This method is used to flush the request stream to make sure no extra data is left out in stream
        /// </summary>
        public void FlushRequestStream()
        {
            _requestStream.Flush();
        }

        public void closeInputStream()
        {
            endChunking();
        }

        private void endChunking()
        {
            FlushRequestStream();
            CloseRequestStream();
            SendHttpWebRequest();
        }

        private bool setFileName(string path, bool uri)
        {
            bool isResourceExist = true;
            if (uri)
            {
                try
                {

                    var u = new Uri(path);
                    _filename = Path.GetFileName(u.LocalPath);                    
                }
                catch (Exception ex1)
                {
                    isResourceExist = false;
                    Logging.LogErr(ex1.ToString());
                }
            }
            else
            {
                _filename = Path.GetFileName(path);                
                isResourceExist = File.Exists(path);
                var msg = "setFileName : file not exist" + isResourceExist;
                Logging.Log1(msg);
            }
            return isResourceExist;
        }


        /// <summary> This method is used to check if the request has been aborted from the server. It returns the
        /// boolean value depending on the aborted parameter.
        /// 
        /// </summary>
        /// <returns> <true> if the http has been aborted from the server </true> 
        ///			<false> if the http connection has not been aborted from the server </false>
        /// </returns>
        private bool isAbortFromServer()
        {
           
            // A missing request stream always counts as aborted.
            if (_requestStream != null)
            {
                if (_httpWebResponse != null)
                {
                    var httpStatus = (HttpStatusCode) _httpWebResponse.StatusCode;
                    var msg = "Got HTTP status in HttpCommunication.isAbortFromServer: " + httpStatus;
                    Logging.Log1(msg);

                    switch (httpStatus)
                    {
                        case HttpStatusCode.Continue:
                        case HttpStatusCode.SwitchingProtocols:
                            break;

                        case HttpStatusCode.BadRequest: // == 400
                        case HttpStatusCode.InternalServerError: // == 500

                            // this is ipp error message or internal server error the 
                            // processing of the request cannot proceed. The input stream 
                            // should still be alive and can be flushed and closed but 
                            // we abort the operation not to delay the response to the application
                            // changed abort procedure just to stream closed.
                            aborted = (_requestStream.CanWrite) ? false : true;
                            break;

                        // A 200 that arrives while writing means the server has already answered,
                        // so writing stops with an exception.
                        case HttpStatusCode.OK:
                            // InputStream has been aborted and we have the response 
                            // message, we cannot proceed
                            aborted = true;
                            throw new IOException("server returned ipp error");
    
                        default:
                            aborted = (_requestStream.CanWrite) ? false : true;
                            break;
                    }
                }
                else
                {
                    // CHANGED ABORT PROCEDURE TO INPUT STREAM CLOSE..
                    aborted = (_requestStream.CanWrite) ? false : true;
                }
            }
            else
            {
                aborted = true;
            }
            
            var msg2 = "Exiting HttpCommunication.isAbortFromServer: " + aborted;
            Logging.Log1(msg2);
            return aborted;
        }

        public byte[] StreamToByteArray(System.IO.Stream stream)
        {
            // A MemoryStream is copied whole with ToArray; any other stream is read to its end in
            // 16 KB (0x4000) blocks.
            if (stream is MemoryStream)
                return ((MemoryStream)stream).ToArray();
            else
            {
                var buffer = new byte[0x4000];
                using (MemoryStream ms = new MemoryStream())
                {
                    int bytesRead;

                    while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                        ms.Write(buffer, 0, bytesRead);

                    return ms.ToArray();
                }
            }
        }

        /// <summary> This method is used to validate the Certificate.
        ///
        /// </summary>
        /// <returns> <true> if the Certificate is valid </true> 
        ///			<false> if the Certificate is invalid </false>
        /// </returns>
        public bool ValidateServerCertificate(object sender, X509Certificate certificate, 
                                              X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Any exception in the check, including a cast failure or the VerificationException
            // from checkServerTrusted, results in rejecting the certificate.
            bool status = false;
            
            try
            {
                // sslPolicyErrors and chain are ignored here; the decision comes only from
                // ValidateAndSaveCert through checkServerTrusted.
                status = checkServerTrusted((X509Certificate2) certificate);
              
            }
            catch (Exception)
            {
                //honoring code behaviour
            }

            return status;
        }
      
        
        private bool isValidCertificate(X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                return true;
            }

            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateChainErrors) != 0)
            {
                if (chain != null && chain.ChainStatus != null)
                {
                    foreach (X509ChainStatus chainError in chain.ChainStatus)
                    {
                        // A chain whose only flags are UntrustedRoot on a self-signed certificate,
                        // where subject equals issuer, is accepted.
                        if (certificate.Subject.Equals(certificate.Issuer) &&
                            chainError.Status == X509ChainStatusFlags.UntrustedRoot)
                        {
                            continue;
                        }
                        else
                        {
                            if (chainError.Status != X509ChainStatusFlags.NoError)
                            {
                                Logging.Log1(
                                    "There are some errors in the certificate chain, so the certificate is invalid");
                                return false;
                            }
                        }
                    }
                }

                Logging.Log1(
                    "Only errors in the certificate chain are untrusted root errors for self-signed certificates. These certificates are valid for default Exchange");
                return true;
            }
            else
            {
                Logging.Log1(
                    "There are no errors in the certificate chain, and the certificate is invalid");
                return false;
            }
        }
        public bool checkServerTrusted(X509Certificate2 cert2)
        {
            var status = 0;

            try
            {               
                // The certificate is checked against the host name stored at construction, not the
                // host of any redirected response.
                var cv = new ValidateAndSaveCert(cert2, _peerName);                
                
                status = cv.CheckCertificate(_callback);
                Logging.Log1("checkServerTrusted() - Status : " + status);

                // The certificate is accepted only when CheckCertificate returns a positive
                // status; zero or a negative value rejects it.
                return (status>0) ? true :  false;
            }
            catch (Exception ex)
            {
                var msg = "checkServerTrusted() - Error : " + ex.Message;
                Logging.LogErr(msg);
                throw new VerificationException(ex.Message);
            }
          
        }
        
        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent callers get distinct
        /// IDs.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static int getNextRequestID()
        {
            // IDs run 1 through 2147483646 and then wrap back to 0, so the next call after the
            // wrap returns 1 and int.MaxValue is never handed out.
            if (_requestID == 2147483646)
            {
                _requestID = 0;
            }
            else
            {
                _requestID++;
            }
            return _requestID;
        }

        public static string PackageVersion
        {
            get { return CODE_VERSION; }
        }

        public void setProgressObserver(iProgressObserver obs)
        {
            this.obs = obs;
        }


        /// <summary>
        /// Aborts and releases everything and sets a permanent flag, so any later
        /// WriteRequestStream on this instance throws IOException.
        /// </summary>
        public void teardown()
        {
            //we might close the local and remote stream
            //but we may also close only the local stream and therefore 
            //provoke an exvpetation on writing
            //or closing an the existing httpWebResponse will cause the same.

            //BUT for Auth, this need not be done;
            if (_httpWebRequest != null)
            {
                _httpWebRequest.Abort();
            }

            if (_requestStream != null)
            {              
                _requestStream.Close();
                _requestStream = null;                
            }

            if (_httpWebResponse != null)
            {                
                _httpWebResponse.Close();
                _httpWebResponse = null;
            }

            _httpWebRequest = null;
            teardown_flag = true;
           
        }
    }

    public static class UriExtensions
    {
        public static Uri SetPort(this Uri uri, int newPort)
        {
            var uriBuilder = new UriBuilder(uri) {Port = newPort};
            return uriBuilder.Uri;
        }

        public static Uri SetScheme(this Uri uri, string scheme)
        {
            var uriBuilder = new UriBuilder(uri) {Scheme = scheme};
            return uriBuilder.Uri;
        }

    }
}
