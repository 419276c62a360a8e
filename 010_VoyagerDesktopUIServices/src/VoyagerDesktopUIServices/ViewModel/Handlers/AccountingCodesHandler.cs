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
    /// Drives the accounting toggle, method list, print-time prompt and masking features from the
    /// device's accounting-system feature, and validates the user and billing code strings against
    /// the current accounting system.
    /// </summary>
    public class AccountingCodesHandler : IUIHandler, IDisposable, Obrefen.Printers.Extensions.Common.ViewModel.Interfaces.IStringRequestHandler
    {
        // Variables
        private IUIServices _uiServices = null;
        private StringRequestManager _stringRequestManager = null;



        IOptionFeatureManager _uiPrintTimePromptToggleFeatureManager;

        // UI stuff
        IOptionFeatureManager _uiAccountingEnabledToggleManager;
        IOptionFeatureManager _uiAccountingMethodsManager;

        private IOptionFeatureManager _accountingSystemActualManager;

        private IOptionFeatureManager _accountingTypeFeatureManager;

        private IOptionFeatureManager _trackingOptionsFeatureManager;
        
        private IOptionFeatureManager _accountingMaskEnabled;

        private IOptionFeatureManager _promptMeToChooseFeatureManager;

        private IOptionFeatureManager _deviceConfigFeatManager;

        private IStringFeatureManager _userIDFeatureManager;
        private IStringFeatureManager _accountIDFeatureManager;
        private IStringFeatureManager _userPasscodeFeatureManager;

        private IStringFeatureManager _billingIDFeatureManager;
        private IStringFeatureManager _billingPasscodeFeatManager;

        private bool greenController = false; // B16
        private bool modernGreenDevice = false;

        private bool externalChange = false;

        private bool internalChange = false;
            
        private bool PromptOn { get; set; } = true;


        private bool PromptMeToChooseRequired { get; set; } = true;


        private ValueEnum _prevSelectedPromptToggle;
        private ValueEnum _prevSelectedAccounting;
        private ValueEnum _prevSelectedAccountingType;
        private ValueEnum _prevSelectedRememberLastEnteredCodes;

        private string _prevUserId;
        private string _prevUserAcctId;
        private string _prevUserPasscode;

        private string _prevBillingId;
        private string _prevBillingPasscode;

        private List<ValueEnum> accountingMethodsValues = new List<ValueEnum>();

        public enum ErrorType { NONE, EMPTY_REQUIRED_FIELD, INVALID_PASSCODE, INVALID_ID };

        

        /// <summary>
        /// Create an instance of the AccountingCodesHandler
        /// </summary>
        /// <param name="uiServices"></param>
        public AccountingCodesHandler(VoyagerDesktopUIServices.ViewModel.Interfaces.IVDUIServices uiServices)
        {
            _uiServices = uiServices;
 
            _stringRequestManager = uiServices.GetStringRequestManager();
            // Registers for the default code header, so that label text passes through
            // UpdateDisplayString.
            _stringRequestManager.RegisterStringRequestHandler(StringRequest.DEFAULT_CODE_HEADER, this);
            
        }

        //  Source data belongs to the contract. 
        // This function integrate all of source data belongs to UIHandler
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator,  IFeatureManagerProvider featureManagerProvider)
        {
            // Make sure the Accounting is applicable to this device
            if (!AccountingSupported()){
                // Returns before subscribing to anything, so an unsupported device leaves no
                // handlers attached.
                return false;
            }

            try
            {
                _userIDFeatureManager = featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_AC_USR_ID_CLIENT));
                _accountIDFeatureManager = featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_AC_USR_ACCT_ID_CLIENT));
                _userPasscodeFeatureManager = featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_AC_USR_PIN));
                _billingIDFeatureManager = featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_AC_DEF_ACCT_ID));
                _billingPasscodeFeatManager = featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_AC_DEF_ACCT_PIN));

                //Accounting Status
                _accountingSystemActualManager.CurrentValueChanged += AccountingSystemActualManager_CurrentValueChanged;
                _accountingSystemActualManager.ValueStatesChanged += AccountingSystemActualManager_ValueStatesChanged;

                _trackingOptionsFeatureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_SS_ACCOUNTING));
                if (_trackingOptionsFeatureManager != null)
                {
                    _trackingOptionsFeatureManager.CurrentValueChanged += TrackingOptionsFeatureManager_CurrentValueChanged;
                }

                _deviceConfigFeatManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_DXADMIN_CONFIGURATION_MODE));
                _deviceConfigFeatManager.CurrentValueChanged += DeviceConfigFeatManager_CurrentValueChanged;

                if (_trackingOptionsFeatureManager != null && _trackingOptionsFeatureManager.IsSupported())
                {
                    var untrackedFeaturesManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_SEC_ADMIN_INTENT_DATA_LIST_MANAGER_ACCOUNTING, FeatureEnum.F_COMMON_UI_UNTRACKED));

                    // Without an untracked-features manager, three tracking options are taken out
                    // of the supported set. When tracking is unsupported, the set is left alone.
                    if (untrackedFeaturesManager == null)
                    {
                        var trackingOptions = _trackingOptionsFeatureManager.GetCapabilities();
                        trackingOptions.Remove(ValueEnum.V_10330);
                        trackingOptions.Remove(ValueEnum.V_7645);
                        trackingOptions.Remove(ValueEnum.V_7647);
                        _trackingOptionsFeatureManager.SetSupportedOptionValues( trackingOptions.Select(x => x).ToList());
                    }

                }


                var jobEntitlementSupportFeatureMan = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_DXADMIN_JOB_ENTITLEMENT_SUPPORT));
                var jobEntitlementSupport = jobEntitlementSupportFeatureMan?.GetCurrentValue();
                // greenController is set only when job entitlement reports V_8433. Without that
                // manager the value is null and the flag stays false.
                if (jobEntitlementSupport == ValueEnum.V_8433)
                {
                    greenController = true;
                }

                if (greenController)
                {
                    // A modern green device needs both green job entitlement and support for
                    // V_7628.
                    if (_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7628))
                    {
                        modernGreenDevice = true;
                    }
                }

                _uiPrintTimePromptToggleFeatureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_COMMON_UI_PROMPT_TOGGLE));
                if (_uiPrintTimePromptToggleFeatureManager != null)
                {
                    _uiPrintTimePromptToggleFeatureManager.CurrentValueChanged += PrintTimePromptToggleFeature_CurrentValueChanged;
                    // PromptOn keeps its initial true value when the prompt toggle feature is
                    // absent.
                    PromptOn = _uiPrintTimePromptToggleFeatureManager.GetCurrentValue() == ValueEnum.V_11420;
                    
                }

                // Both managers must be assigned before the methods feature is added, because
                // building the method list reads them.
                _promptMeToChooseFeatureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_USES_ACCT_SEL));
                _accountingTypeFeatureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_AC_GUID_OR_TEXT));
                
                // The enabled toggle must exist before the methods feature, because
                // UpdateAccountingMethodsUI reads the toggle's current value.
                AddAccountingEnabledToggleFeature(sourceDataIntegrator, featureManagerProvider);

                _accountingMaskEnabled = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_COMMON_UI_AC_MASK_ID));
                if(_accountingMaskEnabled != null)
                {
                    _accountingMaskEnabled.CurrentValueChanged += MaskAccountingFields_CurrentValueChanged;
                    // The masking handler is subscribed first, so the startup sync below also
                    // pushes the mask state to the related features.
                    IsMaskingEnabledAtStartup();
                }
               

                // Building the methods list here also selects the method and may flip the enabled
                // toggle.
                AddAccountingMethodsFeature(sourceDataIntegrator, featureManagerProvider);

                // focus issue with opting status.  StatusWindow show when G7P is backedup from EA remove.  
                // This is workaround to resolve.  
                if (_uiAccountingEnabledToggleManager.GetCurrentValue() == ValueEnum.V_11407 && PromptOn == false)
                {
                    _uiPrintTimePromptToggleFeatureManager.SetCurrentValue(ValueEnum.V_11420);
                }

            } 
            catch (Exception e)
            {
                // Any failure aborts integration, and the handler reports itself as not
                // applicable.
                ObrefenDebug.Assert(false, "An error occurred in AccountingCodesHandler.IntegrateSourceData: " +
                    e.Message + " " + e.StackTrace);
                return false;
            }


            return true;
        }

        public void Dispose()
        {

        }

        
        /// <summary>
        /// Returns an empty string when tracking is absent or unsupported. Otherwise prompt V_11419
        /// gives the required tag, and any other prompt value, or a missing prompt feature, gives
        /// the optional tag.
        /// </summary>
        private string GetAccountingCodeInputBoxLabelEndingTag()
        {  

            if(_trackingOptionsFeatureManager != null && _trackingOptionsFeatureManager.IsSupported())
            {
                string srt = _uiPrintTimePromptToggleFeatureManager?.GetCurrentValue() == ValueEnum.V_11419 ? _stringRequestManager.LoadString("IDS_REQUIRED_PARENS", true) : _stringRequestManager.LoadString("IDS_OPTIONAL_PARENS", true);

                return srt;
            }

            return "";

        }

        private void AddAccountingEnabledToggleFeature(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            var featureIdedentifier = new FeatureIdentifierClr(FeatureEnum.F_AT_UI_ENABLE);
            var uiAccountingEnabledValues = new List<ValueEnum>();

            uiAccountingEnabledValues.Add(ValueEnum.V_11405);
            uiAccountingEnabledValues.Add(ValueEnum.V_11407);

            // The toggle starts at V_11407 only when the system is V_7620. A null status manager
            // yields V_11405.
            ValueEnum uiAccountingEnabledCurrentValue = _accountingSystemActualManager?.GetCurrentValue() != ValueEnum.V_7620? ValueEnum.V_11405 : ValueEnum.V_11407;
            
            sourceDataIntegrator.AddOptionFeatureAsSupported(
                      featureIdedentifier,
                      uiAccountingEnabledValues,
                      uiAccountingEnabledValues[1],
                      uiAccountingEnabledCurrentValue,
                      false,
                      true);

            _uiAccountingEnabledToggleManager = featureManagerProvider.GetOptionFeatureManager(featureIdedentifier);
            _uiAccountingEnabledToggleManager.CurrentValueChanged += AccountingEnabledToggleFeature_CurrentValueChanged;
        }

        private void AddAccountingMethodsFeature(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            var uiAccountingMethodsFeatIden = new FeatureIdentifierClr(FeatureEnum.F_AT_UI_METHOD);



            // The list holds only V_11413 until UpdateAccountingMethodsUI below clears and
            // rebuilds it.
            accountingMethodsValues.Add(ValueEnum.V_11413);

            sourceDataIntegrator.AddOptionFeatureAsSupported(
                      uiAccountingMethodsFeatIden,
                      accountingMethodsValues,
                      ValueEnum.V_11413,
                      ValueEnum.V_11413,
                      false,
                      true);

            _uiAccountingMethodsManager = featureManagerProvider.GetOptionFeatureManager(uiAccountingMethodsFeatIden);
            // Subscribing before UpdateAccountingMethodsUI runs means the method selected there
            // already drives the system status.
            _uiAccountingMethodsManager.CurrentValueChanged += AccountingMethodsFeature_CurrentValueChanged;

            UpdateAccountingMethodsUI();

        }


        /// <summary>
        /// Handles changes to the Account Enabled Toggle feature
        /// </summary> 
        private void AccountingEnabledToggleFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            // V_11405 enables accounting, and any other toggle value disables it.
            if (_uiAccountingEnabledToggleManager?.GetCurrentValue() == ValueEnum.V_11405) // AC_METHOD_ENABLED
            { 
                // get the value of current status
                var accountingEnabledValue = _accountingSystemActualManager.GetCurrentValue();

                if (accountingEnabledValue == ValueEnum.V_7620)
                {
                    // set to true (Local restores prev accounting type).
                    ValueEnum accountingTypeNewValue = (_prevSelectedAccounting != ValueEnum.NONE && _prevSelectedAccounting != ValueEnum.V_7620) ? _prevSelectedAccounting : DetermineAccountingSystemIfNotAlreadyDefined();
                    
                    // test to determine if the value differs
                    if (accountingEnabledValue != accountingTypeNewValue)
                    {
                        internalChange = true;
                        _accountingSystemActualManager.SetCurrentValue(accountingTypeNewValue);
                    }
                }
                else
                {
                    externalChange = false;
   
                }
                

                // Tracking V_7640 cannot stay selected with accounting on, so it moves to V_7641.
                if (_trackingOptionsFeatureManager?.GetCurrentValue() == ValueEnum.V_7640) //print at the device
                {
                    _trackingOptionsFeatureManager?.SetCurrentValue(ValueEnum.V_7641);
                }


                // The prompt and type defaults are applied only when nothing was saved by an
                // earlier disable.
                if (_prevSelectedPromptToggle == ValueEnum.NONE)
                {
                    _uiPrintTimePromptToggleFeatureManager?.SetCurrentValue(ValueEnum.V_11420);
                }


                if (_prevSelectedAccountingType == ValueEnum.NONE)
                {
                    _accountingTypeFeatureManager?.SetCurrentValue(_accountingTypeFeatureManager.GetDefaultValue());
                }

                // The method is derived after the status is written, so it reflects the new
                // system.
                _uiAccountingMethodsManager?.SetCurrentValue(DetermineAccountingMethodsSelectedValue());


                return;
                
            }
            else
            {
                // The prompt, system and type are saved before disabling, so a later enable can
                // restore them. A missing manager saves NONE.
                _prevSelectedPromptToggle = _uiPrintTimePromptToggleFeatureManager != null ? _uiPrintTimePromptToggleFeatureManager.GetCurrentValue() : ValueEnum.NONE;
                _prevSelectedAccounting = _accountingSystemActualManager != null ? _accountingSystemActualManager.GetCurrentValue() : ValueEnum.NONE;
                _prevSelectedAccountingType = _accountingTypeFeatureManager != null ? _accountingTypeFeatureManager.GetCurrentValue() : ValueEnum.NONE;


                if (_accountingSystemActualManager.GetCurrentValue() != ValueEnum.V_7620)
                {
                    internalChange = true;
                    _accountingSystemActualManager.SetCurrentValue(ValueEnum.V_7620);
                 
                }
                else
                {
                    externalChange = false;
                }

                // set to disable
                if (_uiAccountingMethodsManager.GetCurrentValue() != ValueEnum.V_11413 && _uiAccountingMethodsManager.GetCurrentValue() != ValueEnum.V_11406)
                {
                    _uiAccountingMethodsManager.SetCurrentValue(ValueEnum.V_11413);

                }
            }

        }

        
        private void PrintTimePromptToggleFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            //need to check on toggle value
            if (_uiPrintTimePromptToggleFeatureManager.GetCurrentValue() == ValueEnum.V_11420)
            {
                PromptOn = true;

                //set rememeber last codes entered back to what it was before
                if (_prevSelectedRememberLastEnteredCodes != ValueEnum.NONE)
                {
                    _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_SEC_ADMIN_INTENT_RTCCX)).SetCurrentValue(_prevSelectedRememberLastEnteredCodes);
                }

                // V_11410 is offered only when DetermineAccountingMethodOptions found both user
                // methods and set PromptMeToChooseRequired. The Contains check keeps it from being
                // added twice.
                if (!accountingMethodsValues.Contains(ValueEnum.V_11410) && PromptMeToChooseRequired)
                {
                    // With the usual layout [V_11408, V_11409, V_11413], inserting at index 2
                    // gives [V_11408, V_11409, V_11410, V_11413], which keeps V_11413 last. A list
                    // of two or fewer entries gets V_11410 appended instead.
                    if (accountingMethodsValues.Count > 2) // insert in middle
                    {
                        accountingMethodsValues.Insert(2, ValueEnum.V_11410);
                    } else
                    {
                        accountingMethodsValues.Add(ValueEnum.V_11410);
                    }

                }
                
            }
            else
            {
                PromptOn = false;
                // With the prompt off, V_11410 cannot be chosen, so it is removed and prompt-me is
                // forced to V_11415.
                accountingMethodsValues.Remove(ValueEnum.V_11410);
                _promptMeToChooseFeatureManager?.SetCurrentValue(ValueEnum.V_11415);

                //auth issues - set remember value to on anyway
                var rememberLastCodesToggle = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_SEC_ADMIN_INTENT_RTCCX));
                // The remember value is saved before it is forced to V_7651, so turning the prompt
                // back on can restore it. NONE means nothing is restored.
                _prevSelectedRememberLastEnteredCodes = rememberLastCodesToggle != null ? rememberLastCodesToggle.GetCurrentValue() : ValueEnum.NONE;
                rememberLastCodesToggle?.SetCurrentValue(ValueEnum.V_7651);

            }
            // Supported values are replaced before the selection is re-derived, so the selected
            // value is always one of the offered options.
            _uiAccountingMethodsManager.SetSupportedOptionValues(accountingMethodsValues);
            _uiAccountingMethodsManager.SetCurrentValue(DetermineAccountingMethodsSelectedValue());
        }

        private void AccountingMethodsFeature_CurrentValueChanged(object sender, EventArgs e)
        {

            // A null method ends the handler without any change.
            var ui = _uiAccountingMethodsManager?.GetCurrentValue();
            var statusValue = _accountingSystemActualManager.GetCurrentValue();
            var promptMeValue = _promptMeToChooseFeatureManager.GetCurrentValue();

            ValueEnum statusNew = statusValue;
            ValueEnum promptMeNew = promptMeValue;

            if (ui != null)
            {
                // Choosing V_11406 turns the accounting toggle to V_11407.
                if (ui == ValueEnum.V_11406)
                {
                    _uiAccountingEnabledToggleManager?.SetCurrentValue(ValueEnum.V_11407);
                }


                if (!greenController) //B16
                {
                    // When V_7621 is unsupported, the first capability is used. Capabilities are
                    // non-empty because AccountingSupported has already passed.
                    ValueEnum generalLocalValue = _accountingSystemActualManager.IsValueSupported(ValueEnum.V_7621) ? ValueEnum.V_7621 : _accountingSystemActualManager.GetCapabilities()[0]; //Is local supported on this device

                    // A method not listed in this switch, such as V_11411 or V_11413, leaves the
                    // status and prompt-me values unchanged.
                    switch (ui)
                    {
                        case ValueEnum.V_11408: //AC_METHOD_USERID_ONLY
                            _accountingTypeFeatureManager.SetCurrentValue(ValueEnum.V_7680);
                            promptMeNew = ValueEnum.V_11415; // potential change  to be in method setter Jira defect # 319485
                            statusNew = generalLocalValue;
                            break;
                        case ValueEnum.V_11409: //AC_METHOD_USERID_PASSWORD
                            _accountingTypeFeatureManager.SetCurrentValue(ValueEnum.V_7681);
                            promptMeNew = ValueEnum.V_11415; // potential change  to be in method setter  Jira defect # 319485
                            statusNew = generalLocalValue;
                            break;
                        case ValueEnum.V_11410: //AC_METHOD_PROMPT_ME_TO_CHOOSE_MODE_RED
                            promptMeNew = ValueEnum.V_11414;
                            _accountingTypeFeatureManager.SetCurrentValue(ValueEnum.V_7681);
                            statusNew = generalLocalValue;
                            break;
                        case ValueEnum.V_11412: //AC_METHOD_COST_CENTER_MODE
                            promptMeNew = ValueEnum.V_11415;  // potential change  to be in method setter Jira defect # 319485
                            statusNew = ValueEnum.V_7622;
                            break;
                    }
                } else
                {
                    switch (ui)
                    {
                        case ValueEnum.V_11408: //AC_METHOD_USERID_ONLY
                            statusNew = _accountingSystemActualManager.IsValueSupported(ValueEnum.V_7623) ? ValueEnum.V_7623 : ValueEnum.V_7630;
                            promptMeNew = ValueEnum.V_11415;  // potential change  to be in method setter Jira defect # 319485
                            break;
                        case ValueEnum.V_11409: //AC_METHOD_USERID_PASSWORD
                            // Precedence is V_7626, then V_7628, then V_7624, and otherwise V_7627
                            // whether or not it is supported.
                            statusNew = _accountingSystemActualManager.IsValueSupported(ValueEnum.V_7626) ? ValueEnum.V_7626 : ((_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7628) ? ValueEnum.V_7628 : (_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7624) ? ValueEnum.V_7624 : ValueEnum.V_7627)));
                            promptMeNew = ValueEnum.V_11415; // potential change  to be in method setter Jira defect # 319485
                            break;
                        case ValueEnum.V_11410: //AC_METHOD_PROMPT_ME_TO_CHOOSE_MODE_RED
                            promptMeNew = ValueEnum.V_11414;
                            statusNew = _accountingSystemActualManager.IsValueSupported(ValueEnum.V_7626) ? ValueEnum.V_7626 : ((_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7628) ? ValueEnum.V_7628 : (_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7624) ? ValueEnum.V_7624 : ValueEnum.V_7627)));
                            break;
                        case ValueEnum.V_11411: //AC_METHOD_ACCOUNT_ID_ONLY
                            statusNew = _accountingSystemActualManager.IsValueSupported(ValueEnum.V_7625) ? ValueEnum.V_7625 : ValueEnum.V_7631;
                            promptMeNew = ValueEnum.V_11415; // potential change  to be in method setter Jira defect # 319485
                            break;
                        case ValueEnum.V_11412: //AC_METHOD_COST_CENTER_MODE
                            statusNew = ValueEnum.V_7629;
                            promptMeNew = ValueEnum.V_11415; // potential change  to be in method setter Jira defect # 319485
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



                // Prompt-me is written only on change, to avoid extra notifications.
                if (promptMeValue != promptMeNew)
                {
                    _promptMeToChooseFeatureManager.SetCurrentValue(promptMeNew);
                }


            }
           

        }


        /// <summary>
        /// Mask V_7661 sets the two related masks to V_7671 and V_10326, and any other value sets
        /// them to V_7670 and V_10325. Absent features are skipped.
        /// </summary>
        private void MaskAccountingFields_CurrentValueChanged(object sender, EventArgs e)
        {
            var xcejaAccountingMaskManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_COMMON_UI_ACCT_NETWORK_SERV_MASK_ID));
            var smartCardManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_COMMON_UI_SMART_CARD_MASK_ID));

            if (_accountingMaskEnabled.GetCurrentValue() == ValueEnum.V_7661)
            {
                if (xcejaAccountingMaskManager != null)
                {
                    xcejaAccountingMaskManager.SetCurrentValue(ValueEnum.V_7671);
                }

                if (smartCardManager != null)
                {
                    smartCardManager.SetCurrentValue(ValueEnum.V_10326);
                }


            }
            else
            {
                if (xcejaAccountingMaskManager != null)
                {
                    xcejaAccountingMaskManager.SetCurrentValue(ValueEnum.V_7670);
                }

                if (smartCardManager != null)
                {
                    smartCardManager.SetCurrentValue(ValueEnum.V_10325);
                }
            }
        }


        private void DeviceConfigFeatManager_CurrentValueChanged(object sender, EventArgs e)
        {
            var devConfigValue = _deviceConfigFeatManager?.GetCurrentValue();

            // Only V_10831 triggers a rebuild.
            if (devConfigValue == ValueEnum.V_10831) //Preconfigure
            {
                UpdateAccountingMethodsUI();
            }

        }

        private void AccountingSystemActualManager_CurrentValueChanged(object sender, EventArgs e)
        {
            // A change this class made itself is flagged by setting internalChange just before the
            // write, and that flag is consumed here by exactly one event. Every writer in this
            // class sets the flag only when the new value differs from the current one, so the
            // write is sure to raise the event. Setting the flag without a real change would leave
            // it armed, and the next change from outside would then be swallowed.
            if (!internalChange)
            {
                // Only outside changes rebuild the method list. A self-caused change already chose
                // the method that matches the new status, so rebuilding here would re-derive the
                // selection in the middle of that handler.
                externalChange = true;
                UpdateAccountingMethodsUI();
                return;
            } else
            {
                internalChange = false;
            }

            
        }

        /// <summary>
        /// A change in option states can restrict or free systems, so the method list is rebuilt.
        /// </summary>
        private void AccountingSystemActualManager_ValueStatesChanged(object sender, EventArgs e)
        {
            UpdateAccountingMethodsUI();
        }

        private void TrackingOptionsFeatureManager_CurrentValueChanged(object sender, EventArgs e)
        {
            // Entering V_7640 saves every code and blanks the non-empty ones. Leaving it restores
            // only the saved values that were non-empty, and fields that were empty before stay as
            // they are.
            if (_trackingOptionsFeatureManager.GetCurrentValue() == ValueEnum.V_7640)  //Print at Device
            {
                // already in scenario where printed at device previously and doing get status won't wipe these out
               
                _prevUserId = _userIDFeatureManager?.GetCurrentValue();
                _prevUserAcctId = _accountIDFeatureManager?.GetCurrentValue();
                _prevUserPasscode = _userPasscodeFeatureManager?.GetCurrentValue();

                _prevBillingId = _billingIDFeatureManager?.GetCurrentValue();
                _prevBillingPasscode = _billingPasscodeFeatManager?.GetCurrentValue();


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
                    // The write happens only on a real difference, so no change notice is raised
                    // when the value already matches.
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
        /// The first supported system is taken in the order V_7621, V_7623, V_7630, V_7628, V_7626,
        /// V_7624, V_7627, V_7622, V_7629, V_7631. When none is supported, V_7625 is returned
        /// without checking support.
        /// </summary>
        private ValueEnum DetermineAccountingSystemIfNotAlreadyDefined()
        {
            //order of precedence:
            // "V_7621" = "AC_LOCAL"
            if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7621)) {
                // "V_7623" = "AC_NETWORK"
                if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7623))
                {
                    // "V_7630" = "AC_NETWORK_SVR_USR_ID_ONLY"
                    if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7630))
                    {
                        // "V_7628" = "AC_NETWORK_SVR_USR_ID_PWD"
                        if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7628))
                        {
                            // "V_7626" = "AC_NETWORK_INT_USR_ID_PWD"
                            if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7626))
                            {
                                // "V_7624" = "AC_NETWORK_INT_USR_ID_ONLY"
                                if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7624))
                                {
                                    // "V_7627" = "AC_NETWORK_SVR_USR_NO_LOGON"
                                    if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7627))
                                    {
                                        // "V_7622" = "Cost Center Accounting"
                                        if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7622))
                                        {
                                            // "V_7629" = "AC_NETWORK_SA_COST_CTR_ONLY"
                                            if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7629))
                                            {
                                                // "V_7631" = "AC_NETWORK_SA_ACCT_ID_ONLY"
                                                if (!_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7631))
                                                {
                                                    // AC_NETWORK_INTERNAL
                                                    return ValueEnum.V_7625;
                                                }
                                                return ValueEnum.V_7631;
                                            }
                                            return ValueEnum.V_7629;
                                        }
                                        return ValueEnum.V_7622;
                                    }
                                    return ValueEnum.V_7627;
                                }
                                return ValueEnum.V_7624;
                            }
                            return ValueEnum.V_7626;
                        }
                        return ValueEnum.V_7628;
                    }
                    return ValueEnum.V_7630;
                }
                return ValueEnum.V_7623;
            }
            return ValueEnum.V_7621;
        }

        /// <summary>
        /// Adds the methods that the current system capabilities allow to accountingMethodsValues,
        /// skipping restricted options. The caller clears the list first. Also decides whether
        /// prompt-me-to-choose applies.
        /// </summary>
        private void DetermineAccountingMethodOptions()
        {
            if (greenController)
            {
                // On a green controller the user methods come from the network system values.
                // Elsewhere they need an unrestricted V_7621 plus the matching accounting type.
                if (!accountingMethodsValues.Contains(ValueEnum.V_11408))
                {
                    if ((_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7630) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.V_7630)) ||
                    (_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7623) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.V_7623))  )
                    {
                        accountingMethodsValues.Add(ValueEnum.V_11408);
                    }
                }

                if (!accountingMethodsValues.Contains(ValueEnum.V_11409))
                {
                    if ((_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7628) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.V_7628)) ||
                      (_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7626) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.V_7626)) ||
                      (_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7624) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.V_7624)) ||
                      (_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7627) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.V_7627)))
                    {
                        accountingMethodsValues.Add(ValueEnum.V_11409);
                    }
                
                



                }



            }
            else
            {
                if (_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7621) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.V_7621))
                {
                    if (_accountingTypeFeatureManager.IsValueSupported(ValueEnum.V_7680) && !accountingMethodsValues.Contains(ValueEnum.V_11408))
                    {
                        accountingMethodsValues.Add(ValueEnum.V_11408);
                    }

                    if (_accountingTypeFeatureManager.IsValueSupported(ValueEnum.V_7681) && !accountingMethodsValues.Contains(ValueEnum.V_11409))
                    {
                        accountingMethodsValues.Add(ValueEnum.V_11409);
                    }
                }

            }

            if (!accountingMethodsValues.Contains(ValueEnum.V_11412))
            {
                if (_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7629) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.V_7629) ||
                _accountingSystemActualManager.IsValueSupported(ValueEnum.V_7622) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.V_7622))
                {
                    accountingMethodsValues.Add(ValueEnum.V_11412);
                }
            }

            if (!accountingMethodsValues.Contains(ValueEnum.V_11411))
            {
                if (_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7631) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.V_7631) ||
                   _accountingSystemActualManager.IsValueSupported(ValueEnum.V_7625) && !IsValueRestricted(_accountingSystemActualManager, ValueEnum.V_7625))
                {
                    accountingMethodsValues.Add(ValueEnum.V_11411);
                }
            }

     
            var xerProSecMan = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_SEC_MANAGER_ID));

            // figure out if we need to remove offline pin/userid credentials for PIN/Badge or PIN only in Free DA
            if ((xerProSecMan != null && (xerProSecMan.GetCurrentValue() == ValueEnum.V_10684)) ||
                (xerProSecMan != null && (xerProSecMan.GetCurrentValue() == ValueEnum.V_10682)))
            {

                if(_deviceConfigFeatManager?.GetCurrentValue() == ValueEnum.V_10830)  // Confgiured 10830
                {

                  
                    var currentStatus = _accountingSystemActualManager.GetCurrentValue();
                    // Under any system outside this set, methods V_11411 and V_11412 are dropped.
                    if (currentStatus != ValueEnum.V_7622  && //Cost Center
                        currentStatus != ValueEnum.V_7629  && //Scan authentication
                        currentStatus != ValueEnum.V_7631  && //Scan and fax Accounting ID Only
                        currentStatus != ValueEnum.V_7625 && //Printing account ID
                        currentStatus != ValueEnum.V_7620)    //Disabled
                    {
                        accountingMethodsValues.Remove(ValueEnum.V_11411);  //Userid (Offline Auth)

                        accountingMethodsValues.Remove(ValueEnum.V_11412);   //Userid/Account ID (Offline Auth)
                    }

                    if (currentStatus == ValueEnum.V_7630)
                    {
                        accountingMethodsValues.Remove(ValueEnum.V_11409);  //Userid/Password (Offline Auth)
                    }

                    if (currentStatus == ValueEnum.V_7628)
                    {
                        accountingMethodsValues.Remove(ValueEnum.V_7630); //Userid/Password (Offline Auth)
                    }

                    
                }
                
                    
            }

            // Prompt-me-to-choose applies only when both user methods exist and the device is not
            // a modern green device. It is not offered while the prompt toggle is V_11419.
            if (accountingMethodsValues.Contains(ValueEnum.V_11408) &&
             accountingMethodsValues.Contains(ValueEnum.V_11409) && !modernGreenDevice)
            {
                PromptMeToChooseRequired = true;
                if (!accountingMethodsValues.Contains(ValueEnum.V_11410) && _uiPrintTimePromptToggleFeatureManager.GetCurrentValue() != ValueEnum.V_11419)
                    accountingMethodsValues.Add(ValueEnum.V_11410);
            }
            else
            {
                PromptMeToChooseRequired = false;
                // When the mode does not apply, prompt-me is forced to V_11415 so that no stale
                // choice stays active.
                if (_promptMeToChooseFeatureManager.GetCurrentValue() != ValueEnum.V_11415)
                {
                    _promptMeToChooseFeatureManager.SetCurrentValue(ValueEnum.V_11415);

                }

            }

        }


        /// <summary>
        /// Maps the current system, and the prompt-me and type values, to one method. Check order
        /// matters: V_11406 in the list wins over everything, then V_7620, cost-center,
        /// account-only and prompt-me. A green controller may also rewrite the system status as a
        /// side effect.
        /// </summary>
        private ValueEnum DetermineAccountingMethodsSelectedValue()
        {
            var systemStatusCurrentValue = _accountingSystemActualManager?.GetCurrentValue();
            if (systemStatusCurrentValue != null)
            {
                if (accountingMethodsValues.Contains(ValueEnum.V_11406))  //Not Configured
                {
                    return ValueEnum.V_11406;
                }
                if (systemStatusCurrentValue == ValueEnum.V_7620) //Disabled
                {
                    return ValueEnum.V_11413; //None
                }
                if ((systemStatusCurrentValue == ValueEnum.V_7622) || (systemStatusCurrentValue == ValueEnum.V_7629))
                {
                    return ValueEnum.V_11412; //UserID, Account ID or Cost center
                }
                if (systemStatusCurrentValue == ValueEnum.V_7631 || systemStatusCurrentValue == ValueEnum.V_7625)
                {
                    return ValueEnum.V_11411; //Account ID Only
                }
                if (_promptMeToChooseFeatureManager?.GetCurrentValue() == ValueEnum.V_11414)
                {
                    // Prompt-me is not reported while tracking is V_7640.
                    if (_trackingOptionsFeatureManager?.GetCurrentValue() != ValueEnum.V_7640)  //Print at device
                    {
                        return ValueEnum.V_11410; //Prompt me to choose
                    }
                }


                if (greenController)
                {
                    if ((systemStatusCurrentValue == ValueEnum.V_7623) || (systemStatusCurrentValue == ValueEnum.V_7630))
                    {
                        return ValueEnum.V_11408; //User ID only
                    }
                    if (systemStatusCurrentValue == ValueEnum.V_7626)
                    {
                        return ValueEnum.V_11409;  // User/Password
                    }
                    if (systemStatusCurrentValue == ValueEnum.V_7627 ||
                        systemStatusCurrentValue == ValueEnum.V_7624 || systemStatusCurrentValue == ValueEnum.V_7628)
                    {
                        // default to the most restrictive
                        var lastNVMSetting = _accountingSystemActualManager.IsValueSupported(ValueEnum.V_7626) ? ValueEnum.V_7626 : ValueEnum.V_7628;
                        if (lastNVMSetting != _accountingSystemActualManager.GetCurrentValue())
                        {
                            // Flagged as internal, so writing the status from inside the method
                            // derivation does not rebuild the list again.
                            internalChange = true;
                            _accountingSystemActualManager.SetCurrentValue(lastNVMSetting);
                        }
                        return ValueEnum.V_11409;  // User/Password
                    }

                }
            }

            // The fallback is reached for a non-green device, or for a green device whose status
            // did not match above. Type V_7680 or a missing type gives V_11408, and any other type
            // gives V_11409.
            if (_accountingSystemActualManager.IsValueSupported(ValueEnum.V_7621))
            {
                var accountingTypeStatusCurrentValue = _accountingTypeFeatureManager?.GetCurrentValue();
                if (accountingTypeStatusCurrentValue != null)
                {
                    if (accountingTypeStatusCurrentValue != ValueEnum.V_7680)
                        return ValueEnum.V_11409;  // User/Password
                    
                }
                return ValueEnum.V_11408; // otherwise default to userid only
            }


            // Used when V_7621 is unsupported and nothing above matched.
            return ValueEnum.V_11412;  // userid account id

        }

      

        private void IsMaskingEnabledAtStartup()
        {
            var xcejaAccountingMaskManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_COMMON_UI_ACCT_NETWORK_SERV_MASK_ID));

            var smartCardManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_COMMON_UI_SMART_CARD_MASK_ID));

            // Masking is forced to V_7660 when either related mask is already in its off state.
            // Otherwise the current mask value is kept.
            if ((smartCardManager != null && smartCardManager.GetCurrentValue() == ValueEnum.V_10325) ||
            (xcejaAccountingMaskManager != null && xcejaAccountingMaskManager.GetCurrentValue() == ValueEnum.V_7670) ||
            _accountingMaskEnabled?.GetCurrentValue() == ValueEnum.V_7660)
            {
                _accountingMaskEnabled.SetCurrentValue(ValueEnum.V_7660);
            }
        }


        private bool AccountingSupported()
        {
            _accountingSystemActualManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_SM_CONSOLIDATED, FeatureEnum.F_SM_AC_METHOD));

            // A null count from the capabilities compares as false, so only an explicit empty list
            // fails here.
            if (_accountingSystemActualManager == null || !_accountingSystemActualManager.IsSupported()
                || _accountingSystemActualManager.GetCapabilities()?.Count < 1)
            {
                return false;
            }

            // A device whose only capability is V_7620 is treated as having no accounting.
            if (_accountingSystemActualManager.GetCapabilities()?.Count == 1 && 
                _accountingSystemActualManager.GetCapabilities()[0] == ValueEnum.V_7620) //Disabled
            {
                return false;
            }
            return true;
        }

        private bool IsValueRestricted(IOptionFeatureManager featerManagerToTest, ValueEnum valueToBeTested)
        {
            var option = featerManagerToTest?.GetOptionWithStateForValue(valueToBeTested);
            // A value without an option entry counts as not restricted.
            return option != null && option.IsRestricted;
        }

        private void UpdateAccountingMethodsUI()
        {
            var currentAccountingMethodsValues = _uiAccountingMethodsManager.GetCapabilities();
            accountingMethodsValues.Clear();
            DetermineAccountingMethodOptions();

            // When no method qualifies, the list is exactly [V_11406] and that value is selected.
            // The toggle is not synced on this path.
            if (accountingMethodsValues.Count == 0)
            {
                accountingMethodsValues.Add(ValueEnum.V_11406);
                _uiAccountingMethodsManager.SetSupportedOptionValues(accountingMethodsValues);
                _uiAccountingMethodsManager.SetCurrentValue(ValueEnum.V_11406);
                externalChange = false;
                return;
            }
            else
            {
                // Whenever at least one method is found, V_11413 is appended last. The list
                // therefore always ends with it, and the insert at index 2 in the prompt handler
                // relies on that layout.
                accountingMethodsValues.Add(ValueEnum.V_11413);
                // Supported values are pushed only when the rebuilt list differs in content or
                // order, so an unchanged list causes no extra change notification.
                if (!accountingMethodsValues.SequenceEqual(currentAccountingMethodsValues))
                {
                    _uiAccountingMethodsManager.SetSupportedOptionValues(accountingMethodsValues);
                }
            }

            var oldValue = _uiAccountingMethodsManager?.GetCurrentValue();
            var newValue = DetermineAccountingMethodsSelectedValue();
            var toggleValue = _uiAccountingEnabledToggleManager.GetCurrentValue();

            // The toggle is kept in step with the derived method. A non-V_11413 method turns the
            // toggle to V_11405 and V_11413 turns it to V_11407. Changing the toggle re-enters its
            // own handler, which sets the method itself, so the method is set directly only when
            // the toggle already agrees.
            if (toggleValue == ValueEnum.V_11407 && newValue != ValueEnum.V_11413)
            {
                _uiAccountingEnabledToggleManager.SetCurrentValue(ValueEnum.V_11405);
            }
            else if (toggleValue == ValueEnum.V_11405 && newValue == ValueEnum.V_11413)
            {
                _uiAccountingEnabledToggleManager.SetCurrentValue(ValueEnum.V_11407);
            }
            else if (oldValue != newValue)
            {
                _uiAccountingMethodsManager.SetCurrentValue(newValue);

                // An outside change that ends in V_11413 is treated as settled, so the flag is
                // cleared here.
                if (externalChange && newValue == ValueEnum.V_11413)
                {
                    externalChange = false;
                }

            }
        }


        /// <summary>
        /// Returns (required list, optional list). Each entry is (string manager, must be
        /// non-empty, is an ID rather than a passcode). Which fields fall in which list depends
        /// only on the current accounting-system value and, for V_7621, on the accounting type. Any
        /// other system value gives two empty lists.
        /// </summary>
        private Tuple<List<Tuple<IStringFeatureManager, bool, bool>>, List<Tuple<IStringFeatureManager, bool, bool>>> GetCodes()
        {
            List<Tuple<IStringFeatureManager, bool, bool>> requiredCodes = new List<Tuple<IStringFeatureManager, bool, bool>>();
            List<Tuple<IStringFeatureManager, bool, bool>> optionalCodes = new List<Tuple<IStringFeatureManager, bool, bool>>();

            var trackingOptions = _trackingOptionsFeatureManager?.GetCurrentValue();
            var promptToggle = _uiPrintTimePromptToggleFeatureManager?.GetCurrentValue();
            // Fields are forced non-empty only when the prompt toggle is not V_11420 and tracking
            // is not V_7640. For example, prompt V_11419 with tracking V_7641 makes them required,
            // while prompt V_11420 with any tracking does not.
            bool isRequiredCode = (promptToggle != ValueEnum.V_11420 && trackingOptions != ValueEnum.V_7640);

            var accountingType = _accountingSystemActualManager?.GetCurrentValue();
            if (accountingType != null)
            {
                switch ((int)accountingType)
                {
                    case (int)ValueEnum.V_7620:
                        optionalCodes.Add(Tuple.Create(_userIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_accountIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingPasscodeFeatManager, false, false));
                        optionalCodes.Add(Tuple.Create(_userPasscodeFeatureManager, false, false));
                        break;
                    case (int)ValueEnum.V_7622:
                    case (int)ValueEnum.V_7629:
                        requiredCodes.Add(Tuple.Create(_userIDFeatureManager, false, true));
                        requiredCodes.Add(Tuple.Create(_accountIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingPasscodeFeatManager, false, false));
                        optionalCodes.Add(Tuple.Create(_userPasscodeFeatureManager, false, false));
                        break;
                    case (int)ValueEnum.V_7625:
                    case (int)ValueEnum.V_7631:
                        requiredCodes.Add(Tuple.Create(_billingIDFeatureManager, isRequiredCode, true));
                        requiredCodes.Add(Tuple.Create(_billingPasscodeFeatManager, false, false));
                        optionalCodes.Add(Tuple.Create(_userIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_accountIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_userPasscodeFeatureManager, false, false));
                        break;
                    case (int)ValueEnum.V_7621:
                        requiredCodes.Add(Tuple.Create(_userIDFeatureManager, isRequiredCode, true));
                        requiredCodes.Add(Tuple.Create(_userPasscodeFeatureManager, false, false));

                        var type = _accountingTypeFeatureManager?.GetCurrentValue();

                        // Under V_7621 the account ID is required only for type V_7681. Any other
                        // type, or none, leaves it optional.
                        if (type != null && type == ValueEnum.V_7681)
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
                    case (int)ValueEnum.V_7628:
                        requiredCodes.Add(Tuple.Create(_userIDFeatureManager, isRequiredCode, true));
                        requiredCodes.Add(Tuple.Create(_userPasscodeFeatureManager, false, false));
                        requiredCodes.Add(Tuple.Create(_accountIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingPasscodeFeatManager, false, false));
                        break;
                    case (int)ValueEnum.V_7623:
                    case (int)ValueEnum.V_7630:
                        requiredCodes.Add(Tuple.Create(_userIDFeatureManager, isRequiredCode, true));
                        requiredCodes.Add(Tuple.Create(_userPasscodeFeatureManager, false, false));
                        optionalCodes.Add(Tuple.Create(_accountIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingIDFeatureManager, false, true));
                        optionalCodes.Add(Tuple.Create(_billingPasscodeFeatManager, false, false));
                        break;
                    case (int)ValueEnum.V_7624:
                    case (int)ValueEnum.V_7626:
                    case (int)ValueEnum.V_7627:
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
                        // A must-fill code that is empty while the print-time prompt is off turns
                        // the prompt on, so the code can still be asked for at print time.
                        if (code.Item2 && !PromptOn)
                        {
                            _uiPrintTimePromptToggleFeatureManager.SetCurrentValue(ValueEnum.V_11420);
                        }

                        continue;
                    }

                    // Capabilities give inclusive length bounds as (Item1 = minimum, Item2 =
                    // maximum). With bounds (1, 32), a value of 33 characters fails, and so does
                    // one of only spaces.
                    if (string.IsNullOrWhiteSpace(currentVal) ||
                        currentVal.Length < code.Item1.GetCapabilities().Item1 ||
                        currentVal.Length > code.Item1.GetCapabilities().Item2)
                    {
                        code.Item1.SetCurrentValue("");
                        if (code.Item2 && !PromptOn)
                        {
                            _uiPrintTimePromptToggleFeatureManager.SetCurrentValue(ValueEnum.V_11420);
                        }

                        continue;
                    }

                    var supportedChars = code.Item1.GetSupportedCharacters();

                    if (supportedChars != null)
                    {

                        // FirstOrDefault returns the default char when every character is in the
                        // supported set. Any other result is the first character that is not
                        // allowed.
                        if (currentVal.FirstOrDefault(c => !supportedChars.Contains(c)) != new char())
                        {
                            code.Item1.SetCurrentValue("");
                            if (code.Item2 && !PromptOn)
                            {
                                _uiPrintTimePromptToggleFeatureManager.SetCurrentValue(ValueEnum.V_11420);
                            }


                        }
                    }
                }
            }
        }



        public ErrorType GetValidationError()
        {

            var allCodes = GetCodes();

            foreach (Tuple<IStringFeatureManager, bool, bool> code in allCodes.Item1)
            {
                if (code.Item1 != null)
                {

                    var currentVal = code.Item1.GetCurrentValue();

                    // A code in the required list whose Item2 is false is checked only when it
                    // holds text. Empty is accepted for it, but any text it does hold must pass
                    // the length and character checks.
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
                            // Item3 picks the error kind: true marks an ID field and false marks a
                            // passcode field.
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
            // The assert catches a wrong request in debug builds. The check below still rejects it
            // at run time.
            ObrefenDebug.Assert(stringData.Request == StringRequest.DEFAULT_CODE_HEADER);

            if (stringData.Request != StringRequest.DEFAULT_CODE_HEADER)
            {
                return false;
            }

            string formatedLabel = _stringRequestManager.GetStringFromTextResources(stringData.BaseString);

            // On a modern green device, account ID labels are always tagged optional. Other
            // non-passcode labels get the required or optional tag, and passcode labels are always
            // tagged optional.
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

            // Appending always adds at least a space, so the result is longer than zero characters
            // here.
            if (formatedLabel.Length > 0)
            {
                stringData.SetDisplayString(formatedLabel);
                return true;
            }

            return false;
        }

        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, CoreInterop.FeatureIdentifierClr feature, ValueEnum value, DisplayContext context)
        {
            // Only the header overload is used, because this handler registers only
            // StringRequest.DEFAULT_CODE_HEADER.
            throw new NotSupportedException();
        }


    }
}
