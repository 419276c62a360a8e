/*
 * Keeps a combined UI feature, FEAT_UI_BOOKLET_TYPE, in step with the core booklet, n-up and
 * booklet finishing features, and marks which of its choices are restricted. IntegrateSourceData
 * must run first. It looks up the core feature managers, registers the UI feature with its
 * supported values, subscribes to change events and registers for BOOKLET_FOLD string requests. A
 * user choice on the UI feature is pushed down to the core features inside one mass set. Any
 * change to a core feature recomputes the UI value instead. A shared _syncInProgress flag keeps
 * each direction from triggering the other, while duplex and restriction changes only rebuild the
 * per-option restriction overrides.
 */
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Data;
using ObbeNo;
using CoreInterop;

using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    /// <summary>
    /// This handler synchronizes the UI's booklet and n-up values to the the core feature values
    /// </summary>
    public class BookletNupHandlerBase : IUIHandler, IDisposable, IStringRequestHandler
    {
        //RQ 556, 558, 450, 718 and 720 state that the UI should only display booklet output if duplex is set, so we must listen to both duplex and booklet features
        public IUIServices _uiServices;
        /// <summary>
        /// Used only to group the core feature writes of a user selection into one mass-set
        /// transaction.
        /// </summary>
        IDataModelManager _dataModelManager;
        /// <summary>
        /// Identifiers created in IntegrateSourceData and released in Dispose; the UI identifier
        /// stays null when integration stops early because n-up is missing.
        /// </summary>
        FeatureIdentifierClr _bookletFeature;
        FeatureIdentifierClr _nUpFeature;
        FeatureIdentifierClr _uiFeature;
        /// <summary>
        /// Null when the platform has no booklet feature. Every use is guarded, and in that case
        /// the UI feature offers only the six n-up choices.
        /// </summary>
        IOptionFeatureManager _bookletFeatureManager;
        IOptionFeatureManager _nUpFeatureManager;
        IOptionFeatureManager _uiFeatureManager;
        /// <summary>
        /// Looked up only when a booklet manager exists; its current value and its rotated-duplex
        /// option feed the booklet restriction in UpdateUiState.
        /// </summary>
        IOptionFeatureManager _duplexFeatureManager;
        /// <summary>
        /// Kept only when the finishing feature is supported, otherwise reset to null so fold
        /// finishing is neither read nor cleared.
        /// </summary>
        IOptionFeatureManager _bookletFinishingFeatureManager;
        /// <summary>
        /// Kept for the finishing display lookup in UpdateDisplayString.
        /// </summary>
        IFeatureManagerProvider _featureManagerProvider;

        /// <summary>
        /// Set during integration when the booklet feature is supported; reported by
        /// IsBookletLayoutSupport.
        /// </summary>
        bool _bSupportBookletLayout = false;
        /// <summary>
        /// Set only when booklet finishing is supported as well; reported by
        /// IsBookletFinishingSupport.
        /// </summary>
        bool _bSupportBookletFinishing = false;
        /// <summary>
        /// Re-entrancy guard shared by both sync directions. Writing the UI feature raises its
        /// change event, and writing core features raises theirs, so without it each write would
        /// bounce back into the other handler.
        /// </summary>
        bool _syncInProgress = false;
        /// <summary>
        /// UI value that stands for booklet output: BOOKLET_LAYOUT by default, switched to
        /// BOOKLET_1UP during integration when booklet finishing is supported.
        /// </summary>
        ValueEnum _bookletValue = ValueEnum.BOOKLET_LAYOUT;

        /// <summary>
        /// Only stores dependencies; feature managers stay null until IntegrateSourceData runs, so
        /// the other public methods must not be called before it.
        /// </summary>
        public BookletNupHandlerBase(IUIServices uiServices, IDataModelManager dataModelManager) 
        {
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;
        }

        /// <summary>
        /// Rebuilds the whole list of restricted UI choices and hands it to the UI feature as
        /// value-state overrides. It runs at the end of integration and whenever duplex changes or
        /// the booklet or finishing feature changes restriction.
        /// </summary>
        public void UpdateUiState()
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_EXECUTION_CONTEXT_UI_STATE_UPDATE))
            {
                List<OptionWithStateCS> optionWithStates = new List<OptionWithStateCS>();
                
                // Each n-up UI choice copies the restriction of its core n-up value; for example,
                // a restricted NUP_6 marks BOOKLET_6UP restricted.
                optionWithStates.Add(new OptionWithStateCS(ValueEnum.BOOKLET_2UP_RIGHTTOLEFT, 
                    _nUpFeatureManager.GetOptionWithStateForValue(NUpFeatureManager.Values.NUP_2).IsRestricted));

                optionWithStates.Add(new OptionWithStateCS(ValueEnum.BOOKLET_2UP_LEFTTORIGHT, 
                    _nUpFeatureManager.GetOptionWithStateForValue(NUpFeatureManager.Values.NUP_212).IsRestricted));

                optionWithStates.Add(new OptionWithStateCS(ValueEnum.BOOKLET_4UP, 
                    _nUpFeatureManager.GetOptionWithStateForValue(NUpFeatureManager.Values.NUP_4).IsRestricted));

                optionWithStates.Add(new OptionWithStateCS(ValueEnum.BOOKLET_6UP, 
                    _nUpFeatureManager.GetOptionWithStateForValue(NUpFeatureManager.Values.NUP_6).IsRestricted));

                optionWithStates.Add(new OptionWithStateCS(ValueEnum.BOOKLET_8UP, 
                    _nUpFeatureManager.GetOptionWithStateForValue(NUpFeatureManager.Values.NUP_8).IsRestricted));

                optionWithStates.Add(new OptionWithStateCS(ValueEnum.BOOKLET_9UP, 
                    _nUpFeatureManager.GetOptionWithStateForValue(NUpFeatureManager.Values.NUP_9).IsRestricted));


                // The booklet choice is only described when a booklet feature exists; otherwise it
                // gets no override.
                if (_bookletFeatureManager != null)
                {
                                   
                    // If the UI feature already carries an info message for the booklet choice,
                    // that entry is re-added with its restriction and both messages, so a rebuild
                    // does not drop them.
                    OptionWithStateCS optionWithState = _uiFeatureManager.GetOptionWithStateForValue(_bookletValue);
                    if ((optionWithState != null) && (optionWithState.InfoBtnMsg.Length > 0))
                    {
                        optionWithStates.Add(new OptionWithStateCS(_bookletValue,
                            optionWithState.IsRestricted, optionWithState.InfoBtnMsg, optionWithState.CbrBtnMsg));
                    }
                    else
                    {

                        // Otherwise the restriction comes from the BOOKLET_YES option; if that
                        // option is absent, the booklet choice gets no override.
                        List<OptionWithStateCS> bookletOptions = _bookletFeatureManager.GetOptionsWithState();
                        foreach (OptionWithStateCS option in bookletOptions)
                        {
                            if (option.Value == ValueEnum.BOOKLET_YES)
                            {
                                //Restricted if booklet itself is restricted, or if duplex is on and its rotated duplex option is restricted.
                                bool isRestricted = false;
                                if (option.IsRestricted)
                                {
                                    isRestricted = true;
                                }
                                else if (_duplexFeatureManager != null && _duplexFeatureManager.GetCurrentValue() == ValueEnum.DUPLEX_ON)
                                {
                                    // Example: booklet unrestricted, duplex DUPLEX_ON and
                                    // DUPLEX_NORMAL_WITH_ROTATION restricted gives a restricted
                                    // booklet choice. With duplex off or no duplex manager, it
                                    // stays unrestricted.
                                    List<OptionWithStateCS> duplexEnabledOptions = _duplexFeatureManager.GetOptionsWithState();
                                    foreach (OptionWithStateCS duplexOption in duplexEnabledOptions)
                                    {
                                        if (duplexOption.Value == ValueEnum.DUPLEX_NORMAL_WITH_ROTATION)
                                        {
                                            isRestricted = duplexOption.IsRestricted;
                                            break;
                                        }
                                    }
                                }
                                optionWithStates.Add(new OptionWithStateCS(_bookletValue, isRestricted));
                                break;
                            }
                        }
                    }
                }

                // Applied once, after every entry is built.
                _uiFeatureManager.SetValueStateOverrides(optionWithStates);
            }
        }

        /// <summary>
        /// Also attached to the booklet finishing feature, so switching finishing to a fold value
        /// recomputes the UI value as the booklet choice.
        /// </summary>
        void BookletFeature_CurrentValueChanged(object sender, EventArgs e)
        {
                SyncUiFeatureToCoreFeatures();
        }

        /// <summary>
        /// A core n-up change maps the new n-up value back to a UI choice.
        /// </summary>
        void NUpFeature_CurrentValueChanged(object sender, EventArgs e)
        {
                SyncUiFeatureToCoreFeatures();
        }

        /// <summary>
        /// Shared by the booklet and finishing features; only restrictions are rebuilt and the
        /// current UI value is untouched.
        /// </summary>
        void BookletFeature_RestrictedStateChanged(object sender, EventArgs e)
        {
                UpdateUiState();
        }
    
        /// <summary>
        /// Pushes the value derived from the core features into the UI feature. It returns at once
        /// while a sync is running, which is how core changes made by UIFeature_CurrentValueChanged
        /// are ignored instead of overwriting the user's choice.
        /// </summary>
        public void SyncUiFeatureToCoreFeatures()
        {
            if (_syncInProgress)
                return;

            _syncInProgress = true;
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_EXECUTION_CONTEXT_UI_SERVICES))
            {
                // Setting the UI value raises UIFeature_CurrentValueChanged, which returns early
                // because the flag is still set.
                _uiFeatureManager.SetCurrentValue(GetUiFeatureValueFromCoreFeatures());
            }
            _syncInProgress = false;
        }

        /// <summary>
        /// Translates the user's UI choice into booklet, finishing and n-up settings. The flag is
        /// set before the core writes so their change events do not re-derive the UI value partway
        /// through the update.
        /// </summary>
        void UIFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            if (_syncInProgress)
                return;

            _syncInProgress = true;
            ValueEnum uiValue = _uiFeatureManager.GetCurrentValue();
            // The execution context labels the change as the chosen value's display string
            // followed by the UI feature's display string, using the "{0} for {1}" format.
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_EXECUTION_CONTEXT_USER_SELECTION, "{0} for {1}", ValueIdClr.GetDisplayStringFromValueEnum(uiValue), _uiFeatureManager == null ? "" : _uiFeatureManager.GetFeature().DisplayString))
            {
                // The core writes happen between BeginMassSet and EndMassSet so they are applied
                // as one batch.
                _dataModelManager.GetTransactionServices().BeginMassSet();
                // Values not listed in this switch change no core feature.
                switch (uiValue)
                {
                    // Each n-up choice turns booklet off and drops fold finishing before setting
                    // n-up. GetUiFeatureValueFromCoreFeatures would still report the booklet
                    // choice while either of them is on.
                    case ValueEnum.BOOKLET_2UP_RIGHTTOLEFT:
                        if (_bookletFeatureManager != null)
                        {
                            _bookletFeatureManager.SetCurrentValue(ValueEnum.BOOKLET_NO);
                        }
                        ClearBookletFinishingIfNecessary();
                        _nUpFeatureManager.SetCurrentValue(NUpFeatureManager.Values.NUP_2);
                        break;
                    case ValueEnum.BOOKLET_2UP_LEFTTORIGHT:
                        if (_bookletFeatureManager != null)
                        {
                            _bookletFeatureManager.SetCurrentValue(ValueEnum.BOOKLET_NO);
                        }
                        ClearBookletFinishingIfNecessary();
                        _nUpFeatureManager.SetCurrentValue(NUpFeatureManager.Values.NUP_212);
                        break;
                    case ValueEnum.BOOKLET_4UP:
                        if (_bookletFeatureManager != null)
                        {
                            _bookletFeatureManager.SetCurrentValue(ValueEnum.BOOKLET_NO);
                        }
                        ClearBookletFinishingIfNecessary();
                        _nUpFeatureManager.SetCurrentValue(NUpFeatureManager.Values.NUP_4);
                        break;
                    case ValueEnum.BOOKLET_6UP:
                        if (_bookletFeatureManager != null)
                        {
                            _bookletFeatureManager.SetCurrentValue(ValueEnum.BOOKLET_NO);
                        }
                        ClearBookletFinishingIfNecessary();
                        _nUpFeatureManager.SetCurrentValue(NUpFeatureManager.Values.NUP_6);
                        break;
                    case ValueEnum.BOOKLET_8UP:
                        if (_bookletFeatureManager != null)
                        {
                            _bookletFeatureManager.SetCurrentValue(ValueEnum.BOOKLET_NO);
                        }
                        ClearBookletFinishingIfNecessary();
                        _nUpFeatureManager.SetCurrentValue(NUpFeatureManager.Values.NUP_8);
                        break;
                    case ValueEnum.BOOKLET_9UP:
                        if (_bookletFeatureManager != null)
                        {
                            _bookletFeatureManager.SetCurrentValue(ValueEnum.BOOKLET_NO);
                        }
                        ClearBookletFinishingIfNecessary();
                        _nUpFeatureManager.SetCurrentValue(NUpFeatureManager.Values.NUP_9);
                        break;
                    // Booklet output means booklet on with 2-up pages; finishing is left as it is.
                    case ValueEnum.BOOKLET_LAYOUT:
                        if (_bookletFeatureManager != null)
                        {
                            _bookletFeatureManager.SetCurrentValue(ValueEnum.BOOKLET_YES);
                        }
                        _nUpFeatureManager.SetCurrentValue(NUpFeatureManager.Values.NUP_2);
                        break;
                    // BOOKLET_1UP, the booklet choice used when finishing is supported, only sets
                    // n-up to 2; booklet and finishing values are not written here.
                    case ValueEnum.BOOKLET_1UP:
                        _nUpFeatureManager.SetCurrentValue(NUpFeatureManager.Values.NUP_2);
                        break;
                }
                _dataModelManager.GetTransactionServices().EndMassSet();
            }
            _syncInProgress = false;
        }

        /// <summary>
        /// Derives the UI value from core state. Booklet on, or fold or staple-and-fold finishing,
        /// gives _bookletValue; otherwise, outside fax mode, the n-up value is mapped; in fax mode
        /// with booklet off the result stays BOOKLET_2UP_RIGHTTOLEFT. Example: BOOKLET_NO, no
        /// finishing manager, NORMAL mode and NUP_4 give BOOKLET_4UP.
        /// </summary>
        ValueEnum GetUiFeatureValueFromCoreFeatures()
        {
            //Default value
            ValueEnum value = ValueEnum.BOOKLET_2UP_RIGHTTOLEFT;
            // Defaults used when the booklet or finishing manager is null, so those features count
            // as off.
            ValueEnum bookletValue = ValueEnum.BOOKLET_NO;
            ValueEnum bookletFinishingValue = ValueEnum.BOOKLET_NOT_SUPPORTED;

            if (_bookletFeatureManager != null)
            {
                bookletValue = _bookletFeatureManager.GetCurrentValue();
            }

            if (_bookletFinishingFeatureManager != null)
            {
                bookletFinishingValue = _bookletFinishingFeatureManager.GetCurrentValue();
            }
            UIMode currentUIMode = UIMode.NORMAL;

            // Without application services the mode is taken as NORMAL.
            if (_uiServices != null && _uiServices.GetApplicationServices() != null)
            {
                currentUIMode = _uiServices.GetApplicationServices().GetUIMode();

            }
            
            if (bookletValue == ValueEnum.BOOKLET_YES
                || bookletFinishingValue == ValueEnum.BOOKLET_FOLD
                || bookletFinishingValue == ValueEnum.BOOKLET_STAPLE_AND_FOLD)
            {
                value = _bookletValue;
            }
            //Outside fax mode the value follows the n-up setting.
            else if (currentUIMode != UIMode.FAX) 
            {
                ValueEnum nUpValue = _nUpFeatureManager.GetCurrentValue();
                value = ConvertNUpValueToUIValue(nUpValue);
            }
            return value;
        }

        /// <summary>
        /// Maps core n-up values to UI choices; NUP_2 and any value not listed here map to
        /// BOOKLET_2UP_RIGHTTOLEFT.
        /// </summary>
        ValueEnum ConvertNUpValueToUIValue(ValueEnum nUpValue)
        {
                switch (nUpValue)
                {
                    case (NUpFeatureManager.Values.NUP_212):
                        return ValueEnum.BOOKLET_2UP_LEFTTORIGHT;
                    case (NUpFeatureManager.Values.NUP_4):
                        return ValueEnum.BOOKLET_4UP;
                    case (NUpFeatureManager.Values.NUP_6):
                        return ValueEnum.BOOKLET_6UP;
                    case (NUpFeatureManager.Values.NUP_8):
                        return ValueEnum.BOOKLET_8UP;
                    case (NUpFeatureManager.Values.NUP_9):
                        return ValueEnum.BOOKLET_9UP;
                    default:
                        return ValueEnum.BOOKLET_2UP_RIGHTTOLEFT;
                }

        }

        /// <summary>
        /// Duplex only affects the booklet restriction, so only the restrictions are rebuilt.
        /// </summary>
        void DuplexCurrentValueChanged(object sender, EventArgs e)
        {
            UpdateUiState();
        }
        /// <summary>
        /// Resets fold or staple-and-fold finishing to BOOKLET_WITHOUT_MAKING; other finishing
        /// values and a null manager are left alone.
        /// </summary>
        void ClearBookletFinishingIfNecessary()
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_EXECUTION_CONTEXT_UI_SERVICES))
            {
                if (_bookletFinishingFeatureManager != null)
                {
                    if (_bookletFinishingFeatureManager.GetCurrentValue() == ValueEnum.BOOKLET_FOLD 
                        || _bookletFinishingFeatureManager.GetCurrentValue() == ValueEnum.BOOKLET_STAPLE_AND_FOLD)
                    {
                        _bookletFinishingFeatureManager.SetCurrentValue(ValueEnum.BOOKLET_WITHOUT_MAKING);
                    }
                }
            }
        }

        /// <summary>
        /// Added this for Booklet Layout Dependencies
        /// </summary>
        public bool IsBookletLayoutSupport()
        {
           return _bSupportBookletLayout;
        }

        /// <summary>
        /// Added this for Booklet Finishing Dependencies
        /// </summary>
        public bool IsBookletFinishingSupport()
        {
            return _bSupportBookletFinishing;
        }
    

        /// <summary>
        /// Looks up the core features, registers the UI feature and wires events. It returns false,
        /// without registering anything, when there is no n-up feature, and must run before any
        /// other member that reads the managers.
        /// </summary>
        public virtual bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            _featureManagerProvider = featureManagerProvider;
            _bookletFeature = new FeatureIdentifierClr(FeatureEnum.FEAT_BOOKLET);
            _bookletFeatureManager = featureManagerProvider.GetOptionFeatureManager(_bookletFeature);
            // Duplex only matters for the booklet restriction, so it is fetched only when a
            // booklet manager exists.
            if (_bookletFeatureManager != null)
            {
                FeatureIdentifierClr duplexFeature = new FeatureIdentifierClr(FeatureEnum.FEAT_DUPLEX);
                _duplexFeatureManager = featureManagerProvider.GetOptionFeatureManager(duplexFeature);
            }
            _nUpFeature = new FeatureIdentifierClr(FeatureEnum.FEAT_NUP);
            _nUpFeatureManager = featureManagerProvider.GetOptionFeatureManager(_nUpFeature);
            if (_nUpFeatureManager == null)
            {
                return false;
            }
            // The six n-up choices are always offered; the booklet choice is appended only when
            // booklet is supported.
            List<ValueEnum> supportedValues = new List<ValueEnum>();
            supportedValues.Add(ValueEnum.BOOKLET_2UP_RIGHTTOLEFT);
            supportedValues.Add(ValueEnum.BOOKLET_2UP_LEFTTORIGHT);
            supportedValues.Add(ValueEnum.BOOKLET_4UP);
            supportedValues.Add(ValueEnum.BOOKLET_6UP);
            supportedValues.Add(ValueEnum.BOOKLET_8UP);
            supportedValues.Add(ValueEnum.BOOKLET_9UP);

            if (_bookletFeatureManager != null && _bookletFeatureManager.IsSupported())
            {
                _bSupportBookletLayout = true;

                _bookletFinishingFeatureManager = _featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_BOOKLET_FINISHING_TYPE));
                if ((_bookletFinishingFeatureManager != null) && (_bookletFinishingFeatureManager.IsSupported()))
                {
                    // With supported finishing the booklet choice becomes BOOKLET_1UP; otherwise
                    // BOOKLET_LAYOUT is kept and the finishing manager is dropped.
                    _bookletValue = ValueEnum.BOOKLET_1UP;
                    supportedValues.Add(_bookletValue);
                    _bSupportBookletFinishing = true;
                }
                else
                {
                    _bookletFinishingFeatureManager = null;
                    supportedValues.Add(_bookletValue);
                }


                if (_duplexFeatureManager != null)
                {
                    _duplexFeatureManager.CurrentValueChanged += DuplexCurrentValueChanged;
                }
            }
            // The initial value is read from the full core state, while the default comes from the
            // n-up default alone, so the default is never the booklet choice.
            ValueEnum initialUiFeatureValue = GetUiFeatureValueFromCoreFeatures();
            ValueEnum defaultUiFeatureValue = ConvertNUpValueToUIValue(_nUpFeatureManager.GetDefaultValue());
            _uiFeature = new FeatureIdentifierClr(FeatureEnum.FEAT_UI_BOOKLET_TYPE);
            sourceDataIntegrator.AddOptionFeatureAsSupported(_uiFeature, supportedValues, defaultUiFeatureValue, initialUiFeatureValue, false, true);

            // The UI manager exists only after the feature is registered. UpdateUiState and the
            // change handlers write to it, so they are wired and run after this point.
            _uiFeatureManager = featureManagerProvider.GetOptionFeatureManager(_uiFeature);

            if (_bookletFeatureManager != null)
            {
                _bookletFeatureManager.CurrentValueChanged += BookletFeature_CurrentValueChanged;
                _bookletFeatureManager.RestrictedStateChanged += BookletFeature_RestrictedStateChanged;
            }

            if (_bookletFinishingFeatureManager != null)
            {
                _bookletFinishingFeatureManager.CurrentValueChanged += BookletFeature_CurrentValueChanged;
                _bookletFinishingFeatureManager.RestrictedStateChanged += BookletFeature_RestrictedStateChanged;
            }

            _nUpFeatureManager.CurrentValueChanged += NUpFeature_CurrentValueChanged;
            _uiFeatureManager.CurrentValueChanged += UIFeature_CurrentValueChanged;
            // Makes this handler answer BOOKLET_FOLD display-string requests through
            // UpdateDisplayString.
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.BOOKLET_FOLD, this);

            UpdateUiState();

            return true;
        }

        /// <summary>
        /// Update string request object to reflect a different attribute display string
        /// </summary>
        /// <returns>
        /// Returns true: if the given string request is expected by the handler and display string is updated
        /// Returns false: if the given string request is not supported by the handler
        /// </returns>
        /// <summary>
        /// A request without a feature and value is answered as one for no particular value.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            return UpdateDisplayString(stringRequestManager, stringData, null, default(ValueEnum), DisplayContext.UNSPECIFIED);
        }

        /// <summary>
        /// Answers BOOKLET_FOLD requests. When the composite finishing-display/fold feature is
        /// supported and its current option is BOOKLET_FOLD_ENABLED, the four fold values get
        /// crease wording; every other case loads the request's base string. Returns true for any
        /// BOOKLET_FOLD request and false for others.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, FeatureIdentifierClr feature, ValueEnum value, DisplayContext context)
        {
            ObrefenDebug.Assert(stringData.Request == StringRequest.BOOKLET_FOLD, "unexpected StringRequest: " + stringData.Request.ToString(), "stringData.Request == StringRequest.BOOKLET_FOLD");
            if (stringData.Request == StringRequest.BOOKLET_FOLD)
            {
                ValueEnum booklet = ValueEnum.BOOKLET_WITHOUT_MAKING;
                // The feature reference is disposed when the using block ends, including on the
                // early returns inside it.
                using (OptionFeatureRefClr booklettype = _featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEAT_BOOKLET_FINISHING_DIV_DISP, FeatureEnum.FEAT_BOOKLET_FOLD)) as OptionFeatureRefClr)
                {
                    if (booklettype.IsSupported())
                    {
                        booklet = booklettype.GetCurrentOptionValue(booklet);
                        if (booklet == ValueEnum.BOOKLET_FOLD_ENABLED)
                        {
                            if (value == ValueEnum.BOOKLET_FOLD)
                            {
                                stringData.SetDisplayString(stringRequestManager.LoadString("IDS_BOOKLET_CREASE", true));
                                return true;
                            }
                            else if (value == ValueEnum.BOOKLET_STAPLE_AND_FOLD)
                            {
                                stringData.SetDisplayString(stringRequestManager.LoadString("IDS_BOOKLET_CREASE_AND_STAPLE", true));
                                return true;
                            }
                            else if (value == ValueEnum.CREASED_BOOKLET)
                            {
                                stringData.SetDisplayString(stringRequestManager.LoadString("IDS_CREASED_BOOKLET", true));
                                return true;
                            }
                            else if (value == ValueEnum.CREASED_AND_STAPLED_BOOKLET)
                            {
                                stringData.SetDisplayString(stringRequestManager.LoadString("IDS_CREASED_AND_STAPLED_BOOKLET", true));
                                return true;
                            }
                        }
                    }
                }
                stringData.SetDisplayString(stringRequestManager.LoadString(stringData.BaseString, true));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Release resource
        /// </summary>
        public void Dispose()
        {
            // Releases the identifiers created in IntegrateSourceData. The null checks cover
            // Dispose before integration and after the early return for a missing n-up feature,
            // where _uiFeature stays null.
            if (_bookletFeature != null)
            {
                _bookletFeature.Dispose();
            }

            if (_nUpFeature != null)
            {
                _nUpFeature.Dispose();
            }

            if (_uiFeature != null)
            {
                _uiFeature.Dispose();
            }
        }
    } 
}
