/*
 * Asks a printer over IPP for its job list and returns it as an XML string.
 * GetXmlDataFromIppResponse runs on a background task: it builds the printer URI from the host,
 * sends Get-Jobs for completed and then not-completed jobs, and feeds each successful response
 * into one IppXmlPayloadGetJobs before serializing it. The steps pass state through fields
 * (printerUri, opResponse, status, operationAttrGroup), so constructPrinterUri must run before a
 * request is built, because the printer-uri attribute reads printerUri. Each response is also
 * written to a file when DEFAULT_ATTR_DATA_FILE_NAME is non-empty.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppUtil;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.Ipp
{
    public class IppGetJobs : IppOperations
    {
        IppObjectConfig ippObjectConfig;
        iOperationResponse opResponse;
        iAttributeGroup operationAttrGroup;
        /// <summary>
        /// Static, so one factory is shared by every instance.
        /// </summary>
        private static iValueElementFactory _veFactory = new ValueElementFactory();
        /// <summary>
        /// Static and shared by every instance. logTheOpResponse assigns it and printContent writes
        /// through it.
        /// </summary>
        private static iDataOutputWriter dow = null;
        /// <summary>
        /// Response logging to a file runs only when this is non-empty.
        /// </summary>
        private string DEFAULT_ATTR_DATA_FILE_NAME = string.Empty;
        private string printerUri = string.Empty;
        private string ipAddrOrHostName = string.Empty;
        /// <summary>
        /// Returned at the end of the task even when an exception is caught there, so it then keeps
        /// its last value, which is empty on a new instance.
        /// </summary>
        private string csXmlData = string.Empty;
        /// <summary>
        /// Starts at -1. requestGetJobsAttributes updates it only when a response arrives,
        /// otherwise it returns the value already held.
        /// </summary>
        private int status = -1;
        /// <summary>
        /// printContent maps NAME_ONLY to spacing 0 and NAME_AND_VALUE to spacing 1.
        /// </summary>
        private const bool NAME_ONLY = true;
        private const bool NAME_AND_VALUE = false;
        private const int LIMIT_OF_JOB_LIST = 50;

        public IppGetJobs(string ipAddrOrHostName)
        {
            this.ipAddrOrHostName = ipAddrOrHostName;
        }

        /// <summary>
        /// Builds the IPP URI on port 631 from an IP address or a host name.
        /// </summary>
        private void constructPrinterUri()
        {
            // An empty host leaves printerUri empty, which GetXmlDataFromIppResponse treats as
            // failure and returns an empty string.
            if (string.IsNullOrEmpty(ipAddrOrHostName))
            {
                return;
            }

            try
            {
                IPAddress hostAddr;

                // Checking input is Ip address
                if(IPAddress.TryParse(ipAddrOrHostName, out hostAddr))
                {
                    // An IPv4 literal is used as is. An IPv6 literal is wrapped in brackets so its
                    // colons are not read as a port separator in the URL.
                    switch(hostAddr.AddressFamily)
                    {
                        case AddressFamily.InterNetwork:
                            printerUri = string.Format("http://{0}:631/ipp/print", ipAddrOrHostName);
                            break;
                        case AddressFamily.InterNetworkV6:
                            printerUri = string.Format("http://[{0}]:631/ipp/print", ipAddrOrHostName);
                            break;
                        // Other address families leave printerUri unchanged.
                        default:
                            string message = "Invalid Ip address or hostname";
                            Logging.LogErr("Priner URI construction failed : " + message);
                            return;
                    }
                }
                else
                {
                    // Text that does not parse as an IP address is taken as a host name and placed
                    // in the URI unchanged.
                    printerUri = string.Format("http://{0}:631/ipp/print", ipAddrOrHostName);
                }
                Logging.Log1("Printer uri : " + printerUri);
            }
            catch(Exception err)
            {
                string message = "Invalid Ip address or hostname, Exception due to : " + err.Message + err.StackTrace;
                Logging.LogErr(message);
            }            
        }

        // return printer XML data from IPP response
        protected async override Task<string> GetXmlDataFromIppResponse()
        {             
            // Created as a cold task, so it does nothing until task.Start() below. Without that
            // call the await would never complete.
            Task<string> task = new Task<string>(() =>
            {
                try
                {
                    constructPrinterUri();

                    if (string.IsNullOrEmpty(printerUri))
                    {
                        return string.Empty;
                    }

                    // One payload object collects both job lists, so completed and not-completed
                    // jobs end up in a single XML document.
                    IppXmlPayloadGetJobs xmlPayloadGetJobs = new IppXmlPayloadGetJobs();

                    //Requesting for completed jobs 
                    status = requestGetJobsAttributes("completed");

                    // opResponse is cleared before each request, so it is null when that request
                    // fails.
                    if (opResponse == null)
                    {
                        return string.Empty;
                    }

                    // 0 is the IPP successful-ok status. Any other status skips this list but
                    // still goes on to the next request.
                    if (status == 0)
                    {
                        xmlPayloadGetJobs.CreateJobObjectAttributesXml(opResponse, "completed");
                    }

                    // Requesting for not completed jobs
                    status = requestGetJobsAttributes("not-completed");
                    // A transport failure on the second request returns an empty string, so any
                    // completed jobs already collected are dropped.
                    if (opResponse == null)
                    {
                        return string.Empty;                      
                    }

                    if (status == 0)
                    {
                        xmlPayloadGetJobs.CreateJobObjectAttributesXml(opResponse, "not-completed");
                    }

                    // creating the constructed xml string from ipp response
                    csXmlData = xmlPayloadGetJobs.CreateGetJobsXmlPayloadFromIPPResponse();
                    Logging.Log1(csXmlData);

                }
                catch (Exception err)
                {
                    string message = "Unable to construct xml from ipp response due to message : " + err.Message + err.StackTrace;
                    Logging.LogErr(message);


                }
                return csXmlData;
            });
            
            task.Start();
            return await task;

        }
        // requesting attributes from printer and return response object which can be further formatted to string
        private int requestGetJobsAttributes(string whichJobs)
        {
            // A new group is built for each request, so the which-jobs value from the previous
            // call does not carry over.
            operationAttrGroup = createOperationAttrGroup();

            requestForGetJobsAttributesTo(operationAttrGroup, whichJobs);

            OperationRequest opRequest = new OperationRequest();
            opRequest.OperationAttrGroup = operationAttrGroup;

            // A new config and IppObject are created for every request. The finally block closes
            // the connection even when getJobs throws.
            ippObjectConfig = new IppObjectConfig();
            iCertificateAccept certificateAccept = new CertificateAccept();
            ippObjectConfig.setUserAcceptCertificate(certificateAccept);

            IppObject ippObj = new IppObject(ippObjectConfig);

            opResponse = null;
            try
            {
                opResponse = ippObj.getJobs(opRequest);
            }
            catch (Exception err)
            {
                string message = "Unable to obtain device status for " + ipAddrOrHostName + " due to message : " + err.Message + " " + err.StackTrace;
                Logging.LogErr(message);
            }
            finally
            {
                ippObj.closeConnection();                
            }

            if (opResponse != null)
            {
                status = opResponse.IppStatusCode;
                
                // IPP error codes start at 0x0400 (1024). They are only logged here; the caller
                // decides by comparing the returned status with 0.
                if (status >= 1024)
                {
                    Logging.Log1("Get-Jobs Attributes Status code ", status);
                }

                if (!string.IsNullOrEmpty(DEFAULT_ATTR_DATA_FILE_NAME))
                 {
                     logTheOpResponse(opResponse);
                 }

            }
            return status;


        }
        //Attributes group - default
        private iAttributeGroup createOperationAttrGroup()
        {
            // attributes-charset and attributes-natural-language are added first because IPP
            // requires them at the start of every request's operation group.
            iAttributeGroup operationAttrGroup = new AttributeGroup();
            iValueElement veAttribCharSet = _veFactory.makeCharsetValue("utf-8");
            iAttributeValue attrValue = new AttributeValue(veAttribCharSet);
            iAttribute attrName = new IppAttribute("attributes-charset", attrValue);

            operationAttrGroup.addAttribute(attrName);
            veAttribCharSet = _veFactory.makeNaturalLangValue("en-us");
            attrValue = new AttributeValue(veAttribCharSet);
            attrName = new IppAttribute("attributes-natural-language", attrValue);

            operationAttrGroup.addAttribute(attrName);


            return operationAttrGroup;
        }
        // Attributes group for get-job-attributes operation
        internal void requestForGetJobsAttributesTo(iAttributeGroup operationAttrGroup, string whichJobs)
        {
            iValueElement pVE_PRINTER_URI = _veFactory.makeURIValue(printerUri);
            iAttributeValue attrValue = null;
            iAttribute attrName = new IppAttribute("printer-uri", pVE_PRINTER_URI);
            operationAttrGroup.addAttribute(attrName);

            // Asks for every job attribute. whichJobs is "completed" or "not-completed" as the
            // callers here pass it.
            pVE_PRINTER_URI = _veFactory.makeKeywordValue("all");
            attrValue = new AttributeValue(pVE_PRINTER_URI);
            attrName = new IppAttribute("requested-attributes", attrValue);
            operationAttrGroup.addAttribute(attrName);

            pVE_PRINTER_URI = _veFactory.makeKeywordValue(whichJobs);
            attrValue = new AttributeValue(pVE_PRINTER_URI);
            attrName = new IppAttribute("which-jobs", attrValue);
            operationAttrGroup.addAttribute(attrName);

        }

        internal void logTheOpResponse(iOperationResponse opResponse)
        {
            IppStatusCode ippStatusCode = new IppStatusCode(opResponse.IppStatusCode);

            // A new writer is opened for each response and closed at the end of this method.
            dow = new DataOutputWriter(DEFAULT_ATTR_DATA_FILE_NAME);

            if (dow != null)
            {
                dow.println();
                dow.println("****** READING THE OPERATION RESPONSE OBJECT:  *******");
                dow.println("*");
                dow.println("*");
                dow.println("* Ipp Version number from printer = " + opResponse.IppVersionNumber);
                dow.println("* Request ID from printer = " + opResponse.RequestID.ToString());
                dow.println("* Ipp Response = " + ippStatusCode.getStatusCodeMsg());
                dow.println("*");
                dow.println();

                iAttrGroupSet jobAttrGroupSet = opResponse.JobGroup;

                if (jobAttrGroupSet != null)
                {
                    // Writes one block per job group, labelled from 1 upward.
                    for (int i = 0; i < jobAttrGroupSet.size(); i++)
                    {
                        iAttributeGroup jobAGroup = jobAttrGroupSet.getAttrGroup(i);
                        if (jobAGroup != null)
                        {
                            printContent(jobAGroup, NAME_AND_VALUE, "Job Group " + (i + 1).ToString());
                        }
                    }
                }
                else
                {
                    dow.println("  Operation Response does not contain a Job Attribute Group");
                }

                

                dow.close();
            }
        }

        /// <summary>
        /// Turns the name-only flag into the spacing value that the shared writer expects.
        /// </summary>
        private void printContent(iAttributeGroup attributeGroup, bool nameOnly, string name)
        {
            int spacing;
            if (nameOnly == true)
            {
                spacing = 0;
            }
            else
            {
                spacing = 1;
            }

            dow.printContent(attributeGroup, spacing, name);
        }


    }
}
