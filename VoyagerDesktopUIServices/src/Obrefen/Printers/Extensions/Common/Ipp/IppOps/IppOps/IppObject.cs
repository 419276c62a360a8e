using System;
using System.Xml.XPath;
using System.Net;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps {
  /// <summary>
  /// <b>IppObject</b> is one of the two main components in this library.  The other is  
  ///  <see cref="Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps.OperationRequest">OperationRequest</see>.
  ///  <para>The <b>IppObject</b> component provides the functionality
  ///   to submit an IPP operation request to a target network printing device. To do this, an initialized 
  ///   <see cref="Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps.OperationRequest">OperationRequest</see>object must be passed
  ///   into it. As its name suggests, <b>IppObject</b> thinks and acts like an Ipp object. </para>
  /// <para>Use an <see cref="Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps.OperationRequest">OperationRequest</see> object to completely
  ///  specify an Ipp operation request that is to be sent to a printer.  Use an <b>IppObject</b>
  ///  to submit an initialized <see cref="Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps.OperationRequest">OperationRequest</see> 
  ///  to a printer which the <b>IppObject</b> will return an 
  ///  <see cref="Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps.OperationResponse">OperationResponse</see> object for the particular operation request submitted.
  /// </para>
  /// <para>
  /// The <b>IppObject</b> is unable to send an Ipp request to a device on its own, rather it must get the assistance from an
  /// <see cref="Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps.OperationRequest" /> object.  Only an <b>OperationRequest</b> 
  /// can provide all the required IPP information in order to submit an Ipp request to a device from an application. An 
  /// <see cref="Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps.OperationRequest" /> is also used to obtain the Ipp response
  /// to the last Ipp request submitted to a device.
  /// </para>
  /// </summary>
  public class IppObject : iConnection,  iPrinterOperations, iJobOperations     {
    
		/** <summary> Major version of IPP </summary> */
    private byte _ippMajorVersion = 1;

    /** <summary> Minor version of IPP </summary> */
    private byte _ippMinorVersion = 1;
    
    /// <summary>
    /// Library version text returned by the static Version property; it is unrelated to the IPP
    /// protocol version held in _ippMajorVersion and _ippMinorVersion.
    /// </summary>
    private const string IPPOPS_VERSION = "1.0 - 22Aug13";

    /// <summary>
    /// Every operation method delegates to this connection. Each constructor creates its own, so
    /// two IppObject instances never share connection state. It is internal so IppObjectPlus can
    /// submit through it directly.
    /// </summary>
    internal IppConnection ippConnection;
    /// <summary>
    /// These are plain public delegate fields rather than events, so any holder can assign over
    /// them or invoke them. They stay null until a caller attaches a handler, and IppPktReceived
    /// checks for that before forwarding.
    /// </summary>
    public EventHandler<IppPacketEventArgs> IppPacketReceived;
    /// <summary>
    /// Raised through IppPktSent when the connection reports an outgoing packet; null means nobody
    /// is listening.
    /// </summary>
    public EventHandler<IppPacketEventArgs> IppPacketSent;

    /// <summary> Sets value of IPP Major Version </summary>
    public byte IPPMajorVersion {
	    get
	    {
		  return _ippMajorVersion;
	    }
	    set
	    {
		    _ippMajorVersion = value;
            // The connection keeps its own copy of the version, so a change here has to be pushed
            // to it. Connections already created by IppObjectPlus.getIppStream are not updated.
            if (ippConnection != null)
            {
                ippConnection.IPPMajorVersion = _ippMajorVersion;
            }
	    }

    }
		
    /// <summary> Sets value of IPP Minor Version
    /// 
    /// </summary>
    public byte IPPMinorVersion {
	    get
	    {
		  return _ippMinorVersion;
	    }
	    set
	    {
		      _ippMinorVersion = value;
              // Same rule as for the major version: the new value reaches only this object's
              // connection, not streams already created by getIppStream.
              if (ippConnection != null)
              {
                  ippConnection.IPPMinorVersion = _ippMinorVersion;
              }
	    }
    }

    /// <summary>
    /// Chains with a timeout of 0, which ConnectionTimeOutInterval documents as meaning no timeout.
    /// </summary>
    public IppObject()
      : this(0) {
    }

    /// <summary>
    /// The version fields already hold their initializer values here (1 and 1), so the connection
    /// starts at IPP 1.1. Handlers are attached last so that packet events from the connection are
    /// forwarded to IppPacketReceived and IppPacketSent.
    /// </summary>
    public IppObject( double connectionTimeOutInMinutes )
    {
      ippConnection = new IppConnection();
      ippConnection.TimeOutInterval = connectionTimeOutInMinutes;
      ippConnection.IPPMajorVersion = IPPMajorVersion;
      ippConnection.IPPMinorVersion = IPPMinorVersion;
      // Attached once per instance; the connection keeps a reference back to this object through
      // the handler.
      ippConnection.IppPacketReceived += new EventHandler<IppPacketEventArgs>(IppPktReceived);
      ippConnection.IppPacketSent += new EventHandler<IppPacketEventArgs>(IppPktSent);
    }


    /// <summary>
    /// Constructor that allows specifying if Ipp event logging is on
    /// </summary>
    /// <param name="eventLogging"></param>
    public IppObject(bool eventLogging){
      ippConnection = new IppConnection();
      // Same setup as the parameterless constructor, with a timeout of 0.
      ippConnection.TimeOutInterval = 0;
      ippConnection.IPPMajorVersion = IPPMajorVersion;
      ippConnection.IPPMinorVersion = IPPMinorVersion;
      ippConnection.IppPacketReceived += new EventHandler<IppPacketEventArgs>(IppPktReceived);
      ippConnection.IppPacketSent += new EventHandler<IppPacketEventArgs>(IppPktSent);
    }

    /// <summary>
    /// Constructor for allowing the specification of the connection timeout interval and the specification of if Ipp event logging is on
    /// </summary>
    /// <param name="connectionTimeOutInMinutes"></param>
    /// <param name="eventLogging"></param>
    public IppObject(double connectionTimeOutInMinutes, bool eventLogging) {
      ippConnection = new IppConnection();
      // Same setup as IppObject(double); the timeout is in minutes.
      ippConnection.TimeOutInterval = connectionTimeOutInMinutes;
      ippConnection.IPPMajorVersion = IPPMajorVersion;
      ippConnection.IPPMinorVersion = IPPMinorVersion;
      ippConnection.IppPacketReceived += new EventHandler<IppPacketEventArgs>(IppPktReceived);
      ippConnection.IppPacketSent += new EventHandler<IppPacketEventArgs>(IppPktSent);
    }

    /// <summary>
    /// Constructor allows passing an IppObjectConfig object to hold future important attributes
    /// </summary>
    /// <param name="ippObjectConfig"></param>
    public IppObject( IppObjectConfig ippObjectConfig ) {
      ippConnection = new IppConnection();
      // The config is dereferenced here first, so a null config throws NullReferenceException. A
      // config whose timeout was never set leaves the value at 0.
      ippConnection.TimeOutInterval = ippObjectConfig.connectionTimeOutInterval;  // minutes
      // Passed on even when null; after IppObjectConfig.acceptAllCertificates it is always null.
      ippConnection.setCertificateAccept( ippObjectConfig.certificateAccept );
      // IppObjectConfig sets this flag and certificateAccept together, so at most one of the two
      // choices is in effect.
      if( ippObjectConfig.exceptAllCertificates )
        ippConnection.acceptAllCertificates();
      ippConnection.IPPMajorVersion = IPPMajorVersion;
      ippConnection.IPPMinorVersion = IPPMinorVersion;
      ippConnection.IppPacketReceived += new EventHandler<IppPacketEventArgs>(IppPktReceived);
      ippConnection.IppPacketSent += new EventHandler<IppPacketEventArgs>(IppPktSent);
    }

    /// <summary>
    /// Re-raises the connection's event with the connection, not this object, as sender. Does
    /// nothing when no handler is attached.
    /// </summary>
    private void IppPktReceived(object sender, IppPacketEventArgs ipea) {
      if (IppPacketReceived != null) {
        IppPacketReceived(sender, ipea);
      }
    }

    /// <summary>
    /// Same forwarding as IppPktReceived, for outgoing packets.
    /// </summary>
    private void IppPktSent(object sender, IppPacketEventArgs ipea) {
      if (IppPacketSent != null) {
        IppPacketSent(sender, ipea);
      }
    }


    /// <summary>
    /// One way of setting how long the internal HttpWebRequest object should give a printer to respond.
    /// This is called the HttpWebRequest.timeout property
    /// </summary>
    public int OpenTimeOut {
      set {
        // Write-only pass-through; the value is applied to the connection immediately.
        ippConnection.OpenTimeOut = value;
      }
    }

    /// <summary>
    /// One way of setting how long the internal HttpWebRequest object should give a printer to send back a response before dropping (throwing away) the 
    /// HttpWebResponse it creates for a response from the printer.  This is called the HttpWebRequest.ReadWriteTimeout property
    /// </summary>
    public int InputOutputTimeOut {
      set {
        ippConnection.InputOutputTimeOut = value;
      }
    }

    /// <summary>
    /// Allows the setting of the number of megabytes deemed large enough to start delaying the creation of the HttpWebRequest while encoding a large Ipp operation request.
    /// </summary>
    public int LargeFileSizeInMB {
      set {
        // Pass-through; the value is handed to the connection's LargFileSizeInMB unchanged.
        ippConnection.LargFileSizeInMB = value;
      }
    }

    /// <summary>
    /// Same as version, but as a C++-like variable.
    /// </summary>
    public string StackVersion {
      get {
        return ippConnection.StackVersion;
      }
    }

    /// <summary>
    /// Returns the current status of the Ipp connection.
    /// </summary>
    /// <returns></returns>
    public ConnectionState getConnectionStatus() {
      return ippConnection.getConnectionStatus();
    }

    /// <summary>
    /// Closes the Ipp connection.  Returns true if it could be closed (e.g. the call closed an open IppStream) and false if
    /// it could not be closed (e.g. no open IppStream).
    /// </summary>
    /// <returns></returns>
    public bool closeConnection() {
      return ippConnection.closeConnection();
    }

    /// <summary>
    /// Returns the version of the IppOps library
    /// </summary>
    public static String Version {
      get { return IPPOPS_VERSION; }
    }

    /// <summary>
    /// Value of 0 means no timeout
    /// </summary>
    internal int ConnectionTimeOutInterval {
      set{
        // Accepts whole minutes only, while the constructors take fractional minutes. Assigning
        // replaces whatever a constructor set.
        ippConnection.TimeOutInterval = value;
      }
    }
    /// <summary>
    /// Submits a standard IPP "Create-Job" Ipp operation to a device.
    /// </summary>
    /// <param name="opRequest"></param>
    /// <seealso cref="OperationRequest">Request</seealso>
    /// <seealso cref="OperationResponse">Response</seealso>
    /// <returns></returns>
    public iOperationResponse createJob(OperationRequest opRequest) {
      iOperationResponse response = null;
      // Each operation method overwrites OperationName and OperationID on the caller's request, so
      // one request object can be reused across operations and is re-labelled each time. Other
      // settings, such as streaming or a job ticket, stay as they were.
      opRequest.OperationName = Operation.CREATE_JOB_NAME;
      opRequest.OperationID = Operation.CREATE_JOB_ID;
      response = ippConnection.submitIppOperation(opRequest);
      return response;
    }

    /// <summary>
    /// Submits a standard IPP "Get-Jobs" Ipp operation to a device.
    /// </summary>
    /// <param name="opRequest"></param>
    /// <seealso cref="OperationRequest">Request</seealso>
    /// <seealso cref="OperationResponse">Response</seealso>
    /// <returns></returns>
    public iOperationResponse getJobs(OperationRequest opRequest) {
      iOperationResponse response = null;
      opRequest.OperationName = Operation.GET_JOBS_NAME;
      opRequest.OperationID = Operation.GET_JOBS_ID;
      response = ippConnection.submitIppOperation(opRequest);
      return response;
    }

    /// <summary>
    /// Submits a Ipp "get-printers" operation to a device.
    /// </summary>
    /// <param name="opRequest"></param>
    /// <seealso cref="OperationRequest">Request</seealso>
    /// <seealso cref="OperationResponse">Response</seealso>
    /// <returns></returns>
    public iOperationResponse getPrinters(OperationRequest opRequest) {
      iOperationResponse response = null;
      // Operation.validateOperationID returns false for this ID and getOperationName does not map
      // it. As a result, doOperation with GET_PRINTERS_ID would label the request with the E107
      // text instead of this name.
      opRequest.OperationName = Operation.GET_PRINTERS_NAME;
      opRequest.OperationID = Operation.GET_PRINTERS_ID;
      response = ippConnection.submitIppOperation(opRequest);
      return response;
    }

    /// <summary>
    /// Submits a standard IPP "Get-Printer-Attributes" Ipp operation to a device.
    /// </summary>
    /// <param name="opRequest"></param>
    /// <seealso cref="OperationRequest">Request</seealso>
    /// <seealso cref="OperationResponse">Response</seealso>
    /// <returns></returns>
    public iOperationResponse getPrinterAttributes(OperationRequest opRequest) {
      iOperationResponse response = null;
      opRequest.OperationName = Operation.GET_PRINTER_ATTRIBUTES_NAME;
      opRequest.OperationID = Operation.GET_PRINTER_ATTRIBUTES_ID;
		// Each failure is written to the console and then rethrown. A WebException is logged by
		// its Status value rather than its message.
		try {
			response = ippConnection.submitIppOperation(opRequest);
		}catch (IppOpsException ihe){
		  System.Console.WriteLine(ihe.Message);
		  throw ihe;
		} catch(WebException wee) {
		    System.Console.WriteLine(wee.Status);
		    throw wee;
		}catch( Exception e ) {
			System.Console.WriteLine(e.Message);
			throw e;
		}
      return response;
    }

    /// <summary>
    /// Submits a standard IPP "Hold-Job" Ipp operation to a device.
    /// </summary>
    /// <param name="opRequest"></param>
    /// <seealso cref="OperationRequest">Request</seealso>
    /// <seealso cref="OperationResponse">Response</seealso>
    /// <returns></returns>
    public iOperationResponse holdJob(OperationRequest opRequest) {
      iOperationResponse response = null;
      opRequest.OperationName = Operation.HOLD_JOB_NAME;
      opRequest.OperationID = Operation.HOLD_JOB_ID;
      response = ippConnection.submitIppOperation(opRequest);
      return response;
    }

    /// <summary>
    /// Submits a standard IPP "Print-Job" Ipp operation to a device.
    /// <para>
    /// Because there is no reference to a valid opRequest.DocumentStreamUser in this operation method, any passed in streaming
    /// information on a supplied OperationRequest object is ignored (e.g. any Single Threaded streaming information on the OperationRequest
    /// instance is ignored). The IppObject will behave just as
    /// if no streaming had ever been requested.
    /// </para>
    /// </summary>
    /// <param name="opRequest"></param>
    /// <seealso cref="OperationRequest">Request</seealso>
    /// <seealso cref="OperationResponse">Response</seealso>
    /// <returns></returns>
    public iOperationResponse printJob(OperationRequest opRequest) {
      iOperationResponse response = null;
      opRequest.OperationName = Operation.PRINT_JOB_NAME;
      opRequest.OperationID = Operation.PRINT_JOB_ID;
			// Clears any document stream user, progress observer, job ticket and chunk size left
			// on the request, so a request used earlier for a streamed or ticketed print is sent
			// as a plain request. Attribute groups are kept.
			opRequest.standardIppRequest();
      response = ippConnection.submitIppOperation(opRequest);
      return response;
    }

    /// <summary>
    /// Submits a standard IPP "Print-Job" Ipp operation to a device.
    /// </summary>
    /// <param name="opRequest"></param>
    /// <param name="documentStreamUser"></param>
    /// <seealso cref="OperationRequest">Request</seealso>
    /// <seealso cref="Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppStreaming.DocumentStreamUser">DocumentStreamUser</seealso>
    /// <seealso cref="OperationResponse">Response</seealso>
    /// <seealso cref="IppOpsException">IppHttpEx</seealso>
    /// <returns></returns>
    public virtual iOperationResponse printJob(OperationRequest opRequest, iDocumentStreamUser documentStreamUser) {
      // Overridden by IppObjectPlus, which falls back to the one-argument printJob when
      // documentStreamUser is null.
      iOperationResponse response = null;
      opRequest.OperationName = Operation.PRINT_JOB_NAME;
      opRequest.OperationID = Operation.PRINT_JOB_ID;
      // Also clears any progress observer on the request. Unlike the one-argument overload, chunk
      // size and job ticket are left as set. A null documentStreamUser is stored as is.
      opRequest.DocumentStreamUser = documentStreamUser;
      try {
        response = ippConnection.submitIppOperation(opRequest);
      }catch(IppOpsException ihe){
          throw ihe;
      }
      return response;
    }

    /// <summary>
    /// Submits a standard IPP "Print-URI" Ipp operation to a device.
    /// </summary>
    /// <param name="opRequest"></param>
    /// <seealso cref="OperationRequest">Request</seealso>
    /// <seealso cref="OperationResponse">Response</seealso>
    /// <returns></returns>
    public iOperationResponse printURI(OperationRequest opRequest) {
      iOperationResponse response = null;
      opRequest.OperationName = Operation.PRINT_URI_NAME;
      opRequest.OperationID = Operation.PRINT_URI_ID;
      response = ippConnection.submitIppOperation(opRequest);
      return response;
    }


    /// <summary>
    /// Submits a standard IPP "Purge-Jobs" Ipp operation to a device.
    /// </summary>
    /// <param name="opRequest"></param>
    /// <seealso cref="OperationRequest">Request</seealso>
    /// <seealso cref="OperationResponse">Response</seealso>
    /// <returns></returns>
    public iOperationResponse purgeJobs(OperationRequest opRequest) {
      iOperationResponse response = null;
      opRequest.OperationName = Operation.PURGE_JOBS_NAME;
      opRequest.OperationID = Operation.PURGE_JOBS_ID;
      response = ippConnection.submitIppOperation(opRequest);
      return response;
    }

    /// <summary>
    /// Submits a standard IPP "release-Job" Ipp operation to a device.
    /// </summary>
    /// <param name="opRequest"></param>
    /// <seealso cref="OperationRequest">Request</seealso>
    /// <seealso cref="OperationResponse">Response</seealso>
    /// <returns></returns>
    public iOperationResponse releaseJob(OperationRequest opRequest) {
      iOperationResponse response = null;
      opRequest.OperationName = Operation.RELEASE_JOB_NAME;
      opRequest.OperationID = Operation.RELEASE_JOB_ID;
      response = ippConnection.submitIppOperation(opRequest);
      return response;
    }

    /// <summary>
    /// Submits a standard IPP "Validate-job" Ipp operation to a device.
    /// </summary>
    /// <param name="opRequest"></param>
    /// <seealso cref="OperationRequest">Request</seealso>
    /// <seealso cref="OperationResponse">Response</seealso>
    /// <returns></returns>
    public iOperationResponse validateJob(OperationRequest opRequest) {
      iOperationResponse response = null;
      opRequest.OperationName = Operation.VALIDATE_JOB_NAME;
      opRequest.OperationID = Operation.VALIDATE_JOB_ID;
      response = ippConnection.submitIppOperation(opRequest);
      return response;
    }

    /// <summary>
    /// Submits a standard IPP "cancel job" Ipp operation to a device.
    /// </summary>
    /// <param name="opRequest"></param>
    /// <seealso cref="OperationRequest">Request</seealso>
    /// <seealso cref="OperationResponse">Response</seealso>
    /// <returns></returns>
    public iOperationResponse cancelJob(OperationRequest opRequest) {
      iOperationResponse response = null;
      opRequest.OperationName = Operation.CANCEL_JOB_NAME;
      opRequest.OperationID = Operation.CANCEL_JOB_ID;
      response = ippConnection.submitIppOperation(opRequest);

      return response;
    }


    /// <summary>
    /// Submits a standard IPP "Get-Job-Attributes" Ipp operation to a device.
    /// </summary>
    /// <param name="opRequest"></param>
    /// <seealso cref="OperationRequest">Request</seealso>
    /// <seealso cref="OperationResponse">Response</seealso>
    /// <returns></returns>
    public iOperationResponse getJobAttributes(OperationRequest opRequest) {
      iOperationResponse response = null;
      opRequest.OperationName = Operation.GET_JOB_ATTRIBUTES_NAME;
      opRequest.OperationID = Operation.GET_JOB_ATTRIBUTES_ID;
      try {
        response = ippConnection.submitIppOperation(opRequest);
      } catch (IppOpsException ihe) {
			  throw ihe;
      }
      return response;
    }

    /// <summary>
    /// Submits a standard IPP "Send-Document" Ipp operation to a device.
    /// <para>
    /// Because there is no reference to a valid opRequest.DocumentStreamUser in this operation method, any passed in streaming
    /// information on a supplied OperationRequest object is ignored (e.g. any Single Threaded streaming information on the OperationRequest
    /// instance is ignored). The IppObject will behave just as
    /// if no streaming had ever been requested.
    /// </para>
    /// </summary>
    /// <param name="opRequest"></param>
    /// <seealso cref="OperationRequest">Request</seealso>
    /// <seealso cref="OperationResponse">Response</seealso>
    /// <returns></returns>
    public iOperationResponse sendDocument(OperationRequest opRequest) {
      iOperationResponse response = null;
      opRequest.OperationName = Operation.SEND_DOCUMENT_ID_NAME;
      opRequest.OperationID = Operation.SEND_DOCUMENT_ID;
		  // Same reset as in printJob: streaming, observer and ticket settings left on the request
		  // are dropped before submitting.
		  opRequest.standardIppRequest();

      response = ippConnection.submitIppOperation(opRequest);
      return response;
    }

    /// <summary>
    /// Submits a standard IPP "Send-URI" operation to a device.
    /// </summary>
    /// <param name="opRequest"></param>
    /// <seealso cref="OperationRequest">Request</seealso>
    /// <seealso cref="OperationResponse">Response</seealso>
    /// <returns></returns>
    public iOperationResponse sendURI(OperationRequest opRequest) {
      iOperationResponse response = null;
      opRequest.OperationName = Operation.SEND_URI_ID_NAME;
      opRequest.OperationID = Operation.SEND_URI_ID;
      response = ippConnection.submitIppOperation(opRequest);
      return response;
    }
  }
}
