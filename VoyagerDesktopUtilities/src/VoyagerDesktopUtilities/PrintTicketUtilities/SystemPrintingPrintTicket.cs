/*
 * Wraps a System.Printing print queue and one print ticket taken from it, and serves feature
 * queries and edits through the abstract print-ticket interface. The static factories open the
 * queue through GetPrintQueue with a requested access level, which reports whether queue defaults
 * may be written. The private constructor then picks the incoming, user-default or printer-default
 * ticket and caches the queue's capabilities both as a PrintCapabilities object and as parsed XML.
 * Reads use either typed PrintTicket properties or the ticket serialized to XML, and XML-based
 * setters pass the resulting element to SavePrintTicket, which rebuilds the ticket and marks it
 * pending. CommitPrintTicketChanges writes the ticket back to the queue only when changes are both
 * allowed and pending.
 */
using ObbeNo;
using System;
using System.IO;
using System.Printing;
using System.Printing.Interop;
using System.Text;
using System.Xml;
using System.Security;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;

namespace VoyagerDesktopUtilities.PrintTicketUtilities
{
    public class SystemPrintingPrintTicket : IAbstractPrintTicket
    {
        /// <summary>
        /// Queue the ticket and capabilities were read from; CommitPrintTicketChanges writes the
        /// ticket back to it.
        /// </summary>
        private PrintQueue _printQueue = null;
        /// <summary>
        /// Whether commits may write to the queue. It starts from GetPrintQueue's access outcome
        /// and is forced to false for an incoming ticket.
        /// </summary>
        private bool _fQueueChangesAllowed = true;
        /// <summary>
        /// Set by setters that change the ticket and by SavePrintTicket; cleared by a commit and by
        /// DEVMODE conversion. PrintTicketChanged reports it.
        /// </summary>
        private bool _fQueueChangesPending = false;
        /// <summary>
        /// Chooses the commit target: true writes UserPrintTicket, false writes DefaultPrintTicket.
        /// </summary>
        private bool _fUserPrintTicketTargeted = true;
        /// <summary>
        /// Working ticket. Typed property setters change it in place, while SavePrintTicket
        /// replaces it with a new instance.
        /// </summary>
        private System.Printing.PrintTicket _ticket = null;
        private System.Printing.PrintCapabilities _capabilities = null;
        /// <summary>
        /// Capability XML parsed once in the constructor, or null if parsing failed;
        /// GetPrintCapabilitiesAsXmlDocument returns this cache.
        /// </summary>
        private XDocument _XDocCapabilities = null;
        /// <summary>
        /// Passed to every PrintTicketCommon lookup that maps feature names to descriptions. It is
        /// not reassigned in this class, so it keeps E_PT_NOT_FOR_USE_WITH_PSA.
        /// </summary>
        private AbstractPrintTicketForUseWithAppAndDriverType _eForUseWithAppAndDriverType = AbstractPrintTicketForUseWithAppAndDriverType.E_PT_NOT_FOR_USE_WITH_PSA;
        /// <summary>
        /// Tells the constructor which ticket to start from.
        /// </summary>
        private enum TypeOfPrintTicket { Incoming, UserDefault, PrinterDefault }

        /// <summary>
        /// Requests AdministratePrinter access so that commits can write the user ticket. If
        /// GetPrintQueue has to fall back to UsePrinter, the object is still returned but cannot
        /// commit. A null or empty name selects the local default queue, and null is returned when
        /// no queue could be opened.
        /// </summary>
        public static SystemPrintingPrintTicket GetUserDefaultSystemPrintingPrintTicketForQueueAsAdmin(string sPrintQueueName, bool notifyUserOnFailure)
        {
            // The initial value is overwritten, because GetPrintQueue always assigns the out
            // parameter.
            bool fQueueChangesAllowedFromPrintQueueUtility = true;
            PrintQueue thePrintQueue = GetPrintQueue(sPrintQueueName, System.Printing.PrintSystemDesiredAccess.AdministratePrinter, out fQueueChangesAllowedFromPrintQueueUtility, notifyUserOnFailure);
            if (thePrintQueue != null)
            {
                return new SystemPrintingPrintTicket(thePrintQueue,
                    null, SystemPrintingPrintTicket.TypeOfPrintTicket.UserDefault, fQueueChangesAllowedFromPrintQueueUtility);
            }
            return null;
        }

        /// <summary>
        /// Same as the admin factory but with UsePrinter access, so the flag comes back false and
        /// CommitPrintTicketChanges only clears the pending flag.
        /// </summary>
        public static SystemPrintingPrintTicket GetUserDefaultSystemPrintingPrintTicketForQueueAsUser(string sPrintQueueName, bool notifyUserOnFailure)
        {
            bool fQueueChangesAllowedFromPrintQueueUtility = false; // we ask for UsePrinter as requested access
            PrintQueue thePrintQueue = GetPrintQueue(sPrintQueueName, System.Printing.PrintSystemDesiredAccess.UsePrinter, out fQueueChangesAllowedFromPrintQueueUtility, notifyUserOnFailure);
            if (thePrintQueue != null)
            {
                return new SystemPrintingPrintTicket(thePrintQueue,
                    null, SystemPrintingPrintTicket.TypeOfPrintTicket.UserDefault, fQueueChangesAllowedFromPrintQueueUtility);
            }
            return null;
        }

