using Microsoft.Samples.Printing.PrinterExtension.Types;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    //**************************************************************************
    /// <summary>
    /// This helper class will facilitate the logic to determine if a prompt for
    /// local accounting codes should be displayed. It will also provide the source
    /// data integration to get necessary options as well as the the popup values.
    /// 
    /// As built, this class is specifically geared to be used in VoyagerUIServices.  
    /// Should another hardware platform use this, slight adjustments will need to 
    /// be made to the MoleculeContainerNameForMainWindow property.
    /// </summary>
    public class AccountingPopUpHandler : IEventManagerHandler, IUIHandler, IDisposable, IStringRequestHandler
    {
        //**************************************************************************
        private IVDUIServices _uiServices = null;

        private IPrinterPropertyBag _userProperties = null;
        private StringRequestManager _stringRequestManager = null;
        private IOptionFeatureManager _promptForCodesFeatureManager = null;
        private IOptionFeatureManager _accountingMethodsManager = null;
        private IOptionFeatureManager _accountingSystemActualManager = null;
        private IOptionFeatureManager _accountingTypeFeatureManager = null;
        
        private bool greenController = false;

        private bool _isAuxiliaryAccounting = false;

        public string MoleculeContainerNameForMainWindow { get; set; }

        //**************************************************************************
        public AccountingPopUpHandler(IVDUIServices uiServices, IPrinterPropertyBag userProperties)
        {
            _uiServices = uiServices;
            _userProperties = userProperties;
            // The handler registers with the string request manager as soon as it is built, so
            // header requests can arrive before NeedToPromptForAccountingCodes has run. In that
            // case the header is empty.
            _stringRequestManager = _uiServices.GetStringRequestManager();
            _stringRequestManager.RegisterStringRequestHandler(StringRequest.DEFAULT_CODE_HEADER, this);
            return;
        }

        //**************************************************************************
        public bool NeedToDisplayPopup()
        {
            // The popup is shown exactly when accounting codes need prompting. Calling this also
            // has the side effects of that check, such as the prefill.
            if (!NeedToPromptForAccountingCodes())
            {
                return false;
            }

            return true;
        }

        //**************************************************************************
        public string GetMainWindowId()
        {
            return this.MoleculeContainerNameForMainWindow;
        }

        //**************************************************************************
        public bool NeedToPromptForAccountingCodes()
        {
            IFeatureManagerProvider featureManagerProvider = _uiServices.GetFeatureManagerProvider();
            using (OptionFeatureRefClr accountingEnablement = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_LOCAL_ACCOUNTING_ENABLE)) as OptionFeatureRefClr)
            {
                ValueEnum currentAccountingEnableValue = accountingEnablement.GetCurrentOptionValue(ValueEnum.ATTRIBUTE_CURRENT);
                if (currentAccountingEnableValue == ValueEnum.VALUE_LOCAL_ACCOUNTING_DISABLED)
                {
                    // We intentionally do not check the accountingEnablement.IsSpecified() value here.  If DefCap does not
                    // include a default capability value (which corresponds to the IsSpecified() value), we still want to 
                    // use the value which is specified in SystemCap.
                    return false;
                }
            }

            // This is a second gate. An unsupported accounting system, or one that is set to off,
            // also suppresses the prompt.
            using (OptionFeatureRefClr accountingSystem = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_ACCOUNTING_ACCT_SYSTEM, FeatureEnum.FEATURE_ACCOUNTING_SYSTEM_ACTUAL)) as OptionFeatureRefClr)
            {
                if (!accountingSystem.IsSupported())
                {
                    return false;
                }

                ValueEnum currentAccountingEnableValue = accountingSystem.GetCurrentOptionValue(ValueEnum.ATTRIBUTE_CURRENT);
                if (currentAccountingEnableValue == ValueEnum.VALUE_ACCOUNTING_OFF)
                {
                    return false;
                }
            }

            // Now get the prompt for codes feature and check to see if it's supported and if so what value it is.
            _promptForCodesFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENGINE_PROMPT_FOR_ACCOUNTING_CODE));
            if (_promptForCodesFeatureManager == null || !_promptForCodesFeatureManager.IsSupported())
            {
                return false;
            }

            // The main window name and the queue-default prefill are set up only when the prompt
            // will actually show. On every false path, MoleculeContainerNameForMainWindow stays as
            // it was.
            if (NeedToPromptForAccountingCodes(_promptForCodesFeatureManager.GetCurrentValue()))
            {
                SetMoleculeContainerNameForMainWindow();
                InitializeAccountingFeaturesFromQueueDefault(_uiServices.GetFeatureManagerProvider());
            }
            else
            {
                return false;
            }

            return true;
        }

        //**************************************************************************
        /// <summary>
        /// Store the user-entered accounting code values into the property-bag, so that they will be saved once the printer STA is released.
        /// </summary>
        public void OnOk()
        {
            IFeatureManagerProvider featureManagerProvider = _uiServices.GetFeatureManagerProvider();

            // if auxiliary methode clear out default values as we set defualt on systemCAP.
            if (_isAuxiliaryAccounting)
            {
                using (OptionFeatureRefClr accountingSystemActual = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENGINE_ACCOUNTING_DISABLE__AUXILIARY)) as OptionFeatureRefClr) 
                {
                    // The cast result is used without a null check. This feature is expected to
                    // have been added by IntegrateSourceData whenever the actual type is
                    // auxiliary.
                    if (accountingSystemActual.GetCurrentOptionValue(ValueEnum.ATTRIBUTE_CURRENT) == ValueEnum.VALUE_AUXILIARY_ACCOUNTING_DISABLED)
                    {
                        using (StringFeatureRefClr userId = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_USER_ID)) as StringFeatureRefClr) 
                        {
                            using (StringFeatureRefClr jobAccountId = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_ACCOUNT_ID)) as StringFeatureRefClr)
                            {
                                userId.SetCurrentStringValue("");
                                jobAccountId.SetCurrentStringValue("");
                            }
                        }
                    }
                }                
            }

            // Determine if saving accounting data was requested by the user, and store that choice into the job passed in.
            bool saveCodesWasRequested = IsCodeSavingRequested();

            List<Tuple<string, string>> userEnteredData = new List<Tuple<string, string>>();
            GetUserEnteredData(userEnteredData);
            // Only features that are supported and specified produce entries. Names that are not
            // listed are left untouched in the property bag.
            foreach (Tuple<string, string> mapping in userEnteredData)
            {
                if (saveCodesWasRequested)
                {
                    _userProperties.SetString(mapping.Item1, mapping.Item2);
                }
                else
                {
                    _userProperties.SetString(mapping.Item1, "");
                }
            }
        }

        //**************************************************************************
        /// <summary>
        /// This function will fetch the data the user has entered into their accounting 
        /// features values.
        /// </summary>
        /// <param name="dataMappings">(List) a list to populate with tuples 
        /// where item1 is the name of the feature in cpss, and item2 is it's value.</param>
        /// <returns></returns>
        public bool GetUserEnteredData(List<Tuple<string, string>> dataMappings)
        {
            // The names passed here are the property-bag keys. They must match the keys used when
            // prefilling in InitializeAccountingFeaturesFromQueueDefault.
            AddDataForStringFeature(FeatureEnum.FEATURE_USER_ID, "job-accounting-user-id", dataMappings);
            AddDataForBytesFeature(FeatureEnum.FEATURE_JOB_ACCOUNTING_USER_PASSCODE, "job-accounting-user-passcode", dataMappings);
            AddDataForStringFeature(FeatureEnum.FEATURE_JOB_BILLING_ID, "job-billing-id", dataMappings);
            AddDataForBytesFeature(FeatureEnum.FEATURE_JOB_BILLING_PASSCODE, "job-billing-passcode", dataMappings);
            AddDataForAccountId(dataMappings);
            return true;
        }

        //**************************************************************************
        /// <summary>
        /// The interface requires an implementation of this even
        /// though it is not used by this class.
        /// </summary>
        /// <returns></returns>
        public bool NeedToReturnPrintTicket()
        {
            return false;
        }

        //**************************************************************************
        /// <summary>
        /// This function simply returns a bool indicating if the user requested
        /// their accounting codes be saved.
        /// </summary>
        /// <returns></returns>
        private bool IsCodeSavingRequested()
        {
            IOptionFeatureManager saveAccountingCodesFeature = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENGINE_SAVE_ACCOUNTING_CODES));
            bool saveCodesWasRequested = (saveAccountingCodesFeature != null && saveAccountingCodesFeature.IsSupported() && saveAccountingCodesFeature.GetCurrentValue() == ValueEnum.VALUE_TRUE);
            return saveCodesWasRequested;
        }

        //**************************************************************************
        /// <summary>
        /// This function is used to add accounting data that should be added based on the
        /// bill-to mode selected.  If general or group, the it will use those features, otherwise
        /// accounting ID should be used.
        /// </summary>
        /// <param name="dataMappings">(List) a list to populate with tuples 
        /// where item1 is the name of the feature in cpss, and item2 is it's value.</param>
        private void AddDataForAccountId(List<Tuple<string, string>> dataMappings)
        {
            // ATTRIBUTE_CURRENT is used as the starting value. It matches neither the general nor
            // the group value, so an unsupported or unspecified type falls through to
            // "job-account-id".
            ValueEnum idEnablementValue = ValueEnum.ATTRIBUTE_CURRENT; // Treated as a plain account ID unless we find otherwise.
            using (OptionFeatureRefClr idTypeSupport = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_ACCOUNT_ID_TYPE)) as OptionFeatureRefClr)
            {
                // The type is read only when it is both supported and specified. The prefill path
                // uses the same check.
                if (idTypeSupport != null && idTypeSupport.IsSupported() && idTypeSupport.IsSpecified())
                {
                    idEnablementValue = idTypeSupport.GetCurrentOptionValue(ValueEnum.ATTRIBUTE_CURRENT);
                }
            }

            if (idEnablementValue == ValueEnum.VALUE_ACCOUNT_GENERAL_ID)
            {
                AddDataForStringFeature(FeatureEnum.FEATURE_JOB_ACCOUNT_ID, "job-account-general-id", dataMappings);
            }
            else if (idEnablementValue == ValueEnum.VALUE_ACCOUNT_GROUP_ID)
            {
                AddDataForStringFeature(FeatureEnum.FEATURE_JOB_ACCOUNT_ID, "job-account-group-id", dataMappings);
            }
            else
            {
                AddDataForStringFeature(FeatureEnum.FEATURE_JOB_ACCOUNT_ID, "job-account-id", dataMappings);
            }
        }

        //**************************************************************************
        /// <summary>
        /// This function will determine if the string feature is supported and specified
        /// and if so, fetch the current string value.  It will store the CPSS friendly
        /// name for the feature to add along with the value into the data mappings.
        /// </summary>
        /// <param name="featureEnum">FeatureEnum the CPSS feature.</param>
        /// <param name="cpssString">(string) the CPSS friendly name for the feature
        /// based on the type so the backend can determine where to send it.</param>
        /// <param name="dataMappings">(List) a list to populate with tuples 
        /// where item1 is the name of the feature in cpss, and item2 is it's value.</param>
        private void AddDataForStringFeature(FeatureEnum featureEnum, string cpssString, List<Tuple<string, string>> dataMappings)
        {
            using (StringFeatureRefClr stringFeature = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(featureEnum)) as StringFeatureRefClr)
            {
                if (stringFeature != null && stringFeature.IsSupported() && stringFeature.IsSpecified())
                {
                    bool isAvailable = true;
                    Tuple<string, string> dataMapping = new Tuple<string, string>(cpssString, stringFeature.GetCurrentStringValue(ref isAvailable));
                    dataMappings.Add(dataMapping);
                }
            }
        }

        //**************************************************************************
        /// <summary>
        /// This function will determine if a bytes feature is supported and specified
        /// and if so, fetch the current string value.  It will store the CPSS friendly
        /// name for the feature to add along with the value into the data mappings.  This
        /// is used to handle the features where a string value is actually represented
        /// by a byte array.
        /// </summary>
        /// <param name="featureEnum">FeatureEnum the CPSS feature.</param>
        /// <param name="cpssString">(string) the CPSS friendly name for the feature
        /// based on the type so the backend can determine where to send it.</param>
        /// <param name="dataMappings">(List) a list to populate with tuples 
        /// where item1 is the name of the feature in cpss, and item2 is it's value.</param>
        private void AddDataForBytesFeature(FeatureEnum featureEnum, string cpssString, List<Tuple<string, string>> dataMappings)
        {
            using (BytesFeatureRefClr bytesFeature = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(featureEnum)) as BytesFeatureRefClr)
            {
                if (bytesFeature != null && bytesFeature.IsSupported() && bytesFeature.IsSpecified())
                {
                    bool isAvailable = true;
                    Tuple<string, string> dataMapping = new Tuple<string, string>(cpssString, bytesFeature.GetCurrentBytesValueAsStringFromUtf8Buffer(ref isAvailable));
                    dataMappings.Add(dataMapping);
                }
            }
        }

        //------------------------------------------------------------------------
        private void SetMoleculeContainerNameForMainWindow()
        {
            using (OptionFeatureRefClr accountingType = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_ACCOUNTING_ACCT_SYSTEM, FeatureEnum.FEATURE_ACCOUNTING_ACTUAL_TYPE)) as OptionFeatureRefClr)
            {
                // This sets _isAuxiliaryAccounting only to true, never back to false. Once
                // auxiliary is seen, it stays for the life of this handler.
                if (accountingType.IsSupported() && accountingType.GetCurrentOptionValue(ValueEnum.ATTRIBUTE_CURRENT) == ValueEnum.VALUE_AUXILIARY)
                {
                    _isAuxiliaryAccounting = true;
                }
            }

            // The window name selects which molecule container is shown. Auxiliary mode gets its
            // own layout with the accounting layer feature.
            if (_isAuxiliaryAccounting)
            {
                MoleculeContainerNameForMainWindow = "desktop-auxiliary-main-window";
            }
            else
            {
                MoleculeContainerNameForMainWindow = "desktop-main-window";
            }
        }

        //**************************************************************************
        /// <summary>
        /// The code in StandardClientV4 for the desktop printers will put the default user ID, passcode, and etc, into the portable queue
        /// (which is exposed in our CPSS world as the "default capabilities").  CPSS makes these values available through features
        /// such as OptionFeatureManager.CurrentValue for a feature, which normally shows the current state of the printer.  In the case
        /// of the accounting features, however, we want to retain the value that the user entered for the "current" feature value, only
        /// using the "default" feature value on the first initialization.  (This updated behavior was a request from Voyager, because they
        /// felt that the normal CPSS behavior was confusing to users, who were prompted multiple times for the same data and were unsure
        /// whether the "default" data that was coming from the queue was really what would be charged.)
        /// </summary>
        /// <param name="featureManagerProvider">The feature manager for this printer.</param>
        private void InitializeAccountingFeaturesFromQueueDefault(IFeatureManagerProvider featureManagerProvider)
        {
            using (BytesFeatureRefClr userPasscodeFeature = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_ACCOUNTING_USER_PASSCODE)) as BytesFeatureRefClr)
            using (BytesFeatureRefClr billingPasscodeFeature = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_BILLING_PASSCODE)) as BytesFeatureRefClr)
            using (StringFeatureRefClr queueJobAccountIdFeature = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_DEFAULT_JOB_ACCOUNT_ID)) as StringFeatureRefClr)
            using (StringFeatureRefClr queueUserIdFeature = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_DEFAULT_USER_ID)) as StringFeatureRefClr)
            using (StringFeatureRefClr queueUserPasscodeFeature = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_DEFAULT_USER_PASSCODE)) as StringFeatureRefClr)
            using (StringFeatureRefClr queueBillingIdFeature = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_DEFAULT_BILLING_ID)) as StringFeatureRefClr)
            using (StringFeatureRefClr queueBillingPasscodeFeature = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_DEFAULT_BILLING_PASSCODE)) as StringFeatureRefClr)
            using (StringFeatureRefClr jobAccountIdFeature = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_ACCOUNT_ID)) as StringFeatureRefClr)
            using (StringFeatureRefClr userIdFeature = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_USER_ID)) as StringFeatureRefClr)
            using (StringFeatureRefClr billingIdFeature = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_BILLING_ID)) as StringFeatureRefClr)
            using (OptionFeatureRefClr queueJobAccountIdTypeFeature = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_AUDITRON_DEFAULT_ACCT_ID_TYPE)) as OptionFeatureRefClr)
            using (OptionFeatureRefClr jobAccountIdTypeFeature = featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_ACCOUNT_ID_TYPE)) as OptionFeatureRefClr)
            {
                // The account ID type decides which property-bag name the account ID is stored under:
                // VALUE_ACCOUNT_GENERAL_ID = use account-general-id.
                // VALUE_ACCOUNT_GROUP_ID = use account-group-id.
                // Anything else = use account-id.
                InitializeAccountingFeatureFromQueueDefault(queueJobAccountIdTypeFeature, jobAccountIdTypeFeature);

                // The name chosen here must match the one AddDataForAccountId picks when saving.
                // Otherwise a saved ID would be read back under a different name.
                string propertyBagRequestedAccountingIdString = "job-account-id";  // default unless the proper ID type was specified.
                if (jobAccountIdTypeFeature != null && jobAccountIdTypeFeature.IsSupported() && jobAccountIdTypeFeature.IsSpecified())
                {
                    if (jobAccountIdTypeFeature.GetCurrentOptionValue(ValueEnum.ATTRIBUTE_CURRENT) == ValueEnum.VALUE_ACCOUNT_GENERAL_ID)
                    {
                        propertyBagRequestedAccountingIdString = "job-account-general-id";
                    }
                    else if (jobAccountIdTypeFeature.GetCurrentOptionValue(ValueEnum.ATTRIBUTE_CURRENT) == ValueEnum.VALUE_ACCOUNT_GROUP_ID)
                    {
                        propertyBagRequestedAccountingIdString = "job-account-group-id";
                    }
                }

                InitializeAccountingFeatureFromQueueDefault(queueJobAccountIdFeature, jobAccountIdFeature, propertyBagRequestedAccountingIdString);
                InitializeAccountingFeatureFromQueueDefault(queueUserIdFeature, userIdFeature, "job-accounting-user-id");
                InitializeAccountingFeatureFromQueueDefault(queueUserPasscodeFeature, userPasscodeFeature, "job-accounting-user-passcode");
                InitializeAccountingFeatureFromQueueDefault(queueBillingIdFeature, billingIdFeature, "job-billing-id");
                InitializeAccountingFeatureFromQueueDefault(queueBillingPasscodeFeature, billingPasscodeFeature, "job-billing-passcode");
            }
        }

        //**************************************************************************
        /// <summary>
        /// See comments on InitializeAccountingFeaturesFromQueueDefault.
        /// </summary>
        /// <param name="queueFeature">The queue value.</param>
        /// <param name="accountingFeature">The current value that we want to have default to the queue value.</param>
        /// <param name="propertyBagId">The name of the corresponding property-bag entry.</param>
        private void InitializeAccountingFeatureFromQueueDefault(StringFeatureRefClr queueFeature, StringFeatureRefClr accountingFeature, string propertyBagId)
        {
            // Only an empty current value is filled in. Anything the user typed earlier stays as
            // the current value, and the queue default is only a first-time starting point.
            if (queueFeature != null && accountingFeature != null && queueFeature.IsSupported() && accountingFeature.IsSupported() &&
                (accountingFeature.GetCurrentStringValue("").Length == 0))
            {
                string initialData = "";
                // Saved property-bag values are read only when the save-codes option is on. With
                // it off, the queue default is the only source, and the values cleared in OnOk are
                // never read back.
                if (IsCodeSavingRequested())
                {
                    try
                    {
                        // If the property-bag read throws, for example because the entry is
                        // missing, initialData stays empty and the queue value is used below.
                        initialData = _userProperties.GetString(propertyBagId);
                    }
                    catch
                    {
                    }
                }

                // An empty saved value counts the same as no saved value, so the queue default
                // fills in. For example, saved "" with queue "1234" gives "1234".
                if (initialData.Length == 0)
                {
                    initialData = queueFeature.GetCurrentStringValue("");
                }

                accountingFeature.SetCurrentStringValue(initialData);
            }
        }

        //**************************************************************************
        /// <summary>
        /// See comments on InitializeAccountingFeaturesFromQueueDefault.
        /// </summary>
        /// <param name="queueFeature">The queue value.</param>
        /// <param name="accountingFeature">The current value that we want to have default to the queue value.</param>
        /// <param name="propertyBagId">The name of the corresponding property-bag entry.</param>
        private void InitializeAccountingFeatureFromQueueDefault(StringFeatureRefClr queueFeature, BytesFeatureRefClr accountingFeature, string propertyBagId)
        {
            // The emptiness check decodes the current bytes as UTF-8 with "" as the fallback, so a
            // feature with no bytes counts as empty.
            if (queueFeature != null && accountingFeature != null && queueFeature.IsSupported() && accountingFeature.IsSupported() &&
                (accountingFeature.GetCurrentBytesValueAsStringFromUtf8Buffer("").Length == 0))
            {
                string initialData = "";
                // This works the same way as the string overload, except the result is written
                // back as a UTF-8 byte buffer, because the passcode features hold bytes.
                if (IsCodeSavingRequested())
                {
                    try
                    {
                        initialData = _userProperties.GetString(propertyBagId);
                    }
                    catch
                    {
                    }
                }

                if (initialData.Length == 0)
                {
                    initialData = queueFeature.GetCurrentStringValue("");
                }

                accountingFeature.SetCurrentBytesValueWithStringToUtf8Buffer(initialData);
            }
        }

        //**************************************************************************
        /// <summary>
        /// See comments on InitializeAccountingFeaturesFromQueueDefault.
        /// </summary>
        /// <param name="queueFeature">The queue value.</param>
        /// <param name="accountingFeature">The current value that we want to have default to the queue value.</param>
        private void InitializeAccountingFeatureFromQueueDefault(OptionFeatureRefClr queueFeature, OptionFeatureRefClr accountingFeature)
        {
            // A current value equal to ATTRIBUTE_CURRENT is treated as "no option chosen yet", so
            // the queue default is copied only on the first pass. Once the user has picked an
            // account ID type, that choice is kept.
            if (queueFeature != null && accountingFeature != null && queueFeature.IsSupported() && accountingFeature.IsSupported() &&
                (accountingFeature.GetCurrentOptionValue(ValueEnum.ATTRIBUTE_CURRENT) == ValueEnum.ATTRIBUTE_CURRENT))
            {
                // In this case, the queue default has been set and the current value has not yet been set, so we'll use it.
                ValueEnum queueValue = queueFeature.GetCurrentOptionValue(ValueEnum.ATTRIBUTE_CURRENT);
                accountingFeature.SetCurrentOptionValue(queueValue);
            }
        }

        //**************************************************************************
        /// <summary>
        /// This function will determine if the user needs to be prompted for their
        /// accounting codes.  The possible values are defined as follows:
        /// 1.  Value disabled which means no prompt, no UI, and no data should be 
        ///     configured for accounting.
        /// 2.  Value enabled which means display the dialog and use the default data 
        ///     already configured by the user.  
        /// 3.  Is prompt value which means the Accounting prompt should be enabled if
        ///     the Accounting services are available and configured (only on local 
        ///     accounting).
        /// </summary>
        /// <param name="promptValue">(ValueEnum) the bln-prompt-for-accounting-code value
        /// to evaluate to ultimately check if the prompt should be displayed.</param>
        /// <returns></returns>
        private bool NeedToPromptForAccountingCodes(ValueEnum promptValue)
        {
            switch (promptValue)
            {
                case ValueEnum.VALUE_DISABLED:
                    return false;
                case ValueEnum.VALUE_ENABLED:
                    return true;
                case ValueEnum.VALUE_IF_SERVICES_ARE_AVAILABLE:
                    // The cast result is used without a null check, so this feature must exist on
                    // every printer that reports this prompt value.
                    using (OptionFeatureRefClr currentMode = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_IDENTIFY_USER_METHOD)) as OptionFeatureRefClr)
                    {
                        if (currentMode.IsSupported() && currentMode.GetCurrentOptionValue(ValueEnum.ATTRIBUTE_CURRENT) == ValueEnum.VALUE_IDENTIFY_USER_LOCAL)
                        {   
                            return true;
                        }
                        return false;
                    }
                // Bill-to-mode values prompt unconditionally here. The bill-to mode itself is not
                // inspected.
                case ValueEnum.VALUE_IF_BILL_TO_MODE_IS_USE_LOCAL:
                    return true;
                case ValueEnum.VALUE_IF_BILL_TO_MODE_IS_SPECIFIED:
                    return true;
                case ValueEnum.VALUE_IF_BILL_TO_MODE_IS_SPECIFIED_AND_SERVICES_ARE_AVAILABLE:
                    using (OptionFeatureRefClr currentMode = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_IDENTIFY_USER_METHOD)) as OptionFeatureRefClr)
                    {
                        if (currentMode.IsSupported() && currentMode.GetCurrentOptionValue(ValueEnum.ATTRIBUTE_CURRENT) == ValueEnum.VALUE_IDENTIFY_USER_LOCAL)
                        {
                            return true;
                        }
                        return false;
                    }
                // Any prompt value not listed here throws. A new value added to the feature must
                // be handled in this switch.
                default:
                    throw new NotImplementedException("Support for accounting prompt " + promptValue.ToString() + " is not yet implmented.");
            }
        }
        
        //**************************************************************************
        /// <summary>
        /// Builds the header string for the default accounting codes.
        /// </summary>
        /// <returns>The header string, or an empty string if the prompt feature is not supported.</returns>
        private string GetAccountingCodesHeaderString()
        {
            if (_promptForCodesFeatureManager != null && _promptForCodesFeatureManager.IsSupported())
            {
                ValueEnum currentValue = _promptForCodesFeatureManager.GetCurrentValue();
                // A prompt value of VALUE_DISABLED labels the codes as required, and every other
                // value labels them optional.
                String requiredString = (currentValue == ValueEnum.VALUE_DISABLED) ?
                    _stringRequestManager.LoadString("IDS_REQUIRED_PARENS", true) :
                    _stringRequestManager.LoadString("IDS_OPTIONAL_PARENS", true);
                string displayString = _stringRequestManager.LoadString("IDS_DEFAULT_ACCOUNTING_CODES_COLON", true) + " " + requiredString;
                return displayString;
            }
            return "";
        }

        /***********************************************************************/
        /// <summary>
        /// Function adds the accounting methods feature to the integrator
        /// </summary>
        /// <param name="sourceDataIntegrator">The integrator in use.</param>
        /// <param name="featureManagerProvider">The feature manager for the printer</param>
        private void AddAccountingMethodsFeature(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            FeatureIdentifierClr featureIdentifier = new FeatureIdentifierClr(FeatureEnum.FEATURE_VE_HAND_OFF_FULL_METHODS);
            List<ValueEnum> accountingCapabilitiesList = new List<ValueEnum>();
            accountingCapabilitiesList.Add(ValueEnum.VALUE_XPX_ORGANIZATION);
            accountingCapabilitiesList.Add(ValueEnum.VALUE_XPX_AUDITRON);
            // This must run after the system and type managers are set in IntegrateSourceData,
            // because it reads their current values to pick the initial selection.
            ValueEnum currentValue = DetermineSelectedValueWhenPromptLoads();
            // Organization is listed first, so it is the fallback value whenever no other value is
            // in effect.
            sourceDataIntegrator.AddOptionFeatureAsSupported(featureIdentifier, accountingCapabilitiesList, accountingCapabilitiesList[0], currentValue, false, true);

            _accountingMethodsManager = featureManagerProvider.GetOptionFeatureManager(featureIdentifier);
            // The handler is subscribed here and is not removed in Dispose.
            _accountingMethodsManager.CurrentValueChanged += AccountingMethodsFeature_CurrentValueChanged;
        }

        /***********************************************************************/
        /// <summary>
        /// Event handler to respond to value updates
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void AccountingMethodsFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            ValueEnum newValue = _accountingMethodsManager.GetCurrentValue();
            // On controllers that are not green, both the accounting system and the ID type are
            // set. Organization maps to local, and Auditron maps to the general ID.
            if (!greenController)
            {
                // ATOFMS is preferred when it is supported. Otherwise the first capability is
                // used, so the capability list must not be empty.
                ValueEnum currentValue = _accountingSystemActualManager.IsValueSupported(ValueEnum.VALUE_XPX_ATOFMS) ?
                    ValueEnum.VALUE_XPX_ATOFMS :
                    _accountingSystemActualManager.GetCapabilities()[0]; // The accounting system must be set to either ATOFMS or one of the legacy values (e.g. UNIX accounting, AS400 accounting, etc).

                // Values other than the two offered methods leave both features unchanged.
                switch (newValue)
                {
                    case ValueEnum.VALUE_XPX_ORGANIZATION:
                        _accountingSystemActualManager.SetCurrentValue(currentValue);
                        _accountingTypeFeatureManager.SetCurrentValue(ValueEnum.VALUE_LOCAL);
                        break;
                    case ValueEnum.VALUE_XPX_AUDITRON:
                        _accountingSystemActualManager.SetCurrentValue(currentValue);
                        _accountingTypeFeatureManager.SetCurrentValue(ValueEnum.VALUE_ACCOUNT_GENERAL_ID);
                        break;
                }
            }
            else
            {
                // On green controllers only the accounting system changes. Organization maps to
                // the org-only local process, and Auditron maps to the remote server process.
                switch (newValue)
                {
                    case ValueEnum.VALUE_XPX_ORGANIZATION:
                        _accountingSystemActualManager.SetCurrentValue(ValueEnum.VALUE_LOCAL_PROCESS_ORG_ONLY);
                        break;
                    case ValueEnum.VALUE_XPX_AUDITRON:
                        _accountingSystemActualManager.SetCurrentValue(ValueEnum.VALUE_REMOTE_SERVER_PROCESS);
                        break;
                }
            }
        }

        /***********************************************************************/
        /// <summary>
        /// Determines the value to select when the prompts first load.
        /// </summary>
        /// <returns>The value to select when the queue loads</returns>
        private ValueEnum DetermineSelectedValueWhenPromptLoads()
        {
            // The null-conditional reads give null when a manager was never fetched, and null
            // never matches the comparisons below.
            ValueEnum? accountingSystemValue = _accountingSystemActualManager?.GetCurrentValue();
            ValueEnum? accountingTypeValue = _accountingTypeFeatureManager?.GetCurrentValue();
            if (greenController)
            {
                if (accountingSystemValue == ValueEnum.VALUE_REMOTE_SERVER_PROCESS)
                {
                    return ValueEnum.VALUE_XPX_AUDITRON;
                }

                // Legacy process-org and B/W-color settings are moved to the remote server
                // process. This keeps the system consistent with the Auditron selection that is
                // returned.
                if (accountingSystemValue == ValueEnum.VALUE_XPX_PROCESS_ORG || accountingSystemValue == ValueEnum.VALUE_XPX_BW_COLOR)
                {
                    _accountingSystemActualManager.SetCurrentValue(ValueEnum.VALUE_REMOTE_SERVER_PROCESS);
                    return ValueEnum.VALUE_XPX_AUDITRON;
                }
            }
            else if (accountingTypeValue != null && accountingTypeValue != ValueEnum.VALUE_LOCAL)
            {
                return ValueEnum.VALUE_XPX_AUDITRON;
            }

            return ValueEnum.VALUE_XPX_ORGANIZATION; // "Local" mode

        }

        //**************************************************************************
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            // The accounting methods choice is offered only when the queue action type is enhanced
            // accounting. Otherwise only the auxiliary layer check below runs.
            IOptionFeatureManager featureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_DRV_QUEUE_CLRIMPACTIONTYPE));
            if (featureManager != null && featureManager.GetCurrentValue() == ValueEnum.VALUE_ENHANCED_ACCT_ACTION)
            {
                _accountingSystemActualManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_ACCOUNTING_ACCT_SYSTEM, FeatureEnum.FEATURE_ACCOUNTING_SYSTEM_ACTUAL));
                ValueEnum accountingSystemValue = _accountingSystemActualManager.GetCurrentValue();
                bool skipAccountingMethods = false;
                // Legacy and external accounting systems skip the methods feature entirely and
                // keep their current system value.
                switch(accountingSystemValue)
                {
                    case ValueEnum.VALUE_XPX_BAT:
                    case ValueEnum.VALUE_XPX_URF:
                    
                    case ValueEnum.VALUE_XPX_UNIX_ACCOUNTING:
                    case ValueEnum.VALUE_XPX_AS400_ACCOUNTING:
                    
                    case ValueEnum.VALUE_XPX_NETWORK_ACCOUNTING:
                    case ValueEnum.VALUE_XPX_LEGACY_ACCOUNTING:
                        // Go straight to the layer feature.
                        skipAccountingMethods = true;
                        break;
                }

                if (!skipAccountingMethods)
                {
                    // The platform manager is used without a null check, so the platform feature
                    // must be present whenever this branch runs.
                    IOptionFeatureManager feature = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_CONTROLLER_PLATFORM));
                    ValueEnum value = feature.GetCurrentValue();
                    if (value == ValueEnum.VALUE_CONTROLLER_PLATFORM_GREEN)
                    {
                        greenController = true;
                    }
                    // The ID type starts from the queue's Auditron default when one is available,
                    // and local otherwise. This happens before AddAccountingMethodsFeature reads
                    // it.
                    _accountingTypeFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_ACCOUNT_ID_TYPE));
                    IOptionFeatureManager accountingSystemDefault = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_AUDITRON_DEFAULT_ACCT_ID_TYPE));

                    if (accountingSystemDefault != null)
                    {
                        _accountingTypeFeatureManager?.SetCurrentValue(accountingSystemDefault.GetCurrentValue());
                    }
                    else
                    {
                        _accountingTypeFeatureManager?.SetCurrentValue(ValueEnum.VALUE_LOCAL);
                    }

                    AddAccountingMethodsFeature(sourceDataIntegrator, featureManagerProvider);
                }
            }

            // Only the auxiliary window gets the accounting layer feature.
            using (OptionFeatureRefClr accountingSystemActual = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_ACCOUNTING_ACCT_SYSTEM, FeatureEnum.FEATURE_ACCOUNTING_ACTUAL_TYPE)) as OptionFeatureRefClr) 
            {
                // Returning false here means no auxiliary layer feature was added. The methods
                // feature may still have been added above.
                if (accountingSystemActual.IsSupported() == false)
                {
                    return false;
                }

                if (accountingSystemActual.GetCurrentOptionValue(ValueEnum.ATTRIBUTE_CURRENT) != ValueEnum.VALUE_AUXILIARY)
                {
                    return false;
                }
            }
            
            List<ValueEnum> accountingLayerCapabilitiesList = new List<ValueEnum>();
            accountingLayerCapabilitiesList.Add(ValueEnum.VALUE_AUXILIARY_ACCOUNTING_DISABLED);
            accountingLayerCapabilitiesList.Add(ValueEnum.VALUE_AUXILIARY_ACCOUNTING_ENABLED);

            // The fallback value should be the same disabled value found above.
            FeatureIdentifierClr accountingLayerFeatureIdentifier = new FeatureIdentifierClr(FeatureEnum.FEATURE_ENGINE_ACCOUNTING_DISABLE__AUXILIARY);
            // The layer starts disabled, so in auxiliary mode OnOk clears the default user and
            // account IDs unless the user enables it.
            sourceDataIntegrator.AddOptionFeatureAsSupported(accountingLayerFeatureIdentifier, accountingLayerCapabilitiesList, ValueEnum.VALUE_AUXILIARY_ACCOUNTING_DISABLED, ValueEnum.VALUE_AUXILIARY_ACCOUNTING_DISABLED, false, true);


            return true;
        }

        //**************************************************************************
        /// <summary>
        /// The implementation of this function should return true if they have updated
        /// the string data that was passed in, if they processed but decided not to 
        /// update it, or false if the request is not processed.
        /// </summary>
        /// <param name="stringRequestManager">(StringRequestManager) the moleculebuilder
        /// utility object.</param>
        /// <param name="stringData">(StringData) the data needed to conduct the request
        /// and updating.</param>
        /// <returns></returns>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            // The constructor registers only DEFAULT_CODE_HEADER, so any other request is declined
            // after the debug assert.
            ObrefenDebug.Assert(stringData.Request == StringRequest.DEFAULT_CODE_HEADER);
            if (stringData.Request != StringRequest.DEFAULT_CODE_HEADER)
            {
                return false;
            }
            string codeHeaderString = GetAccountingCodesHeaderString();
            // An empty header, which happens when the prompt feature was never fetched or is
            // unsupported, is reported as not handled.
            if (codeHeaderString.Length > 0)
            {
                stringData.SetDisplayString(codeHeaderString);
                return true;
            }

            return false;
        }

        //**************************************************************************
        /// <summary>
        /// The implementation of this function should return true if they have updated
        /// the string data that was passed in, if they processed but decided not to 
        /// update it, or false if the request is not processed.  This handler does
        /// not need the inputs for the page context and value string so the request
        /// will be forwarded here from the other UpdateDisplayString handler.
        /// </summary>
        /// <param name="stringRequestManager">(StringRequestManager) the moleculebuilder
        /// utility object.</param>
        /// <param name="stringData">(StringData) the data needed to conduct the request
        /// and updating.</param>
        /// <param name="featureEnum">(FeatureEnum) the id to find the associated page
        /// template to get the page context.</param>
        /// <param name="valueEnum">(ValueEnum) to look for a value string geared for
        /// this particular value of the feature.</param>
        /// <param name="context">(DisplayContext) the enum that is associated with the
        /// display context for this request.  This is needed to determine the valuestring
        /// or pagecontext the caller seeks.</param>
        /// <returns></returns>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, FeatureIdentifierClr feature, ValueEnum value, DisplayContext context)
        {
            // This overload declines every request.
            return false;
        }

        //**************************************************************************
        public void Dispose()
        {
        }
    }
    //******************************************************************************
} // end namespace VoyagerDesktopUIServices.ViewModel.Handlers
//******************************************************************************
