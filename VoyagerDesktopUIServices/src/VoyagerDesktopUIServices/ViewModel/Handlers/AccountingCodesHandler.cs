using CoreInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;
using static ObbeNo.DataModelIdsClr;



namespace VoyagerDesktopUIServices.ViewModel.Handlers
{

    /// <summary>
    /// Acts as a UI handler for source-data integration and as a string request handler for the
    /// code header labels. Dispose does no work, so the event subscriptions made in
    /// IntegrateSourceData are not removed by it.
    /// </summary>
    public class AccountingCodesHandler : IUIHandler, IDisposable, Obrefen.Printers.Extensions.Common.ViewModel.Interfaces.IStringRequestHandler
    {
        // Variables
        private IUIServices _uiServices = null;
        /// <summary>
        /// Taken from the UI services in the constructor. It is used both to load the required and
        /// optional label tags and to resolve base strings in UpdateDisplayString.
        /// </summary>
        private StringRequestManager _stringRequestManager = null;



        /// <summary>
        /// F_COMMON_UI_PROMPT_TOGGLE. Its ENABLED value sets PromptOn, decides whether the
        /// prompt-me method can be offered, and in GetCodes decides whether code fields must be
        /// non-empty.
        /// </summary>
        IOptionFeatureManager _uiPrintTimePromptToggleFeatureManager;

        // UI stuff
        IOptionFeatureManager _uiAccountingEnabledToggleManager;
        /// <summary>
        /// Manager for the synthesized F_AT_UI_METHOD list. It is created by
        /// AddAccountingMethodsFeature, and its supported values are republished from
        /// accountingMethodsValues whenever that list changes.
        /// </summary>
        IOptionFeatureManager _uiAccountingMethodsManager;

        /// <summary>
        /// The device's actual accounting-system feature. AccountingSupported assigns it before the
        /// try block, so it is set even when integration later fails. Every method or toggle change
        /// made by this handler ends up as a write to this manager.
        /// </summary>
        private IOptionFeatureManager _accountingSystemActualManager;

        /// <summary>
        /// F_AC_GUID_OR_TEXT. On a non-green controller it separates VAL_ACCT_DEFAULT_GROUP_ACCOUNT
        /// (the charge-me method) from VAL_ACCT_GENERAL_ACCOUNT (the charge-account method), both
        /// when offering methods and when mapping the system value back to a method.
        /// </summary>
        private IOptionFeatureManager _accountingTypeFeatureManager;

        /// <summary>
        /// F_SS_ACCOUNTING tracking options. It may be null. When its value is
        /// VAL_ACCT_PROMPT_NEVER, the code strings are blanked and prompt-me is not reported as the
        /// selected method.
        /// </summary>
        private IOptionFeatureManager _trackingOptionsFeatureManager;
        
        /// <summary>
        /// F_COMMON_UI_AC_MASK_ID. When present, its changes are pushed to the network-server and
        /// smart-card mask features by MaskAccountingFields_CurrentValueChanged.
        /// </summary>
        private IOptionFeatureManager _accountingMaskEnabled;

        /// <summary>
        /// F_USES_ACCT_SEL. Only choosing the prompt-me method writes
        /// VAL_ACCT_PROMPT_TO_CHOOSE_ENABLED here. Every other method choice, and every path that
        /// drops prompt-me, writes the DISABLED value.
        /// </summary>
        private IOptionFeatureManager _promptMeToChooseFeatureManager;

        /// <summary>
        /// F_DXADMIN_CONFIGURATION_MODE. A change to VAL_UI_CONFIG_MANUAL rebuilds the method list,
        /// and VAL_UI_CONFIG_AUTOMATIC allows the method pruning in
        /// DetermineAccountingMethodOptions.
        /// </summary>
        private IOptionFeatureManager _deviceConfigFeatManager;

        /// <summary>
        /// The five string features below are the code fields. GetCodes sorts them into required
        /// and optional lists, and the tracking handler snapshots and restores them. Each may be
        /// null, and every later use checks for null first.
        /// </summary>
        private IStringFeatureManager _userIDFeatureManager;
        private IStringFeatureManager _accountIDFeatureManager;
        private IStringFeatureManager _userPasscodeFeatureManager;

        private IStringFeatureManager _billingIDFeatureManager;
        private IStringFeatureManager _billingPasscodeFeatManager;

        /// <summary>
        /// Set once in IntegrateSourceData and never reset. It selects the green branch in the
        /// method-to-system switch, in DetermineAccountingMethodOptions and in
        /// DetermineAccountingMethodsSelectedValue.
        /// </summary>
        private bool greenController = false; // B16
        /// <summary>
        /// True only when greenController is set and VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN is
        /// supported. It stops prompt-me from being offered, and UpdateDisplayString gives Account
        /// ID labels the optional tag.
        /// </summary>
        private bool modernGreenDevice = false;

        /// <summary>
        /// Set true when the system value changes without internalChange being set. It is cleared
        /// on several paths, and it is read only near the end of UpdateAccountingMethodsUI.
        /// </summary>
        private bool externalChange = false;

        /// <summary>
        /// Set just before each write this handler makes to the system value. The next
        /// CurrentValueChanged event on that manager consumes and resets it instead of rebuilding
        /// the method list, whatever the source of that event.
        /// </summary>
        private bool internalChange = false;
            
        /// <summary>
        /// Mirrors whether the print-time prompt toggle is ENABLED. It stays true when no toggle
        /// manager exists. ClearAllInvalidCodes uses it to decide whether the toggle must be turned
        /// back on.
        /// </summary>
        private bool PromptOn { get; set; } = true;


        /// <summary>
        /// Written by DetermineAccountingMethodOptions on every rebuild. It is read by the prompt
        /// toggle handler to decide whether prompt-me may be re-added to the list.
        /// </summary>
        private bool PromptMeToChooseRequired { get; set; } = true;


        /// <summary>
        /// These three are snapshots taken when the accounting toggle is turned off. ValueEnum.NONE
        /// in any of them means that no value was available to save.
        /// </summary>
        private ValueEnum _prevSelectedPromptToggle;
        private ValueEnum _prevSelectedAccounting;
        private ValueEnum _prevSelectedAccountingType;
        /// <summary>
        /// Remember-last-codes value saved when the prompt toggle is turned off, before that value
        /// is forced to VAL_ACCT_SAVE_IDS_OFF. It is put back when the prompt is turned on again.
        /// </summary>
        private ValueEnum _prevSelectedRememberLastEnteredCodes;

        /// <summary>
        /// The five string snapshots below are taken each time tracking enters
        /// VAL_ACCT_PROMPT_NEVER, and they are replayed when tracking leaves it.
        /// </summary>
        private string _prevUserId;
        private string _prevUserAcctId;
        private string _prevUserPasscode;

        private string _prevBillingId;
        private string _prevBillingPasscode;

        /// <summary>
        /// Working list of method values shared by the rebuild, the prompt toggle handler and
        /// DetermineAccountingMethodsSelectedValue. It is pushed to the methods manager through
        /// SetSupportedOptionValues after each edit.
        /// </summary>
        private List<ValueEnum> accountingMethodsValues = new List<ValueEnum>();

        /// <summary>
        /// GetValidationError returns the first of these that it finds, and NONE when every
        /// required code passes.
        /// </summary>
        public enum ErrorType { NONE, EMPTY_REQUIRED_FIELD, INVALID_PASSCODE, INVALID_ID };

        

        /// <summary>
        /// Create an instance of the AccountingCodesHandler
        /// </summary>
        /// <param name="uiServices"></param>
        public AccountingCodesHandler(VoyagerDesktopUIServices.ViewModel.Interfaces.IVDUIServices uiServices)
        {
            // The string request handler is registered here, before IntegrateSourceData runs. A
            // label request that arrives earlier sees modernGreenDevice false and a null tracking
            // manager, so only a space is appended to the label.
            _uiServices = uiServices;
 
            _stringRequestManager = uiServices.GetStringRequestManager();
            _stringRequestManager.RegisterStringRequestHandler(StringRequest.DEFAULT_CODE_HEADER, this);
            
        }

