/*
 * Reads printer capabilities, links and names from a ProductData.xml stream and from plain
 * properties in the driver's property bag. The XML is loaded on first lookup and cached in
 * _productDataDocument_private. Public getters go through private Try helpers that read the main
 * document first and then the document returned by TryGetStoreAppSupplementalXmlDocument. Missing
 * elements, a missing document and parse errors all become an empty string, and the boolean
 * getters turn that string into a flag by exact comparison. The static name and PDL getters read
 * the bag directly and fall back to "" or AUTO on failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Utility;
using ObbeNo;

namespace Obrefen.Printers.Extensions.Common.Model
{
    public class ProductDataUtility
    {
        #region Private Members
        /// <summary>
        /// Keys are the uppercase protocol names and use the default case-sensitive comparer, so
        /// "imaging" would not be found.
        /// </summary>
        Dictionary<string, ScanProtocolEnum> _scanProtocolsDictionary = new Dictionary<string, ScanProtocolEnum>();
        Dictionary<string, DataModelIdsClr.ValueEnum> _scanImageFormatsDictionary = new Dictionary<string, DataModelIdsClr.ValueEnum>();
        Dictionary<string, DataModelIdsClr.ValueEnum> _printSubmissionTypesDictionary = new Dictionary<string, DataModelIdsClr.ValueEnum>(); //NOTE: Currently NOT USED, this if for reference 
        /// <summary>
        /// When this is null, TryGetXmlDocument cannot load anything and every XML-based getter
        /// returns "", while the instance name and PDL getters return their fallbacks.
        /// </summary>
        private IPrinterPropertyBag _driverProperties;
        #endregion

        /// <summary>
        /// Null means either not loaded yet or loading failed, so a failed load is tried again on
        /// every lookup.
        /// </summary>
        XDocument _productDataDocument_private = null;
        bool _haveCheckedForSupplementalProductData = false;
        XDocument _supplementalProductDataDocument_private = null;
        Hashtable _supplementalProductDataXmlHashTable = new Hashtable();

        /// <summary>
        /// Each value has a matching uppercase key in _scanProtocolsDictionary.
        /// </summary>
        public enum ScanProtocolEnum
        {
            Imaging,
            EIP,
            WSD,
            IPP,
            USBRaw
        }

        #region Class Constructors
        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so keys within each dictionary must stay
        /// unique. "PCLm" is the only mixed-case key, and lookups must match it exactly.
        /// </summary>
        public ProductDataUtility(IPrinterPropertyBag driverProperties)
        {
            _driverProperties = driverProperties;

            _scanProtocolsDictionary.Add("IMAGING", ProductDataUtility.ScanProtocolEnum.Imaging);
            _scanProtocolsDictionary.Add("EIP", ProductDataUtility.ScanProtocolEnum.EIP);
            _scanProtocolsDictionary.Add("WSD", ProductDataUtility.ScanProtocolEnum.WSD);
            _scanProtocolsDictionary.Add("IPP", ProductDataUtility.ScanProtocolEnum.IPP);
            _scanProtocolsDictionary.Add("USBRAW", ProductDataUtility.ScanProtocolEnum.USBRaw);

            _scanImageFormatsDictionary.Add("PDF", DataModelIdsClr.ValueEnum.PDF_UEX);
            _scanImageFormatsDictionary.Add("TIFF", DataModelIdsClr.ValueEnum.TIFF_UEX);
            _scanImageFormatsDictionary.Add("JPEG", DataModelIdsClr.ValueEnum.JPEG_UEX);
            _scanImageFormatsDictionary.Add("PNG", DataModelIdsClr.ValueEnum.PNG_UEX);
            _scanImageFormatsDictionary.Add("BMP", DataModelIdsClr.ValueEnum.BMP_UEX);

            _printSubmissionTypesDictionary.Add("PDF", DataModelIdsClr.ValueEnum.PDF_UEX);
            _printSubmissionTypesDictionary.Add("PS", DataModelIdsClr.ValueEnum.PostScript_UEX);
            _printSubmissionTypesDictionary.Add("PCL5", DataModelIdsClr.ValueEnum.PCL5C_UEX);
            _printSubmissionTypesDictionary.Add("PCL6", DataModelIdsClr.ValueEnum.PCL6_UEX);
            _printSubmissionTypesDictionary.Add("PCLm", DataModelIdsClr.ValueEnum.PCLM_UEX);
            _printSubmissionTypesDictionary.Add("XPS", DataModelIdsClr.ValueEnum.XPS_UEX);
            _printSubmissionTypesDictionary.Add("TIFF", DataModelIdsClr.ValueEnum.TIFF_UEX);
            _printSubmissionTypesDictionary.Add("JPEG", DataModelIdsClr.ValueEnum.JPEG_UEX);
            _printSubmissionTypesDictionary.Add("HPGL", DataModelIdsClr.ValueEnum.HPGL2_UEX);
            _printSubmissionTypesDictionary.Add("TEXT", DataModelIdsClr.ValueEnum.Text_UEX);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Any non-empty value counts as supported, even "0". Only a missing element, which gives
        /// "", yields false.
        /// </summary>
        public bool GetBelmerenCapabilityFromProductData()
        {
            string result = TryGetCapabilitiesString("BELMERENLevel");

            return result != ""; // Example, BELMEREN level can be "1.0"
        }

        /// <summary>
        /// The sense is inverted here: only the exact text "false" gives false. A missing element
        /// ("") or "False" both give true.
        /// </summary>
        public bool GetEarthSmartFromProductData()
        {
            string result = TryGetCapabilitiesString("EarthSmartSupport");
            return (!result.Equals("false"));
        }

        /// <summary>
        /// As with the level check above, any non-empty CBRLevel counts as supported.
        /// </summary>
        public bool GetCbrCapabilityFromProductData()
        {
            string result = TryGetCapabilitiesString("CBRLevel");

            return result != ""; // Example, CBR level can be "3.0"
        }

        /// <summary>
        /// Only the exact text "Color" gives true; "color" or a missing element give false.
        /// </summary>
        public bool GetPrinterColorCapability()
        {
            string result = TryGetCapabilitiesString("ColorCapability");

            return result.Equals("Color");
        }

        /// <summary>
        /// This getter and the next two read direct children of the root, not of capabilities, and
        /// return "" when the element is absent.
        /// </summary>
        public string TryGetPrinterColorAndCRUsUrl()
        {
            string result = TryGetRootLevelString("CWISColorLevelsLink");

            return result;
        }

        public string TryGetPrinterPaperStatusUrl()
        {
            string result = TryGetRootLevelString("CWISPaperLevelsLink");

            return result;
        }

        public string TryGetProductDisplayString()
        {
            string result = TryGetRootLevelString("ReleaseDescriptorWithSpaces");

            return result;
        }

        /// <summary>
        /// An entry whose ModelName matches this printer's model name wins over the root-level
        /// value.
        /// </summary>
        public string TryGetPLRoutingString()
        {
            string result = TryGetRootLevelOrPerModelString("WebLinkModelId");

            return result;
        }

        /// <summary>
        /// Only the exact value "Available" gives true.
        /// </summary>
        public bool IsLegacyBidiJobStatusSupported()
        {
            string result = TryGetCapabilitiesString("LegacyBidiJobStatusSupport");

            return (result == "Available" ? true : false);

        }

        /// <summary>
        /// The family is uppercased before an ordinal-style comparison, so "DocuSP" matches. An
        /// empty or missing family selects "FAMv4_O2".
        /// </summary>
        public string GetHelpModelName()
        {
            String strControllerFamily = this.TryGetControllerFamily();

            if (strControllerFamily.ToUpperInvariant().Equals("DOCUSP", StringComparison.InvariantCulture) == true)
            {
                return "FAMv4_P2";
            }
            else
            {

                return "FAMv4_O2";
            }
        }

        public string TryGetOutputDestinationStringOverrideAlgorithm()
        {
            string result = TryGetCapabilitiesString("OutputDestinationStringOverrideAlgorithm");

            return result;
        }

        /// <summary>
        /// GetHelpModelName relies on this value. The helper returns "" rather than null when the
        /// element is missing.
        /// </summary>
        public string TryGetControllerFamily()
        {
            string result = TryGetCapabilitiesString("ControllerFamily");

            return result;
        }

        public string TryGetUrlStyle()
        {
            string result = TryGetCapabilitiesString("UrlStyle");

            return result;
        }

        public string TryGetBiDiStyle()
        {
            string result = TryGetCapabilitiesString("BidiStyle");

            return result;
        }

        /// <summary>
        /// The instance overloads pass the bag stored by the constructor to the static versions.
        /// </summary>
        public string GetInternalProductName()
        {
            return GetInternalProductName(_driverProperties);
        }

        /// <summary>
        /// ProductName is stored as Base64 of UTF-8 bytes. A missing or malformed value makes the
        /// conversion throw; the exception is caught and "" is returned.
        /// </summary>
        public static string GetInternalProductName(IPrinterPropertyBag driverProperties)
        {
            string productName = "";
            string exceptionMessage = "";

            try
            {
                if (driverProperties != null)
                {
                    string bytesProductName = driverProperties.GetString("ProductName");
                    byte[] bytes = Convert.FromBase64String(bytesProductName);
                    productName = Encoding.UTF8.GetString(bytes);
                }
            }
            catch (Exception ex)
            {
                exceptionMessage = ex.Message;
            }

            // An empty name, whether missing, failed or decoded to nothing, raises the debug
            // assertion but is still returned as "".
            if (string.IsNullOrEmpty(productName))
            {
                ObrefenDebug.Assert(false, "ProductDataUtility.GetProductName() failed to get the ProductName from the DriverPropertyBag's PropertySet: " + exceptionMessage, "false", 358, "GetInternalProductName", "D:\\git_workspaces\\V4\\Free_DA\\src\\VoyagerCommonSource\\Model\\ProductDataUtility.cs");
            }

            return productName;
        }

        public string GetProductModelName()
        {
            return GetProductModelName(_driverProperties);
        }

        /// <summary>
        /// Unlike the product name, the model name is read as plain text with no Base64 step.
        /// </summary>
        public static string GetProductModelName(IPrinterPropertyBag driverProperties)
        {
            string productName = "";
            string exceptionMessage = "";

            try
            {
                if (driverProperties != null)
                {
                    productName = driverProperties.GetString("ProductModelName");
                }
            }
            catch (Exception ex)
            {
                exceptionMessage = ex.Message;
            }

            if (string.IsNullOrEmpty(productName))
            {
                ObrefenDebug.Assert(false, "ProductDataUtility.GetProductModelName() failed to get the ProductModelName from the DriverPropertyBag's PropertySet: " + exceptionMessage, "false", 391, "GetProductModelName", "D:\\git_workspaces\\V4\\Free_DA\\src\\VoyagerCommonSource\\Model\\ProductDataUtility.cs");
            }

            return productName;
        }

        public int GetPdl()
        {
            return GetPdl(_driverProperties);
        }

        /// <summary>
        /// A stored 0, a read failure and a null bag all give (int)AUTO, so a real 0 cannot be told
        /// apart from a missing value.
        /// </summary>
        public static int GetPdl(IPrinterPropertyBag driverProperties)
        {
            string exceptionMessage = "";
            int productPdl = 0;
            try
            {
                if (driverProperties != null)
                {
                    productPdl = driverProperties.GetInt("FEAT_DRIVER_PDL");
                }
            }
            catch (Exception ex)
            {
                exceptionMessage = ex.Message;
            }

            if (productPdl != 0)
                return productPdl;
            else return (int)DataModelIdsClr.ValueEnum.AUTO;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Looks up root/capabilities/elementName and returns the first matching child's text. If
        /// capabilities is missing, the NullReferenceException is swallowed and the supplemental
        /// document is tried. The supplemental document is consulted only when the main document
        /// loaded.
        /// </summary>
        string TryGetCapabilitiesString(string elementName)
        {
            XDocument document = TryGetXmlDocument();
            if (document != null)
            {
                try
                {
                    XElement xmlRootElement = document.Root;
                    XElement capabilitiesElement = xmlRootElement.Element("capabilities");
                    XElement element = capabilitiesElement.Element(elementName);
                    if (element != null)
                    {
                        return element.Value;
                    }
                }

                catch { }

                // The supplemental document is searched along the same capabilities path.
                XDocument supplementalProductDataDocument = TryGetStoreAppSupplementalXmlDocument();
                if (supplementalProductDataDocument != null)
                {
                    try
                    {
                        XElement xmlRootElement = supplementalProductDataDocument.Root;
                        XElement capabilitiesElement = xmlRootElement.Element("capabilities");
                        XElement element = capabilitiesElement.Element(elementName);
                        if (element != null)
                        {
                            return element.Value;
                        }
                    }

                    catch { }
                }
            }
            //no non-Capabilities element supported at this time
            return "";
        }

        /// <summary>
        /// Searches in four steps: a matching models entry in the main document, the main root, a
        /// matching models entry in the supplemental document, then the supplemental root.
        /// modelName is read once and compared by exact equality with each entry's ModelName child.
        /// </summary>
        string TryGetRootLevelOrPerModelString(string elementName)
        {
            XDocument document = TryGetXmlDocument();
            if (document != null)
            {
                //first check if there is a models list to check for modelnames
                String modelName = this.GetProductModelName();
                try
                {
                    XElement xmlRootElement = document.Root;
                    XElement modelsElement = xmlRootElement.Element("models");

                    // Descendants() visits every nested element, not only direct children of
                    // models. With no models element the foreach throws, and the empty catch moves
                    // on to the root-level check.
                    foreach (XElement modelElement in modelsElement?.Descendants())
                    {
                        if (modelElement.Element("ModelName")?.Value == modelName)
                        {
                            XElement element = modelElement.Element(elementName);
                            if (element != null)
                            {
                                return element.Value;
                            }
                        }
                    }
                }

                catch { }

                try
                {
                    XElement xmlRootElement = document.Root;
                    XElement rootLevelElement = xmlRootElement.Element(elementName);
                    if (rootLevelElement != null)
                    {
                        return rootLevelElement.Value;
                    }
                }

                catch { }

                XDocument supplementalProductDataDocument = TryGetStoreAppSupplementalXmlDocument();
                if (supplementalProductDataDocument != null)
                {
                    try
                    {
                        XElement xmlRootElement = supplementalProductDataDocument.Root;
                        XElement modelsElement = xmlRootElement.Element("models");

                        if (modelsElement != null)
                        {
                            foreach (XElement modelElement in modelsElement.Descendants())
                            {
                                if (modelElement.Element("ModelName")?.Value == modelName)
                                {
                                    XElement element = modelElement.Element(elementName);
                                    if (element != null)
                                    {
                                        return element.Value;
                                    }
                                }
                            }
                        }
                    }

                    catch { }

                    try
                    {
                        XElement xmlRootElement = supplementalProductDataDocument.Root;
                        XElement rootLevelElement = xmlRootElement.Element(elementName);
                        if (rootLevelElement != null)
                        {
                            return rootLevelElement.Value;
                        }
                    }

                    catch { }
                }
            }
            return "";
        }

        /// <summary>
        /// Looks only at direct children of the root, first in the main document and then in the
        /// supplemental one.
        /// </summary>
        string TryGetRootLevelString(string elementName)
        {
            XDocument document = TryGetXmlDocument();
            if (document != null)
            {
                try
                {
                    XElement xmlRootElement = document.Root;
                    XElement element = xmlRootElement.Element(elementName);
                    if (element != null)
                    {
                        return element.Value;
                    }
                }

                catch { }

                XDocument supplementalProductDataDocument = TryGetStoreAppSupplementalXmlDocument();
                if (supplementalProductDataDocument != null)
                {
                    try
                    {
                        XElement xmlRootElement = supplementalProductDataDocument.Root;
                        XElement element = xmlRootElement.Element(elementName);
                        if (element != null)
                        {
                            return element.Value;
                        }
                    }

                    catch { }
                }
            }
            return "";
        }

        /// <summary>
        /// Collects the text of every element named elementName at any depth under capabilities.
        /// The result is a lazy query, so Count() and each later enumeration re-run it.
        /// </summary>
        IEnumerable<string> TryGetCapabilitiesListOfString(string elementName)
        {
            IEnumerable<string> enumerator = new List<string>();

            XDocument document = TryGetXmlDocument();
            if (document != null)
            {
                try
                {
                    XElement xmlRootElement = document.Root;
                    XElement capabilitiesElement = xmlRootElement.Element("capabilities");
                    // If capabilities is missing, allElements is null and the Select below throws;
                    // the catch leaves enumerator as the empty list.
                    IEnumerable<XElement> allElements = capabilitiesElement?.Descendants().Where(elem => elem.Name == elementName);
                    enumerator = allElements.Select(values => values.Value);
                }

                catch { }
            }

            // Unlike the single-value helpers, this fallback runs even when the main document
            // failed to load.
            if (enumerator.Count() == 0)
            {
                //check the Supplemental data if main data doesn't have any values
                XDocument supplementalProductDataDocument = TryGetStoreAppSupplementalXmlDocument();
                if (supplementalProductDataDocument != null)
                {
                    try
                    {
                        XElement xmlRootElement = supplementalProductDataDocument.Root;
                        XElement capabilitiesElement = xmlRootElement.Element("capabilities");
                        IEnumerable<XElement> allElements = capabilitiesElement?.Descendants().Where(elem => elem.Name == elementName);
                        enumerator = allElements.Select(values => values.Value);
                    }

                    catch (Exception e)
                    {
                        ObrefenDebug.Assert(false, e.Message, "false", 1120, "TryGetCapabilitiesListOfString", "D:\\git_workspaces\\V4\\Free_DA\\src\\VoyagerCommonSource\\Model\\ProductDataUtility.cs");
                    }
                }
            }

            return enumerator;
        }

        /// <summary>
        /// Loads and caches the main document on first use. If GetReadStream throws, the empty
        /// MemoryStream is loaded instead, that load fails, and the cache stays null.
        /// </summary>
        XDocument TryGetXmlDocument()
        {
            if (_productDataDocument_private == null)
            {
                Stream memoryStream = new MemoryStream();

                try
                {
                    try
                    {
                        memoryStream = _driverProperties.GetReadStream("ProductData.xml");
                    }

                    catch { }

                    try
                    {
                        _productDataDocument_private = XDocument.Load(memoryStream);
                    }

                    catch { }
                }

                finally
                {
                    // The finally block closes whichever stream was used, the property-bag stream
                    // or the initial empty one.
                    if (memoryStream != null)
                    {
                        memoryStream.Close();
                        memoryStream.Dispose();
                    }
                }
            }

            return _productDataDocument_private;
        }

        /// <summary>
        /// Marks the supplemental check as done and returns the cached supplemental document field.
        /// </summary>
        XDocument TryGetStoreAppSupplementalXmlDocument()
        {
            bool haveChecked = _haveCheckedForSupplementalProductData;

            _haveCheckedForSupplementalProductData = true;

            return _supplementalProductDataDocument_private;
        }
        #endregion
    }
}
