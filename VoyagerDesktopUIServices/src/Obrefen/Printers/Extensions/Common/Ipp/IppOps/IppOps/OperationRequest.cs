using System;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps {
    /// <summary>
    /// An <b>OperationRequest</b> holds all the IPP information needed to send to generate a full IPP operation. It has to be full and build
    /// an Ipp request packet, or none at all.  Iit offers the chance to specify or and modify the printer's uri, the username of a user, the 
    /// job name to associated with the request, the operation name, as well as any attributes that needs to be built into the packet that is going to be 
    /// streamed from this piece of software to a printing device.
    /// <para>
    /// This object also references a MessageBuilder, which allows the attribute grouping memebers and other attributes to be built 
    /// uner the control of an SDK user.
    /// </para>
    /// </summary>
    public class OperationRequest {

        /// <summary>
        /// Empty until an IppObject operation method sets it; ToString and
        /// OpertionThisRequestUsedIn read it.
        /// </summary>
        private String operationName = "";	    // operation name or label
        /// <summary>
        /// 0 until an operation method sets it; 0 is not accepted by Operation.validateOperationID.
        /// </summary>
        private short operationID;		// operation identifier
        private String docName = "";	    // document name or label
        private string jobTicketFile = null;
        /// <summary>
        /// Reads the static constant below. That constant is initialised before any instance
        /// exists, so its later declaration does not matter.
        /// </summary>
        private int singleThreadedStreamChunkSize = SINGLE_THREADED_STREAM_OFF;
        /// <summary>
        /// -1 marks single-threaded streaming as off; StreamChunkSize maps every negative value to
        /// it.
        /// </summary>
        protected internal static readonly int SINGLE_THREADED_STREAM_OFF = -1;
		    /// <summary>
		    /// Kept in step with the chunk size: only the StreamChunkSize setter and
		    /// standardIppRequest write it.
		    /// </summary>
		    private bool _singleThreadedStreamingOn = false;


        /// <summary>
        /// Reference to an initialized attribute group.  All data in this object, which must
        /// be one of the ungrouped attribute groups and must be built before any "client"
        /// performs operation build, is encoded into a block of bytes that make
        /// up the operation headers needed to send an operation request to a printer.
        /// </summary>
        private iAttributeGroup operationAttrGroup = null;

        /// <summary>
        /// Reference to an initialized job summary that the client has built by
        /// invoking the builder methods defined for the job attributes.
        /// </summary>
        private iAttributeGroup jobTemplateAttrGroup = null;

        /// <summary>
        /// Sets of subscription template and event notification attribute groups.
        /// </summary>
        private iAttrGroupSet subscriptionTemplateAttrGroupSet = null;
        private iAttrGroupSet eventNotificationAttrGroupSet = null;

        /// <summary>
        /// Typed as Object. The property setters allow at most one of this and
        /// progressObserverSupport to be set.
        /// </summary>
        private Object documentStreamUser = null;
        private Object progressObserverSupport = null;

        /// <summary>
        /// 
        /// </summary>
        public iAttributeGroup OperationAttrGroup {
            get { return operationAttrGroup; }
            set { operationAttrGroup = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public iAttributeGroup JobTemplateAttrGroup {
            get { return jobTemplateAttrGroup; }
            set { jobTemplateAttrGroup = value; }
        }


        /// <summary>
        /// 
        /// </summary>
        public string DocContent {
            get { return docName; }
            set { docName = value; }
        }

        /// <summary>
        /// One or more subscriptionTemplateAttrGroup's can be added to an OperationRequest.
        /// </summary>
        /// <param name="subscriptionTemplateAttrGroup"></param>
        public void addSubscriptionTemplateAttrGroup(iAttributeGroup subscriptionTemplateAttrGroup) {
          // The set is created on the first add, and later adds go to the same set.
          if (subscriptionTemplateAttrGroupSet == null) {
              subscriptionTemplateAttrGroupSet = new AttrGroupSet(); 
            subscriptionTemplateAttrGroupSet.addAttrGroup(subscriptionTemplateAttrGroup);
          } else {
            subscriptionTemplateAttrGroupSet.addAttrGroup(subscriptionTemplateAttrGroup);
          }
        }


        /// <summary>
        /// 
        /// </summary>
        public iAttrGroupSet SubscriptionTemplateAttrGroup {
            get { return subscriptionTemplateAttrGroupSet; }
        }


        /// <summary>
        /// One or more eventNotificationAttrGroup's can be added to an OperationRequest.
        /// </summary>
        /// <param name="eventNotificationAttrGroup"></param>
        public void addEventNotificationAttrGroup(iAttributeGroup eventNotificationAttrGroup) {
          // Same lazy creation as for subscription template groups.
          if (eventNotificationAttrGroupSet == null) {
            eventNotificationAttrGroupSet = new AttrGroupSet(); 
            eventNotificationAttrGroupSet.addAttrGroup(eventNotificationAttrGroup);
          } else {
            eventNotificationAttrGroupSet.addAttrGroup(eventNotificationAttrGroup);
          }
        }


        /// <summary>
        /// 
        /// </summary>
        ///
        public iAttrGroupSet EventNotificationAttrGroup {
            get { return eventNotificationAttrGroupSet; }
        }


        /// <summary>
        /// 
        /// </summary>
        protected internal String OperationName {
            get { return operationName; }
            set { operationName = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        protected internal short OperationID {
            get { return operationID; }
            set { operationID = value; }
        }


        /// <summary>
        /// 
        /// </summary>
        public String OpertionThisRequestUsedIn {
            get {
                return operationName;
            }
        }



        internal Object DocumentStreamUser {
            set {
                // Setting a stream user, even null, drops any progress observer; the two are
                // mutually exclusive.
                documentStreamUser = value;
                progressObserverSupport = null;
            }
            get {
                return documentStreamUser;
            }
        }

        internal bool ContainsDocumentStreamUser {
            get {
                if (documentStreamUser != null) {
                    return true;
                } else {
                    return false;
                }
            }
        }


        internal bool SingleThreadedStreamingOn {
            get { return _singleThreadedStreamingOn; }
        }

        internal bool UseStreaming {
            get {
                // A progress observer alone does not count as streaming here. StreamingIsOff below
                // is always the opposite of this.
                if (documentStreamUser != null || _singleThreadedStreamingOn) {
                    return true;
                } else {
                    return false;
                }
            }
        }

        internal bool StreamingIsOff {
            get {
                if (documentStreamUser != null || _singleThreadedStreamingOn) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        internal int StreamChunkSize {
            get { return singleThreadedStreamChunkSize; }
            set {

                // Examples: 8000 turns streaming on with 8000-byte chunks, and 0 also turns it on.
                // Both -1 and -5 store -1 and turn it off.
                if (value == SINGLE_THREADED_STREAM_OFF || value < 0) {
                    singleThreadedStreamChunkSize = SINGLE_THREADED_STREAM_OFF;
                    _singleThreadedStreamingOn = false;
                    return;
                } else {
                    singleThreadedStreamChunkSize = value;
                    _singleThreadedStreamingOn = true;
                    return;
                }
            }
        }

        internal Object ProgressObserverSupport {
            set {
                progressObserverSupport = value;
                // Setting an observer, even null, drops any document stream user.
                documentStreamUser = null;
            }
            get {
                return progressObserverSupport;
            }
        }

				internal void standardIppRequest() {
				    // Returns the request to plain, non-streamed form; operation name, ID and
				    // attribute groups are kept.
				    progressObserverSupport = null;
					  documentStreamUser = null;
            jobTicketFile = null;
            _singleThreadedStreamingOn = false;
            singleThreadedStreamChunkSize = SINGLE_THREADED_STREAM_OFF;
				}

        /// <summary>
        /// Holds a file name, not the ticket contents.
        /// </summary>
        internal String JobTicket {
            get { return jobTicketFile; }
            set { jobTicketFile = value; }
        }

        public override string ToString() {
          return "OperationRequest object for " + operationName;
        }
    }
}
