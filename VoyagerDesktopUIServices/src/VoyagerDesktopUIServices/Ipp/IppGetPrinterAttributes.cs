/*
 * Fetches a printer's IPP attributes and returns them as XML text. GetXmlDataFromIppResponse runs
 * the work in a task: constructPrinterUri turns the stored host name or address into printerUri,
 * and requestPrinterAttributes then builds the operation attribute group, sends the request
 * through an IppObject, and keeps the reply in opResponse and its code in status. IppXmlPayloadGPA
 * converts a successful reply into XML, or gives a bare payload when the code is not zero. The URI
 * has to be built before the request, because requestForGetPrinterAttributesTo reads printerUri
 * when it adds the printer-uri attribute. logTheOpResponse writes the reply to a file through the
 * static dow writer, and only when DEFAULT_ATTR_DATA_FILE_NAME is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Sockets;
using System.Net;

using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppUtil;
using Obrefen.Printers.Extensions.Common.Utility;
using IppOps = Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;
using IppUtil = Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppUtil;

namespace VoyagerDesktopUIServices.Ipp
{
    public class IppGetPrinterAttributes : IppOperations
    {
        private const bool NAME_ONLY = true;
        private const bool NAME_AND_VALUE = false;
        /// <summary>
        /// Static, so every instance shares one factory for charset, language, URI and keyword
        /// values.
        /// </summary>
        private static iValueElementFactory _veFactory = new ValueElementFactory();

        private IppOps.IppObjectConfig ippObjectConfig;
        /// <summary>
        /// Holds the last reply; a failed request leaves the earlier reply in place.
        /// </summary>
        private iOperationResponse opResponse;
        private iAttributeGroup operationAttrGroup;
        private bool _attributeDisplay;
        private string _requestedAttrValue = string.Empty;
        private string DEFAULT_ATTR_DATA_FILE_NAME = string.Empty;

        private string printerUri = string.Empty;
        private string ipAddrOrHostName = string.Empty;
        /// <summary>
        /// Holds the last XML produced and is returned as is when a later attempt throws before
        /// assigning it.
        /// </summary>
        private string csXmlData = string.Empty;
        /// <summary>
        /// Starts at -1 and changes only when a reply arrives, so -1 means no reply has been read
        /// yet.
        /// </summary>
        private int status = -1;

        // Constructor
        public IppGetPrinterAttributes(string ipAddrOrHostName)
        {
            // Nothing is checked here; an empty or bad value is found only when
            // constructPrinterUri runs.
            this.ipAddrOrHostName = ipAddrOrHostName;
        }

        // Construct the printer URI using Passed IP address or hostname
        private void constructPrinterUri()
        {
            // Null or empty input leaves printerUri as it was, which is empty on the first call,
            // so the caller sends no request.
            if(string.IsNullOrEmpty(this.ipAddrOrHostName))
                return;

            // Any exception is logged and swallowed, and printerUri keeps its earlier value.
            try
            {
                string str = string.Empty;
                IPAddress ipAddr;

                // A host name fails TryParse and is used as given in the URI; literal IPv4 and
                // IPv6 addresses are formatted by address family.
                if (IPAddress.TryParse(this.ipAddrOrHostName, out ipAddr))
                {
                    switch (ipAddr.AddressFamily)
                    {
                        case AddressFamily.InterNetwork:
                        {
                            //  Use IPv4 address
                            this.printerUri = string.Format("http://{0}:631/ipp/print", this.ipAddrOrHostName);
                            break;
                        }
                        case AddressFamily.InterNetworkV6:
                        {
                            // Use IPv6 address
                            this.printerUri = string.Format("http://[{0}]:631/ipp/print", this.ipAddrOrHostName);
                            break;
                        }
                        // Any other family logs the error and returns without setting printerUri.
                        default:
                        {
                            str = "Invalid Ip address or hostname";
                            Logging.LogErr(string.Format("Priner URI construction failed : {0}", str));
                            return;
                        }
                    }
                }
                else
                {
                    // Use host name
                    this.printerUri = string.Format("http://{0}:631/ipp/print", this.ipAddrOrHostName);
                }

                // This also runs for a host name, logging its URI.
                Logging.Log1(string.Format("Printer uri : {0}", this.printerUri));
            }
            catch (Exception ex)
            {
                string csExptnMsg = "Invalid Ip address or hostname, Exception due to : " + ex.Message + ex.StackTrace;
                Logging.LogErr(csExptnMsg);
            }
        }

        // Construct the printer URI using passed IP Address or hostname, invoke IPP
        //  GetPrinterAttributes request and provide the Xml payload
        protected async override Task<string> GetXmlDataFromIppResponse()
        {
            // The task is created cold, so nothing runs until Start is called below, and the
            // blocking IPP exchange then runs inside the task body.
            Task<string> task1 = new Task<string>
        (
            new Func<string>(
                () =>
                {
                    try
                    {
                        // Construct printer URI and invoke requestPrinterAttributes,
                        //  create Xml data
                        this.constructPrinterUri();

                        // printerUri stays empty when the input is null or empty, or parses to
                        // another address family; no request is sent then.
                        if (string.IsNullOrEmpty(this.printerUri))
                            return string.Empty;

                        IppXmlPayloadGPA ippXmlPayloadGPA = new IppXmlPayloadGPA();
                        // The keyword "all" asks the printer for every attribute it supports; this
                        // line also overwrites status with the returned value.
                        this.status = this.requestPrinterAttributes("all");

                        // If the Status indicates success, i.e. status == 0, create the xml payload.
                        //  else get the bare Xml payload
                        if (this.opResponse != null)
                        {
                            // A status of zero is the IPP successful-ok code.
                            if (this.status == 0)
                            {
                                this.csXmlData = ippXmlPayloadGPA.CreateXmlPayloadFromIPPResponse(this.opResponse);
                                Logging.Log1("XmlPayloadFromIPPResponse:\n" + this.csXmlData);
                            }
                            else
                            {
                                // Passing true closes the root element, so the caller still gets
                                // well-formed XML that has no attributes in it.
                                this.csXmlData = ippXmlPayloadGPA.GetBareXmlPayload(true);
                                Logging.LogErr("Ipp request failed, Status code ", this.status);
                            }
                        }
                        else
                            return string.Empty;
                    }
                    catch (Exception ex)
                    {
                        // After an exception csXmlData is not reset, so the method returns
                        // whatever an earlier call left there, or an empty string.
                        string csExptnMsg = "Unable to construct xml from ipp response due to message : " + ex.Message + ex.StackTrace;
                        Logging.LogErr(csExptnMsg);
                    }

                    return this.csXmlData;
                }
            ));

            // Starting the task here and then awaiting it hands the XML string back to the caller
            // once the request has finished.
            task1.Start();

            // Exit with return result once the task is completed
            string retVal = await task1;
            return retVal;
        }

        // Construct the IPP operation object and complete the IPP operation
        private int requestPrinterAttributes(string attrName)
        {
            // The group is built fresh on every request, with the charset and natural-language
            // attributes first, since IPP expects those two to lead the operation attributes;
            // printer-uri and requested-attributes are appended after them.
            operationAttrGroup = this.createOperationAttrGroup();

            this.requestForGetPrinterAttributesTo(this.operationAttrGroup, attrName);
            IppOps.OperationRequest oReq =
            new IppOps.OperationRequest();
            oReq.OperationAttrGroup = this.operationAttrGroup;
            this.ippObjectConfig = new IppOps.IppObjectConfig();
            // The certificate callback is set on the config before the IppObject is built from it.
            iCertificateAccept userAcceptCallback = new IppUtil.CertificateAccept();
            this.ippObjectConfig.setUserAcceptCertificate(userAcceptCallback);
            IppOps.IppObject ippObj = new IppOps.IppObject(ippObjectConfig);
            try
            {
                // If the call throws, the exception is logged, and opResponse keeps its previous
                // value, which is null on the first request.
                this.opResponse =
                    ippObj.getPrinterAttributes(
                        oReq);
            }
            catch (Exception ex)
            {
                string csExptnMsg =
                    "Unable to obtain device status due to message : " + ex.Message + ex.StackTrace;
                Logging.LogErr(csExptnMsg);
            }
            finally
            {
                // The connection is closed whether the call succeeded or threw.
                ippObj.closeConnection();
            }

            if (this.opResponse != null)
            {
                // The reply's code replaces status; with no reply, status stays at its earlier
                // value, -1 at first.
                this.status = opResponse.IppStatusCode;

                if (this.status >= 0x0400)                                      //  0x0400 : client error. Refer RFC2911
                    Logging.Log1("getPrinterAttributes Status code ", this.status);

                // The file dump happens only when a file name has been set.
                if (!string.IsNullOrEmpty(this.DEFAULT_ATTR_DATA_FILE_NAME))
                    logTheOpResponse(opResponse);
            }

            return this.status;
        }

        /// <summary>
        /// Each call returns a new group holding utf-8 and en-us, so groups are never shared
        /// between requests.
        /// </summary>
        private iAttributeGroup createOperationAttrGroup()
        {
            iValueElement ve;
            iAttributeValue av;
            iAttribute attr;
            iAttributeGroup operationAttrGroup = new AttributeGroup();

            // attributes-charset
            ve = _veFactory.makeCharsetValue("utf-8");
            av = new AttributeValue(ve);
            attr = new IppAttribute("attributes-charset", av);
            operationAttrGroup.addAttribute(attr);

            //attributes-natural-language
            ve = _veFactory.makeNaturalLangValue("en-us");
            av = new AttributeValue(ve);
            attr = new IppAttribute("attributes-natural-language", av);
            operationAttrGroup.addAttribute(attr);

            return operationAttrGroup;
        }

        /// <summary>
        /// Adds printer-uri from the current printerUri, then one requested-attributes keyword;
        /// _requestedAttrValue keeps that keyword.
        /// </summary>
        internal void requestForGetPrinterAttributesTo(iAttributeGroup operationAttrGroup, string reqAttribute)
        {
            iValueElement ve = _veFactory.makeURIValue(this.printerUri);
            iAttributeValue av;

            IppAttribute attr = new IppAttribute("printer-uri", ve);
            operationAttrGroup.addAttribute(attr);

            _requestedAttrValue = reqAttribute;
            ve = _veFactory.makeKeywordValue(_requestedAttrValue);
            av = new AttributeValue(ve);
            attr = new IppAttribute("requested-attributes", av);
            operationAttrGroup.addAttribute(attr);
        }

        /// <summary>
        /// Builds printer-uri and one requested-attributes attribute that holds every keyword in
        /// the list; a null list adds only printer-uri.
        /// </summary>
        internal void requestForGetPrinterAttributesTo(iAttributeGroup operationAttrGroup, List<string> list)
        {
            iValueElement ve;
            iAttributeValue av = null;

            ve = _veFactory.makeURIValue(this.printerUri);
            IppAttribute attr = new IppAttribute("printer-uri", ve);
            operationAttrGroup.addAttribute(attr);

            if (list != null)
            {
                int listSize = list.Count;

                // A single name gets its own value object, while a longer list puts all names into
                // one value: for ["printer-state","printer-name"], the first creates the
                // AttributeValue, the second is appended to it, and _requestedAttrValue ends as
                // printer-name.
                if (listSize == 1)
                {
                    _requestedAttrValue = list[0];
                    ve = _veFactory.makeKeywordValue(_requestedAttrValue);
                    av = new AttributeValue(ve);
                }
                else
                {
                    for (int i = 0; i < listSize; i++)
                    {
                        _requestedAttrValue = list[i];
                        ve = _veFactory.makeKeywordValue(_requestedAttrValue);
                        if (i == 0)
                            av = new AttributeValue(ve);
                        else
                            av.addValueElement(ve);
                    }
                }

                attr = new IppAttribute("requested-attributes", av);
                operationAttrGroup.addAttribute(attr);
            }
        }

        // Traverse and print the response
        internal void logTheOpResponse(iOperationResponse opResponse)
        {
            // Each call replaces the static dow with a new writer on the data file and closes it
            // at the end, so calls on different instances share that one field.
            IppStatusCode scMsg = new IppStatusCode(opResponse.IppStatusCode);
            dow = new DataOutputWriter(DEFAULT_ATTR_DATA_FILE_NAME);
            if (dow != null)
            {
                dow.println();
                dow.println("****** READING THE OPERATION RESPONSE OBJECT:  *******");
                dow.println("*");
                dow.println("*");
                dow.println("* Ipp Version number from printer = " + opResponse.IppVersionNumber);
                dow.println("* Request ID from printer = " + opResponse.RequestID.ToString());
                dow.println("* Ipp Response = " + scMsg.getStatusCodeMsg());
                dow.println("*");
                dow.println();

                // The groups are written in a fixed order: operation, printer, then unsupported,
                // each as content followed by its name list, and a note for any group that is
                // absent.
                iAttributeGroup operationAttributeGroup = opResponse.OperationAttributeGroup;
                if (operationAttributeGroup != null)
                {
                    // If attribute display is true, we will print the values too, else only attribute names
                    printContent(operationAttributeGroup, _attributeDisplay, "Operation Attribute Group");
                    printAttributeNameList(operationAttributeGroup, "Operation Attribute Group");
                }
                else
                    dow.println("  Operation Response does not contain a Operation Attribute Group");

                iAttributeGroup printerAttributeGroup = opResponse.PrinterAttributeGroup;
                if (printerAttributeGroup != null)
                {
                    // If attribute display is true, we will print the values too, else only attribute names
                    printContent(printerAttributeGroup, _attributeDisplay, "Printer Attribute Group");
                    printAttributeNameList(printerAttributeGroup, "Printer Attribute Group");
                }
                else
                    dow.println("  Operation Response does not contain a Printer Attribute Group");

                iAttributeGroup unsupportedAttributeGroup = opResponse.UnsupportedAttributeGroup;
                if (unsupportedAttributeGroup != null)
                {
                    // If attribute display is true, we will print the values too, else only attribute names
                    printContent(unsupportedAttributeGroup, _attributeDisplay, "Unsupported Attribute Group");
                    printAttributeNameList(unsupportedAttributeGroup, "Unsupported Attribute Group");
                }
                else
                {
                    dow.println();
                    dow.println("  Operation Response does not contain a Unsupported Attribute Group");
                }

                dow.close();
            }
        }

        private void printContent(iAttributeGroup attributeGroup, bool nameOnly, string name)
        {
            int display;
            // The flag maps to the writer's integer mode, with true giving 0 and false giving 1.
            if (nameOnly) display = 0; else display = 1;
            dow.printContent(attributeGroup, display, name);
        }

        private void printAttributeNameList(iAttributeGroup attributeGroup, string name)
        {
            dow.printAttributeNameList(attributeGroup);
        }

        /// <summary>
        /// Static writer shared by all instances; it stays null until logTheOpResponse assigns it.
        /// </summary>
        private static iDataOutputWriter dow = null;
    }
}
