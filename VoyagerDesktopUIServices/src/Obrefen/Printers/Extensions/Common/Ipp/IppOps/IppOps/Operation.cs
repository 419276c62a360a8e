/*
 * Operation is a static lookup table for IPP operations: each one has a short ID constant and a
 * name string, and getOperationName pairs them by ID. IppObject and IppObjectPlus copy a matching
 * ID and name onto an OperationRequest before passing it to the connection.
 * IppObjectPlus.doOperation takes only an ID from its caller and derives the name through
 * getOperationName. validateOperationID checks an ID against the same set of cases. Every member
 * is const or static readonly and nothing is written after type initialization, so the methods
 * need no setup and can be called in any order.
 */
using System;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps {
    /// <summary>
    /// IPP operations that are supported by this IPP Operations library are specified here.
    /// <para>
    /// Operation request objects have an operationName text label and an
    /// operationID data field identifier.
    /// </para>
    /// </summary>
    public class Operation {
        /// <summary>
        /// 0x0002 = Print-job
        /// </summary>
        public const short PRINT_JOB_ID = 0x0002;
        /// <summary>
        /// 0x0003 = Print-URI
        /// </summary>
        public const short PRINT_URI_ID = 0x003;
        /// <summary>
        /// 0x0004 = Validate-Job
        /// </summary>
        public const short VALIDATE_JOB_ID = 0x0004;
        /// <summary>
        /// 0x0005 = Create-Job
        /// </summary>
        public const short CREATE_JOB_ID = 0x0005;
        /// <summary>
        /// 0x0006 = send-document
        /// </summary>
        public const short SEND_DOCUMENT_ID = 0x0006;
        /// <summary>
        /// 0x0007 = send-uri
        /// </summary>
        public const short SEND_URI_ID = 0x0007;
        /// <summary>
        /// 0x0008 = cancel-job
        /// </summary>
        public const short CANCEL_JOB_ID = 0x0008;
        /// <summary>
        /// 0x0009 = get-job-attributes = JOB_ATTR_OP_ID
        /// </summary>
        public const short GET_JOB_ATTRIBUTES_ID = 0x0009;
        /// <summary>
        /// 0x000a = get-jobs 
        /// </summary>
        public const short GET_JOBS_ID = 0x000a;
        /// <summary>
        /// 0x000b = GET_PRINTER_ATTR_OP_ID = get-printer-attributes
        /// </summary>
        public const short GET_PRINTER_ATTRIBUTES_ID = 0x000b;
        /// <summary>
        /// 0x000c = hold-job
        /// </summary>
        public const short HOLD_JOB_ID = 0x000c;
        /// <summary>
        /// 0x000d = release-job
        /// </summary>
        public const short RELEASE_JOB_ID = 0x000d;
        /// <summary>
        /// 0x000e = restart-job
        /// </summary>
        public const short RESTART_JOB_ID = 0x000e;

        /// <summary>
        /// 0x0010 =  pause-printer
        /// </summary>
        public const short PAUSE_PRINTER_ID = 0x0010;
        /// <summary>
        /// 0x0011 = resume-printer
        /// </summary>
        public const short RESUME_PRINTER_ID = 0x0011;
        /// <summary>
        /// 0x0012 = purge-jobs
        /// </summary>
        public const short PURGE_JOBS_ID = 0x12;
        /// <summary>
        /// 0x0016 = create-printer-subscriptions
        /// </summary>
        public const short CREATE_PRINTER_SUBSCRIPTIONS_ID = 0x16;
        /// <summary>
        /// 0x0017 = create-job-subscriptions
        /// </summary>
        public const short CREATE_JOB_SUBSCRIPTIONS_ID = 0x17;
        /// <summary>
        /// 0x0018 = get-subscription-attributes
        /// </summary>
        public const short GET_SUBSCRIPTION_ATTRIBUTES_ID = 0x0018;
        /// <summary>
        /// 0x0019 = get-subscriptions
        /// </summary>
        public const short GET_SUBSCRIPTIONS_ID = 0x0019;
        /// <summary>
        /// 0x001a = renew-subscription
        /// </summary>
        public const short RENEW_SUBSCRIPTION_ID = 0x001a;
        /// <summary>
        /// 0x001b = cancel-subscription
        /// </summary>
        public const short CANCEL_SUBSCRIPTION_ID = 0x1b;

        /// <summary>
        /// 0x4002 = Get-Printers;
        /// </summary>
        public const short GET_PRINTERS_ID = 0x4002;

        // -- Operations Names:

        /// <summary>
        /// 
        /// </summary>
        public static readonly String PRINT_JOB_NAME = "Print-Job ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String PRINT_URI_NAME = "Print-URI ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String VALIDATE_JOB_NAME = "Validate-Job ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String CREATE_JOB_NAME = "Create-Job ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String SEND_DOCUMENT_ID_NAME = "Send-Document ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String SEND_URI_ID_NAME = "Send-URI ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String CANCEL_JOB_NAME = "Cancel-Job ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String GET_JOB_ATTRIBUTES_NAME = "Get-Job-Attributes ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String GET_JOBS_NAME = "Get-Jobs ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String GET_PRINTER_ATTRIBUTES_NAME = "Get-Printer-Attributes ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String HOLD_JOB_NAME = "Hold-Job ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String RELEASE_JOB_NAME = "Release-Job ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String RESTART_JOB_NAME = "Restart-Job ";

        /// <summary>
        /// 
        /// </summary>
        public static readonly String PAUSE_PRINTER_NAME = "Pause-Printer ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String RESUME_PRINTER_NAME = "Resume-Printer ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String PURGE_JOBS_NAME = "Purge-Jobs ";

        // Event Notification object related operations ..--

        /// <summary>
        /// 
        /// </summary>
        public static readonly String CREATE_PRINTER_SUBSCRIPTIONS_NAME = "Create-Printer-Subscriptions ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String CREATE_JOB_SUBSCRIPTIONS_NAME = "Create-Job-Subscriptions ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String GET_SUBSCRIPTION_ATTRIBUTES_NAME = "Get-Subscription-Attributes ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String GET_SUBSCRIPTIONS_NAME = "Get-Subscriptions ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String RENEW_SUBSCRIPTION_NAME = "Renew-Subscription ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String CANCEL_SUBSCRIPTION_NAME = "Cancel-Subscription ";
        /// <summary>
        /// 
        /// </summary>
        public static readonly String GET_PRINTERS_NAME = "CUPS-Get-Printers ";




		/// <summary>
		/// Returns true only for the 22 IDs named in the cases below and false for any other short
		/// value. It does not consult getOperationName, so adding an operation means adding a case
		/// to both switches for the two methods to agree.
		/// </summary>
		public static bool validateOperationID(short opID) {
			bool isValid = false;
			// The cases compile only because each ID is a const short; the names are static
			// readonly and so could not serve as case labels. Two IDs with the same value would be
			// a duplicate case label and fail to compile, which keeps the listed IDs distinct.
			switch(opID) {
			case Operation.PRINT_JOB_ID: 
				isValid = true;
 				break;
			case Operation.PRINT_URI_ID:
				isValid = true;
				break;	
			case Operation.VALIDATE_JOB_ID:
				isValid = true;
				break;	
			case Operation.CREATE_JOB_ID:
				isValid = true;
				break;	
			case Operation.SEND_DOCUMENT_ID:
				isValid = true;
				break;	
			case Operation.SEND_URI_ID:
				isValid = true;
				break;	
			case Operation.CANCEL_JOB_ID:
				isValid = true;
				break;	
			case Operation.GET_JOB_ATTRIBUTES_ID:
				isValid = true;
				break;	
			case Operation.GET_JOBS_ID:
				isValid = true;
				break;	
			case Operation.GET_PRINTER_ATTRIBUTES_ID:
				isValid = true;
				break;	
			case Operation.HOLD_JOB_ID:
				isValid = true;
				break;	
			case Operation.RELEASE_JOB_ID:
				isValid = true;
				break;	
			case Operation.RESTART_JOB_ID:
				isValid = true;
				break;	
			// The IDs jump from 0x000e to 0x0010 here, so 0x000f matches no case and is reported
			// invalid.
			case Operation.PAUSE_PRINTER_ID:
				isValid = true;
				break;	
			case Operation.RESUME_PRINTER_ID:
				isValid = true;
				break;	
			// PURGE_JOBS_ID is declared as 0x12, which equals 0x0012 (decimal 18); the shorter
			// literal makes no difference to the match.
			case Operation.PURGE_JOBS_ID:
				isValid = true;
				break;	
			// The subscription IDs run from 0x16 to 0x1b with no gap, so 0x13 through 0x15,
			// between purge-jobs and these, fall to the default branch.
			case Operation.CREATE_PRINTER_SUBSCRIPTIONS_ID:
				isValid = true;
				break;	
			case Operation.CREATE_JOB_SUBSCRIPTIONS_ID:
				isValid = true;
				break;	
			case Operation.GET_SUBSCRIPTION_ATTRIBUTES_ID:
				isValid = true;
				break;	
			case Operation.GET_SUBSCRIPTIONS_ID:
				isValid = true;
				break;	
			case Operation.RENEW_SUBSCRIPTION_ID:
				isValid = true;
				break;	
			case Operation.CANCEL_SUBSCRIPTION_ID:
				isValid = true;
				break;	
			// Anything unmatched ends here, including GET_PRINTERS_ID (0x4002), which has a name
			// constant but no case in this switch. For example, validateOperationID(0x4002) and
			// validateOperationID(-1) both return false.
			default: 
				isValid = false;				
				break;	
			}			
			// isValid starts false and every matching case sets it true, so the default branch
			// only restates the initial value.
			return isValid;
		}


        /// <summary>
        /// Maps an ID to its name constant, including the trailing space that each name carries.
        /// For example, getOperationName(0x000b) returns "Get-Printer-Attributes ". doOperation
        /// stores the result directly as the request's OperationName.
        /// </summary>
        public static String getOperationName( short opID ) {
            // Each case returns at once, so no break statements are needed and no later case can
            // override an earlier match.
            switch (opID) {
                case Operation.PRINT_JOB_ID:
                    return PRINT_JOB_NAME;

                case Operation.PRINT_URI_ID:
                    return PRINT_URI_NAME;

                case Operation.VALIDATE_JOB_ID:
                    return VALIDATE_JOB_NAME;

                case Operation.CREATE_JOB_ID:
                    return CREATE_JOB_NAME;

                case Operation.SEND_DOCUMENT_ID:
                    return SEND_DOCUMENT_ID_NAME;

                case Operation.SEND_URI_ID:
                    return SEND_URI_ID_NAME;

                case Operation.CANCEL_JOB_ID:
                    return CANCEL_JOB_NAME;

                case Operation.GET_JOB_ATTRIBUTES_ID:
                    return GET_JOB_ATTRIBUTES_NAME;

                case Operation.GET_JOBS_ID:
                    return GET_JOBS_NAME;

                // Names such as this one keep their trailing space, which then appears in
                // OperationRequest.ToString, e.g. "OperationRequest object for
                // Get-Printer-Attributes ".
                case Operation.GET_PRINTER_ATTRIBUTES_ID:
                    return GET_PRINTER_ATTRIBUTES_NAME;

                case Operation.HOLD_JOB_ID:
                    return HOLD_JOB_NAME;

                case Operation.RELEASE_JOB_ID:
                    return RELEASE_JOB_NAME;

                case Operation.RESTART_JOB_ID:
                    return RESTART_JOB_NAME;

                case Operation.PAUSE_PRINTER_ID:
                    return PAUSE_PRINTER_NAME;

                case Operation.RESUME_PRINTER_ID:
                    return RESUME_PRINTER_NAME;

                case Operation.PURGE_JOBS_ID:
                    return PURGE_JOBS_NAME;

                case Operation.CREATE_PRINTER_SUBSCRIPTIONS_ID:
                    return CREATE_PRINTER_SUBSCRIPTIONS_NAME;

                case Operation.CREATE_JOB_SUBSCRIPTIONS_ID:
                    return CREATE_JOB_SUBSCRIPTIONS_NAME;

                case Operation.GET_SUBSCRIPTION_ATTRIBUTES_ID:
                    return GET_SUBSCRIPTION_ATTRIBUTES_NAME;

                case Operation.GET_SUBSCRIPTIONS_ID:
                    return GET_SUBSCRIPTIONS_NAME;

                case Operation.RENEW_SUBSCRIPTION_ID:
                    return RENEW_SUBSCRIPTION_NAME;

                case Operation.CANCEL_SUBSCRIPTION_ID:
                    return CANCEL_SUBSCRIPTION_NAME;
                // An unknown ID does not throw; it yields an error-coded text instead of a name.
                // doOperation assigns that text as OperationName while still setting OperationID
                // to the unknown value. A caller can therefore detect this case only by comparing
                // the returned string or by calling validateOperationID first. GET_PRINTERS_ID
                // (0x4002) also lands here, although IppObject.getPrinters sets GET_PRINTERS_NAME
                // directly and never calls this method.
                default:
                    return "E107 - No valid operation name exists for the specified operation ID ";
            }
        }
    }
}
