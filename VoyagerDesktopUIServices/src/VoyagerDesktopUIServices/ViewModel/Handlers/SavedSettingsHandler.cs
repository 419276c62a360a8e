/*
 * Connects the saved-settings store to the desktop dialogs for saving, editing and managing saved
 * settings and for the one-touch preset prompt. The constructor registers this instance as the
 * listener for each of those dialog ids, and the dialog manager then calls back into
 * UserClickedOk, ProcessDialogCancelBeforeRollingBackTransaction and DialogIsClosing. Saving as
 * new checks for a duplicate name and asks the user before overwriting. It may then open the
 * one-touch preset dialog, whose OK or cancel comes back through DialogIsClosing into
 * _oneTouchPresetDialogResult. Next it stores only the features of the feature sets that suit the
 * current mode. After each store change the cached print and fax item lists are set to null and
 * the saved-settings listeners are notified, and a switch to scan mode does the same.
 */
using CoreInterop;
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using static ObbeNo.DataModelIdsClr;
using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using Obrefen.Printers.Extensions.Common.View.Utility;
using System.Windows;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{

    /// <summary>
    /// This class provides to coordinate services between save settings backend data and
    /// ui logics of the Voyager Desktop platform.
    /// <p>
    /// This class also provides services (APIs) for Voyager logics to access save settings data.
    /// </summary>
    public class SavedSettingsHandler : SavedSettingsHandlerBase, IVDDialogListener
    {
        /// <summary>
        /// Manager for the current UI mode option; when the provider returns null, no mode-change
        /// handler is attached and OnModeChanged never runs.
        /// </summary>
        private IOptionFeatureManager _uiModeFeatureManager;
        /// <summary>
        /// Holds the isOk value of the last one-touch preset dialog, written by DialogIsClosing and
        /// read by UserClickedOk right after it opens that dialog; it is false until that dialog
        /// first closes.
        /// </summary>
        private bool _oneTouchPresetDialogResult;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="uiServices"> A instance of IUIServices</param>
        /// <param name="dataModelManager"> A instance of IDataModelManager</param>
        public SavedSettingsHandler(IUIServices uiServices, IDataModelManager dataModelManager, IPrinterPropertyBag userProperties)
            : base(uiServices, dataModelManager, userProperties)
        {
            // Print and fax versions of the save-as and edit dialogs are registered as separate
            // ids, and every handler method below compares against both.
            _uiServices.GetDialogManager().AddDialogListener(DialogManager.SS_SAVE_AS_DIALOG_ID, this);
            _uiServices.GetDialogManager().AddDialogListener(DialogManager.FAX_SS_SAVE_AS_DIALOG_ID, this);
            _uiServices.GetDialogManager().AddDialogListener(DialogManager.MANAGE_SAVED_SETTINGS_DIALOG_ID, this);
            _uiServices.GetDialogManager().AddDialogListener(DialogManager.EDIT_SAVED_SETTING_DIALOG_ID, this);
            _uiServices.GetDialogManager().AddDialogListener(DialogManager.FAX_EDIT_SAVED_SETTINGS_DIALOG_ID, this);
            _uiServices.GetDialogManager().AddDialogListener(DialogManager.ONE_TOUCH_PRESET_DIALOG_ID, this);

            // The mode feature is looked up by its bare feature id, with no save-as context,
            // unlike the name and one-touch features read later.
            _uiModeFeatureManager = dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(
                new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_CURRENT_MODE));

            if (_uiModeFeatureManager != null)
            {
                // The handler is attached only when the manager exists; there is no matching
                // unsubscribe in this class.
                _uiModeFeatureManager.CurrentValueChanged += OnModeChanged;
            }
        }

        /// <summary>
        /// Returns whether a dialog is opening
        /// </summary>
        public bool DialogIsOpening(string dialogId)
        {
            // Gives the same answer, true, for every dialog id, so no registered dialog is blocked
            // from opening here.
            return true;
        }

        /// <summary>
        /// Adjust dialog data of given dialog prior to the dialog's opening
        /// </summary>
        public void AdjustDialogDataPriorToOpening(string dialogId, DialogData data)
        {
            //do nothing
        }

        /// <summary>
        /// It returns whether the "OK" button for the given dialog should take
        /// alternative action, as well as the dialog's regular actions
        /// </summary>
        public bool UserClickedOk(string dialogId)
        {
            // The execution context wraps the whole method and is disposed on every exit,
            // including the early false returns after the duplicate prompt.
            using (var voyExeCtx = new ObrefenExecutionContext(ExecutionContextEnum.EXEC_CONTEXT_SAVED_SETTINGS_HANDLER)) //KW suppression 2140540
            {
                if (dialogId == DialogManager.SS_SAVE_AS_DIALOG_ID || dialogId == DialogManager.FAX_SS_SAVE_AS_DIALOG_ID)
                {
                    // Receives, through the ref argument, the index of the stored item that
                    // already has the entered name; the index is used later to delete that older
                    // item once the new one is saved.
                    uint iSettingItemIndex = 0;
                    var fidCurrentSavedSettingName = new FeatureIdentifierClr(_currentSaveAsContext, new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_CURRENT_USER_SPECIFIED_SETTING_NAME));
                    //get input current name from name feature
                    string inputName = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(fidCurrentSavedSettingName).GetCurrentValue();
                    
                    // The name is read from the save-as context, so it is the text the user typed
                    // in the open dialog.
                    bool bIsDuplicateName = IsDuplicateSavedSettingName(inputName, null, ref iSettingItemIndex);
                    if (bIsDuplicateName)
                    {
                        string tips = string.Format(TextResources.TextResources.IDS_DUPLICATE_PRESET_PROMPT, inputName);
                        // Answering No returns false before anything is written; answering Yes
                        // goes on and saves the new entry, then deletes the older entry with the
                        // same name.
                        if (MessageBox.Show(tips, TextResources.TextResources.IDS_DUPLICATE_PRESET, MessageBoxButton.YesNo) == MessageBoxResult.No) //KW suppression 2160329
                        {
                            return false;
                        }
                    }

                    // This first transaction only settles the one-touch flag and is closed before
                    // the store is written in the second transaction.
                    using (var saveAsTransaction = _uiServices.GetOpenTransactionRefClr())
                    {
                        FeatureIdentifierClr fidSetAsOneTouchPreset = new FeatureIdentifierClr(_currentSaveAsContext, new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_NWSP_SAVE_SETTING_AS_ONE_TOUCH_PRESET));
                        IOptionFeatureManager setAsOneTouchPresetFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(fidSetAsOneTouchPreset);
                        // The prompt opens only when the feature is supported and still false; if
                        // the user already chose true, the value is left as it is and no prompt
                        // appears.
                        if (setAsOneTouchPresetFeatureManager.IsSupported() && setAsOneTouchPresetFeatureManager.GetCurrentValue() == ValueEnum.VALUE_ENUM_RSS_FALSE)
                        {
                            {
                                // OPEN_CONDITIONAL_DIALOG is used here, while the save-as and edit
                                // requests below use OPEN_DIALOG.
                                var cpData = new ActionData();
                                cpData.Request = ActionRequest.OPEN_CONDITIONAL_DIALOG;
                                cpData.Dialog = DialogManager.ONE_TOUCH_PRESET_DIALOG_ID;

                                bool isFaxModeExecuting = _modeFeature != null && _modeFeature.GetCurrentValue() == ValueEnum.VALUE_ENUM_MODE_FAX;
                                if (isFaxModeExecuting)
                                {
                                    cpData.Dialog = DialogManager.ONE_TOUCH_PRESET_DIALOG_ID;
                                }

                                // The flag becomes true only when TakeAction succeeds and the
                                // dialog closed with OK; a failed action or a cancel writes false.
                                var result = _uiServices.GetActionCenter().TakeAction(cpData);
                                if (result && _oneTouchPresetDialogResult)
                                {
                                    setAsOneTouchPresetFeatureManager.SetCurrentValue(ValueEnum.VALUE_ENUM_RSS_TRUE);
                                }
                                else
                                {
                                    setAsOneTouchPresetFeatureManager.SetCurrentValue(ValueEnum.VALUE_ENUM_RSS_FALSE);
                                }
                            }
                        }

                        saveAsTransaction.Close(true);
                    }

                    using (var transaction = _uiServices.GetOpenTransactionRefClr())
                    {
                        // The names of all participating feature sets go into the save-as context,
                        // even those that the mode filter below leaves out.
                        List<string> featureSetNames = ConvertParticipatingFeatureSetsToListOfStrings();
                        FeatureIdentifierClr fidParticipatingFeatureSets = new FeatureIdentifierClr(_currentSaveAsContext, 
                        new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_SAVED_SETTING_PARTICIPATING_FEATURE_SETS));
                        _uiServices.GetFeatureManagerProvider().GetListOfStringsFeatureManager(fidParticipatingFeatureSets).SetCurrentValue(featureSetNames);
                       
                        // Build the list of feature sets supported in the current mode
                        List<FeatureSetEnum> featureSetsForCurrentMode = GetFeatureSetsForCurrentMode();
                        // Keeps the order of _participatingFeatureSets and drops sets that do not
                        // belong to the current mode; for example participating {A, B, C} and mode
                        // sets {B, C, D} give {B, C}.
                        List<FeatureSetEnum> listOfFeatureSetsUsedBySavedSetting = new List<FeatureSetEnum>();
                        foreach (FeatureSetEnum fset in _participatingFeatureSets)
                        {
                            if (featureSetsForCurrentMode.Contains(fset))
                                listOfFeatureSetsUsedBySavedSetting.Add(fset);
                        }

                        // Each kept set adds its whole SavedSettingsFeatureList, and an identifier
                        // shared by two sets is added twice.
                        List<FeatureIdentifierClr> listOfSavedSettingsFeatureIdentifiers = new List<FeatureIdentifierClr>();
                        foreach (FeatureSetEnum fset in listOfFeatureSetsUsedBySavedSetting)
                        {
                            FeatureSetItem featureSet = _uiServices.GetFeatureSetDictionary().GetFeatureSetItem(fset);
                            listOfSavedSettingsFeatureIdentifiers.AddRange(featureSet.SavedSettingsFeatureList);
                        }

                        // The store gets only the identifiers gathered above, so features of sets
                        // outside the current mode are not saved in this entry.
                        _dataModelManager.GetSavedSettingsServicesClr().SaveSavedSettingsInStore(_currentSaveAsContext, listOfSavedSettingsFeatureIdentifiers);

                        // For a duplicate, the old entry is removed by the index found earlier and
                        // the change is committed, while the name is already in the order and
                        // accelerator lists. A new name is appended to both lists instead.
                        if (bIsDuplicateName)
                        {
                            _dataModelManager.GetSavedSettingsServicesClr().DeleteSavedSettingsInStore(new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_CURRENT_SAVED_SETTING_ITEM_INDEX, iSettingItemIndex));
                            _dataModelManager.GetSavedSettingsServicesClr().CommitSavedSettingsChanges();
                        }
                        else
                        {
                            GetSavedSettingsOrderUtility().AddItem(inputName);
                            GetNameAcceleratorUtility().AddName(NameAcceleratorUtility.AcceleratorType.SAVED_SETTINGS_NAME, inputName);
                        }

                        // Both cached lists are cleared before listeners are notified, the same
                        // order this class follows after every store change.
                        _printSavedSettingsItems = null;
                        _faxSavedSettingsItems = null;
                        NotifySavedSettingsChangedListeners();

                        //Telemetry
                        if (TelemetryUtility.IsTelemetryAllowedAtAll &&
                            _uiServices.GetALHandler().ALHandlerMode)
                        {
                            // Telemetry is sent only when it is allowed and the AL handler is in
                            // AL mode, and the product model is added only when it is not empty.
                            Dictionary<string, string> dictSave = new Dictionary<string, string>() { { "ScreenNameId", TelemetryScreenNameId.SAVE_THESE_SETTINGS },
                                                                                                { "UserActionId", TelemetryUserActionId.AL_SAVE_AS_NEW_PRESET } };

                            if (!string.IsNullOrEmpty(StoreAppCommonLibGlobals._productModelName))
                            {
                                dictSave.Add("ProductModel", StoreAppCommonLibGlobals._productModelName);
                            }

                            TelemetryUtility telemetryUtility = new TelemetryUtility();
                            telemetryUtility.TrackEventIfAllowed("Pageview", dictSave, null, TelemetryUtility.IsTelemetryAllowedAtAll);

                            // A second event is sent when the flag ended up true; the same
                            // dictionary is cleared and refilled, so this event carries the
                            // one-touch action id in place of the new-preset one.
                            FeatureIdentifierClr fidSetAsOneTouchPreset = new FeatureIdentifierClr(_currentSaveAsContext, new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_NWSP_SAVE_SETTING_AS_ONE_TOUCH_PRESET));
                            IOptionFeatureManager setAsOneTouchPresetFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(fidSetAsOneTouchPreset);
                            if (setAsOneTouchPresetFeatureManager.GetCurrentValue() == ValueEnum.VALUE_ENUM_RSS_TRUE)
                            {
                                dictSave.Clear();
                                dictSave.Add("ScreenNameId", TelemetryScreenNameId.SAVE_THESE_SETTINGS);
                                dictSave.Add("UserActionId", TelemetryUserActionId.AL_SAVE_AS_ONE_TOUCH);

                                if (!string.IsNullOrEmpty(StoreAppCommonLibGlobals._productModelName))
                                {
                                    dictSave.Add("ProductModel", StoreAppCommonLibGlobals._productModelName);
                                }

                                telemetryUtility = new TelemetryUtility();
                                telemetryUtility.TrackEventIfAllowed("Pageview", dictSave, null, TelemetryUtility.IsTelemetryAllowedAtAll);
                            }
                        }

                        // The transaction closes only after the store writes, the list updates,
                        // the notifications and the telemetry.
                        transaction.Close(true);
                    }
                }
                else if (dialogId == DialogManager.MANAGE_SAVED_SETTINGS_DIALOG_ID)
                {
                    // Update the saved settings store for possible ordering changes made
                    _dataModelManager.GetSavedSettingsServicesClr().CommitSavedSettingsChanges();
                    // OK on the manage dialog commits store and order changes together, then
                    // clears the _editedItem and _prevItem edit tracking for the next session.
                    GetSavedSettingsOrderUtility().Commit();
                    _editedItem.Clear();
                    _prevItem.Clear();
                }
                else if (dialogId == DialogManager.EDIT_SAVED_SETTING_DIALOG_ID || dialogId == DialogManager.FAX_EDIT_SAVED_SETTINGS_DIALOG_ID)
                {
                    // Reset here, on OK only; DoProcessEditRequest reads it after the edit dialog
                    // returns to decide whether to drop the original name from _prevItem.
                    _canceledit = false;
                    uint iSettingItemIndex = 0;
                    bool bIsDuplicateName = false;
                    var fidCurrentSavedSettingName = new FeatureIdentifierClr(_currentSaveAsContext, new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_CURRENT_USER_SPECIFIED_SETTING_NAME));
                    string inputName = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(fidCurrentSavedSettingName).GetCurrentValue();
                    // The duplicate check runs only when the name changed. With an initial name
                    // "A" and the input "A" there is no check, no prompt and bIsDuplicateName
                    // stays false.
                    if (inputName != _initialEditName)
                    {
                        bIsDuplicateName = IsDuplicateSavedSettingName(inputName, null, ref iSettingItemIndex);
                        if (bIsDuplicateName)
                        {
                            string tips = string.Format(TextResources.TextResources.IDS_DUPLICATE_PRESET_PROMPT, inputName);
                            if (MessageBox.Show(tips, TextResources.TextResources.IDS_DUPLICATE_PRESET, MessageBoxButton.YesNo) == MessageBoxResult.No) //KW suppression 2160329
                            {
                                return false;
                            }
                        }
                    }

                    using (var transaction = _uiServices.GetOpenTransactionRefClr())
                    {
                        // The store is updated first, then the order utility renames _currentItem
                        // to the input name and the new name is recorded as edited.
                        _dataModelManager.GetSavedSettingsServicesClr().UpdateSavedSettingsInStore(_currentSaveAsContext);                        

                        GetSavedSettingsOrderUtility().EditItem(_currentItem, inputName);
                        _editedItem.Add(inputName);

                        // On a duplicate, the entry deleted is ItemToDelete.Feature and not the
                        // index in iSettingItemIndex; both names are taken out of the tracking
                        // lists before the delete is committed.
                        if (bIsDuplicateName)
                        {
                            _prevItem.Remove(_initialEditName);
                            _editedItem.Remove(inputName);
                            _dataModelManager.GetSavedSettingsServicesClr().DeleteSavedSettingsInStore(ItemToDelete.Feature);
                            _dataModelManager.GetSavedSettingsServicesClr().CommitSavedSettingsChanges();
                            NotifySavedSettingsChangedListeners();
                        }
                        _printSavedSettingsItems = null;
                        _faxSavedSettingsItems = null;
                        NotifySavedSettingsChangedListeners();

                        transaction.Close(true);
                    }
                }
            }
            // Dialog ids with no branch above, and every save or edit path that completes, return
            // true.
            return true;
        }

        /// <summary>
        /// Process dialog cancellation before the transaction backing the dialog is
        /// rolled back.
        /// </summary>
        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
            // Cancel handling runs in the same execution context as the OK handling.
            using (var voyExeCtx = new ObrefenExecutionContext(ExecutionContextEnum.EXEC_CONTEXT_SAVED_SETTINGS_HANDLER)) //KW suppression 2135811
            {
                // Cancelling save-as undoes the pending add inside its own transaction and then
                // clears the caches; no listener is notified in this branch.
                if (dialogId == DialogManager.SS_SAVE_AS_DIALOG_ID || dialogId == DialogManager.FAX_SS_SAVE_AS_DIALOG_ID)
                {
                    using (var transaction = _uiServices.GetOpenTransactionRefClr())
                    {
                        _dataModelManager.GetSavedSettingsServicesClr().CancelSavedSettingAdd();
                        transaction.Close(true);
                    }

                    _printSavedSettingsItems = null;
                    _faxSavedSettingsItems = null;
                }
                else if (dialogId == DialogManager.MANAGE_SAVED_SETTINGS_DIALOG_ID) // if cancel in Manage dialog need to cancel all the edit in sub dialogs
                {
                    // _rollback is true only while the order utility rolls back and listeners are
                    // notified, then reset, so the edits made in sub-dialogs of the manage dialog
                    // are undone in that window.
                    _rollback = true;
                    _printSavedSettingsItems = null;
                    _faxSavedSettingsItems = null;
                    GetSavedSettingsOrderUtility().RollBack();
                    NotifySavedSettingsChangedListeners();
                    _rollback = false;
                    _editedItem.Clear();
                    _prevItem.Clear();
                }
            }
        }

        /// <summary>
        /// Handle the event when a dialog is closing
        /// </summary>
        /// <param name="dialogId"></param>
        /// <param name="isOk"></param>
        public void DialogIsClosing(string dialogId, bool isOk)
        {
            // For the save-as and edit dialogs the non-job context is left on both the context
            // tracker and the action center, whether the dialog closed with OK or cancel.
            if (dialogId == DialogManager.SS_SAVE_AS_DIALOG_ID || dialogId == DialogManager.FAX_SS_SAVE_AS_DIALOG_ID
                || dialogId == DialogManager.EDIT_SAVED_SETTING_DIALOG_ID || dialogId == DialogManager.FAX_EDIT_SAVED_SETTINGS_DIALOG_ID)
            {
                _uiServices.GetContextTracker().ExitNonJobContext();
                _uiServices.GetActionCenter().ExitNonJobContext();
            }
            else if (dialogId == DialogManager.MANAGE_SAVED_SETTINGS_DIALOG_ID)
            {
                // After a cancel, listeners are notified a second time, following the notify
                // already sent during the rollback.
                if (!isOk) // refresh list items when cancelling Manage dialog
                {
                    NotifySavedSettingsChangedListeners();
                }
            }
            else if (dialogId == DialogManager.ONE_TOUCH_PRESET_DIALOG_ID)
            {
                // This stored value is what UserClickedOk checks once TakeAction returns for the
                // one-touch preset dialog.
                _oneTouchPresetDialogResult = isOk;
            }
        }

        /// <summary>
        /// Determine which dialog to be displayed. The passed dialog Id
        /// may be a popup dialog, and when it is the case, the real
        /// dialog to be displayed may need to be determined.
        /// </summary>
        public string CalculateDialogToDisplay(string dialogId) //KW suppression 3307693
        {
            //do nothing. Return the passed in dialogId directly
            return dialogId;
        }

        /// <summary>
        /// Process the user's request on invoking "save job settings as"
        /// </summary>
        protected override void DoProcessSaveAsRequest(ValueEnum eMode = ValueEnum.VALUE_ENUM_MODE_PRINT)
        {
            // The whole request, preparing the save-as data and opening the dialog, runs inside
            // one transaction.
            using (var transaction = _uiServices.GetOpenTransactionRefClr())
            {
                // Calls the string overload with the default preset image file name before the
                // dialog is opened.
                DoProcessSaveAsRequest("Presets_24_Default.png");

                var data = new ActionData();
                data.Request = ActionRequest.OPEN_DIALOG;
                data.Dialog = DialogManager.SS_SAVE_AS_DIALOG_ID;

                // A null mode feature counts as not fax, so the print save-as dialog is opened.
                bool isFaxModeExecuting = _modeFeature != null && _modeFeature.GetCurrentValue() == ValueEnum.VALUE_ENUM_MODE_FAX;
                if (isFaxModeExecuting)
                {
                    data.Dialog = DialogManager.FAX_SS_SAVE_AS_DIALOG_ID;
                }

                _uiServices.GetActionCenter().TakeAction(data);

                transaction.Close(true);
            }
        }

        /// <summary>
        /// Converts the item's image for the desktop and lets the base class prepare the edit, then
        /// opens the print or fax edit dialog the same way the save-as request does.
        /// </summary>
        protected override void DoProcessEditRequest(SavedSettingsItem item)
        {
            using (var transaction = _uiServices.GetOpenTransactionRefClr())
            {
                item.ImageSource = SavedSettingsImageUtility.ConvertImage(item.ImageSource, SavedSettingsImageUtility.AppContext.DESKTOP);
                base.DoProcessEditRequest(item);

                var data = new ActionData();
                data.Request = ActionRequest.OPEN_DIALOG;
                data.Dialog = DialogManager.EDIT_SAVED_SETTING_DIALOG_ID;

                bool isFaxModeExecuting = _modeFeature != null && _modeFeature.GetCurrentValue() == ValueEnum.VALUE_ENUM_MODE_FAX;
                if (isFaxModeExecuting)
                {
                    data.Dialog = DialogManager.FAX_EDIT_SAVED_SETTINGS_DIALOG_ID;
                }

                _uiServices.GetActionCenter().TakeAction(data);
                
                // Runs after the edit dialog has returned; _canceledit is set to false only by
                // UserClickedOk in this class, so its value here depends on what happened while
                // the dialog was open.
                if (_canceledit)
                {
                    _prevItem.Remove(_initialEditName);
                }

                transaction.Close(true);
            }
        }

        private void OnModeChanged(object sender, EventArgs e)
        {
            // Only a switch to scan mode clears the caches and notifies listeners; a change to
            // print or fax does nothing here.
            if (_uiModeFeatureManager.GetCurrentValue() == ValueEnum.VALUE_ENUM_MODE_SCAN)
            {
                _printSavedSettingsItems = null;
                _faxSavedSettingsItems = null;
                NotifySavedSettingsChangedListeners();
            }
        }

    }

}