        /// <summary>
        /// Starts from the queue's DefaultPrintTicket instead of the user ticket. Because access is
        /// UsePrinter, changes cannot be committed to the queue.
        /// </summary>
        public static SystemPrintingPrintTicket GetPrinterDefaultSystemPrintingPrintTicketForQueueAsUser(string sPrintQueueName, bool notifyUserOnFailure)
        {
            bool fQueueChangesAllowedFromPrintQueueUtility = false; // we ask for UsePrinter as requested access
            PrintQueue thePrintQueue = GetPrintQueue(sPrintQueueName, System.Printing.PrintSystemDesiredAccess.UsePrinter, out fQueueChangesAllowedFromPrintQueueUtility, notifyUserOnFailure);
            if (thePrintQueue != null)
            {
                return new SystemPrintingPrintTicket(thePrintQueue,
                    null, SystemPrintingPrintTicket.TypeOfPrintTicket.PrinterDefault, fQueueChangesAllowedFromPrintQueueUtility);
            }
            return null;
        }

        /// <summary>
        /// Wraps a caller-supplied ticket and disables commits. If theTicket is null, the
        /// constructor falls through to the user, default or empty ticket instead.
        /// </summary>
        public static SystemPrintingPrintTicket GetSystemPrintingPrintTicketForQueueAndTicket(string sPrintQueueName, System.Printing.PrintTicket theTicket, bool notifyUserOnFailure)
        {
            bool fQueueChangesAllowedFromPrintQueueUtility = false; // we ask for UsePrinter as requested access since we are using someone else's print ticket
            PrintQueue thePrintQueue = GetPrintQueue(sPrintQueueName, System.Printing.PrintSystemDesiredAccess.UsePrinter, out fQueueChangesAllowedFromPrintQueueUtility, notifyUserOnFailure);
            if (thePrintQueue != null)
            {
                return new SystemPrintingPrintTicket(thePrintQueue,
                    theTicket, SystemPrintingPrintTicket.TypeOfPrintTicket.Incoming, fQueueChangesAllowedFromPrintQueueUtility);
            }
            return null;
        }

        /// <summary>
        /// Chooses the starting ticket in priority order: incoming ticket, then the queue's user
        /// ticket (unless printer default was requested), then the queue's default ticket, and
        /// finally an empty ticket validated against the queue. It then caches both forms of the
        /// capabilities.
        /// </summary>
        private SystemPrintingPrintTicket(PrintQueue printQueue,
                System.Printing.PrintTicket theTicket,
                SystemPrintingPrintTicket.TypeOfPrintTicket eTypeOfPrintTicketToUse,
                bool fQueueChangesAllowed)
        {
            _printQueue = printQueue;
            _fQueueChangesAllowed = fQueueChangesAllowed;
            _fQueueChangesPending = false;

            // The following "if-elseif-else" block ensures that we have a
            // print ticket for the new print ticket object. The caller indicates
            // which one we should use when initializing the object.
            if ((eTypeOfPrintTicketToUse == TypeOfPrintTicket.Incoming) && theTicket != null)
            {
                _ticket = theTicket;
                _fUserPrintTicketTargeted = false;
                // The incoming ticket belongs to the caller, so commits are turned off whatever
                // access the queue was opened with.
                _fQueueChangesAllowed = false;
            }
            else if (TypeOfPrintTicket.PrinterDefault != eTypeOfPrintTicketToUse &&
                        _printQueue.UserPrintTicket != null)
            {
                // Reached for UserDefault requests, and for Incoming requests whose ticket was
                // null.
                _ticket = _printQueue.UserPrintTicket;
                _fUserPrintTicketTargeted = true;
            }
            else if (_printQueue.DefaultPrintTicket != null)
            {
                _ticket = _printQueue.DefaultPrintTicket;
                // A ticket taken from DefaultPrintTicket is written back to DefaultPrintTicket on
                // commit.
                _fUserPrintTicketTargeted = false;
            }
            else
            {
                // When the queue has neither ticket, an empty ticket is merged and validated at
                // job scope against the queue, so it holds values the device accepts. Such a
                // ticket is committed as the user ticket.
                _ticket = new System.Printing.PrintTicket();
                _ticket = _printQueue.MergeAndValidatePrintTicket(
                                _ticket, null,
                                PrintTicketScope.JobScope).ValidatedPrintTicket;
                _fUserPrintTicketTargeted = true;
            }
            // Used by IsSupportedPrintTicketFeature and GetRangeCapability for features that have
            // typed capability collections.
            _capabilities = _printQueue.GetPrintCapabilities();
            // The capability XML is loaded once here and cached. If it cannot be parsed, the cache
            // is left null, and every query that goes through GetPrintCapabilitiesAsXmlDocument
            // then sees null rather than the device's capabilities.
            try
            {
                _XDocCapabilities = XDocument.Load(_printQueue.GetPrintCapabilitiesAsXml());
            }
            catch (Exception)
            {
                _XDocCapabilities = null;
            }
        }

