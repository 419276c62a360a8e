/*
 * Decides whether a saved-job pop-up should appear at print time, picks which window it opens, and
 * writes the user's saved-job choices back into the user property bag. IntegrateSourceData must
 * run first: it fetches the job-type feature manager and, for each saved-job capability the
 * printer lists, the name, secure, context, mailbox or location and disposition managers that the
 * other methods read. NeedToDisplayPopup checks a flag and the "JobType" string in the property
 * bag against job-type display strings, sets the window name, and seeds the secure-job and UI
 * mailbox features. OnOk collects values through GetUserEnteredData as key/value tuples and stores
 * each in the bag. The constructor also registers the handler for two string requests, which
 * UpdateDisplayString answers.
 */
using CoreInterop;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using System;
using System.Collections.Generic;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using VoyagerDesktopUtilities.PrintTicketUtilities;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    /// <summary>
    /// Acts as pop-up handler, event handler and string-request handler at once, so a single
    /// instance holds the feature managers and the chosen window name for all of these roles.
    /// </summary>
    public class SavedJobPopUpHandler : IEventManagerHandler, Obrefen.Printers.Extensions.Common.Interfaces.IUIHandler, IDisposable, IStringRequestHandler
    {
        /// <summary>
        /// Keys used for the values this handler reads from or writes into the user property bag.
        /// </summary>
        private const string SAVE_NAME = "save-name";
        private const string SAVE_LOCATION = "save-location";
        private const string SAVE_LOCATION_MAILBOX_NUMBER = "save-location-mailbox-number";
        private const string SAVE_DOCUMENT_FORMAT = "save-document-format";
        private const string SAVE_DISPOSITION = "save-disposition";
        private const string XDRV_SECURE_SAVED_JOB = "xdrv-secure-saved-job";
        private const string SAVE_CONTEXT = "save-context";
        private const string SAVE_PASSWORD = "save-password";

        /// <summary>
        /// Filled in by IntegrateSourceData and left null when the printer's job-type capabilities
        /// contain none of the matching saved-job types. Location and disposition are fetched only
        /// for saved-job or test-print capabilities, and the mailbox managers only for the
        /// saved-file-in-mailbox capability.
        /// </summary>
        protected IOptionFeatureManager _jobTypeFeatureManager;
        protected IStringFeatureManager _saveNameFeature;
        protected IOptionFeatureManager _saveLocationFeature;
        protected IIntegerFeatureManager _mailboxFeature;
        /// <summary>
        /// A separate mailbox-number feature that IntegrateSourceData registers as supported, using
        /// the range of _mailboxFeature. NeedToDisplayPopup copies the ticket's mailbox number into
        /// it.
        /// </summary>
        protected IIntegerFeatureManager _uiMailboxFeature;
        protected IOptionFeatureManager _saveDispositionFeature;
        protected IBooleanFeatureManager _secureSavedJobFeature;
        protected IOptionFeatureManager _saveContextFeature;

        protected int _mailboxFolder = 0;

        private IVDUIServices _uiServices;
        private IPrinterPropertyBag _userProperties;
        private StringRequestManager _stringRequestManager;

        /* Public functions. Everything which implements from the interfaces is public */
        public SavedJobPopUpHandler(IVDUIServices uiServices, IPrinterPropertyBag userProperties)
        {
            _uiServices = uiServices;
            _userProperties = userProperties;
            // Both requests are handled by this instance; UpdateDisplayString branches on which of
            // the two arrived.
            _stringRequestManager = _uiServices.GetStringRequestManager();
            _stringRequestManager.RegisterStringRequestHandler(StringRequest.DEFAULT_CODE_HEADER, this);
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.SAVED_JOB_PASSCODE_RANGE, this);
        }

        /// <summary>
        /// Set only by NeedToDisplayPopup when the job type matches, and null until a match
        /// happens; GetMainWindowId returns it.
        /// </summary>
        public string MoleculeContainerNameForMainWindow { get; set; }

        /** This method is the content of handlers which subclasses implement to say whether or not
         * this pop-up will appear in the solution at this time. This is typically based on whether
         * the related feature is present and whether that it sensible for this feature */
        public bool NeedToDisplayPopup()
        {
            IFeatureManagerProvider featureManagerProvider = _uiServices.GetFeatureManagerProvider();

            bool shouldAppearInTicket = false;
            // When this flag is false, the job-type checks are skipped, the method returns false
            // and the flag is written back as false.
            shouldAppearInTicket = _userProperties.GetBool("DisplaySavedJobPrintTimePopup");

            // Comes back empty if reading the bag throws, and an empty job type also skips the
            // checks.
            string jobType = GetJobTypeFromUserPropertiesBag();
            if (shouldAppearInTicket && jobType.Length > 0)
            {
                shouldAppearInTicket = false; //reset defaults to false.

                // Capabilities are walked in order, and the loop stops at the first one whose
                // display string equals jobType. For example, if jobType equals the display string
                // of the saved-file-in-mailbox value, the window becomes
                // "desktop-store-file-in-folder-main-window". Capabilities of any other type never
                // match.
                IList<ValueEnum> savedJobTypeCapabilities = _jobTypeFeatureManager.GetCapabilities();
                foreach (ValueEnum jobTypeEntry in savedJobTypeCapabilities)
                {
                    string jobTypeDisplayString = _jobTypeFeatureManager.GetDisplayStringForValue(jobTypeEntry);
                    switch (jobTypeEntry)
                    {
                        case ValueEnum.VALUE_JOB_TYPE_SAVED_FILE_IN_MAILBOX:
                            // This is an exact, case-sensitive string comparison against the text
                            // taken from the property bag.
                            if (_jobTypeFeatureManager.GetDisplayStringForValue(jobTypeEntry) == jobType)
                            {
                                MoleculeContainerNameForMainWindow = "desktop-store-file-in-folder-main-window";
                                shouldAppearInTicket = true;
                            }
                            break;
                        case ValueEnum.VALUE_JOB_TYPE_SAVED_JOB:
                        case ValueEnum.VALUE_JOB_TYPE_TEST_PRINT:
                            // SAVED_JOB and TEST_PRINT entries each compare the job type with
                            // their own display string. Either match opens this window.
                            if (jobTypeDisplayString == jobType)
                            {
                                MoleculeContainerNameForMainWindow = "desktop-saved-job-main-window";
                                shouldAppearInTicket = true;
                            }
                            break;
                    }//end switch

                    // Leaving the loop on the first match keeps later capabilities from
                    // overwriting the chosen window name.
                    if (shouldAppearInTicket)
                        break;

                }//end foreach

                if (shouldAppearInTicket)
                {
                    // The secure feature is forced to false when the bag value is empty or equals
                    // "false" in any letter case. Any other non-empty value leaves the feature as
                    // it is. Exceptions from reading or setting are swallowed, so the feature
                    // keeps its previous value.
                    if (_secureSavedJobFeature != null && _secureSavedJobFeature.IsSupported())
                    {
                        try
                        {
                            String secureSavedJob = "";
                            secureSavedJob = _userProperties.GetString(XDRV_SECURE_SAVED_JOB);
                            if (secureSavedJob.Length > 0)
                            {
                                if (secureSavedJob.Equals("false", StringComparison.OrdinalIgnoreCase))
                                {
                                    _secureSavedJobFeature.SetCurrentValue(false);
                                }
                            }
                            else
                                _secureSavedJobFeature.SetCurrentValue(false);
                        }
                        catch
                        {
                            //do Nothing
                        }
                    }

                    if (_mailboxFeature != null && _mailboxFeature.IsSupported())
                    {
                        // When the ticket does not specify a mailbox, the UI mailbox is left
                        // unspecified. Otherwise it takes the ticket's own mailbox number.
                        if (!_mailboxFeature.IsSpecified())
                        {
                            _uiMailboxFeature.SetIsSpecified(false);
                        }
                        else
                        {
                            _uiMailboxFeature.SetCurrentValue(_mailboxFeature.GetCurrentValue());
                        }
                    }//end if            
                }//end if
            }//end if

            // Clearing the flag here means later calls fail the first check and return false until
            // something sets the flag again.
            if (!shouldAppearInTicket)
                _userProperties.SetBool("DisplaySavedJobPrintTimePopup", false);

            return shouldAppearInTicket;
        }//end method        

        /** Return the identifier for the main window. It should never be MainWindow since
         * main page is never popped up
         */
        public string GetMainWindowId()
        {
            // Returns null if NeedToDisplayPopup never found a matching job type.
            return MoleculeContainerNameForMainWindow;
        }

        /**
         * Called when the pop-up window is complete. Callers should then ask the sub-class
         * for the values the user entered
         *  
         */
        public void OnOk()
        {
            // Entries are written into the bag as strings in list order. Features that
            // GetUserEnteredData skips leave their existing bag entries untouched.
            List<Tuple<string, string>> dataMap = new List<Tuple<string, string>>();
            GetUserEnteredData(dataMap);

            foreach (Tuple<string, string> entry in dataMap)
            {
                _userProperties.SetString(entry.Item1, entry.Item2);
            }
        }

        /**
         * This method returns the data which the sub-class was requested to return when
         * the OnOk method is called
         *
         */
        public bool GetUserEnteredData(List<Tuple<string, string>> dataMappings)
        {
            // Order matters for OnOk: mailbox number, secure flag and passcode come first, then
            // name, location, disposition and context, and last the passcode under the nested
            // job-save path. The integer and boolean helpers add a value whenever the feature is
            // supported, even if it is not specified. The bytes helper also requires it to be
            // specified.
            AddDataForIntegerFeature(FeatureEnum.SIMPLE_FEATURE_SAVED_JOB_MAILBOX_NUMBER, SAVE_LOCATION_MAILBOX_NUMBER, dataMappings);
            AddDataForBooleanFeature(FeatureEnum.SIMPLE_FEATURE_SECURE_SAVED_JOB, XDRV_SECURE_SAVED_JOB, dataMappings);
            AddAndSetEncryptedDataForBytesFeature(FeatureEnum.SIMPLE_FEATURE_SAVED_JOB_PASSCODE, SAVE_PASSWORD, dataMappings);
            bool isSpecified = false;

            // The name is added whenever its manager exists, as an empty string when the name is
            // not specified, so the bag entry is cleared.
            if (_saveNameFeature != null)
            {
                String name = "";
                isSpecified = _saveNameFeature.IsSpecified();
                if (isSpecified)
                {
                    name = _saveNameFeature.GetCurrentValue();
                }
                Tuple<string, string> nameKey = new Tuple<string, string>(SAVE_NAME, name);
                dataMappings.Add(nameKey);
            }

            // Location, disposition and context are added only when specified, each stored as the
            // display string of its current option rather than the enum value.
            if (_saveLocationFeature != null)
            {
                isSpecified = _saveLocationFeature.IsSpecified();
                if (isSpecified)
                {
                    ValueEnum value = _saveLocationFeature.GetCurrentValue();
                    String saveLocation = _saveLocationFeature.GetDisplayStringForValue(value);
                    Tuple<string, string> saveLocationKey = new Tuple<string, string>(SAVE_LOCATION, saveLocation);
                    dataMappings.Add(saveLocationKey);
                }
            }                      

            if (_saveDispositionFeature != null)
            {
                isSpecified = _saveDispositionFeature.IsSpecified();
                if (isSpecified)
                {
                    ValueEnum value = _saveDispositionFeature.GetCurrentValue();
                    string saveDispositionValue = _saveDispositionFeature.GetDisplayStringForValue(value);
                    Tuple<string, string> saveDispositionKey = new Tuple<string, string>(SAVE_DISPOSITION, saveDispositionValue);
                    dataMappings.Add(saveDispositionKey);
                }
            }
            if (_saveContextFeature != null)
            {
                isSpecified = _saveContextFeature.IsSpecified();
                if (isSpecified)
                {
                    ValueEnum value = _saveContextFeature.GetCurrentValue();
                    string saveContext = _saveContextFeature.GetDisplayStringForValue(value);
                    Tuple<string, string> saveContextKey = new Tuple<string, string>(SAVE_CONTEXT, saveContext);
                    dataMappings.Add(saveContextKey);
                }
            }
            // Looks up the passcode under the job-save details path and, when it is supported and
            // specified, adds another SAVE_PASSWORD entry encrypted the same way as the earlier
            // one. The list can therefore hold two entries for this key, and OnOk writes them in
            // order.
            using (BytesFeatureRefClr featureRef = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.COMPLEX_FEATURE_JOB_SAVE, FeatureEnum.COMPLEX_FEATURE_JOB_SAVE_DETAILS, FeatureEnum.SIMPLE_FEATURE_SAVED_JOB_PASSCODE)) as BytesFeatureRefClr)
            {
                if ((featureRef != null) && featureRef.IsSupported() && (featureRef.IsSpecified()))
                {
                    bool isEncrypted = true;
                    // isEncrypted starts as true and is passed by reference; its value after the
                    // call is not read.
                    Tuple<string, string> password = new Tuple<string, string>(SAVE_PASSWORD, DataEncrypter.EncryptStringWithObrefenSimple1(featureRef.GetCurrentBytesValueAsStringFromUtf8Buffer(ref isEncrypted)));
                    dataMappings.Add(password);
                }
            }
            // Always returns true; a missing or unsupported feature simply adds no entry.
            return true;
        }

        public bool NeedToReturnPrintTicket()
        {
            // Always false; this handler passes results back only through the property bag writes
            // in OnOk.
            return false;
        }

        //Get Header String 
        private string GetStoreFileInFolderHeaderString()
        {
            // Always empty, so the header request in UpdateDisplayString never sets a string and
            // falls through to return false.
            return "";
        }
       
        /** Following are the support methods of this class. These support private or protected methods which
         * are used by this class and perhaps by hierarchical class to implement more specific pop-ups */

        /** This method is used to add data which is a encrypted bytes value from a bytes feature to the 
        * to an outgoing map.
        */
        private void AddAndSetEncryptedDataForBytesFeature(FeatureEnum featureEnum, string cpssString, List<Tuple<string, string>> dataMappings)
        {
            // The `as` cast yields null if the returned ref is of another type, and then nothing
            // is added. `using` disposes the ref once the value has been read.
            using (BytesFeatureRefClr featureRef = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(featureEnum)) as BytesFeatureRefClr)
            {
                if ((featureRef != null) && featureRef.IsSupported() && (featureRef.IsSpecified()))
                {
                    bool isEncrypted = true;
                    Tuple<string, string> dataTuple = new Tuple<string, string>(cpssString, DataEncrypter.EncryptStringWithObrefenSimple1(featureRef.GetCurrentBytesValueAsStringFromUtf8Buffer(ref isEncrypted)));
                    dataMappings.Add(dataTuple);
                }
            }
        }

        /** This method is used to add data which is a string value from a string feature to the 
         * to an outgoing map.
         */
        private void AddDataForStringFeature(FeatureEnum featureEnum, string cpssString, List<Tuple<string, string>> dataMappings)
        {
            // Adds the raw current string only when the feature is supported and specified,
            // without encryption.
            using (StringFeatureRefClr featureRef = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(featureEnum)) as StringFeatureRefClr)
            {
                if ((featureRef != null) && featureRef.IsSupported() && (featureRef.IsSpecified()))
                {
                    bool changeSinceLastConvertToNativeModel = true;
                    Tuple<string, string> dataTuple = new Tuple<string, string>(cpssString, featureRef.GetCurrentStringValue(ref changeSinceLastConvertToNativeModel));                    
                    dataMappings.Add(dataTuple);
                }
            }
        }

        /** This method is used to add data which is an integer value from a integer feature to the 
         * to an outgoing map.
         */
        private void AddDataForIntegerFeature(FeatureEnum featureEnum, string cpssString, List<Tuple<string, string>> dataMappings)
        {
            // Support alone is enough here, so an unspecified integer feature still adds its
            // current value, converted with ToString.
            using (IntegerFeatureRefClr featureRef = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(featureEnum)) as IntegerFeatureRefClr)
            {
                if ((featureRef != null) && featureRef.IsSupported())
                {
                    bool changeSinceLastConvertToNativeModel = true;
                    Tuple<string, string> dataTuple = new Tuple<string, string>(cpssString, featureRef.GetCurrentIntegerValue(ref changeSinceLastConvertToNativeModel).ToString());
                    dataMappings.Add(dataTuple);
                }
            }
        }

        /** This method is used to add data which is a boolean value from a boolean feature to the 
         * to an outgoing map.
         */
        private void AddDataForBooleanFeature(FeatureEnum featureEnum, string cpssString, List<Tuple<string, string>> dataMappings)
        {
            // Writes lowercase "true" or "false", which is the form NeedToDisplayPopup checks
            // case-insensitively when it reads the secure-job key.
            using (BooleanFeatureRefClr booleanRef = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(featureEnum)) as BooleanFeatureRefClr)
            {
                if ((booleanRef != null) && booleanRef.IsSupported())
                {
                    bool changeSinceLastConvertToNativeModel = true;
                    Tuple<string, string> dataTuple = new Tuple<string, string>(cpssString, (booleanRef.GetCurrentBooleanValue(ref changeSinceLastConvertToNativeModel)) ? "true" : "false");
                    dataMappings.Add(dataTuple);
                }
            }
        }

        /// <summary>
        /// Any exception from the bag is swallowed and the result is an empty string, which
        /// NeedToDisplayPopup treats as "no job type".
        /// </summary>
        private string GetJobTypeFromUserPropertiesBag()
        {
            string currentJobType = "";
            try
            {
                currentJobType = _userProperties.GetString("JobType");
            }
            catch
            {
                //Do Nothing
            }
            return currentJobType;
        }

        //------------------ Public functions which are overridden from other classes -------------------
        public virtual bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            // Must run before NeedToDisplayPopup and GetUserEnteredData, which read the managers
            // set here. If the capabilities list more than one saved-job type, the name, secure
            // and context managers are fetched again on each match, and both the mailbox branch
            // and the location/disposition branch can run.
            _jobTypeFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.SIMPLE_FEATURE_JOB_TYPE));

            if (_jobTypeFeatureManager != null && _jobTypeFeatureManager.IsSupported())
            {
                IList<ValueEnum> savedJobTypeCapabilities = _jobTypeFeatureManager.GetCapabilities();
                for (int i = 0; i < savedJobTypeCapabilities.Count; i++)
                {
                    if (savedJobTypeCapabilities[i] == ValueEnum.VALUE_JOB_TYPE_SAVED_FILE_IN_MAILBOX ||
                        savedJobTypeCapabilities[i] == ValueEnum.VALUE_JOB_TYPE_SAVED_JOB ||
                        savedJobTypeCapabilities[i] == ValueEnum.VALUE_JOB_TYPE_TEST_PRINT)
                    {
                        _saveNameFeature = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.COMPLEX_FEATURE_JOB_SAVE, FeatureEnum.COMPLEX_FEATURE_JOB_SAVE_DETAILS, FeatureEnum.SIMPLE_FEATURE_SAVED_JOB_NAME));
                        String savedJobName = _saveNameFeature != null ? _saveNameFeature.GetCurrentValue() : "";

                        _secureSavedJobFeature = _uiServices.GetFeatureManagerProvider().GetBooleanFeatureManager(new FeatureIdentifierClr(FeatureEnum.SIMPLE_FEATURE_SECURE_SAVED_JOB));
                        _saveContextFeature = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COMPLEX_FEATURE_JOB_SAVE, FeatureEnum.COMPLEX_FEATURE_JOB_SAVE_DETAILS, FeatureEnum.SIMPLE_FEATURE_SAVED_JOB_CONTEXT));

                        if (savedJobTypeCapabilities[i] == ValueEnum.VALUE_JOB_TYPE_SAVED_FILE_IN_MAILBOX)
                        {
                            // The mailbox number is looked up nested under the job-save details
                            // feature, with the identifier given exactly as written.
                            _mailboxFeature = _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.COMPLEX_FEATURE_JOB_SAVE,
                                                                                                                                       FeatureEnum.COMPLEX_FEATURE_JOB_SAVE_DETAILS,
                                                                                                                                       0u, 
                                                                                                                                       FeatureEnum.SIMPLE_FEATURE_MAILBOX_CREATE_MAILBOX_NUM));
                            if (_mailboxFeature != null && _mailboxFeature.IsSupported())
                            {
                                Tuple<int, int> capabilities = _mailboxFeature.GetCapabilities();
                                // Registers the UI mailbox feature as supported, passing the first
                                // item of the ticket feature's range together with the full range.
                                // For example, a range of (1, 100) passes 1 and (1, 100).
                                sourceDataIntegrator.AddIntegerFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.SIMPLE_FEATURE_SAVED_JOB_MAILBOX_NUMBER), capabilities.Item1, capabilities);
                                _uiMailboxFeature = _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.SIMPLE_FEATURE_SAVED_JOB_MAILBOX_NUMBER));
                            }
                        }
                        else
                        {
                            _saveLocationFeature = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COMPLEX_FEATURE_JOB_SAVE, FeatureEnum.COMPLEX_FEATURE_JOB_SAVE_DETAILS, FeatureEnum.SIMPLE_FEATURE_SAVED_JOB_LOCATION));
                            // Disposition is looked up directly under job-save, without the
                            // details level that location uses.
                            _saveDispositionFeature = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COMPLEX_FEATURE_JOB_SAVE, FeatureEnum.SIMPLE_FEATURE_SAVED_JOB_DISPOSITION));
                        }
                    }
                }
            }

            // Always returns true, whether or not any saved-job capability was found.
            return true;
        }

        //IStringRequestHandler
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            // Only the two requests registered in the constructor are expected here.
            ObrefenDebug.Assert(stringData.Request == StringRequest.DEFAULT_CODE_HEADER || stringData.Request == StringRequest.SAVED_JOB_PASSCODE_RANGE);

            if (stringData.Request == StringRequest.DEFAULT_CODE_HEADER)
            {
                string headerString = this.GetStoreFileInFolderHeaderString();
                if (headerString.Length > 0)
                {
                    stringData.SetDisplayString(headerString);
                    return true;
                }

            }
            else if (stringData.Request == StringRequest.SAVED_JOB_PASSCODE_RANGE)
            {
                IStringFeatureManager saveJobPassCodeFeatureManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.COMPLEX_FEATURE_JOB_SAVE, FeatureEnum.COMPLEX_FEATURE_JOB_SAVE_DETAILS, FeatureEnum.SIMPLE_FEATURE_SAVED_JOB_PASSCODE));
                if (saveJobPassCodeFeatureManager != null)
                {
                    Tuple<int, int> lengthRange = saveJobPassCodeFeatureManager.GetCapabilities();
                    {
                        // Equal bounds use the fixed-length text; for example, (4, 4) formats it
                        // with 4. Unequal bounds such as (4, 8) use the range text, formatted with
                        // 4 and 8.
                        if (lengthRange.Item1 == lengthRange.Item2)
                        {
                            stringData.SetDisplayString(string.Format(_uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_FIXED_RANGE_WITH_DIGITS"), lengthRange.Item1));
                        }
                        else
                        {
                            stringData.SetDisplayString(string.Format(_uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_RANGE_WITH_DIGITS"), lengthRange.Item1, lengthRange.Item2));
                        }
                    }
                }
                // Reports the passcode request as handled even when no passcode manager exists and
                // no string was set.
                return true;
            }
            // Reached for the header request, because its header string is always empty.
            return false;
        }

        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, FeatureIdentifierClr feature, ValueEnum value, DisplayContext context)
        {
            // This handler supplies no per-feature or per-value strings, so this overload always
            // declines.
            return false;
        }

       
        public void Dispose()
        {

        }
    }
}
