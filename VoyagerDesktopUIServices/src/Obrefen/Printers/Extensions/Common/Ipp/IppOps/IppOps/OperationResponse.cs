using System;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps {
    /// <summary>
    /// After a Ipp request is dispatched by this stack, the response to that request
    /// is contained in an OperationResponse object, referenced by the
    /// thread that generic the request.
    /// </summary>
    public class OperationResponse :  iOperationResponse, iOperationResponseBuild  {

        /// <summary>
        /// -99 marks a response whose status was never stored, so it cannot be mistaken for a
        /// status code returned by a printer.
        /// </summary>
        private int ippStatusCode = -99;
        private String ippVersionNumber = "";
        /// <summary>
        /// -1 likewise marks a request ID that was never stored.
        /// </summary>
        private int ippRequestID = -1;
        private iAttributeGroup operationAttributeGroup;     
        private iAttributeGroup printerAttributeGroup;     
        private iAttributeGroup unsupportedAttributeGroup;  
        private iAttrGroupSet jobGroup; 


        /// <summary>
        /// Returns the hexadecimal status code that was returned in the
        /// IPP response object.  This value will be NoResponse if a response
        /// is not received from the printer in response to a message send
        /// event issued by a message object.
        /// </summary>
        public int IppStatusCode {
            get { return ippStatusCode; }
            set { ippStatusCode = value; }
        }


        /// <summary>
        /// Returns the IPP Version number of the response.
        /// </summary>
        public String IppVersionNumber {
            get { return ippVersionNumber; }
            set {
                // Null is stored as "", so the getter never returns null.
                if (value != null) {
                    ippVersionNumber = value;
                } else {
                    ippVersionNumber = "";
                }
            }
        }


        /// <summary>
        /// Returns the Ipp request ID so that request may be associated
        /// with its associated response.
        /// </summary>
        public int RequestID {
            get { return ippRequestID; }
            set { ippRequestID = value; }
        }




        /// <summary>
        /// 
        /// </summary>
        public iAttributeGroup OperationAttributeGroup {
            get { return operationAttributeGroup; }
            set { operationAttributeGroup = value; }
        }


        /// <summary>
        /// 
        /// </summary>
        public iAttributeGroup PrinterAttributeGroup {
            get { return printerAttributeGroup; }
            set { printerAttributeGroup = value; }
        }


        /// <summary>
        /// 
        /// </summary>
        public iAttributeGroup UnsupportedAttributeGroup {
            get { return unsupportedAttributeGroup; }
            set { unsupportedAttributeGroup = value; }
        }


        /// <summary>
        /// 
        /// </summary>
        public iAttrGroupSet JobGroup {
            get { return jobGroup; }
            set { jobGroup = value; }
        }

        public override string ToString() {
          // Example: an unfilled response prints "Operation Response object, request id = -1".
          return "Operation Response object, request id = " + ippRequestID.ToString();
        }
    }
}