        public System.IO.MemoryStream GetPrintTicketXmlStream()
        {
            // Returns the ticket's own XML stream, which the caller then owns.
            return _ticket.GetXmlStream();
        }
        public System.IO.MemoryStream GetPrintCapabilitiesXmlStream()
        {
            return _printQueue.GetPrintCapabilitiesAsXml();
        }
        public bool PrintTicketChanged
        {
            get { return _fQueueChangesPending; }
        }
        public byte[] ConvertPrintTicketToDevMode(PrintTicketConverter ptConverter, BaseDevModeType devModeType)
        {
            // Clears the pending flag, so afterwards PrintTicketChanged reports false and
            // CommitPrintTicketChanges will not write to the queue until the ticket changes again.
            byte[] bReturnBytes = ptConverter.ConvertPrintTicketToDevMode(_ticket, devModeType);
            _fQueueChangesPending = false;
            return bReturnBytes;
        }
        /// <summary>
        /// The typed property setters here change _ticket in place without setting the pending
        /// flag, so on their own they do not make CommitPrintTicketChanges write anything.
        /// </summary>
        public Duplexing? Duplexing
        {
            get { return _ticket.Duplexing; }
            set { _ticket.Duplexing = value; }
        }
        public OutputColor? OutputColor
        {
            get { return _ticket.OutputColor; }
            set { _ticket.OutputColor = value; }
        }
        public int? PagesPerSheet
        {
            get { return _ticket.PagesPerSheet; }
            set { _ticket.PagesPerSheet = value; }
        }
        public Stapling? Stapling
        {
            get { return _ticket.Stapling; }
            set { _ticket.Stapling = value; }
        }
        /// <summary>
        /// The description maps a feature name to its abstract feature, namespace and current-value
        /// node type. The switches below depend on it.
        /// </summary>
        public PrintTicketFeatureDescription GetFeatureDescriptionForFeatureName(string sFeature)
        {
            return PrintTicketCommon.GetFeatureDescriptionForFeatureName(sFeature, _eForUseWithAppAndDriverType);
        }
        public PrintTicketFeatureDescription GetFeatureDescriptionForFeatureEnum(AbstractPrintTicketFeature eFeature)
        {
            return PrintTicketCommon.GetFeatureDescriptionForFeatureEnum(eFeature, _eForUseWithAppAndDriverType);
        }
        public bool IsSecurePrintSupported()
        {
            // Answered from the cached capability XML rather than from the typed capabilities.
            return PrintTicketCommon.IsSecurePrintSupported(GetPrintCapabilitiesAsXmlDocument());
        }
        /// <summary>
        /// Unknown feature names give false. For Print Schema Keywords v1.1 features, the
        /// capabilities root must declare a prefix for that namespace, otherwise the answer is
        /// false before any per-feature test runs.
        /// </summary>
        public bool IsSupportedPrintTicketFeature(string sPrintTicketFeatureName)
        {
            PrintTicketFeatureDescription PrintTicketFeatureDesc = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            if (PrintTicketFeatureDesc == null)
            {
                return false;
            }
            XNamespace nsPrintSchemaKeywordsV11 = null;
            string sPrintSchemaKeywordsPrefix = null;
            if (PrintTicketNamespace.PSKV11 == PrintTicketFeatureDesc.Namespace)
            {
                nsPrintSchemaKeywordsV11 = PrintTicketFeatureDescription.GetNamespace(PrintTicketNamespace.PSKV11);
                sPrintSchemaKeywordsPrefix = GetPrintCapabilitiesAsXmlDocument().Root.GetPrefixOfNamespace(nsPrintSchemaKeywordsV11);
                if (sPrintSchemaKeywordsPrefix == null)
                {
                    return false;
                }
            }

            switch (PrintTicketFeatureDesc.AbstractFeature)
            {
                case AbstractPrintTicketFeature.E_PT_SimpleSecurePrint:
                {
                    return this.IsSecurePrintSupported();
                }
                case AbstractPrintTicketFeature.E_PT_Duplex:
                {
                    // Features that have typed capability collections count as supported when the
                    // device lists at least one option.
                    return _capabilities.DuplexingCapability.Count > 0;
                }
                case AbstractPrintTicketFeature.E_PT_Collate:
                {
                    return _capabilities.CollationCapability.Count > 0;
                }
                case AbstractPrintTicketFeature.E_PT_OutputColor:
                {
                    return _capabilities.OutputColorCapability.Count > 0;
                }
                case AbstractPrintTicketFeature.E_PT_MediaSize:
                {
                    return _capabilities.PageMediaSizeCapability.Count > 0;
                }
                case AbstractPrintTicketFeature.E_PT_MediaType:
                {
                    return _capabilities.PageMediaTypeCapability.Count > 0;
                }
                case AbstractPrintTicketFeature.E_PT_Staple:
                {
                    return _capabilities.StaplingCapability.Count > 0;
                }
                case AbstractPrintTicketFeature.E_PT_Copies:
                {
                    // Copies count as supported only when MaxCopyCount is present and positive:
                    // 999 gives true, while null or 0 gives false.
                    return _capabilities.MaxCopyCount != null && _capabilities.MaxCopyCount.Value > 0;
                }
                case AbstractPrintTicketFeature.E_PT_Orientation:
                {
                    return _capabilities.PageOrientationCapability.Count > 0;
                }

                case AbstractPrintTicketFeature.E_PT_InputBin:
                {
                    // Input bins are checked by querying the capability XML node described by the
                    // feature description.
                    return PrintTicketCommon.IsSupportedBasedOnXmlCapabilityNodeQuery(this.GetPrintCapabilitiesAsXmlDocument(), PrintTicketFeatureDesc);
                }
                
                // Features without typed capability properties are checked by the same XML node
                // query.
                case AbstractPrintTicketFeature.E_PT_MediaColor:
                case AbstractPrintTicketFeature.E_PT_JobOutputBin:
                case AbstractPrintTicketFeature.E_PT_JobIdentification:
                case AbstractPrintTicketFeature.E_PT_JobHolePunch:
                case AbstractPrintTicketFeature.E_PT_Fold:
                case AbstractPrintTicketFeature.E_PT_PageBorderless:
                case AbstractPrintTicketFeature.E_PT_JobObrefenCompleteDocSettings:
                case AbstractPrintTicketFeature.E_PT_JobObrefenPublicDocSettings:
                {                    
                    return PrintTicketCommon.IsSupportedBasedOnXmlCapabilityNodeQuery(this.GetPrintCapabilitiesAsXmlDocument(), PrintTicketFeatureDesc);
                }

                case AbstractPrintTicketFeature.E_PT_Passcode:
                {
                    // The passcode check takes both the capability XML and the option list that
                    // GetCapabilitiesOptionFeature builds for the same name.
                    return PrintTicketCommon.IsSupportedPasscodeFeature(this.GetPrintCapabilitiesAsXmlDocument(), 
                        PrintTicketFeatureDesc, GetCapabilitiesOptionFeature(sPrintTicketFeatureName));
                }

                case AbstractPrintTicketFeature.E_PT_NUp:
                {
                    IList<OptionValueCapability> lnup = GetCapabilitiesOptionFeature(sPrintTicketFeatureName);
                    // N-up needs both a non-empty typed PagesPerSheetCapability and a non-empty
                    // option list from the XML; a null list gives false.
                    return (lnup != null && _capabilities.PagesPerSheetCapability.Count > 0 && lnup.Count() > 0);
                }

                case AbstractPrintTicketFeature.E_PT_Resolution:
                {
                    IList<OptionValueCapability> lres = GetCapabilitiesOptionFeature(sPrintTicketFeatureName);
                    return lres != null && lres.Count() > 0;
                }

                case AbstractPrintTicketFeature.E_PT_PasscodeString:
                {
                    // The passcode string is supported only when its own node is present and the
                    // JobPasscode feature, checked recursively by name, is supported too.
                    bool fRet = PrintTicketCommon.IsSupportedBasedOnXmlCapabilityNodeQuery(this.GetPrintCapabilitiesAsXmlDocument(), PrintTicketFeatureDesc);
                    if (fRet)
                    {
                        fRet = this.IsSupportedPrintTicketFeature("JobPasscode");
                    }
                    return fRet;
                }
            }
            // Any feature not handled by a case above counts as unsupported.
            return false;
        }
        public string GetFeatureDisplayName(string sPrintTicketFeatureName)
        {
            return PrintTicketCommon.GetFeatureDisplayNameFromXml( this.GetPrintCapabilitiesAsXmlDocument(), 
                sPrintTicketFeatureName, _eForUseWithAppAndDriverType);
        }
        /// <summary>
        /// Only JobCopiesAllDocuments is handled. It returns the ticket's CopyCount, and gives 0
        /// when the count is unset or for any other name.
        /// </summary>
        public int GetCurrentValueIntegerFeature(string sPrintTicketFeatureName)
        {
            if (sPrintTicketFeatureName == "JobCopiesAllDocuments")
            {
                if (_ticket.CopyCount != null)
                {
                    return (_ticket.CopyCount.Value);
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns null for an unknown feature name. Otherwise the value comes from a typed ticket
        /// property where one exists, or from the ticket XML.
        /// </summary>
        public string GetCurrentValueOptionFeature(string sPrintTicketFeatureName)
        {
            string sReturn = "";
            PrintTicketFeatureDescription PrintTicketFeatureDesc = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            if (PrintTicketFeatureDesc == null)
            {
                return null;
            }
            switch (PrintTicketFeatureDesc.AbstractFeature)
            {
                case AbstractPrintTicketFeature.E_PT_NUp:
                    // Calling ToString on an empty nullable gives an empty string, not null, so an
                    // unset typed value returns "" and the XML fallback below does not run.
                    sReturn = _ticket.PagesPerSheet.ToString();
                    break;
                case AbstractPrintTicketFeature.E_PT_Duplex:
                    // Enum-valued properties return their enum member names, such as the name of
                    // the Duplexing value in the ticket.
                    sReturn = _ticket.Duplexing.ToString();
                    break;
                case AbstractPrintTicketFeature.E_PT_Collate:
                    sReturn = _ticket.Collation.ToString();
                    break;
                case AbstractPrintTicketFeature.E_PT_OutputColor:
                    sReturn = _ticket.OutputColor.ToString();
                    break;
                case AbstractPrintTicketFeature.E_PT_MediaType:
                    sReturn = _ticket.PageMediaType.ToString();
                    break;
                case AbstractPrintTicketFeature.E_PT_Staple:
                    sReturn = _ticket.Stapling.ToString();
                    break;
                case AbstractPrintTicketFeature.E_PT_Orientation:
                    sReturn = _ticket.PageOrientation.ToString();
                    break;
                case AbstractPrintTicketFeature.E_PT_InputBin:
                    sReturn = _ticket.InputBin.ToString();
                    break;
                case AbstractPrintTicketFeature.E_PT_Resolution:
                {
                    PageResolution ptRes = _ticket.PageResolution;
                    // Builds a resolution option name from both axes; for example X=600 and Y=600
                    // give "Res_600x600".
                    sReturn = "Res_" + ptRes.X.ToString() + "x" + ptRes.Y.ToString();
                }
                break;
                case AbstractPrintTicketFeature.E_PT_MediaSize:
                    sReturn = _ticket.PageMediaSize.PageMediaSizeName.ToString();
                    break; 
                case AbstractPrintTicketFeature.E_PT_MediaColor:
                case AbstractPrintTicketFeature.E_PT_JobOutputBin:
                case AbstractPrintTicketFeature.E_PT_JobIdentification:
                case AbstractPrintTicketFeature.E_PT_JobHolePunch:
                case AbstractPrintTicketFeature.E_PT_Fold:
                case AbstractPrintTicketFeature.E_PT_PageBorderless:
                    // These features have no typed property, so their value is read from the
                    // serialized ticket using the description's name, namespace and value node
                    // type.
                    sReturn = PrintTicketCommon.GetCurrentValueAsString(
                            this.GetPrintTicketAsXmlXElement(), PrintTicketFeatureDesc.FeatureName, PrintTicketFeatureDesc.Namespace, PrintTicketFeatureDesc.CurrentValueNodeType);
                    break;
                case AbstractPrintTicketFeature.E_PT_Passcode:
                    sReturn = PrintTicketCommon.GetCurrentValueAsString(this.GetPrintTicketAsXmlXElement(), PrintTicketFeatureDesc.FeatureName, PrintTicketFeatureDesc.Namespace, PrintTicketFeatureDesc.CurrentValueNodeType);
                    break;
            }
            // Known features that the typed properties report as "Unknown" (or that were not
            // handled in the switch above) are read again from the raw ticket XML. If the XML also
            // has no value, an empty string is returned instead of null.
            if (sReturn == null || sReturn.Equals("Unknown", StringComparison.InvariantCultureIgnoreCase))
            {
                sReturn = PrintTicketCommon.GetCurrentValueAsString(this.GetPrintTicketAsXmlXElement(), PrintTicketFeatureDesc.FeatureName, PrintTicketFeatureDesc.Namespace, PrintTicketFeatureDesc.CurrentValueNodeType);
                if (sReturn == null)
                {
                    sReturn = "";
                }
            }
            return sReturn;
        }
        public MediaSizeFeatureValue GetCurrentValueMediaSizeFeature(string sPrintTicketFeatureName)
        {
            // Media size is always read from the ticket XML, including the dimensions that belong
            // to the option.
            return PrintTicketCommon.GetCurrentValueMediaSizeFeatureFromXml( GetPrintTicketAsXmlXElement(),
                sPrintTicketFeatureName, _eForUseWithAppAndDriverType);
        }
        public RangeCapabilityWRT GetRangeCapability(string sPrintTicketFeatureName)
        {
            // The copies range runs from 1 to the device's MaxCopyCount; for example a maximum of
            // 999 gives 1..999. When the device reports no maximum, a default-constructed range is
            // returned.
            if (sPrintTicketFeatureName == "JobCopiesAllDocuments")
            {
                int iMin = 1;
                int? iMax = _capabilities.MaxCopyCount; 
                if (iMax != null)
                {
                    int iTempMax = (int)iMax;
                    return new RangeCapabilityWRT { iMin = iMin, iMax = iTempMax };
                }
                return new RangeCapabilityWRT();

            }
            if (sPrintTicketFeatureName == "JobPasscodeString")
            {
                    // The passcode string length range comes from the capability XML.
                    return PrintTicketCommon.GetJobPasscodeStringRangeCapability(this.GetPrintCapabilitiesAsXmlDocument(), sPrintTicketFeatureName);
            }
            // Any other feature name gets a default-constructed range.
            return new RangeCapabilityWRT();
        }

        public IList<OptionValueCapability> GetCapabilitiesOptionFeature(string sPrintTicketFeatureName)
        {
            // Options are built from the capability XML together with the current ticket XML.
            return PrintTicketCommon.GetCapabilitiesOptionFeatureFromXml( GetPrintCapabilitiesAsXmlDocument(),
                GetPrintTicketAsXmlXElement(),  sPrintTicketFeatureName, _eForUseWithAppAndDriverType);
        }
        public IList<MediaSizeOptionValueCapability> GetCapabilitiesMediaSizeFeature(string sPrintTicketFeatureName)
        {
            return PrintTicketCommon.GetCapabilitiesMediaSizeFeatureFromXml( GetPrintCapabilitiesAsXmlDocument(),
                GetPrintTicketAsXmlXElement(), sPrintTicketFeatureName, _eForUseWithAppAndDriverType);
        }

        public void SetCurrentValueIntegerFeature(
                string sPrintTicketFeatureName,
                int iNewValue)
        {
            // Only copies are handled. Other names are ignored and leave the pending flag as it
            // was.
            if (sPrintTicketFeatureName == "JobCopiesAllDocuments")
            {
                _ticket.CopyCount = iNewValue;
                _fQueueChangesPending = true;
            }
        }
        /// <summary>
        /// N-up is set through the typed property after parsing the option name as an integer; for
        /// example "4" gives four pages per sheet, while a non-numeric name throws FormatException.
        /// Every other feature goes through the XML route, and the resulting element replaces the
        /// ticket.
        /// </summary>
        public void SetCurrentValueOptionFeature(
                string sPrintTicketFeatureName,
                string sPrintTicketOptionName)
        {
            XElement xNewPrintTicketFeature = null;
            PrintTicketFeatureDescription PrintTicketFeatureDesc = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName );
            bool bUserSettRun = true;
            if (AbstractPrintTicketFeature.E_PT_NUp == PrintTicketFeatureDesc.AbstractFeature)
            {
                _ticket.PagesPerSheet = Convert.ToInt32(sPrintTicketOptionName);
            }
            else
            {
                xNewPrintTicketFeature = PrintTicketCommon.SetCurrentValueOptionFeature(
                       GetPrintCapabilitiesAsXmlDocument(), this.GetPrintTicketAsXmlXElement(),
                       sPrintTicketFeatureName, sPrintTicketOptionName, bUserSettRun, _eForUseWithAppAndDriverType);
            }
            if (xNewPrintTicketFeature != null)
            { 
                this.SavePrintTicket(xNewPrintTicketFeature);
            }
            // The ticket is marked as changed even when no new XML came back.
            _fQueueChangesPending = true;
        }
        public void SetCurrentValueMediaSizeFeature(string sPrintTicketFeatureName, 
            string sPrintTicketOptionName, int iWidthInMicrons, int iHeightInMicrons)
        {
            bool bUserSettRun = true;
            // Width and height are given in microns and are passed with the option name to the XML
            // helper.
            XElement xNewPrintTicketFeature = PrintTicketCommon.SetCurrentValueMediaSizeFeature(
                    GetPrintCapabilitiesAsXmlDocument(),
                    this.GetPrintTicketAsXmlXElement(),
                    sPrintTicketFeatureName,
                    sPrintTicketOptionName, iWidthInMicrons, iHeightInMicrons,
                    bUserSettRun, _eForUseWithAppAndDriverType);
            if (xNewPrintTicketFeature != null)
            {
                this.SavePrintTicket(xNewPrintTicketFeature);
            }
            // As with option features, the ticket is marked changed even when no element came
            // back.
            _fQueueChangesPending = true;
        }

        /// <summary>
        /// Writes the ticket to the user or default slot chosen in the constructor and then calls
        /// Commit so the queue stores it. The pending flag is cleared in every case, so on a queue
        /// that cannot be changed, pending edits are dropped from PrintTicketChanged without being
        /// written.
        /// </summary>
        public void CommitPrintTicketChanges()
        {
            if (_fQueueChangesAllowed && _fQueueChangesPending)
            {
                if(_fUserPrintTicketTargeted)
                { 
                    _printQueue.UserPrintTicket = _ticket;
                }
                else
                { 
                    _printQueue.DefaultPrintTicket = _ticket;
                }
                _printQueue.Commit();
            }
            _fQueueChangesPending = false;
        }

        public string GetCurrentValueBase64EncodedCompleteDocSettings()
        {
            // Read from the serialized ticket XML on each call.
            return PrintTicketCommon.GetCurrentValueBase64EncodedCompleteDocSettings(this.GetPrintTicketAsXmlXElement());
        }
        public string GetJobObrefenPublicDocSettingsXml()
        {
            return PrintTicketCommon.GetJobObrefenPublicDocSettingsXml(this.GetPrintTicketAsXmlXElement());
        }
        public void SetJobObrefenPublicDocSettingsXml(string sUpdatedJobObrefenPublicDocSettingsXml)
        {
            // The ticket is replaced, and so marked pending, only when the helper returns an
            // element.
            XElement xNewPrintTicketFeature = PrintTicketCommon.SetJobObrefenPublicDocSettingsXml(this.GetPrintCapabilitiesAsXmlDocument(), this.GetPrintTicketAsXmlXElement(), sUpdatedJobObrefenPublicDocSettingsXml);
            if (xNewPrintTicketFeature != null)
            {
                this.SavePrintTicket(xNewPrintTicketFeature);
            }
        }

        public void SetCurrentValueStringFeature(string sPrintTicketFeatureName, string csNewValue)
        {
            // String features follow the same XML route, and the pending flag is set only through
            // SavePrintTicket.
            XElement xNewPrintTicketFeature = PrintTicketCommon.SetCurrentValueStringFeature(
                this.GetPrintCapabilitiesAsXmlDocument(),
                this.GetPrintTicketAsXmlXElement(),
                sPrintTicketFeatureName, csNewValue, _eForUseWithAppAndDriverType);
            if (xNewPrintTicketFeature != null)
            {
                this.SavePrintTicket(xNewPrintTicketFeature);
            }
        }
        public void SetCurrentValueBase64EncodedCompleteDocSettings(string sNewBase64EncodedCompleteDocSettings)
        {
            XElement xNewPrintTicketFeature = PrintTicketCommon.SetCurrentValueBase64EncodedCompleteDocSettings(this.GetPrintCapabilitiesAsXmlDocument(), this.GetPrintTicketAsXmlXElement(), sNewBase64EncodedCompleteDocSettings);
            if (xNewPrintTicketFeature != null)
            {
                this.SavePrintTicket(xNewPrintTicketFeature);
            }
        }
        public void  RemoveSecurePrintFeature()
        {
            // When an element comes back, it replaces the whole ticket.
            XElement xNewPrintTicketFeature = PrintTicketCommon.RemoveSecurePrintFeature(GetPrintCapabilitiesAsXmlDocument(), GetPrintTicketAsXmlXElement());
            if (xNewPrintTicketFeature != null)
            {
                this.SavePrintTicket(xNewPrintTicketFeature);
            }
        }
        public string GetPrintTicketImplementationNameForDebug()
        {
            return "SystemPrintingPrintTicket";
        }
        /// <summary>
        /// Does nothing for unknown names. Otherwise the feature element is removed from a fresh
        /// copy of the ticket XML, and the result replaces the ticket when it is not null.
        /// </summary>
        public void RemovePrintTicketFeature(string sPrintTicketFeatureName)
        {
            PrintTicketFeatureDescription PrintTicketFeatureDesc = GetFeatureDescriptionForFeatureName(sPrintTicketFeatureName);
            if (PrintTicketFeatureDesc == null)
            {
                return;
            }
            XElement ticketXmlElement = GetPrintTicketAsXmlXElement();
            ticketXmlElement = PrintTicketCommon.RemoveFeatureElement(ticketXmlElement, PrintTicketFeatureDesc.FeatureName, PrintTicketFeatureDesc.Namespace, PrintTicketFeatureDesc.CurrentValueNodeType);
            if (ticketXmlElement != null)
            {
                SavePrintTicket(ticketXmlElement);
            }
        }
        public string GetPrintTicketAsXmlString(bool prettyPrintedXml)
        {
            string sReturn = "";
            // Reads the whole ticket XML stream into a byte array and decodes it as UTF-8;
            // pretty-printing, when requested, is applied to the decoded text.
            using (System.IO.MemoryStream stream = _ticket.GetXmlStream())
            {
                long lLength = stream.Length;
                byte[] byteStream = new byte[lLength];
                stream.Read(byteStream, 0, (int)lLength);
                sReturn = System.Text.Encoding.UTF8.GetString(byteStream);
                stream.Close();
            }
            if (prettyPrintedXml)
            {
                return XmlUtilities.GetPrettyPrintedXml(sReturn);
            }
            return sReturn;
        }

        /// <summary>
        /// Serializes and parses the ticket again on each call, so editing the returned element
        /// does not change the ticket until the element is passed to SavePrintTicket.
        /// </summary>
        public XElement GetPrintTicketAsXmlXElement()
        {
            XElement xElementReturn = null;
            using (System.IO.MemoryStream stream = _ticket.GetXmlStream())
            {
                if (stream == null)
                {
                    return null;
                }
                xElementReturn = XElement.Load(stream);
                stream.Close();
            }
            return xElementReturn;
        }
        public XElement GetPrintCapabilitiesAsXml()
        {
            // Parses a fresh copy of the capabilities on each call, unlike
            // GetPrintCapabilitiesAsXmlDocument, which returns the constructor's cache.
            return XElement.Load(_printQueue.GetPrintCapabilitiesAsXml());
        }
        public string GetPrintCapabilitiesAsXmlString(bool prettyPrintedXml)
        {
            MemoryStream PrintCapsStream = _printQueue.GetPrintCapabilitiesAsXml();
            // The stream must be rewound before it is read, or ReadToEnd could return nothing.
            PrintCapsStream.Position = 0; // Rewind the stream first
            using (TextReader textReader = new StreamReader(PrintCapsStream))
            {
                if (prettyPrintedXml)
                {
                    return XmlUtilities.GetPrettyPrintedXml(textReader.ReadToEnd());
                }
                return textReader.ReadToEnd();
            }
        }

        /// <summary>
        /// Returns the XML cached in the constructor, which is null when parsing failed there. All
        /// capability queries in this class go through this method.
        /// </summary>
        internal XDocument GetPrintCapabilitiesAsXmlDocument()
        {
            return _XDocCapabilities;
        }
        internal void SavePrintTicket(XElement ticketXmlToSave)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;

            using (MemoryStream stream = new MemoryStream())
            {
                // The element is written to memory and the stream is rewound so that the
                // PrintTicket constructor parses it from the start. The parsed result replaces
                // _ticket and marks it pending.
                ticketXmlToSave.Save(stream);
                stream.Seek(0, SeekOrigin.Begin);
                _ticket = new System.Printing.PrintTicket(stream);
                _fQueueChangesPending = true;
            }
        }

        public IList<string> GetWellKnownPrintTicketFeatureNames()
        {
            return PrintTicketCommon.GetWellKnownPrintTicketFeatureNames();
        }
        public string GetPrintTicketFeatureName(AbstractPrintTicketFeature eFeature)
        {
            return PrintTicketCommon.GetPrintTicketFeatureName(eFeature);
        }

        public string GetCurrentValueStringFeature(string sPrintTicketFeatureName)
        {
            // String values are read from a fresh serialization of the ticket.
            return PrintTicketCommon.GetCurrentValueStringFeature(this.GetPrintTicketAsXmlXElement(), sPrintTicketFeatureName, _eForUseWithAppAndDriverType);
        }
        public string GetCurrentValueJobSimpleSecurePrintPassword()
        {
            // The password is read from the serialized ticket.
            XElement ticketXmlElement = this.GetPrintTicketAsXmlXElement();
            return PrintTicketCommon.GetCurrentValueJobSimpleSecurePrintPassword(ticketXmlElement);
        }
        #region "STATIC PRIVATE UTILITY METHOD"

        /// <summary>
        /// Opens a queue with the requested access and falls back to UsePrinter when that fails,
        /// clearing fQueueChangesAllowed on each fallback. Returns null when every attempt fails. A
        /// null or empty name selects the local default queue.
        /// </summary>
        public static PrintQueue GetPrintQueue(string sPrintQueueName, PrintSystemDesiredAccess eDesiredAccess, out bool fQueueChangesAllowed, bool notifyUserOnFailure)
        {
            string sActualPrintQueueName = sPrintQueueName;
            if (sPrintQueueName == null || sPrintQueueName.Length == 0)
            {
                sActualPrintQueueName = LocalPrintServer.GetDefaultPrintQueue().Name;
            }
            PrintQueue theRetPrintQueue = null;
            // Only AdministratePrinter access allows the queue defaults to be written. Each
            // fallback below clears this flag again.
            fQueueChangesAllowed = (eDesiredAccess == System.Printing.PrintSystemDesiredAccess.AdministratePrinter);

            using (LocalPrintServer aLocalPrintServer = new LocalPrintServer())
            {
                try
                {
                    if (DoesNameContainServer(sActualPrintQueueName))
                    {
                        string[] sSplit = sActualPrintQueueName.Substring(2).Split('\\');
                        string sPrintServerName = sSplit[0];
                        string sPrintQueueNameSpecifics = sSplit[1];
                        if (sPrintServerName.StartsWith("http://", StringComparison.InvariantCulture))
                        {
                            sPrintServerName = sSplit[0].Substring(7);
                        }
                        // The PrintServer constructor is given the server name with the two
                        // backslashes restored.
                        sPrintServerName = @"\\" + sPrintServerName;

                        PrintServer aPrintServer = new PrintServer(sPrintServerName);
                        if (aPrintServer != null)
                        {
                            try
                            {
                                theRetPrintQueue = new PrintQueue(aPrintServer, sPrintQueueNameSpecifics, eDesiredAccess);
                            }
                            catch (PrintQueueException e)
                            {
                                string sMessage = e.Message;
                                // On a remote server, a denied or failed open with the requested
                                // access is retried with UsePrinter, which means queue defaults
                                // cannot be written.
                                theRetPrintQueue = new PrintQueue(aPrintServer, sPrintQueueNameSpecifics, PrintSystemDesiredAccess.UsePrinter);
                                fQueueChangesAllowed = false;
                            }
                            catch (Exception)
                            {
                                try
                                {
                                    // For any other failure the UsePrinter retry is attempted too;
                                    // if that also fails, the queue stays null.
                                    theRetPrintQueue = new PrintQueue(aPrintServer, sPrintQueueNameSpecifics, PrintSystemDesiredAccess.UsePrinter);
                                    fQueueChangesAllowed = false;
                                }
                                catch (Exception e)
                                {
                                    string sMessage = e.Message;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Names without a server part are opened on the local print server.
                        theRetPrintQueue = new PrintQueue(aLocalPrintServer, sActualPrintQueueName, eDesiredAccess);
                    }
                }
                catch (PrintQueueException e)
                {
                    string sMessage = e.Message;
                    try
                    {
                        // Failures from the try block, including remote ones that escape the inner
                        // handlers, are retried on the local print server with the full name and
                        // UsePrinter access.
                        theRetPrintQueue = new PrintQueue(aLocalPrintServer, sActualPrintQueueName, PrintSystemDesiredAccess.UsePrinter);
                        fQueueChangesAllowed = false;
                    }
                    catch (Exception)
                    {
                        // Ignore this exception
                    }
                }
                catch (Exception)
                {
                    try
                    {
                        theRetPrintQueue = new PrintQueue(aLocalPrintServer, sActualPrintQueueName, PrintSystemDesiredAccess.UsePrinter);
                        fQueueChangesAllowed = false;
                    }
                    catch (Exception e)
                    {
                        string sMessage = e.Message;
                        try
                        {
                            // As a last resort, the local queues are searched for one whose name
                            // matches case-insensitively; a queue found this way also cannot be
                            // committed to.
                            PrintQueueCollection allPrintQueues = aLocalPrintServer.GetPrintQueues();
                            foreach (PrintQueue printQueueInSearchForMatch in allPrintQueues)
                            {
                                if (printQueueInSearchForMatch.Name.Equals(sPrintQueueName, StringComparison.OrdinalIgnoreCase))
                                {
                                    theRetPrintQueue = printQueueInSearchForMatch;
                                    fQueueChangesAllowed = false;
                                    break;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Ignore this exception
                        }
                    }
                }
            }
            return theRetPrintQueue;
        }
        private static bool DoesNameContainServer(string sActualPrintQueueName)
        {
            // True only for names longer than two characters that start with two backslashes; a
            // bare "\\" gives false.
            if (sActualPrintQueueName.Length > 2 && (sActualPrintQueueName[0] == '\\' && sActualPrintQueueName[1] == '\\'))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