        //  Source data belongs to the contract. 
        // This function integrate all of source data belongs to UIHandler
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator,  IFeatureManagerProvider featureManagerProvider)
        {
            // Make sure the Accounting is applicable to this device
            if (!AccountingSupported()){
                // Returns before any subscription is made. _accountingSystemActualManager may
                // already be assigned by the check even on this path.
                return false;
            }

            // Any exception in the block is reported through the debug assert and turns into a
            // false result. Subscriptions and managers set before the throw stay in place.
            try
            {
                // These lookups may return null. GetCodes and the tracking handler both accept
                // null managers.
                _userIDFeatureManager = featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_AC_USR_ID_CLIENT));
                _accountIDFeatureManager = featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_AC_USR_ACCT_ID_CLIENT));
                _userPasscodeFeatureManager = featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_AC_USR_PIN));
                _billingIDFeatureManager = featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_AC_DEF_ACCT_ID));
                _billingPasscodeFeatManager = featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_AC_DEF_ACCT_PIN));

                //Accounting Status
                _accountingSystemActualManager.CurrentValueChanged += AccountingSystemActualManager_CurrentValueChanged;
                // Supported or restricted states feed DetermineAccountingMethodOptions, so a state
                // change always rebuilds. A value change is filtered through internalChange first.
                _accountingSystemActualManager.ValueStatesChanged += AccountingSystemActualManager_ValueStatesChanged;

                // Optional feature: when it is null, tracking has no handler, and
                // GetAccountingCodeInputBoxLabelEndingTag returns an empty tag.
                _trackingOptionsFeatureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_SS_ACCOUNTING));
                if (_trackingOptionsFeatureManager != null)
                {
                    _trackingOptionsFeatureManager.CurrentValueChanged += TrackingOptionsFeatureManager_CurrentValueChanged;
                }

                // The handler subscribed here rebuilds the method list only when the mode becomes
                // manual.
                _deviceConfigFeatManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_DXADMIN_CONFIGURATION_MODE));
                _deviceConfigFeatManager.CurrentValueChanged += DeviceConfigFeatManager_CurrentValueChanged;

                // When tracking is supported and the untracked-features manager is absent, the
                // three fax prompt values are removed from the tracking choices. Remove is a no-op
                // for a value that is not in the list, and Select(...).ToList() passes a new list
                // to SetSupportedOptionValues.
                if (_trackingOptionsFeatureManager != null && _trackingOptionsFeatureManager.IsSupported())
                {
                    var untrackedFeaturesManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_SEC_ADMIN_INTENT_DATA_LIST_MANAGER_ACCOUNTING, FeatureEnum.F_COMMON_UI_UNTRACKED));

                    if (untrackedFeaturesManager == null)
                    {
                        var trackingOptions = _trackingOptionsFeatureManager.GetCapabilities();
                        trackingOptions.Remove(ValueEnum.VAL_ACCT_PROMPT_FOR_FAX_BELMEREN);
                        trackingOptions.Remove(ValueEnum.VAL_ACCT_PROMPT_FOR_FAX);
                        trackingOptions.Remove(ValueEnum.VAL_ACCT_PROMPT_FOR_COLOR_AND_FAX);
                        _trackingOptionsFeatureManager.SetSupportedOptionValues( trackingOptions.Select(x => x).ToList());
                    }

                }


                // The entitlement manager is optional. Its value decides greenController, and
                // greenController picks the green branches below and in the handlers.
                var jobEntitlementSupportFeatureMan = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_DXADMIN_JOB_ENTITLEMENT_SUPPORT));
                var jobEntitlementSupport = jobEntitlementSupportFeatureMan?.GetCurrentValue();
                // greenController is set only when job entitlement reports VAL_CONTROLLER_FAMILY_GREEN. Without that
                // manager the value is null and the flag stays false.
                if (jobEntitlementSupport == ValueEnum.VAL_CONTROLLER_FAMILY_GREEN)
                {
                    greenController = true;
                }

                // Example: green entitlement together with support for STANDARD_BELMEREN gives
                // greenController = true and modernGreenDevice = true. Green entitlement without
                // that support gives greenController only.
                if (greenController)
                {
                    // A modern green device needs both green job entitlement and support for
                    // VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN.
                    if (_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN))
                    {
                        modernGreenDevice = true;
                    }
                }

                // The subscription is made before PromptOn is read. With no toggle manager,
                // PromptOn keeps its default of true.
                _uiPrintTimePromptToggleFeatureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_COMMON_UI_PROMPT_TOGGLE));
                if (_uiPrintTimePromptToggleFeatureManager != null)
                {
                    _uiPrintTimePromptToggleFeatureManager.CurrentValueChanged += PrintTimePromptToggleFeature_CurrentValueChanged;
                    PromptOn = _uiPrintTimePromptToggleFeatureManager.GetCurrentValue() == ValueEnum.VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_ENABLED;
                    
                }

                // The prompt-me and type managers must be set before AddAccountingMethodsFeature,
                // because its rebuild reads both of them.
                _promptMeToChooseFeatureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_USES_ACCT_SEL));
                _accountingTypeFeatureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_AC_GUID_OR_TEXT));
                
                // Must run after the status manager is assigned, because the initial toggle value
                // is derived from it. It must also run before AddAccountingMethodsFeature, because
                // the rebuild reads the toggle manager.
                AddAccountingEnabledToggleFeature(sourceDataIntegrator, featureManagerProvider);

                _accountingMaskEnabled = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_COMMON_UI_AC_MASK_ID));
                if(_accountingMaskEnabled != null)
                {
                    _accountingMaskEnabled.CurrentValueChanged += MaskAccountingFields_CurrentValueChanged;
                    // Called only after a non-null mask manager is found, so the helper can
                    // dereference it when it forces a value.
                    IsMaskingEnabledAtStartup();
                }
               

                // The call order matters: the rebuild inside this call needs the toggle, prompt,
                // type and status managers that the lines above have set.
                AddAccountingMethodsFeature(sourceDataIntegrator, featureManagerProvider);

                // focus issue with opting status.  StatusWindow show when G7P is backedup from EA remove.  
                // This is workaround to resolve.  
                if (_uiAccountingEnabledToggleManager.GetCurrentValue() == ValueEnum.VAL_UI_ACCOUNTING_DISABLED && PromptOn == false)
                {
                    // Turning the prompt back on fires
                    // PrintTimePromptToggleFeature_CurrentValueChanged. That handler sets
                    // PromptOn, may restore remember-codes and prompt-me, and republishes the
                    // method list.
                    _uiPrintTimePromptToggleFeatureManager.SetCurrentValue(ValueEnum.VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_ENABLED);
                }

            } 
            catch (Exception e)
            {
                // Message and stack trace go to the debug assert, and the caller sees only false.
                ObrefenDebug.Assert(false, "An error occurred in AccountingCodesHandler.IntegrateSourceData: " +
                    e.Message + " " + e.StackTrace);
                return false;
            }


            return true;
        }

        /// <summary>
        /// No work is done here. Handlers attached during integration remain attached to their
        /// managers.
        /// </summary>
        public void Dispose()
        {

        }

        
        /// <summary>
        /// Returns an empty string when tracking is absent or unsupported. Otherwise prompt VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_DISABLED
        /// gives the required tag, and any other prompt value, or a missing prompt feature, gives
        /// the optional tag.
        /// </summary>
        private string GetAccountingCodeInputBoxLabelEndingTag()
        {  

            if(_trackingOptionsFeatureManager != null && _trackingOptionsFeatureManager.IsSupported())
            {
                string srt = _uiPrintTimePromptToggleFeatureManager?.GetCurrentValue() == ValueEnum.VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_DISABLED ? _stringRequestManager.LoadString("IDS_REQUIRED_PARENS", true) : _stringRequestManager.LoadString("IDS_OPTIONAL_PARENS", true);

                return srt;
            }

            // With no tracking support the tag is empty. UpdateDisplayString then still appends
            // its separating space, so "User ID" becomes "User ID ".
            return "";

        }

        /// <summary>
        /// Adds the synthesized enable toggle with the two values ENABLED and DISABLED, then
        /// subscribes to it once it exists in the provider.
        /// </summary>
        private void AddAccountingEnabledToggleFeature(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            var featureIdedentifier = new FeatureIdentifierClr(FeatureEnum.F_AT_UI_ENABLE);
            var uiAccountingEnabledValues = new List<ValueEnum>();

            // The order matters: index 1 must be DISABLED, because it is passed below as the
            // feature's default.
            uiAccountingEnabledValues.Add(ValueEnum.VAL_UI_ACCOUNTING_ENABLED);
            uiAccountingEnabledValues.Add(ValueEnum.VAL_UI_ACCOUNTING_DISABLED);

            // The toggle starts at VAL_UI_ACCOUNTING_DISABLED only when the system is VAL_JOB_ACCT_SYSTEM_NONE. A null status manager
            // yields VAL_UI_ACCOUNTING_ENABLED.
            ValueEnum uiAccountingEnabledCurrentValue = _accountingSystemActualManager?.GetCurrentValue() != ValueEnum.VAL_JOB_ACCT_SYSTEM_NONE? ValueEnum.VAL_UI_ACCOUNTING_ENABLED : ValueEnum.VAL_UI_ACCOUNTING_DISABLED;
            
            // The default is always DISABLED, and the current value comes from the device status.
            // Example: a status of VAL_JOB_ACCT_SYSTEM_STANDARD gives current ENABLED, and
            // VAL_JOB_ACCT_SYSTEM_NONE gives DISABLED.
            sourceDataIntegrator.AddOptionFeatureAsSupported(
                      featureIdedentifier,
                      uiAccountingEnabledValues,
                      uiAccountingEnabledValues[1],
                      uiAccountingEnabledCurrentValue,
                      false,
                      true);

            _uiAccountingEnabledToggleManager = featureManagerProvider.GetOptionFeatureManager(featureIdedentifier);
            // The handler is attached only after the feature is added, and it drives the system
            // value from later toggle changes.
            _uiAccountingEnabledToggleManager.CurrentValueChanged += AccountingEnabledToggleFeature_CurrentValueChanged;
        }

        /// <summary>
        /// Adds the synthesized method feature with a placeholder list and selection, then computes
        /// the real list and selection through UpdateAccountingMethodsUI.
        /// </summary>
        private void AddAccountingMethodsFeature(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            var uiAccountingMethodsFeatIden = new FeatureIdentifierClr(FeatureEnum.F_AT_UI_METHOD);



            // The list holds only VAL_UI_ACCT_METHOD_NONE until UpdateAccountingMethodsUI below clears and
            // rebuilds it.
            accountingMethodsValues.Add(ValueEnum.VAL_UI_ACCT_METHOD_NONE);

            sourceDataIntegrator.AddOptionFeatureAsSupported(
                      uiAccountingMethodsFeatIden,
                      accountingMethodsValues,
                      ValueEnum.VAL_UI_ACCT_METHOD_NONE,
                      ValueEnum.VAL_UI_ACCT_METHOD_NONE,
                      false,
                      true);

            _uiAccountingMethodsManager = featureManagerProvider.GetOptionFeatureManager(uiAccountingMethodsFeatIden);
            // Subscribing before the rebuild means any SetCurrentValue made during the first
            // rebuild already reaches AccountingMethodsFeature_CurrentValueChanged.
            _uiAccountingMethodsManager.CurrentValueChanged += AccountingMethodsFeature_CurrentValueChanged;

            UpdateAccountingMethodsUI();

        }


        /// <summary>
        /// Handles changes to the Account Enabled Toggle feature
        /// </summary> 
        private void AccountingEnabledToggleFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            // VAL_UI_ACCOUNTING_ENABLED enables accounting, and any other toggle value disables it.
            if (_uiAccountingEnabledToggleManager?.GetCurrentValue() == ValueEnum.VAL_UI_ACCOUNTING_ENABLED) // AC_METHOD_ENABLED
            { 
                // get the value of current status
                var accountingEnabledValue = _accountingSystemActualManager.GetCurrentValue();

                if (accountingEnabledValue == ValueEnum.VAL_JOB_ACCT_SYSTEM_NONE)
                {
                    // set to true (Local restores prev accounting type).
                    ValueEnum accountingTypeNewValue = (_prevSelectedAccounting != ValueEnum.NONE && _prevSelectedAccounting != ValueEnum.VAL_JOB_ACCT_SYSTEM_NONE) ? _prevSelectedAccounting : DetermineAccountingSystemIfNotAlreadyDefined();
                    
                    // test to determine if the value differs
                    if (accountingEnabledValue != accountingTypeNewValue)
                    {
                        // The flag is raised just before the write, so the status handler treats
                        // the resulting event as its own and skips a rebuild.
                        internalChange = true;
                        _accountingSystemActualManager.SetCurrentValue(accountingTypeNewValue);
                    }
                }
                else
                {
                    externalChange = false;
   
                }
                

                // Tracking VAL_ACCT_PROMPT_NEVER cannot stay selected with accounting on, so it moves to VAL_ACCT_PROMPT_EVERY_JOB.
                if (_trackingOptionsFeatureManager?.GetCurrentValue() == ValueEnum.VAL_ACCT_PROMPT_NEVER) //print at the device
                {
                    _trackingOptionsFeatureManager?.SetCurrentValue(ValueEnum.VAL_ACCT_PROMPT_EVERY_JOB);
                }


                // When a prompt value was saved on disable, the toggle is left as it stands. It is
                // forced to ENABLED only when nothing was saved.
                if (_prevSelectedPromptToggle == ValueEnum.NONE)
                {
                    _uiPrintTimePromptToggleFeatureManager?.SetCurrentValue(ValueEnum.VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_ENABLED);
                }


                if (_prevSelectedAccountingType == ValueEnum.NONE)
                {
                    // The type feature returns to its own default only when no type was saved on
                    // disable.
                    _accountingTypeFeatureManager?.SetCurrentValue(_accountingTypeFeatureManager.GetDefaultValue());
                }

                // Runs after the system and type writes above, so the derived method reflects
                // them. Setting the method fires AccountingMethodsFeature_CurrentValueChanged,
                // which may write the system again.
                _uiAccountingMethodsManager?.SetCurrentValue(DetermineAccountingMethodsSelectedValue());


                return;
                
            }
            else
            {
                // The snapshots must be taken before NONE is written below. Otherwise
                // _prevSelectedAccounting would always hold VAL_JOB_ACCT_SYSTEM_NONE, and
                // re-enabling would fall back to the precedence list.
                _prevSelectedPromptToggle = _uiPrintTimePromptToggleFeatureManager != null ? _uiPrintTimePromptToggleFeatureManager.GetCurrentValue() : ValueEnum.NONE;
                _prevSelectedAccounting = _accountingSystemActualManager != null ? _accountingSystemActualManager.GetCurrentValue() : ValueEnum.NONE;
                _prevSelectedAccountingType = _accountingTypeFeatureManager != null ? _accountingTypeFeatureManager.GetCurrentValue() : ValueEnum.NONE;


                if (_accountingSystemActualManager.GetCurrentValue() != ValueEnum.VAL_JOB_ACCT_SYSTEM_NONE)
                {
                    internalChange = true;
                    _accountingSystemActualManager.SetCurrentValue(ValueEnum.VAL_JOB_ACCT_SYSTEM_NONE);
                 
                }
                else
                {
                    externalChange = false;
                }

                // set to disable
                if (_uiAccountingMethodsManager.GetCurrentValue() != ValueEnum.VAL_UI_ACCT_METHOD_NONE && _uiAccountingMethodsManager.GetCurrentValue() != ValueEnum.VAL_UI_ACCT_METHOD_DISABLED)
                {
                    _uiAccountingMethodsManager.SetCurrentValue(ValueEnum.VAL_UI_ACCT_METHOD_NONE);

                }
            }

        }

        
        private void PrintTimePromptToggleFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            //need to check on toggle value
            if (_uiPrintTimePromptToggleFeatureManager.GetCurrentValue() == ValueEnum.VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_ENABLED)
            {
                PromptOn = true;

                //set rememeber last codes entered back to what it was before
                if (_prevSelectedRememberLastEnteredCodes != ValueEnum.NONE)
                {
                    // The remember-codes manager is fetched fresh each time, and it is written
                    // only when a value was saved while the prompt was off.
                    _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_SEC_ADMIN_INTENT_RTCCX)).SetCurrentValue(_prevSelectedRememberLastEnteredCodes);
                }

                // VAL_UI_ACCT_METHOD_PROMPT_ME is offered only when DetermineAccountingMethodOptions found both user
                // methods and set PromptMeToChooseRequired. The Contains check keeps it from being
                // added twice.
                if (!accountingMethodsValues.Contains(ValueEnum.VAL_UI_ACCT_METHOD_PROMPT_ME) && PromptMeToChooseRequired)
                {
                    // With the usual layout [VAL_UI_ACCT_METHOD_CHARGE_ME, VAL_UI_ACCT_METHOD_CHARGE_ACCOUNT, VAL_UI_ACCT_METHOD_NONE], inserting at index 2
                    // gives [VAL_UI_ACCT_METHOD_CHARGE_ME, VAL_UI_ACCT_METHOD_CHARGE_ACCOUNT, VAL_UI_ACCT_METHOD_PROMPT_ME, VAL_UI_ACCT_METHOD_NONE], which keeps VAL_UI_ACCT_METHOD_NONE last. A list
                    // of two or fewer entries gets VAL_UI_ACCT_METHOD_PROMPT_ME appended instead.
                    if (accountingMethodsValues.Count > 2) // insert in middle
                    {
                        accountingMethodsValues.Insert(2, ValueEnum.VAL_UI_ACCT_METHOD_PROMPT_ME);
                    } else
                    {
                        accountingMethodsValues.Add(ValueEnum.VAL_UI_ACCT_METHOD_PROMPT_ME);
                    }

                }
                
            }
            else
            {
                PromptOn = false;
                // With the prompt off, VAL_UI_ACCT_METHOD_PROMPT_ME cannot be chosen, so it is removed and prompt-me is
                // forced to VAL_ACCT_PROMPT_TO_CHOOSE_DISABLED.
                accountingMethodsValues.Remove(ValueEnum.VAL_UI_ACCT_METHOD_PROMPT_ME);
                _promptMeToChooseFeatureManager?.SetCurrentValue(ValueEnum.VAL_ACCT_PROMPT_TO_CHOOSE_DISABLED);

                //auth issues - set remember value to on anyway
                var rememberLastCodesToggle = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_SEC_ADMIN_INTENT_RTCCX));
                // The remember value is saved before it is forced to VAL_ACCT_SAVE_IDS_OFF, so turning the prompt
                // back on can restore it. NONE means nothing is restored.
                _prevSelectedRememberLastEnteredCodes = rememberLastCodesToggle != null ? rememberLastCodesToggle.GetCurrentValue() : ValueEnum.NONE;
                rememberLastCodesToggle?.SetCurrentValue(ValueEnum.VAL_ACCT_SAVE_IDS_OFF);

            }
            // Both branches edit accountingMethodsValues in place, so the manager's options are
            // republished before the selection is derived again.
            _uiAccountingMethodsManager.SetSupportedOptionValues(accountingMethodsValues);
            // Example: prompt turned off while prompt-me was selected. The prompt-me feature was
            // just set to DISABLED, so the derivation no longer returns PROMPT_ME and falls
            // through to a system-based method.
            _uiAccountingMethodsManager.SetCurrentValue(DetermineAccountingMethodsSelectedValue());
        }

        private void AccountingMethodsFeature_CurrentValueChanged(object sender, EventArgs e)
        {

            // The new values start equal to the old ones. A method with no matching case below
            // therefore produces no writes.
            var ui = _uiAccountingMethodsManager?.GetCurrentValue();
            var statusValue = _accountingSystemActualManager.GetCurrentValue();
            var promptMeValue = _promptMeToChooseFeatureManager.GetCurrentValue();

            ValueEnum statusNew = statusValue;
            ValueEnum promptMeNew = promptMeValue;

            if (ui != null)
            {
                // Choosing VAL_UI_ACCT_METHOD_DISABLED turns the accounting toggle to VAL_UI_ACCOUNTING_DISABLED.
                if (ui == ValueEnum.VAL_UI_ACCT_METHOD_DISABLED)
                {
                    // Setting the toggle to DISABLED runs the toggle handler, which snapshots the
                    // settings and writes VAL_JOB_ACCT_SYSTEM_NONE. DISABLED has no case in either
                    // switch, so no status is computed here.
                    _uiAccountingEnabledToggleManager?.SetCurrentValue(ValueEnum.VAL_UI_ACCOUNTING_DISABLED);
                }


                if (!greenController) //B16
                {
                    // When VAL_JOB_ACCT_SYSTEM_STANDARD is unsupported, the first capability is used. Capabilities are
                    // non-empty because AccountingSupported has already passed.
                    ValueEnum generalLocalValue = _accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD) ? ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD : _accountingSystemActualManager.GetCapabilities()[0]; //Is local supported on this device

                    // A method not listed in this switch, such as VAL_UI_ACCT_METHOD_CHARGE_PRINT or VAL_UI_ACCT_METHOD_NONE, leaves the
                    // status and prompt-me values unchanged.
                    switch (ui)
                    {
                        // Example on a non-green device that supports STANDARD: charge-me writes
                        // type DEFAULT_GROUP_ACCOUNT directly, prompt-me becomes DISABLED and the
                        // status target is STANDARD. The status is written only if it differs.
                        case ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ME: //AC_METHOD_USERID_ONLY
                            _accountingTypeFeatureManager.SetCurrentValue(ValueEnum.VAL_ACCT_DEFAULT_GROUP_ACCOUNT);
                            promptMeNew = ValueEnum.VAL_ACCT_PROMPT_TO_CHOOSE_DISABLED; // potential change  to be in method setter Jira defect # 319485
                            statusNew = generalLocalValue;
                            break;
                        case ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ACCOUNT: //AC_METHOD_USERID_PASSWORD
                            _accountingTypeFeatureManager.SetCurrentValue(ValueEnum.VAL_ACCT_GENERAL_ACCOUNT);
                            promptMeNew = ValueEnum.VAL_ACCT_PROMPT_TO_CHOOSE_DISABLED; // potential change  to be in method setter  Jira defect # 319485
                            statusNew = generalLocalValue;
                            break;
                        // Prompt-me keeps the general account type, so the derivation later
                        // reports PROMPT_ME from the prompt-me feature rather than from the type.
                        case ValueEnum.VAL_UI_ACCT_METHOD_PROMPT_ME: //AC_METHOD_PROMPT_ME_TO_CHOOSE_MODE_RED
                            promptMeNew = ValueEnum.VAL_ACCT_PROMPT_TO_CHOOSE_ENABLED;
                            _accountingTypeFeatureManager.SetCurrentValue(ValueEnum.VAL_ACCT_GENERAL_ACCOUNT);
                            statusNew = generalLocalValue;
                            break;
                        // The network system is targeted here without a support check, unlike the
                        // local system value above.
                        case ValueEnum.VAL_UI_ACCT_METHOD_NETWORK: //AC_METHOD_COST_CENTER_MODE
                            promptMeNew = ValueEnum.VAL_ACCT_PROMPT_TO_CHOOSE_DISABLED;  // potential change  to be in method setter Jira defect # 319485
                            statusNew = ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK;
                            break;
                    }
                } else
                {
                    // In the green branch the type feature is never written. Each method maps to a
                    // green system value chosen by support, and the last option in each chain is
                    // taken without a check.
                    switch (ui)
                    {
                        case ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ME: //AC_METHOD_USERID_ONLY
                            statusNew = _accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_ONLY) ? ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_ONLY : ValueEnum.VAL_JOB_ACCT_SYSTEM_LOCAL_BELMEREN;
                            promptMeNew = ValueEnum.VAL_ACCT_PROMPT_TO_CHOOSE_DISABLED;  // potential change  to be in method setter Jira defect # 319485
                            break;
                        case ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ACCOUNT: //AC_METHOD_USERID_PASSWORD
                            // Precedence is VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT, then VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN, then VAL_JOB_ACCT_SYSTEM_GREEN_ACCOUNT_ONLY, and otherwise VAL_JOB_ACCT_SYSTEM_GREEN_ALL
                            // whether or not it is supported.
                            statusNew = _accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT) ? ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT : ((_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN) ? ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN : (_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ACCOUNT_ONLY) ? ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ACCOUNT_ONLY : ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ALL)));
                            promptMeNew = ValueEnum.VAL_ACCT_PROMPT_TO_CHOOSE_DISABLED; // potential change  to be in method setter Jira defect # 319485
                            break;
                        case ValueEnum.VAL_UI_ACCT_METHOD_PROMPT_ME: //AC_METHOD_PROMPT_ME_TO_CHOOSE_MODE_RED
                            promptMeNew = ValueEnum.VAL_ACCT_PROMPT_TO_CHOOSE_ENABLED;
                            statusNew = _accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT) ? ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT : ((_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN) ? ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN : (_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ACCOUNT_ONLY) ? ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ACCOUNT_ONLY : ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ALL)));
                            break;
                        case ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_PRINT: //AC_METHOD_ACCOUNT_ID_ONLY
                            // Example: when GREEN_BILLING_ONLY is supported, charge-print targets
                            // it. Otherwise it targets CHARGE_PRINT_BELMEREN.
                            statusNew = _accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_BILLING_ONLY) ? ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_BILLING_ONLY : ValueEnum.VAL_JOB_ACCT_SYSTEM_CHARGE_PRINT_BELMEREN;
                            promptMeNew = ValueEnum.VAL_ACCT_PROMPT_TO_CHOOSE_DISABLED; // potential change  to be in method setter Jira defect # 319485
                            break;
                        case ValueEnum.VAL_UI_ACCT_METHOD_NETWORK: //AC_METHOD_COST_CENTER_MODE
                            statusNew = ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK_BELMEREN;
                            promptMeNew = ValueEnum.VAL_ACCT_PROMPT_TO_CHOOSE_DISABLED; // potential change  to be in method setter Jira defect # 319485
                            break;
                    }

                }

                // test to determine if the value differs
                if (statusValue != statusNew)
                {
                    internalChange = true;
                    _accountingSystemActualManager.SetCurrentValue(statusNew);
                } 
                else
                {
                    externalChange= false;
                }



                // Written only on a difference, which avoids a change event for a value the
                // feature already holds.
                if (promptMeValue != promptMeNew)
                {
                    _promptMeToChooseFeatureManager.SetCurrentValue(promptMeNew);
                }


            }
           

        }


        /// <summary>
        /// Mask VAL_ACCT_MASK_USER_ID_OFF sets the two related masks to VAL_ACCT_MASK_ACCOUNT_ID_OFF and VAL_ACCT_MASK_BILLING_ID_OFF, and any other value sets
        /// them to VAL_ACCT_MASK_ACCOUNT_ID_ON and VAL_ACCT_MASK_BILLING_ID_ON. Absent features are skipped.
        /// </summary>
        private void MaskAccountingFields_CurrentValueChanged(object sender, EventArgs e)
        {
            // Both related mask managers are looked up on every event, and either one may be
            // absent.
            var xcejaAccountingMaskManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_COMMON_UI_ACCT_NETWORK_SERV_MASK_ID));
            var smartCardManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_COMMON_UI_SMART_CARD_MASK_ID));

            if (_accountingMaskEnabled.GetCurrentValue() == ValueEnum.VAL_ACCT_MASK_USER_ID_OFF)
            {
                if (xcejaAccountingMaskManager != null)
                {
                    xcejaAccountingMaskManager.SetCurrentValue(ValueEnum.VAL_ACCT_MASK_ACCOUNT_ID_OFF);
                }

                if (smartCardManager != null)
                {
                    smartCardManager.SetCurrentValue(ValueEnum.VAL_ACCT_MASK_BILLING_ID_OFF);
                }


            }
            else
            {
                if (xcejaAccountingMaskManager != null)
                {
                    xcejaAccountingMaskManager.SetCurrentValue(ValueEnum.VAL_ACCT_MASK_ACCOUNT_ID_ON);
                }

                if (smartCardManager != null)
                {
                    smartCardManager.SetCurrentValue(ValueEnum.VAL_ACCT_MASK_BILLING_ID_ON);
                }
            }
        }


        private void DeviceConfigFeatManager_CurrentValueChanged(object sender, EventArgs e)
        {
            // Only a change to manual configuration rebuilds. Other modes leave the list as it is
            // until something else rebuilds it.
            var devConfigValue = _deviceConfigFeatManager?.GetCurrentValue();

            // Only VAL_UI_CONFIG_MANUAL triggers a rebuild.
            if (devConfigValue == ValueEnum.VAL_UI_CONFIG_MANUAL) //Preconfigure
            {
                UpdateAccountingMethodsUI();
            }

        }

        private void AccountingSystemActualManager_CurrentValueChanged(object sender, EventArgs e)
        {
            // Example: a settings sync changes the system from STANDARD to NETWORK. internalChange
            // is false, so the list is rebuilt and the toggle and selection follow. A write made
            // by this handler instead just resets the flag.
            if (!internalChange)
            {
                externalChange = true;
                UpdateAccountingMethodsUI();
                return;
            } else
            {
                internalChange = false;
            }

            
        }

        private void AccountingSystemActualManager_ValueStatesChanged(object sender, EventArgs e)
        {
            // Fires when supported or restricted states change, and always rebuilds, because those
            // states decide which methods qualify.
            UpdateAccountingMethodsUI();
        }

        private void TrackingOptionsFeatureManager_CurrentValueChanged(object sender, EventArgs e)
        {
            // Entering VAL_ACCT_PROMPT_NEVER saves every code and blanks the non-empty ones. Leaving it restores
            // only the saved values that were non-empty, and fields that were empty before stay as
            // they are.
            if (_trackingOptionsFeatureManager.GetCurrentValue() == ValueEnum.VAL_ACCT_PROMPT_NEVER)  //Print at Device
            {
                // already in scenario where printed at device previously and doing get status won't wipe these out
               
                _prevUserId = _userIDFeatureManager?.GetCurrentValue();
                // The snapshot is replaced every time this branch runs, so it holds whatever the
                // fields contained at that moment.
                _prevUserAcctId = _accountIDFeatureManager?.GetCurrentValue();
                _prevUserPasscode = _userPasscodeFeatureManager?.GetCurrentValue();

                _prevBillingId = _billingIDFeatureManager?.GetCurrentValue();
                _prevBillingPasscode = _billingPasscodeFeatManager?.GetCurrentValue();


                // Only non-empty fields are cleared, so fields that are already blank receive no
                // write.
                if (!string.IsNullOrEmpty(_prevUserId))
                {
                    _userIDFeatureManager?.SetCurrentValue("");

                }

                if (!string.IsNullOrEmpty(_prevUserAcctId))
                {
                    _accountIDFeatureManager?.SetCurrentValue("");
                }


                if (!string.IsNullOrEmpty(_prevUserPasscode))
                {
                    _userPasscodeFeatureManager?.SetCurrentValue("");

                }

                if (!string.IsNullOrEmpty(_prevBillingId))
                {
                    _billingIDFeatureManager?.SetCurrentValue("");

                }

                if (!string.IsNullOrEmpty(_prevBillingPasscode))
                {
                    _billingPasscodeFeatManager?.SetCurrentValue("");
                }
               
                       

            }
            else
            {
                // set back to prevous value - may have changed to empty string if changed
                // while print at device is selected.
                if (!string.IsNullOrEmpty(_prevUserId))
                {
                    // Example: user ID "jdoe" was saved and the field now holds "". Leaving
                    // PROMPT_NEVER writes "jdoe" back. A saved "" writes nothing.
                    if(_userIDFeatureManager?.GetCurrentValue() != _prevUserId)
                        _userIDFeatureManager?.SetCurrentValue(_prevUserId);
                }

                if (!string.IsNullOrEmpty(_prevUserAcctId))
                {
                    if (_accountIDFeatureManager?.GetCurrentValue() != _prevUserAcctId)
                    {
                        _accountIDFeatureManager?.SetCurrentValue(_prevUserAcctId);
                    }
                }

                if (!string.IsNullOrEmpty(_prevUserPasscode))
                {
                    if(_userPasscodeFeatureManager?.GetCurrentValue() != _prevUserPasscode)
                    {
                        _userPasscodeFeatureManager?.SetCurrentValue(_prevUserPasscode);
                    }
                }

                if (!string.IsNullOrEmpty(_prevBillingId))
                {
                    if (_billingIDFeatureManager?.GetCurrentValue() != _prevBillingId)
                    {
                        _billingIDFeatureManager?.SetCurrentValue(_prevBillingId);
                    }
                }

                if (!string.IsNullOrEmpty(_prevBillingPasscode))
                {
                    if (_billingPasscodeFeatManager?.GetCurrentValue() != _prevBillingPasscode)
                    {
                        _billingPasscodeFeatManager?.SetCurrentValue(_prevBillingPasscode);
                    }
                }

            }
        }


        /// <summary>
        /// The first supported system is taken in the order VAL_JOB_ACCT_SYSTEM_STANDARD, VAL_JOB_ACCT_SYSTEM_GREEN_USER_ONLY, VAL_JOB_ACCT_SYSTEM_LOCAL_BELMEREN, VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN, VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT,
        /// VAL_JOB_ACCT_SYSTEM_GREEN_ACCOUNT_ONLY, VAL_JOB_ACCT_SYSTEM_GREEN_ALL, VAL_JOB_ACCT_SYSTEM_NETWORK, VAL_JOB_ACCT_SYSTEM_NETWORK_BELMEREN, VAL_JOB_ACCT_SYSTEM_CHARGE_PRINT_BELMEREN. When none is supported, VAL_JOB_ACCT_SYSTEM_GREEN_BILLING_ONLY is returned
        /// without checking support.
        /// </summary>
        private ValueEnum DetermineAccountingSystemIfNotAlreadyDefined()
        {
            //order of precedence:
            // "VAL_JOB_ACCT_SYSTEM_STANDARD" = "AC_LOCAL"
            if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD)) {
                // "VAL_JOB_ACCT_SYSTEM_GREEN_USER_ONLY" = "AC_NETWORK"
                if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_ONLY))
                {
                    // "VAL_JOB_ACCT_SYSTEM_LOCAL_BELMEREN" = "AC_NETWORK_SVR_USR_ID_ONLY"
                    if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_LOCAL_BELMEREN))
                    {
                        // "VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN" = "AC_NETWORK_SVR_USR_ID_PWD"
                        if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN))
                        {
                            // "VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT" = "AC_NETWORK_INT_USR_ID_PWD"
                            if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT))
                            {
                                // "VAL_JOB_ACCT_SYSTEM_GREEN_ACCOUNT_ONLY" = "AC_NETWORK_INT_USR_ID_ONLY"
                                if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ACCOUNT_ONLY))
                                {
                                    // "VAL_JOB_ACCT_SYSTEM_GREEN_ALL" = "AC_NETWORK_SVR_USR_NO_LOGON"
                                    if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ALL))
                                    {
                                        // "VAL_JOB_ACCT_SYSTEM_NETWORK" = "Cost Center Accounting"
                                        if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK))
                                        {
                                            // "VAL_JOB_ACCT_SYSTEM_NETWORK_BELMEREN" = "AC_NETWORK_SA_COST_CTR_ONLY"
                                            if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK_BELMEREN))
                                            {
                                                // "VAL_JOB_ACCT_SYSTEM_CHARGE_PRINT_BELMEREN" = "AC_NETWORK_SA_ACCT_ID_ONLY"
                                                if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_CHARGE_PRINT_BELMEREN))
                                                {
                                                    // AC_NETWORK_INTERNAL
                                                    return ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_BILLING_ONLY;
                                                }
                                                return ValueEnum.VAL_JOB_ACCT_SYSTEM_CHARGE_PRINT_BELMEREN;
                                            }
                                            return ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK_BELMEREN;
                                        }
                                        return ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK;
                                    }
                                    return ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ALL;
                                }
                                return ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ACCOUNT_ONLY;
                            }
                            return ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT;
                        }
                        return ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN;
                    }
                    return ValueEnum.VAL_JOB_ACCT_SYSTEM_LOCAL_BELMEREN;
                }
                return ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_ONLY;
            }
            // Reached only from the toggle handler when no earlier system was saved. It asks the
            // status manager about each value in turn and stops at the first supported one.
            return ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD;
        }

        /// <summary>
        /// Appends qualifying methods to a list that the caller has already cleared, and the
        /// Contains checks prevent duplicates. The order of the additions sets the display order.
        /// Example: a non-green device with STANDARD and both types plus NETWORK gives [CHARGE_ME,
        /// CHARGE_ACCOUNT, NETWORK, PROMPT_ME], and the caller then adds NONE.
        /// </summary>
        private void DetermineAccountingMethodOptions()
        {
            if (greenController)
            {
                // On a green controller the user methods come from the network system values.
                // Elsewhere they need an unrestricted VAL_JOB_ACCT_SYSTEM_STANDARD plus the matching accounting type.
                if (!accountingMethodsValues.Contains(ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ME))
                {
                    // A value qualifies only if the status manager supports it and its state is
                    // not restricted. Either of the two user-only systems enables charge-me.
                    if ((_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_LOCAL_BELMEREN) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.VAL_JOB_ACCT_SYSTEM_LOCAL_BELMEREN)) ||
                    (_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_ONLY) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_ONLY))  )
                    {
                        accountingMethodsValues.Add(ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ME);
                    }
                }

                if (!accountingMethodsValues.Contains(ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ACCOUNT))
                {
                    // Any one of the four user-and-account systems, when supported and not
                    // restricted, enables charge-account.
                    if ((_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN)) ||
                      (_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT)) ||
                      (_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ACCOUNT_ONLY) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ACCOUNT_ONLY)) ||
                      (_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ALL) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ALL)))
                    {
                        accountingMethodsValues.Add(ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ACCOUNT);
                    }
                
                



                }



            }
            else
            {
                // Non-green devices need STANDARD, and the type feature's supported values then
                // decide which of the two user methods appear.
                if (_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD))
                {
                    if (_accountingTypeFeatureManager.IsValueSupported(ValueEnum.VAL_ACCT_DEFAULT_GROUP_ACCOUNT) && !accountingMethodsValues.Contains(ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ME))
                    {
                        accountingMethodsValues.Add(ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ME);
                    }

                    if (_accountingTypeFeatureManager.IsValueSupported(ValueEnum.VAL_ACCT_GENERAL_ACCOUNT) && !accountingMethodsValues.Contains(ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ACCOUNT))
                    {
                        accountingMethodsValues.Add(ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ACCOUNT);
                    }
                }

            }

            if (!accountingMethodsValues.Contains(ValueEnum.VAL_UI_ACCT_METHOD_NETWORK))
            {
                // Network and charge-print are checked on every controller, each enabled by either
                // of its two system values.
                if (_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK_BELMEREN) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK_BELMEREN) ||
                _accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK))
                {
                    accountingMethodsValues.Add(ValueEnum.VAL_UI_ACCT_METHOD_NETWORK);
                }
            }

            if (!accountingMethodsValues.Contains(ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_PRINT))
            {
                if (_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_CHARGE_PRINT_BELMEREN) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.VAL_JOB_ACCT_SYSTEM_CHARGE_PRINT_BELMEREN) ||
                   _accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_BILLING_ONLY) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_BILLING_ONLY))
                {
                    accountingMethodsValues.Add(ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_PRINT);
                }
            }

     
            // The pruning below applies only when this security feature reports configured, or
            // configured but expired, and configuration mode is automatic.
            var xerProSecMan = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_SEC_MANAGER_ID));

            // figure out if we need to remove offline pin/userid credentials for PIN/Badge or PIN only in Free DA
            if ((xerProSecMan != null && (xerProSecMan.GetCurrentValue() == ValueEnum.VAL_AUTO_CONFIG_STATUS_CONFIGURED_BELMEREN)) ||
                (xerProSecMan != null && (xerProSecMan.GetCurrentValue() == ValueEnum.VAL_AUTO_CONFIG_STATUS_CONFIGURED_BUT_EXPIRED_BELMEREN)))
            {

                if(_deviceConfigFeatManager?.GetCurrentValue() == ValueEnum.VAL_UI_CONFIG_AUTOMATIC)  // Confgiured 10830
                {

                  
                    // The pruning is keyed to the current system value. Example: a current system
                    // of STANDARD is outside the exempt set, so charge-print and network are
                    // removed.
                    var currentStatus = _accountingSystemActualManager.GetCurrentValue();
                    // Under any system outside this set, methods VAL_UI_ACCT_METHOD_CHARGE_PRINT and VAL_UI_ACCT_METHOD_NETWORK are dropped.
                    if (currentStatus != ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK  && //Cost Center
                        currentStatus != ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK_BELMEREN  && //Scan authentication
                        currentStatus != ValueEnum.VAL_JOB_ACCT_SYSTEM_CHARGE_PRINT_BELMEREN  && //Scan and fax Accounting ID Only
                        currentStatus != ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_BILLING_ONLY && //Printing account ID
                        currentStatus != ValueEnum.VAL_JOB_ACCT_SYSTEM_NONE)    //Disabled
                    {
                        accountingMethodsValues.Remove(ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_PRINT);  //Userid (Offline Auth)

                        accountingMethodsValues.Remove(ValueEnum.VAL_UI_ACCT_METHOD_NETWORK);   //Userid/Account ID (Offline Auth)
                    }

                    // Under LOCAL_BELMEREN, charge-account is also removed, leaving charge-me as
                    // the user method.
                    if (currentStatus == ValueEnum.VAL_JOB_ACCT_SYSTEM_LOCAL_BELMEREN)
                    {
                        accountingMethodsValues.Remove(ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ACCOUNT);  //Userid/Password (Offline Auth)
                    }

                    if (currentStatus == ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN)
                    {
                        accountingMethodsValues.Remove(ValueEnum.VAL_JOB_ACCT_SYSTEM_LOCAL_BELMEREN); //Userid/Password (Offline Auth)
                    }

                    
                }
                
                    
            }

            // Prompt-me-to-choose applies only when both user methods exist and the device is not
            // a modern green device. It is not offered while the prompt toggle is VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_DISABLED.
            if (accountingMethodsValues.Contains(ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ME) &&
             accountingMethodsValues.Contains(ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ACCOUNT) && !modernGreenDevice)
            {
                // Recorded for the prompt toggle handler, which re-adds prompt-me later only while
                // this flag is true.
                PromptMeToChooseRequired = true;
                // Prompt-me is appended after every other method, so after the caller appends NONE
                // it sits just before NONE.
                if (!accountingMethodsValues.Contains(ValueEnum.VAL_UI_ACCT_METHOD_PROMPT_ME) && _uiPrintTimePromptToggleFeatureManager.GetCurrentValue() != ValueEnum.VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_DISABLED)
                    accountingMethodsValues.Add(ValueEnum.VAL_UI_ACCT_METHOD_PROMPT_ME);
            }
            else
            {
                PromptMeToChooseRequired = false;
                // When the mode does not apply, prompt-me is forced to VAL_ACCT_PROMPT_TO_CHOOSE_DISABLED so that no stale
                // choice stays active.
                if (_promptMeToChooseFeatureManager.GetCurrentValue() != ValueEnum.VAL_ACCT_PROMPT_TO_CHOOSE_DISABLED)
                {
                    // Written only on a difference, to avoid firing a change for the value the
                    // feature already holds.
                    _promptMeToChooseFeatureManager.SetCurrentValue(ValueEnum.VAL_ACCT_PROMPT_TO_CHOOSE_DISABLED);

                }

            }

        }


        /// <summary>
        /// Maps the current system, and the prompt-me and type values, to one method. Check order
        /// matters: VAL_UI_ACCT_METHOD_DISABLED in the list wins over everything, then VAL_JOB_ACCT_SYSTEM_NONE, cost-center,
        /// account-only and prompt-me. A green controller may also rewrite the system status as a
        /// side effect.
        /// </summary>
        private ValueEnum DetermineAccountingMethodsSelectedValue()
        {
            // A missing status manager gives null and skips straight to the fallback checks below.
            var systemStatusCurrentValue = _accountingSystemActualManager?.GetCurrentValue();
            if (systemStatusCurrentValue != null)
            {
                // DISABLED is in the list only when the rebuild found no qualifying method, and
                // then it is the only entry.
                if (accountingMethodsValues.Contains(ValueEnum.VAL_UI_ACCT_METHOD_DISABLED))  //Not Configured
                {
                    return ValueEnum.VAL_UI_ACCT_METHOD_DISABLED;
                }
                if (systemStatusCurrentValue == ValueEnum.VAL_JOB_ACCT_SYSTEM_NONE) //Disabled
                {
                    return ValueEnum.VAL_UI_ACCT_METHOD_NONE; //None
                }
                // Example: status NETWORK_BELMEREN returns NETWORK whatever the prompt-me or type
                // values are, because this check comes before them.
                if ((systemStatusCurrentValue == ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK) || (systemStatusCurrentValue == ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK_BELMEREN))
                {
                    return ValueEnum.VAL_UI_ACCT_METHOD_NETWORK; //UserID, Account ID or Cost center
                }
                if (systemStatusCurrentValue == ValueEnum.VAL_JOB_ACCT_SYSTEM_CHARGE_PRINT_BELMEREN || systemStatusCurrentValue == ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_BILLING_ONLY)
                {
                    return ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_PRINT; //Account ID Only
                }
                if (_promptMeToChooseFeatureManager?.GetCurrentValue() == ValueEnum.VAL_ACCT_PROMPT_TO_CHOOSE_ENABLED)
                {
                    // Prompt-me is not reported while tracking is VAL_ACCT_PROMPT_NEVER.
                    if (_trackingOptionsFeatureManager?.GetCurrentValue() != ValueEnum.VAL_ACCT_PROMPT_NEVER)  //Print at device
                    {
                        return ValueEnum.VAL_UI_ACCT_METHOD_PROMPT_ME; //Prompt me to choose
                    }
                }


                if (greenController)
                {
                    if ((systemStatusCurrentValue == ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_ONLY) || (systemStatusCurrentValue == ValueEnum.VAL_JOB_ACCT_SYSTEM_LOCAL_BELMEREN))
                    {
                        return ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ME; //User ID only
                    }
                    if (systemStatusCurrentValue == ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT)
                    {
                        return ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ACCOUNT;  // User/Password
                    }
                    if (systemStatusCurrentValue == ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ALL ||
                        systemStatusCurrentValue == ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ACCOUNT_ONLY || systemStatusCurrentValue == ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN)
                    {
                        // default to the most restrictive
                        var lastNVMSetting = _accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT) ? ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT : ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN;
                        if (lastNVMSetting != _accountingSystemActualManager.GetCurrentValue())
                        {
                            internalChange = true;
                            _accountingSystemActualManager.SetCurrentValue(lastNVMSetting);
                        }
                        return ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ACCOUNT;  // User/Password
                    }

                }
            }

            // The fallback is reached for a non-green device, or for a green device whose status
            // did not match above. Type VAL_ACCT_DEFAULT_GROUP_ACCOUNT or a missing type gives VAL_UI_ACCT_METHOD_CHARGE_ME, and any other type
            // gives VAL_UI_ACCT_METHOD_CHARGE_ACCOUNT.
            if (_accountingSystemActualManager.IsValueSupported(ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD))
            {
                // Example: status STANDARD with type GENERAL_ACCOUNT returns CHARGE_ACCOUNT. Type
                // DEFAULT_GROUP_ACCOUNT, or a missing type manager, returns CHARGE_ME.
                var accountingTypeStatusCurrentValue = _accountingTypeFeatureManager?.GetCurrentValue();
                if (accountingTypeStatusCurrentValue != null)
                {
                    if (accountingTypeStatusCurrentValue != ValueEnum.VAL_ACCT_DEFAULT_GROUP_ACCOUNT)
                        return ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ACCOUNT;  // User/Password
                    
                }
                return ValueEnum.VAL_UI_ACCT_METHOD_CHARGE_ME; // otherwise default to userid only
            }


            // Used when VAL_JOB_ACCT_SYSTEM_STANDARD is unsupported and nothing above matched.
            return ValueEnum.VAL_UI_ACCT_METHOD_NETWORK;  // userid account id

        }

      

        private void IsMaskingEnabledAtStartup()
        {
            // Both related mask managers are looked up fresh. The caller runs this only when
            // _accountingMaskEnabled is non-null.
            var xcejaAccountingMaskManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_COMMON_UI_ACCT_NETWORK_SERV_MASK_ID));

            var smartCardManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_COMMON_UI_SMART_CARD_MASK_ID));

            // Masking is forced to VAL_ACCT_MASK_USER_ID_ON when either related mask is already in its off state.
            // Otherwise the current mask value is kept.
            if ((smartCardManager != null && smartCardManager.GetCurrentValue() == ValueEnum.VAL_ACCT_MASK_BILLING_ID_ON) ||
            (xcejaAccountingMaskManager != null && xcejaAccountingMaskManager.GetCurrentValue() == ValueEnum.VAL_ACCT_MASK_ACCOUNT_ID_ON) ||
            _accountingMaskEnabled?.GetCurrentValue() == ValueEnum.VAL_ACCT_MASK_USER_ID_ON)
            {
                // Any one of the three ON conditions leads here. When the user mask is already ON,
                // the same value is written again.
                _accountingMaskEnabled.SetCurrentValue(ValueEnum.VAL_ACCT_MASK_USER_ID_ON);
            }
        }


        /// <summary>
        /// Assigns the status manager as a side effect, and IntegrateSourceData relies on that
        /// assignment. Example: capabilities [NONE] return false, while [NONE, STANDARD] return
        /// true.
        /// </summary>
        private bool AccountingSupported()
        {
            _accountingSystemActualManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_SM_CONSOLIDATED, FeatureEnum.F_SM_AC_METHOD));

            if (_accountingSystemActualManager == null || !_accountingSystemActualManager.IsSupported()
                || _accountingSystemActualManager.GetCapabilities()?.Count < 1)
            {
                return false;
            }

            // A device whose only capability is VAL_JOB_ACCT_SYSTEM_NONE is treated as having no accounting.
            if (_accountingSystemActualManager.GetCapabilities()?.Count == 1 && 
                _accountingSystemActualManager.GetCapabilities()[0] == ValueEnum.VAL_JOB_ACCT_SYSTEM_NONE) //Disabled
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A null manager, or no option entry for the value, counts as not restricted, so only an
        /// explicit restricted state excludes a value.
        /// </summary>
        private bool IsValueRestricted(IOptionFeatureManager featerManagerToTest, ValueEnum valueToBeTested)
        {
            var option = featerManagerToTest?.GetOptionWithStateForValue(valueToBeTested);
            return option != null && option.IsRestricted;
        }

        private void UpdateAccountingMethodsUI()
        {
            // The current capabilities are read before the list is cleared, so the comparison
            // below can tell whether the rebuilt list actually changed.
            var currentAccountingMethodsValues = _uiAccountingMethodsManager.GetCapabilities();
            accountingMethodsValues.Clear();
            // Reads the status, type, prompt-me, prompt toggle and security managers, and may
            // write prompt-me as a side effect.
            DetermineAccountingMethodOptions();

            // When no method qualifies, the list is exactly [VAL_UI_ACCT_METHOD_DISABLED] and that value is selected.
            // The toggle is not synced on this path.
            if (accountingMethodsValues.Count == 0)
            {
                accountingMethodsValues.Add(ValueEnum.VAL_UI_ACCT_METHOD_DISABLED);
                _uiAccountingMethodsManager.SetSupportedOptionValues(accountingMethodsValues);
                _uiAccountingMethodsManager.SetCurrentValue(ValueEnum.VAL_UI_ACCT_METHOD_DISABLED);
                externalChange = false;
                return;
            }
            else
            {
                // Whenever at least one method is found, VAL_UI_ACCT_METHOD_NONE is appended last. The list
                // therefore always ends with it, and the insert at index 2 in the prompt handler
                // relies on that layout.
                accountingMethodsValues.Add(ValueEnum.VAL_UI_ACCT_METHOD_NONE);
                // The list is republished only on a change in content or order, which avoids
                // needless option updates.
                if (!accountingMethodsValues.SequenceEqual(currentAccountingMethodsValues))
                {
                    _uiAccountingMethodsManager.SetSupportedOptionValues(accountingMethodsValues);
                }
            }

            var oldValue = _uiAccountingMethodsManager?.GetCurrentValue();
            var newValue = DetermineAccountingMethodsSelectedValue();
            // The old value, the new value and the toggle are read before any write, so the
            // branches below act on a consistent snapshot.
            var toggleValue = _uiAccountingEnabledToggleManager.GetCurrentValue();

            // The toggle is kept in step with the derived method. A non-VAL_UI_ACCT_METHOD_NONE method turns the
            // toggle to VAL_UI_ACCOUNTING_ENABLED and VAL_UI_ACCT_METHOD_NONE turns it to VAL_UI_ACCOUNTING_DISABLED. Changing the toggle re-enters its
            // own handler, which sets the method itself, so the method is set directly only when
            // the toggle already agrees.
            if (toggleValue == ValueEnum.VAL_UI_ACCOUNTING_DISABLED && newValue != ValueEnum.VAL_UI_ACCT_METHOD_NONE)
            {
                // The toggle handler that runs from this write then picks the system and sets the
                // method, so the method is not set here.
                _uiAccountingEnabledToggleManager.SetCurrentValue(ValueEnum.VAL_UI_ACCOUNTING_ENABLED);
            }
            else if (toggleValue == ValueEnum.VAL_UI_ACCOUNTING_ENABLED && newValue == ValueEnum.VAL_UI_ACCT_METHOD_NONE)
            {
                _uiAccountingEnabledToggleManager.SetCurrentValue(ValueEnum.VAL_UI_ACCOUNTING_DISABLED);
            }
            else if (oldValue != newValue)
            {
                // Reached only when the toggle already agrees with the new method. Setting the
                // method runs AccountingMethodsFeature_CurrentValueChanged, which may write the
                // system with internalChange set.
                _uiAccountingMethodsManager.SetCurrentValue(newValue);

                // An outside change that ends in VAL_UI_ACCT_METHOD_NONE is treated as settled, so the flag is
                // cleared here.
                if (externalChange && newValue == ValueEnum.VAL_UI_ACCT_METHOD_NONE)
                {
                    externalChange = false;
                }

            }
        }


        /// <summary>
        /// Returns (required list, optional list). Each entry is (string manager, must be
        /// non-empty, is an ID rather than a passcode). Which fields fall in which list depends
        /// only on the current accounting-system value and, for VAL_JOB_ACCT_SYSTEM_STANDARD, on the accounting type. Any
        /// other system value gives two empty lists.
        /// </summary>
        private Tuple<List<Tuple<IStringFeatureManager, bool, bool>>, List<Tuple<IStringFeatureManager, bool, bool>>> GetCodes()
        {
            List<Tuple<IStringFeatureManager, bool, bool>> requiredCodes = new List<Tuple<IStringFeatureManager, bool, bool>>();
            List<Tuple<IStringFeatureManager, bool, bool>> optionalCodes = new List<Tuple<IStringFeatureManager, bool, bool>>();

            var trackingOptions = _trackingOptionsFeatureManager?.GetCurrentValue();
            var promptToggle = _uiPrintTimePromptToggleFeatureManager?.GetCurrentValue();
            // Fields are forced non-empty only when the prompt toggle is not VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_ENABLED and tracking
            // is not VAL_ACCT_PROMPT_NEVER. For example, prompt VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_DISABLED with tracking VAL_ACCT_PROMPT_EVERY_JOB makes them required,
            // while prompt VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_ENABLED with any tracking does not.
            bool isRequiredCode = (promptToggle != ValueEnum.VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_ENABLED && trackingOptions != ValueEnum.VAL_ACCT_PROMPT_NEVER);

            // Despite its name, this variable holds the accounting-system value, and the switch
            // below keys on it.
            var accountingType = _accountingSystemActualManager?.GetCurrentValue();
            if (accountingType != null)
            {
                // The nullable enum is cast to int for the switch. A system value with no case
                // leaves both lists empty.
                switch ((int)accountingType)
                {
                    case (int)ValueEnum.VAL_JOB_ACCT_SYSTEM_NONE:
                        // With accounting off, all five fields are optional, so
                        // ClearAllInvalidCodes blanks them all.
                        optionalCodes.Add(Tuple.Create(_userIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_accountIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingPasscodeFeatManager, false, false));
                        optionalCodes.Add(Tuple.Create(_userPasscodeFeatureManager, false, false));
                        break;
                    case (int)ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK:
                    case (int)ValueEnum.VAL_JOB_ACCT_SYSTEM_NETWORK_BELMEREN:
                        // Under the network systems, user ID and account ID are listed as
                        // required, but neither is forced non-empty.
                        requiredCodes.Add(Tuple.Create(_userIDFeatureManager, false, true));
                        requiredCodes.Add(Tuple.Create(_accountIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingPasscodeFeatManager, false, false));
                        optionalCodes.Add(Tuple.Create(_userPasscodeFeatureManager, false, false));
                        break;
                    case (int)ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_BILLING_ONLY:
                    case (int)ValueEnum.VAL_JOB_ACCT_SYSTEM_CHARGE_PRINT_BELMEREN:
                        // Only the billing ID carries the isRequiredCode flag. The billing
                        // passcode is checked when filled but may stay empty.
                        requiredCodes.Add(Tuple.Create(_billingIDFeatureManager, isRequiredCode, true));
                        requiredCodes.Add(Tuple.Create(_billingPasscodeFeatManager, false, false));
                        optionalCodes.Add(Tuple.Create(_userIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_accountIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_userPasscodeFeatureManager, false, false));
                        break;
                    case (int)ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD:
                        requiredCodes.Add(Tuple.Create(_userIDFeatureManager, isRequiredCode, true));
                        requiredCodes.Add(Tuple.Create(_userPasscodeFeatureManager, false, false));

                        var type = _accountingTypeFeatureManager?.GetCurrentValue();

                        // Under VAL_JOB_ACCT_SYSTEM_STANDARD the account ID is required only for type VAL_ACCT_GENERAL_ACCOUNT. Any other
                        // type, or none, leaves it optional.
                        if (type != null && type == ValueEnum.VAL_ACCT_GENERAL_ACCOUNT)
                        {
                            requiredCodes.Add(Tuple.Create(_accountIDFeatureManager, isRequiredCode, true));
                        }
                        else
                        {
                            optionalCodes.Add(Tuple.Create(_accountIDFeatureManager, false, true));
                        }

                        optionalCodes.Add(Tuple.Create(_billingIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingPasscodeFeatManager, false, false));
                        break;
                    case (int)ValueEnum.VAL_JOB_ACCT_SYSTEM_STANDARD_BELMEREN:
                        requiredCodes.Add(Tuple.Create(_userIDFeatureManager, isRequiredCode, true));
                        requiredCodes.Add(Tuple.Create(_userPasscodeFeatureManager, false, false));
                        // Here the account ID is validated when filled, but it is never forced
                        // non-empty, unlike the three green systems below.
                        requiredCodes.Add(Tuple.Create(_accountIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingPasscodeFeatManager, false, false));
                        break;
                    case (int)ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_ONLY:
                    case (int)ValueEnum.VAL_JOB_ACCT_SYSTEM_LOCAL_BELMEREN:
                        requiredCodes.Add(Tuple.Create(_userIDFeatureManager, isRequiredCode, true));
                        requiredCodes.Add(Tuple.Create(_userPasscodeFeatureManager, false, false));
                        optionalCodes.Add(Tuple.Create(_accountIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingPasscodeFeatManager, false, false));
                        break;
                    case (int)ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ACCOUNT_ONLY:
                    case (int)ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_USER_AND_ACCOUNT:
                    case (int)ValueEnum.VAL_JOB_ACCT_SYSTEM_GREEN_ALL:
                        requiredCodes.Add(Tuple.Create(_userIDFeatureManager, isRequiredCode, true));
                        requiredCodes.Add(Tuple.Create(_userPasscodeFeatureManager, false, false));
                        requiredCodes.Add(Tuple.Create(_accountIDFeatureManager, isRequiredCode, true));
                        optionalCodes.Add(Tuple.Create(_billingIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingPasscodeFeatManager, false, false));
                        break;
                }
            }

            return Tuple.Create(requiredCodes, optionalCodes);
        }



        /// <summary>
        /// Blanks every optional code, then checks each required code: it clears any that is
        /// whitespace, out of length range or holds unsupported characters. Whenever a forced field
        /// ends up empty, the print-time prompt is turned back on if it was off.
        /// </summary>
        public void ClearAllInvalidCodes()
        {
            var allCodes = GetCodes();

            // first clear out all of the optional code values
            allCodes.Item2?.ForEach((code) =>
            {
                code.Item1?.SetCurrentValue("");
            });

            foreach (Tuple<IStringFeatureManager, bool, bool> code in allCodes.Item1)
            {
                if (code.Item1 != null)
                {
                    
                    var currentVal = code.Item1.GetCurrentValue();
                    if (String.IsNullOrEmpty(currentVal))
                    {
                        // Example: a forced user ID that is empty while PromptOn is false turns
                        // the prompt toggle on, so the code can be asked for at print time.
                        if (code.Item2 && !PromptOn)
                        {
                            _uiPrintTimePromptToggleFeatureManager.SetCurrentValue(ValueEnum.VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_ENABLED);
                        }

                        continue;
                    }

                    // The capability tuple gives the length bounds. Example: with bounds 1 and 10,
                    // "abcdefghijk" (11 chars) is cleared.
                    if (string.IsNullOrWhiteSpace(currentVal) ||
                        currentVal.Length < code.Item1.GetCapabilities().Item1 ||
                        currentVal.Length > code.Item1.GetCapabilities().Item2)
                    {
                        code.Item1.SetCurrentValue("");
                        if (code.Item2 && !PromptOn)
                        {
                            _uiPrintTimePromptToggleFeatureManager.SetCurrentValue(ValueEnum.VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_ENABLED);
                        }

                        continue;
                    }

                    var supportedChars = code.Item1.GetSupportedCharacters();

                    if (supportedChars != null)
                    {

                        // FirstOrDefault returns the first character not in the supported set, or
                        // the default char when every character is supported.
                        if (currentVal.FirstOrDefault(c => !supportedChars.Contains(c)) != new char())
                        {
                            code.Item1.SetCurrentValue("");
                            if (code.Item2 && !PromptOn)
                            {
                                _uiPrintTimePromptToggleFeatureManager.SetCurrentValue(ValueEnum.VAL_UI_ACCOUNTING_PRINT_TIME_PROMPT_TOGGLE_ENABLED);
                            }


                        }
                    }
                }
            }
        }



        /// <summary>
        /// Checks only the required list, in list order, and returns the first failure. Optional
        /// codes are never validated.
        /// </summary>
        public ErrorType GetValidationError()
        {

            var allCodes = GetCodes();

            foreach (Tuple<IStringFeatureManager, bool, bool> code in allCodes.Item1)
            {
                if (code.Item1 != null)
                {

                    var currentVal = code.Item1.GetCurrentValue();

                    // A non-forced field that is empty is skipped. A filled one, forced or not,
                    // must still pass the length and character checks.
                    if (code.Item2 || !String.IsNullOrEmpty(currentVal))
                    {
                        if (code.Item2 && String.IsNullOrEmpty(currentVal))
                        {
                            return ErrorType.EMPTY_REQUIRED_FIELD;
                        }

                        if (string.IsNullOrWhiteSpace(currentVal) ||
                            currentVal.Length < code.Item1.GetCapabilities().Item1 ||
                            currentVal.Length > code.Item1.GetCapabilities().Item2)
                        {
                            // The third tuple item chooses the error kind. Example: a user ID that
                            // is too short gives INVALID_ID, and a user passcode that is too short
                            // gives INVALID_PASSCODE.
                            return code.Item3 ? ErrorType.INVALID_ID : ErrorType.INVALID_PASSCODE;
                        }

                        var supportedChars = code.Item1.GetSupportedCharacters();

                        if (supportedChars != null)
                        {

                            if (currentVal.FirstOrDefault(c => !supportedChars.Contains(c)) != new char())
                            {
                                return code.Item3 ? ErrorType.INVALID_ID : ErrorType.INVALID_PASSCODE;
                            }
                        }


                    }
                }
            }

            return ErrorType.NONE;
        }



        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            // The request type is asserted here and also checked below, so a wrong request gets
            // false instead of a label.
            ObrefenDebug.Assert(stringData.Request == StringRequest.DEFAULT_CODE_HEADER);

            if (stringData.Request != StringRequest.DEFAULT_CODE_HEADER)
            {
                return false;
            }

            // The branches below match on the resolved label text, not on a resource key.
            string formatedLabel = _stringRequestManager.GetStringFromTextResources(stringData.BaseString);

            // Example: a "User ID" label on a tracked device with the prompt toggle DISABLED gets
            // the required tag. Any label containing "Passcode" always gets the optional tag.
            if (modernGreenDevice && formatedLabel.Contains("Account ID"))
            {
                formatedLabel += " " + _stringRequestManager.LoadString("IDS_OPTIONAL_PARENS", true);
            }
            else if (!formatedLabel.Contains("Passcode"))
            {
                formatedLabel = formatedLabel + " " + GetAccountingCodeInputBoxLabelEndingTag();
            }
            else
            {
                formatedLabel = formatedLabel + " " + _stringRequestManager.LoadString("IDS_OPTIONAL_PARENS", true);
            }

            if (formatedLabel.Length > 0)
            {
                stringData.SetDisplayString(formatedLabel);
                return true;
            }

            return false;
        }

        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, CoreInterop.FeatureIdentifierClr feature, ValueEnum value, DisplayContext context)
        {
            // Only the two-argument overload serves label requests, and this overload always
            // throws.
            throw new NotSupportedException();
        }


    }
}
