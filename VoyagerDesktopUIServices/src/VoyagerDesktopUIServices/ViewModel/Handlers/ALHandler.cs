/*
 * Runs the adaptive-learning suggestion flow for a print job. The constructor starts a background
 * read of the persistent tracking file. SaveTheseSettings then compares the job's non-default
 * features against that data and decides whether to open the "save these settings" dialog. A job
 * counts as repeated when its feature set has been seen at least three times, and as complex when
 * it has six or more non-default features. The job-type feature records which case fired, so
 * UpdateDisplayString and telemetry can read it back. Dialog-listener and action-taker callbacks
 * store the user's answer (saved, declined or checks toggled) through the file utility, and the
 * "TrackUserData" user property carries the on/off state of both checks between calls.
 */
namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Microsoft.Samples.Printing.PrinterExtension.Types;

    using VoyagerDesktopUIServices.ViewModel.Interfaces;

    using Obrefen.Printers.Extensions.Common.Data;
    using Obrefen.Printers.Extensions.Common.Interfaces;
    using Obrefen.Printers.Extensions.Common.Model.Interfaces;
    using Obrefen.Printers.Extensions.Common.Utility;
    using Obrefen.Printers.Extensions.Common.ViewModel;
    using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;


    using static ObbeNo.DataModelIdsClr;

    public class ALHandler : IUIHandler, IVDDialogListener, IActionTaker, IStringRequestHandler
    {
        public static readonly string COMPLEX_DECLINED = "CDeclined";

        /// <summary>
        /// Tag that TakeAction attaches to a feature set when it moves that set into declined data.
        /// </summary>
        public static readonly string REPEATED_DECLINED = "RDeclined";

        /// <summary>
        /// When true, SaveTheseSettings returns before any lookup or dialog and only cancels a
        /// still-pending file read.
        /// </summary>
        private bool _bOneTouchMode;

        private IVDUIServices _uiServices;

        private ALChangedSettingsUtility _changedSettingsUtil;

        /// <summary>
        /// Map of feature id to value for settings that differ from their defaults.
        /// SaveTheseSettings and UserClickedOk refill it, and TakeAction later reuses it when the
        /// dialog is dismissed, so TakeAction depends on one of them having run first.
        /// </summary>
        private SortedDictionary<int, string> _nonDefaultedFeatureDict;

        private ALFileUtility _fileUtil = null;

        /// <summary>
        /// Background read of the persistent file. SaveTheseSettings either waits for it before
        /// querying _fileUtil or cancels it when the data will not be needed.
        /// </summary>
        private Task fileReadTask = null;

        /// <summary>
        /// Owns the token passed to Task.Run. Cancelling it only stops the read if the task has not
        /// started yet, because the lambda never receives the token.
        /// </summary>
        private CancellationTokenSource _tokenSource = null;

        private CancellationToken _token;

        private IPrinterPropertyBag _userProperties;

        private StringRequestManager _stringRequestManager;

        /// <summary>
        /// Occurrence count at or above which a feature set counts as repeated: 3 past occurrences
        /// open the dialog, while 2 do not.
        /// </summary>
        private const int REPEATED_JOB_THRESHOLD = 3;

        /// <summary>
        /// Minimum non-default feature count for a complex job: 6 changed features qualify, 5 do
        /// not.
        /// </summary>
        private const int COMPLEX_JOB_THRESHOLD = 6;

        /// <summary>
        /// Set by TakeAction when the save-as dialog is opened from the suggestion dialog, so that
        /// DialogIsClosing also closes the parent dialog.
        /// </summary>
        private bool _bALHandlerMode;

        private string _productModelName;
              

        /// <summary>
        /// The read starts here so it can overlap with UI work before SaveTheseSettings needs its
        /// result. The listener and string-handler registrations route the three named dialogs and
        /// AL_JOB_TYPE string requests back to this object.
        /// </summary>
        public ALHandler(IVDUIServices uiService, IPrinterPropertyBag userProperties)
        {
            this._uiServices = uiService;
            _userProperties = userProperties;
            _fileUtil = new ALFileUtility();

            _tokenSource = new CancellationTokenSource();
            _token = _tokenSource.Token;
            
            fileReadTask = Task.Run(() =>
                                        {				               
				           return _fileUtil.ReadPersistentFileAndRunRepeatedJobAlgorithm();
                                        }, 
                                        _token);
            _bOneTouchMode = false;
            // Telemetry snapshots start as "enabled", matching the default state of both checks
            // until DialogIsOpening overwrites them.
            _bOldRepeatedJobCheckDataValue = _bOldComplexJobCheckDataValue = true;
            _changedSettingsUtil = new ALChangedSettingsUtility(this._uiServices);
            this._uiServices.GetDialogManager().AddDialogListener("alsave-these-settings-dialog", this);
            this._uiServices.GetDialogManager().AddDialogListener("almanage-suggestions-dialog", this);
            this._uiServices.GetDialogManager().AddDialogListener("saved-settings-save-as-dialog", this);
            _stringRequestManager = _uiServices.GetStringRequestManager();
            _stringRequestManager.RegisterStringRequestHandler(StringRequest.AL_JOB_TYPE, this);
            // Cached for telemetry; when it is empty, every telemetry event omits the
            // "ProductModel" entry.
            _productModelName = _uiServices.GetDriverProperties().GetString("ProductModelName");
        }

        /// <summary>
        /// This function is to be called only for OneTouch jobs
        /// </summary>
        public void SetOneTouchMode(bool bOneTouchMode)
        {
            _bOneTouchMode = bOneTouchMode; // bOneTouchMode == true, if OneTouch job
        }

        #region Properties

        public bool ALHandlerMode
        {
            get { return _bALHandlerMode; }
            set { _bALHandlerMode = value; }
        }

        /// <summary>
        /// Returns true only when the adaptive-learning feature manager exists and holds
        /// ALVal_Enabled; a missing manager counts as disabled.
        /// </summary>
        public bool IsAlHandlerEnabled()
        {
            IOptionFeatureManager adaptiveLearningFeatureMngr = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(
                new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_ADAPTIVE_LEARNING));

            if (adaptiveLearningFeatureMngr != null && adaptiveLearningFeatureMngr.GetCurrentValue() == ValueEnum.ALVal_Enabled)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion Properties

        /// <summary>
        /// Steps, in order: read which checks are enabled, collect the non-default features, bail
        /// out or wait for the file read, skip sets already declined or saved, try the repeated
        /// check, then the complex check, and finally record the set as a tracked occurrence if no
        /// dialog opened.
        /// </summary>
        public void SaveTheseSettings()
        {
            // Set back-up values
            bool bComplexSettingEnabled = true;
            // Both checks default to enabled, and stay that way when the property is missing,
            // throws, or holds any other text such as "BOTH_SETTINGS_ENABLED".
            bool bRepeatedSettingEnabled = true;

            if (_userProperties != null)
            {
                string valueStr = null;
                try
                {
                    valueStr = _userProperties.GetString("TrackUserData");
                    if (!string.IsNullOrEmpty(valueStr) && valueStr.Equals("BOTH_SETTINGS_DISABLED"))
                    {
                        bComplexSettingEnabled = false;
                        bRepeatedSettingEnabled = false;
                    }
                    else if (!string.IsNullOrEmpty(valueStr) && valueStr.Equals("ONLY_COMPLEX_SETTINGS_ENABLED"))
                    {
                        bRepeatedSettingEnabled = false;
                    }
                    else if (!string.IsNullOrEmpty(valueStr) && valueStr.Equals("ONLY_REPEATED_SETTINGS_ENABLED"))
                    {
                        bComplexSettingEnabled = false;
                    }
                }
                catch (Exception)
                {
                }
                
            }

			_nonDefaultedFeatureDict = _changedSettingsUtil.GetNonDefaultedFeatureList();
            
			// With OneTouch mode or no changed settings there is nothing to suggest, so the read
			// result is not needed and a still-pending read is cancelled.
			if (_bOneTouchMode || // bOneTouchMode == true, if OneTouch job
				_nonDefaultedFeatureDict.Count <= 0)
            {
				if (fileReadTask.Status != TaskStatus.RanToCompletion && fileReadTask.Status != TaskStatus.Faulted && fileReadTask.Status != TaskStatus.Canceled)
                {
                    _tokenSource.Cancel();
                }
         
				return;
            }
			else
			{
				// Otherwise block until the read finishes, since every following _fileUtil query
				// relies on data it loads.
				if (fileReadTask.Status != TaskStatus.RanToCompletion && fileReadTask.Status != TaskStatus.Faulted && fileReadTask.Status != TaskStatus.Canceled)
				{
					fileReadTask.Wait();
				}								
			}

            bool bAlreadyDeclinedByUser = false;
            // The dictionary is passed by ref, so the Count test below reads whatever the utility
            // leaves in it.
            bAlreadyDeclinedByUser = _fileUtil.DoesGivenFeatureDictionaryExistsInDeclinedOrSavedData(ref _nonDefaultedFeatureDict);

            if (_nonDefaultedFeatureDict.Count < 1 || bAlreadyDeclinedByUser)
            {
                // In both cases (undefaulted count is zero or, the same feature dictionary is already declined by user)
                // simply write declined data if any changes made into the declined data list.
                // no need to call RunAlgorithm.. function
                if (_fileUtil.DoesPersistentTrackingDeclinedDataModifiedAfterRead())
                {
                    _fileUtil.WriteIntoPersistentFile();
                }
                return;
            }
            else
            {
                bool bShown = false;
                bool bTrackRepeatedJob = false;

                // The repeated check runs first; when it opens the dialog, bShown stays true and
                // the complex check is skipped.
                if (bRepeatedSettingEnabled)
                {
                    bTrackRepeatedJob = true;
                    // This shall not be called in OneTouch mode
                    bShown = ProcessAlLoadDialogEventForRepeatedJob(ref _nonDefaultedFeatureDict);
                }
                
				// Example: with the repeated check finding only 1 prior occurrence, the complex
				// check enabled and 7 changed features, the job type is set to Complex and the
				// dialog open is requested; bShown takes TakeAction's result.
				if (bShown == false && bComplexSettingEnabled == true && _nonDefaultedFeatureDict.Count >= COMPLEX_JOB_THRESHOLD)
                {
                    // Set the type of job this is
                    this._uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(
                            new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_AL_LEARNING_JOB_TYPE)).SetCurrentValue(ValueEnum.ALJobVal_Complex);

                    ActionData data = new ActionData();
                    data.Dialog = "alsave-these-settings-dialog";
                    data.Request = ActionRequest.OPEN_DIALOG;
                    bShown = this._uiServices.GetActionCenter().TakeAction(data);
                }

                // When no dialog opened and repeated tracking is on, the feature set is added to
                // tracking data and written, so later jobs with the same settings can find it in
                // ProcessAlLoadDialogEventForRepeatedJob.
                if (bShown == false && bTrackRepeatedJob == true)
                {
                    _fileUtil.Add2TrackingData(ref _nonDefaultedFeatureDict);
                    _fileUtil.WriteIntoPersistentFile();
                }
            }
        }

        /// <summary>
        /// Looks up how often this feature set occurs in tracking data and opens the dialog as a
        /// repetitive job when the count reaches REPEATED_JOB_THRESHOLD. It returns true once the
        /// open is requested, whatever TakeAction returns.
        /// </summary>
        private bool ProcessAlLoadDialogEventForRepeatedJob(ref SortedDictionary<int, string> mModifiedFeatureData)
        {
            int occurrence = 0;

            bool bDoesLatestOccurrenceExists =
                _fileUtil.DoesGivenFeatureDictionaryExistsInALTrackingData(ref mModifiedFeatureData, ref occurrence);

            // Example: occurrence 3 gives a repetitive dialog and true; occurrence 2 returns
            // false, after which the caller may try the complex check and then add the set to
            // tracking data.
            if (bDoesLatestOccurrenceExists && occurrence >= REPEATED_JOB_THRESHOLD)
            {
                // Set the type of job this is
                this._uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(
                        new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_AL_LEARNING_JOB_TYPE)).SetCurrentValue(ValueEnum.ALJobVal_Repetitive);

                ActionData data = new ActionData();
                data.Dialog = "alsave-these-settings-dialog";
                data.Request = ActionRequest.OPEN_DIALOG;
                this._uiServices.GetActionCenter().TakeAction(data);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Registers the repeated-check, complex-check and job-type option features, each with two
        /// allowed values, and picks each check's value from "TrackUserData". It also registers
        /// this object with the action center, so TakeAction only receives its two requests after
        /// this method has run.
        /// </summary>
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator,
                                        IFeatureManagerProvider featureManagerProvider)
        {
            string valueStr = "BOTH_SETTINGS_ENABLED";
            bool bReadWriteSupported = false;

            ValueEnum rptJobDisableValueEnum = ValueEnum.ALRepetitiveJobVal_Enabled;
            ValueEnum cxJobDisableValueEnum = ValueEnum.ALComplexJobVal_Enabled;

            if (_userProperties != null)
            {
                try
                {
                    // If the read throws, valueStr keeps "BOTH_SETTINGS_ENABLED"; if it returns
                    // null, no branch below matches, with the same result.
                    valueStr = _userProperties.GetString("TrackUserData");
                }
                catch (Exception)
                {
                }
            }

            bool bIgnoreComplex = false;
            bool bIgnoreRepeated = false;

            // Example: "BOTH_SETTINGS_DISABLED" sets both ignore flags, so both check features get
            // their DisabledHide value below.
            if (valueStr == "BOTH_SETTINGS_DISABLED")
            {
                bIgnoreComplex = bIgnoreRepeated = true;
            }
            else if (valueStr == "ONLY_COMPLEX_SETTINGS_ENABLED")
            {
                bIgnoreComplex = true;
            }
            else if (valueStr == "ONLY_REPEATED_SETTINGS_ENABLED")
            {
                bIgnoreRepeated = true;
            }

            if (bIgnoreComplex || bReadWriteSupported)
            {
                rptJobDisableValueEnum = ValueEnum.ALRepetitiveJobVal_DisabledHide;
            }
            if (bIgnoreRepeated || bReadWriteSupported)
            {
                cxJobDisableValueEnum = ValueEnum.ALComplexJobVal_DisabledHide;
            }

            // FID_AL_REPEATED_JOB_CHECK and DataValue
            List<ValueEnum> valueList = new List<ValueEnum>();
            valueList.Add(ValueEnum.ALRepetitiveJobVal_Enabled);
            valueList.Add(ValueEnum.ALRepetitiveJobVal_DisabledHide);
            CoreInterop.FeatureIdentifierClr repeatedJobGetFeatureIdClr = new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_AL_REPEATED_JOB_CHECK);

            sourceDataIntegrator.AddOptionFeatureAsSupported(repeatedJobGetFeatureIdClr,
                                                             valueList,
                                                             ValueEnum.ALRepetitiveJobVal_Enabled,
                                                             rptJobDisableValueEnum,
                                                             false,
                                                             true);

            // FID_AL_COMPLEX_JOB_CHECK and DataValue
            valueList.Clear();
            valueList.Add(ValueEnum.ALComplexJobVal_Enabled);
            valueList.Add(ValueEnum.ALComplexJobVal_DisabledHide);
            CoreInterop.FeatureIdentifierClr complexJobGetFeatureIdClr = new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_AL_COMPLEX_JOB_CHECK);
            sourceDataIntegrator.AddOptionFeatureAsSupported(complexJobGetFeatureIdClr,
                                                             valueList,
                                                             ValueEnum.ALComplexJobVal_Enabled,
                                                             cxJobDisableValueEnum,
                                                             false,
                                                             true);

            // FID_AL_JOB_TYPE and DataValue
            valueList.Clear();
            valueList.Add(ValueEnum.ALJobVal_Complex);
            valueList.Add(ValueEnum.ALJobVal_Repetitive);
            CoreInterop.FeatureIdentifierClr jobTypeGetFeatureIdClr = new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_AL_LEARNING_JOB_TYPE);
            // Job type defaults to Repetitive; SaveTheseSettings and
            // ProcessAlLoadDialogEventForRepeatedJob overwrite it before opening the dialog.
            sourceDataIntegrator.AddOptionFeatureAsSupported(jobTypeGetFeatureIdClr,
                                                             valueList,
                                                             ValueEnum.ALJobVal_Repetitive,  
                                                             ValueEnum.ALJobVal_Repetitive,
                                                             false,
                                                             true);

            // ActionTaker registration
            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.CLOSE_SAVE_THESE_SETTINGS_DIALOG,
                                                              this);
            // With the call above, both CLOSE_SAVE_THESE_SETTINGS_DIALOG and
            // OPEN_SAVE_PRESET_DIALOG are dispatched to TakeAction.
            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.OPEN_SAVE_PRESET_DIALOG,
                                                              this);
            
            return true;
        }

        /// <summary>
        /// Requests cancellation of an unfinished read without waiting for it, so a read already
        /// running may still complete after disposal.
        /// </summary>
        public void Dispose()
        {
            if (fileReadTask.Status != TaskStatus.RanToCompletion && fileReadTask.Status != TaskStatus.Faulted && fileReadTask.Status != TaskStatus.Canceled)
            {
                _tokenSource.Cancel();
            }
        }

        #region IVDDialogListener Implementation

        // Telemetry for Adaptive Learning
        private bool _bOldRepeatedJobCheckDataValue;
        /// <summary>
        /// Snapshot of both check toggles taken when the manage dialog opens; UserClickedOk
        /// compares against it to skip persisting when nothing changed.
        /// </summary>
        private bool _bOldComplexJobCheckDataValue;

        /// <summary>
        /// For the manage dialog, records the current toggle states and sends a page-view event;
        /// for the save dialog, sends a page-view tagged with the job type. Returns true for every
        /// dialog id.
        /// </summary>
        public bool DialogIsOpening(string dialogId)
        {
            // Telemetry for Adaptive Learning
            if (dialogId == "almanage-suggestions-dialog")
            {
                // get the list of job-check settings
                IOptionFeatureManager AdaptiveLearningFeatureMngr_RepeatedJob =
                                        _uiServices.GetFeatureManagerProvider()
                                            .GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_AL_REPEATED_JOB_CHECK));

                ValueEnum rptCheckDataValue = AdaptiveLearningFeatureMngr_RepeatedJob.GetCurrentValue();
                _bOldRepeatedJobCheckDataValue = rptCheckDataValue == ValueEnum.ALRepetitiveJobVal_Enabled ? true : false;

                // get the list of job-check settings
                IOptionFeatureManager AdaptiveLearningFeatureMngr_ComplexJob =
                                        _uiServices.GetFeatureManagerProvider()
                                            .GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_AL_COMPLEX_JOB_CHECK));

                ValueEnum cxCheckDataValue = AdaptiveLearningFeatureMngr_ComplexJob.GetCurrentValue();
                _bOldComplexJobCheckDataValue = cxCheckDataValue == ValueEnum.ALComplexJobVal_Enabled ? true : false;

                if (TelemetryUtility.IsTelemetryAllowedAtAll)
                {
                    Dictionary<string, string> telemetryParams = new Dictionary<string,string>();
                    telemetryParams["ScreenNameId"] = TelemetryScreenNameId.ADAPTIVE_LEARNING;
                    if (!string.IsNullOrEmpty(_productModelName))
                    {
                        telemetryParams.Add("ProductModel", _productModelName);
                    }

                    TelemetryUtility telemetryUtil = new TelemetryUtility(null, null, false);
                    telemetryUtil.TrackEventIfAllowed("Pageview", telemetryParams, null, TelemetryUtility.IsTelemetryAllowedAtAll);
                }
            }
            else if (dialogId == "alsave-these-settings-dialog" && TelemetryUtility.IsTelemetryAllowedAtAll)
            {
                Dictionary<string, string> telemetryParams = new Dictionary<string, string>();
                telemetryParams["ScreenNameId"] = TelemetryScreenNameId.SAVE_THESE_SETTINGS;
                if (!string.IsNullOrEmpty(_productModelName))
                {
                    telemetryParams.Add("ProductModel", _productModelName);
                }

                string userActionAttr;
                ValueEnum jobType = _uiServices.GetFeatureManagerProvider()
                                            .GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_AL_LEARNING_JOB_TYPE))
                                            .GetCurrentValue();

                // Any job type other than Complex is reported as Repetitive.
                if (jobType == ValueEnum.ALJobVal_Complex)
                {
                    userActionAttr = "{\"1\":\"Complex\"}";
                }
                else
                {
                    userActionAttr = "{\"2\":\"Repetitive\"}";
                }

                if (!string.IsNullOrEmpty(userActionAttr))
                {
                    telemetryParams.Add("SuggestionThreshold", userActionAttr);
                }

                TelemetryUtility telemetryUtil = new TelemetryUtility(null, null, false);
                telemetryUtil.TrackEventIfAllowed("Pageview", telemetryParams, null, TelemetryUtility.IsTelemetryAllowedAtAll);
            }

            return true;
        }

        public void AdjustDialogDataPriorToOpening(string dialogId, VoyagerDesktopUIServices.ViewModel.Data.DialogData data)
        {
        }

        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
        }

        /// <summary>
        /// For the save-as dialog, records the current non-default feature set as saved. For the
        /// manage dialog, converts the toggles into a "TrackUserData" string, sends telemetry, and
        /// persists only on change. Returns true in every path.
        /// </summary>
        public bool UserClickedOk(string dialogId)
        {
            if (dialogId == "saved-settings-save-as-dialog")
            {
                _nonDefaultedFeatureDict = _changedSettingsUtil.GetNonDefaultedFeatureList();

                // If feature dictionary count is zero, then no need to need any processing
                if (_nonDefaultedFeatureDict.Count <= 0)
                {
                    return true;
                }
                
                bool bAlreadyDeclinedByUser = false;
                // When the set is already in saved data, nothing is written; otherwise it is added
                // to saved data and removed from tracking data, so it cannot trigger the repeated
                // suggestion again.
                bAlreadyDeclinedByUser = _fileUtil.DoesGivenFeatureDictionaryExistsInSavedData(ref _nonDefaultedFeatureDict);

                if (!bAlreadyDeclinedByUser)
                {
                    _fileUtil.Add2SavedData(ref _nonDefaultedFeatureDict, false, 0);
                    _fileUtil.RemoveFromTrackingData(ref _nonDefaultedFeatureDict);
                    _fileUtil.WriteIntoPersistentFile();
                }
            }

            // Telemetry for Adaptive Learning
            if (dialogId == "almanage-suggestions-dialog")
            {
                #region Check what is the Complex & Repeated Job setting
                // get the list of job-check settings
                IOptionFeatureManager AdaptiveLearningFeatureMngr_RepeatedJob =
                                        _uiServices.GetFeatureManagerProvider()
                                            .GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_AL_REPEATED_JOB_CHECK));

                ValueEnum rptCheckDataValue = AdaptiveLearningFeatureMngr_RepeatedJob.GetCurrentValue();
                bool bNewRepeatedJobCheckDataValue = rptCheckDataValue == ValueEnum.ALRepetitiveJobVal_Enabled ? true : false;

                // get the list of job-check settings
                IOptionFeatureManager AdaptiveLearningFeatureMngr_ComplexJob =
                                        _uiServices.GetFeatureManagerProvider()
                                            .GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_AL_COMPLEX_JOB_CHECK));

                ValueEnum cxCheckDataValue = AdaptiveLearningFeatureMngr_ComplexJob.GetCurrentValue();
                bool bNewComplexJobCheckDataValue = cxCheckDataValue == ValueEnum.ALComplexJobVal_Enabled ? true : false;
                #endregion Check what is the Complex & Repeated Job setting

                string valueStr = null;
                string userActionAttr = null;

                // Example: repeated off and complex on gives "ONLY_COMPLEX_SETTINGS_ENABLED"; both
                // off gives "BOTH_SETTINGS_DISABLED".
                if (bNewRepeatedJobCheckDataValue || bNewComplexJobCheckDataValue)
                {
                    valueStr = "BOTH_SETTINGS_ENABLED";
                    userActionAttr = "{\"1\":\"Both enabled\"}";
                    if (!bNewRepeatedJobCheckDataValue)
                    {
                        valueStr = "ONLY_COMPLEX_SETTINGS_ENABLED";
                        userActionAttr = "{\"2\":\"Complex enabled\"}";
                    }
                    else if (!bNewComplexJobCheckDataValue)
                    {
                        valueStr = "ONLY_REPEATED_SETTINGS_ENABLED";
                        userActionAttr = "{\"3\":\"Repetitive enabled\"}";
                    }
                }
                else
                {
                    valueStr = "BOTH_SETTINGS_DISABLED";
                    userActionAttr = "{\"4\":\"None enabled\"}";
                }

                #region Telemetry codes
                // Telemetry codes
                if (TelemetryUtility.IsTelemetryAllowedAtAll)
                {
                    Dictionary<string, string> telemetryParams = new Dictionary<string, string>();
                    telemetryParams["ScreenNameId"] = TelemetryScreenNameId.ADAPTIVE_LEARNING;
                    telemetryParams["UserActionId"] = TelemetryUserActionId.MANAGE_SUGGESTIONS;
                    if (!string.IsNullOrEmpty(_productModelName))
                    {
                        telemetryParams.Add("ProductModel", _productModelName);
                    }

                    telemetryParams.Add("UserActionAttr", userActionAttr);

                    TelemetryUtility telemetryUtil = new TelemetryUtility(null, null, false);
                    telemetryUtil.TrackEventIfAllowed("Pageview", telemetryParams, null, TelemetryUtility.IsTelemetryAllowedAtAll);
                }
                #endregion Telemetry codes

                // Telemetry above is sent even when nothing changed; the property write and data
                // clearing happen only if a toggle differs from the snapshot taken in
                // DialogIsOpening.
                if (_bOldRepeatedJobCheckDataValue == bNewRepeatedJobCheckDataValue && _bOldComplexJobCheckDataValue == bNewComplexJobCheckDataValue)
                {
                    return true;
                }

                // A failed write is swallowed, leaving the previous property value in place.
                if (_userProperties != null)
                {
                    try
                    {
                        _userProperties.SetString("TrackUserData",
                                                    valueStr);
                    }
                    catch (Exception)
                    {
                    }
                }

                // to delete all saved data as toggle for one of the features are disabled.
                if (valueStr == "BOTH_SETTINGS_DISABLED")
                {
                    // Turning both checks off empties tracking data and writes the file
                    // immediately.
                    _fileUtil.ClearTrackingData();
                    _fileUtil.WriteIntoPersistentFile();
                }
            }

            return true;
        }

        /// <summary>
        /// Only after OPEN_SAVE_PRESET_DIALOG has set ALHandlerMode does closing either child
        /// dialog also close the save-these-settings dialog.
        /// </summary>
        public void DialogIsClosing(string dialogId, bool isOk)
        {
            if (ALHandlerMode == true)
            {
                if (dialogId == "almanage-suggestions-dialog" || dialogId == "saved-settings-save-as-dialog")
                {
                    ActionData actionData = new ActionData()
                    {
                        Dialog = "alsave-these-settings-dialog",
                        Request = ActionRequest.OK_OUT_OF_PARENT_DIALOG
                    };

                    _uiServices.GetActionCenter().TakeAction(actionData);
                }                
            }
        }

        /// <summary>
        /// Never redirects; the requested dialog is shown as is.
        /// </summary>
        public string CalculateDialogToDisplay(string dialogId)
        {
            return dialogId;
        }

		#endregion  IVDDialogListener Implementation

		#region IActionTaker Members
		/// <summary>
		/// On close, moves the current feature set from tracking to declined data tagged
		/// REPEATED_DECLINED, writes the file, closes the dialog and sends telemetry. On
		/// open-preset, switches to handler mode and starts a save-as. Returns false for both
		/// requests.
		/// </summary>
		public bool TakeAction(ActionData actionData)
        {
            if (actionData.Request == ActionRequest.CLOSE_SAVE_THESE_SETTINGS_DIALOG)
            {
                // Uses the feature set last computed by SaveTheseSettings or UserClickedOk,
                // because this request carries no feature data of its own.
                if (_nonDefaultedFeatureDict.Count > 0)
                {
                    string strWriteData = REPEATED_DECLINED;

                    _fileUtil.RemoveFromTrackingData(ref _nonDefaultedFeatureDict);
                    _fileUtil.Add2DeclineData(ref _nonDefaultedFeatureDict, strWriteData);
                    _fileUtil.WriteIntoPersistentFile();

                }

                ActionData data = new ActionData()
                {
                    Dialog = "alsave-these-settings-dialog",
                    Request = ActionRequest.OK_OUT_OF_PARENT_DIALOG
                };
                this._uiServices.GetActionCenter().TakeAction(data);

                // Telemetry for Adaptive Learning
                if (TelemetryUtility.IsTelemetryAllowedAtAll)
                {
                    Dictionary<string, string> telemetryParams = new Dictionary<string, string>();
                    telemetryParams["ScreenNameId"] = TelemetryScreenNameId.SAVE_THESE_SETTINGS;
                    telemetryParams["UserActionId"] = TelemetryUserActionId.SKIP_THIS_AND_CONTINUE_PRINTING;
                    if (!string.IsNullOrEmpty(_productModelName))
                    {
                        telemetryParams.Add("ProductModel", _productModelName);
                    }

                    TelemetryUtility telemetryUtil = new TelemetryUtility(null, null, false);
                    telemetryUtil.TrackEventIfAllowed("Pageview", telemetryParams, null, TelemetryUtility.IsTelemetryAllowedAtAll);
                }

            }

            if (actionData.Request == ActionRequest.OPEN_SAVE_PRESET_DIALOG)
            {
                // Set before the save-as starts so that DialogIsClosing, when the save-as dialog
                // closes, also closes the parent suggestion dialog.
                ALHandlerMode = true;
                _uiServices.GetSavedSettingsHandler().ProcessSaveAsRequest(ValueEnum.DataValueEmptyItemLabel);
            }

            return false;
        }
        #endregion IActionTaker Members

        #region IStringRequestHandler

        /// <summary>
        /// The strings this handler makes do not depend on the feature or value.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, CoreInterop.FeatureIdentifierClr feature, ObbeNo.DataModelIdsClr.ValueEnum value, DisplayContext context)
        {
            // The feature, value and context arguments are ignored; both overloads produce the
            // same text.
            return UpdateDisplayString(stringRequestManager, stringData);
        }

        /// <summary>
        /// Chooses the complex or repeated description from the job-type feature. It returns true
        /// for AL_JOB_TYPE even when the job type matches neither value, leaving the display string
        /// untouched, and false for any other request.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            ObrefenDebug.Assert(stringData.Request == StringRequest.AL_JOB_TYPE); // This is the only type this handler can handle
            if (stringData.Request == StringRequest.AL_JOB_TYPE)
            {
                // get the job type this is
                ValueEnum enJobType = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(
                        new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_AL_LEARNING_JOB_TYPE)).GetCurrentValue();

                // Set the display string based on what the job type is
                if (enJobType == ValueEnum.ALJobVal_Complex)
                {
                    stringData.SetDisplayString(stringRequestManager.LoadString("IDS_AL_SAVE_THESE_SETTINGS_COMPLEX_DEC", true));
                }
                if (enJobType == ValueEnum.ALJobVal_Repetitive)
                {
                    stringData.SetDisplayString(stringRequestManager.LoadString("IDS_AL_SAVE_THESE_SETTINGS_REPEATED_DEC", true));
                }

                return true;
            }

            return false;

        }

        #endregion IStringRequestHandler
    }
}
