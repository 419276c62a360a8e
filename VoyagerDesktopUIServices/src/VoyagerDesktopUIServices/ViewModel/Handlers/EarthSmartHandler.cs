/*
 * Keeps a set of real printer features (duplex, job ID or banner sheet, 2-up, draft mode, job
 * type) in step with simpler UI-private features, in both directions. The constructor hooks the
 * real feature managers. IntegrateSourceData then registers the private features with initial
 * values taken from the real ones, and hooks their managers. Until that call the private managers
 * are null, so changes to real features are not mirrored. Some private changes open a confirmation
 * dialog through the action center, and the outcome is read from _userClickedOkOutOfDialog, which
 * DialogIsClosing sets for every dialog registered here.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using static ObbeNo.DataModelIdsClr;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

using CoreInterop;
using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.ViewModel;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    public class EarthSmartHandler : Obrefen.Printers.Extensions.Common.Interfaces.IUIHandler, System.IDisposable, IVDDialogListener, Obrefen.Printers.Extensions.Common.ViewModel.Interfaces.IStringRequestHandler
    {

        /// <summary>
        /// Source of feature manager providers, the dialog manager, the action center and the
        /// string request manager; every other member reaches the printer model through it.
        /// </summary>
        private IVDUIServices _uiServices;
        /// <summary>
        /// Written by DialogIsClosing with the OK or cancel result of whichever registered dialog
        /// closed last. Callers read it right after TakeAction returns to decide whether to keep or
        /// roll back a change.
        /// </summary>
        private bool _userClickedOkOutOfDialog = false;
        /// <summary>
        /// Last boolean this handler wrote or accepted for the private 2-up feature.
        /// UiPrivate_2Up_CurrentValueChanged compares against it, so a change event carrying the
        /// value the handler itself set is ignored rather than acted on again.
        /// </summary>
        private bool _lastPrivate2upValueSet = false;
        /// <summary>
        /// Set by IntegrateSourceData when the job ID capabilities include the suppressed banner
        /// sheet; it is one of the two conditions for offering the private banner page feature.
        /// </summary>
        private bool _bannerSheetSuppported = false;
        private bool _userHasMadeBannerSheetPreference = false;
        private IOptionFeatureManager _duplexFeatureManager;
        private IOptionFeatureManager _jobIdFeatureManager;
        private IOptionFeatureManager _2UpFeatureManager;
        private IOptionFeatureManager _draftModeFeatureManager;
        private IOptionFeatureManager _jobTypefeatureManager;
        private IOptionFeatureManager _Smart2UpFeatureManager;
        private IOptionFeatureManager _SmartSampleSetFeatureManager;
        private IBooleanFeatureManager _uiPrivateduplexFeatureManager;
        private IOptionFeatureManager _uiPrivateBannerPagefeatureManager;
        private IBooleanFeatureManager _uiPrivate2UpFeatureManager;
        private IBooleanFeatureManager _uiPrivatedraftModeFeatureManager;
        private IOptionFeatureManager _uiPrivateProofPrintfeatureManager;
        private StringRequestManager _stringRequestManager;

        /// <summary>
        /// Job ID value to restore when the private banner page goes back to "specified". It is
        /// updated by OnUserChangeBannerPage after OK and by JobId_CurrentValueChanged for any
        /// non-suppressed value.
        /// </summary>
        private ValueEnum _lastPrivateJobIdFeatureCurrentValueEnum = ValueEnum.COM_BANNERSHEET_STANDARD_D;
        /// <summary>
        /// Last SYSTEM_ON/SYSTEM_OFF value this handler set or accepted for the private proof print
        /// feature. UiPrivate_ProofPrint_CurrentValueChanged uses it to skip echoes of its own
        /// writes.
        /// </summary>
        private ValueEnum _lastPrivateJobTypeCurrentValueEnum = ValueEnum.SYSTEM_OFF_D;
        /// <summary>
        /// Last duplex mode seen that was neither off nor base option. When private duplex is
        /// switched back on, this mode is restored.
        /// </summary>
        private ValueEnum _duplexCurrentValueEnum = ValueEnum.COM_DUPLEX_ON_BOOK_D;
        /// <summary>
        /// 2-up value captured before the private 2-up toggle changes it. Turning the toggle off
        /// restores this value, or OFF if it was the smart value.
        /// </summary>
        private ValueEnum _nUpCurrentValueEnum = ValueEnum.COM_2_UP_OFF_D;
        /// <summary>
        /// Whichever of PROOF_PRINT or PROOF_SECURE appears first in the job type capabilities.
        /// This is the job type written when private proof print is turned on, and it is compared
        /// against when the toggle is turned off.
        /// </summary>
        private ValueEnum eProofPrintJobTypeSupported;
        /// <summary>
        /// Job type captured before the private proof print toggle changes it. The secure-print
        /// check and the off-restore both use this snapshot.
        /// </summary>
        private ValueEnum _JobTypeCurrentValueEnum = ValueEnum.COM_SAMPLE_PRINT_JOB_TYPE_SAMPLE_SET_D;

        /// <summary>
        /// Fetches each real feature manager and subscribes to change events only for managers that
        /// exist and are supported. It also registers this object as listener for its four dialogs
        /// and as handler for the secure sample alert string.
        /// </summary>
        public EarthSmartHandler(IVDUIServices uiServices)
        {
            _uiServices = uiServices;

            // Duplex changes are mirrored into the private duplex boolean by
            // Duplex_CurrentValueChanged once IntegrateSourceData has created that manager.
            _duplexFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COM_DUPLEX_SUPPLIES_D));

            if (_duplexFeatureManager != null && _duplexFeatureManager.IsSupported())
            {

                _duplexFeatureManager.CurrentValueChanged += new System.EventHandler(Duplex_CurrentValueChanged);
            }

            _jobIdFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COM_OPT_JOB_ID_D));

            if (_jobIdFeatureManager != null && _jobIdFeatureManager.IsSupported())
            {
                _jobIdFeatureManager.CurrentValueChanged += new System.EventHandler(JobId_CurrentValueChanged);
            }

            _2UpFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COM_2_UP_D));

            if (_2UpFeatureManager != null && _2UpFeatureManager.IsSupported())
            {
                _2UpFeatureManager.CurrentValueChanged += new System.EventHandler(twoUp_CurrentValueChanged);
            }

            // The smart 2-up manager is not subscribed. It is only read when the private 2-up
            // turns on, and written when it turns off.
            _Smart2UpFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COM_SMART_2UP_D));

            _draftModeFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COM_DRAFT_MODE_D));

            if (_draftModeFeatureManager != null && _draftModeFeatureManager.IsSupported())
            {
                _draftModeFeatureManager.CurrentValueChanged += new System.EventHandler(DraftMode_CurrentValueChanged);
            }


            // Job type is subscribed only if a proof job type is among its capabilities. The smart
            // sample set manager is fetched only in that case too, so it stays null on printers
            // without proof printing.
            _jobTypefeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COM_JOB_TYPE_D));

            if (_jobTypefeatureManager != null && _jobTypefeatureManager.IsSupported())
            {

                List<ValueEnum> capabilities = _jobTypefeatureManager.GetCapabilities();

                // The loop stops at the first proof capability. For example, with capabilities
                // {SAMPLE_SET, PROOF_SECURE, PROOF_PRINT}, eProofPrintJobTypeSupported becomes
                // PROOF_SECURE.
                for (int i = 0; i < capabilities.Count; i++)
                {
                    if (capabilities[i] == ValueEnum.COM_SAMPLE_PRINT_JOB_TYPE_PROOF_PRINT_D || capabilities[i] == ValueEnum.COM_SAMPLE_PRINT_JOB_TYPE_PROOF_SECURE_D)
                    {
                        eProofPrintJobTypeSupported = capabilities[i];

                        _jobTypefeatureManager.CurrentValueChanged += new System.EventHandler(jobType_CurrentValueChanged);


                        _SmartSampleSetFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COM_SMART_SAMPLE_SET_D));
                        break;
                    }
                }
            }

            // These registrations make the dialog manager call DialogIsOpening and DialogIsClosing
            // for these four dialog ids, which is how _userClickedOkOutOfDialog gets its value.
            _uiServices.GetDialogManager().AddDialogListener("smart-2up-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("earth-smart-banner-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("smart-sample-set-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("secure-print-smart-sample-set-alert-dialog", this);

            // The string request manager is kept because UpdateDisplayString loads its resource
            // strings through this stored instance rather than through the one passed in.
            _stringRequestManager = _uiServices.GetStringRequestManager();
            _stringRequestManager.RegisterStringRequestHandler(StringRequest.SECURE_SAMPLE_ALERT, this);
        }

        /// <summary>
        /// The strings this handler makes do not depend on the feature or value.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, CoreInterop.FeatureIdentifierClr feature, ObbeNo.DataModelIdsClr.ValueEnum value, DisplayContext context)
        {
            return UpdateDisplayString(stringRequestManager, stringData);
        }

        /// <summary>
        /// Builds the secure sample alert text by using the request's base string as a format
        /// pattern. The sample set label fills placeholders 0, 1 and 2. Any other request is
        /// rejected with false, and so is a formatted result that comes out empty.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            // The assert fires only in debug builds; the check below still returns false in every
            // build.
            ObrefenDebug.Assert(stringData.Request == StringRequest.SECURE_SAMPLE_ALERT, "");

            if (stringData.Request != StringRequest.SECURE_SAMPLE_ALERT)
            {
                return false;
            }

            // string.Format throws if the base pattern uses a placeholder index above 2, because
            // only three arguments are supplied.
            string localizedString = string.Format(_stringRequestManager.LoadString(stringData.BaseString, true), _stringRequestManager.LoadString("IDS_JOB_TYPE_SAMPLE_SET", true), _stringRequestManager.LoadString("IDS_JOB_TYPE_SAMPLE_SET", true), _stringRequestManager.LoadString("IDS_JOB_TYPE_SAMPLE_SET", true));

            if (localizedString.Length > 0)
            {
                stringData.SetDisplayString(localizedString);
                return true;
            }
            return false;

        }

        /// <summary>
        /// Opens the banner dialog through the action center, then keeps or discards what the user
        /// chose there based on the flag that DialogIsClosing set.
        /// </summary>
        public void OnUserChangeBannerPage()
        {

            Obrefen.Printers.Extensions.Common.Data.ActionData actionData = new Obrefen.Printers.Extensions.Common.Data.ActionData();
            actionData.Dialog = "earth-smart-banner-dialog";
            actionData.Request = Obrefen.Printers.Extensions.Common.Data.ActionRequest.OPEN_DIALOG;
            _uiServices.GetActionCenter().TakeAction(actionData);

            // On cancel, the job ID is set to suppressed, which turns the banner off even though
            // DialogIsOpening had switched it to standard. On OK, the value picked in the dialog
            // becomes the one to restore later.
            if (!_userClickedOkOutOfDialog)
            {
                _jobIdFeatureManager.SetCurrentValue(ObbeNo.DataModelIdsClr.ValueEnum.COM_BANNERSHEET_SUPPRESSED_D);
            }
            else
            {
                _lastPrivateJobIdFeatureCurrentValueEnum = _jobIdFeatureManager.GetCurrentValue();
            }
        }
        /// <summary>
        /// Returning true lets every registered dialog open. For the banner dialog it first resets
        /// the job ID to standard, so the dialog starts from a banner-on state. That write also
        /// fires JobId_CurrentValueChanged.
        /// </summary>
        public bool DialogIsOpening(string dialogId)
        {
            if (dialogId == "earth-smart-banner-dialog")
                _jobIdFeatureManager.SetCurrentValue(ValueEnum.COM_BANNERSHEET_STANDARD_D);

            return true;
        }

        public void AdjustDialogDataPriorToOpening(string dialogId, DialogData data)
        {
        }

        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
        }

        /// <summary>
        /// Accepts OK for every dialog without checking anything.
        /// </summary>
        public bool UserClickedOk(string dialogId)
        {

            return true;
        }

        /// <summary>
        /// Runs for all four registered dialogs, so the flag always reflects the most recently
        /// closed one, whichever handler opened it.
        /// </summary>
        public void DialogIsClosing(string dialogId, bool isOk)
        {
            _userClickedOkOutOfDialog = isOk;
        }

        /// <summary>
        /// Shows the requested dialog unchanged; no dialog is swapped for another.
        /// </summary>
        public string CalculateDialogToDisplay(string dialogId)
        {
            return dialogId;
        }

        /// <summary>
        /// Mirrors real duplex into the private boolean. OFF and BASE_OPTION map to false, and any
        /// other mode maps to true and is remembered for restoring. For example, setting duplex to
        /// a tablet mode stores it in _duplexCurrentValueEnum.
        /// </summary>
        private void Duplex_CurrentValueChanged(object sender, EventArgs e)
        {
            if (_uiPrivateduplexFeatureManager != null && _uiPrivateduplexFeatureManager.IsSupported())
            {
                if (_duplexFeatureManager.GetCurrentValue() == ValueEnum.COM_DUPLEX_OFF_D || _duplexFeatureManager.GetCurrentValue() == ValueEnum.COM_BASE_OPTION_D)
                {
                    _uiPrivateduplexFeatureManager.SetCurrentValue(false);
                }
                else
                {
                    _duplexCurrentValueEnum = _duplexFeatureManager.GetCurrentValue();
                    _uiPrivateduplexFeatureManager.SetCurrentValue(true);
                }
            }
        }


        /// <summary>
        /// Mirrors the job ID into the private banner page. Suppressed maps to NONE. Any other
        /// value forces SPECIFIED if the private feature was NONE, and becomes the value to restore
        /// later.
        /// </summary>
        private void JobId_CurrentValueChanged(object sender, EventArgs e)
        {
            if (_uiPrivateBannerPagefeatureManager != null && _uiPrivateBannerPagefeatureManager.IsSupported())
            {
                if (_jobIdFeatureManager.GetCurrentValue() == ValueEnum.COM_BANNERSHEET_SUPPRESSED_D)
                {
                    _uiPrivateBannerPagefeatureManager.SetCurrentValue(ValueEnum.EAR_BANNER_NONE_D);
                }
                else
                {

                    if (_uiPrivateBannerPagefeatureManager.GetCurrentValue() == ValueEnum.EAR_BANNER_NONE_D)
                    {
                        _uiPrivateBannerPagefeatureManager.SetCurrentValue(ValueEnum.EAR_BANNER_SPECIFIED_D);
                    }

                    if (_jobIdFeatureManager.GetCurrentValue() != _lastPrivateJobIdFeatureCurrentValueEnum)
                    {
                        _lastPrivateJobIdFeatureCurrentValueEnum = _jobIdFeatureManager.GetCurrentValue();
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the real 2-up value into the private boolean: true only for
        /// COM_2_UP_SMART_EARTH_D.
        /// </summary>
        private void twoUp_CurrentValueChanged(object sender, EventArgs e)
        {
            if (_uiPrivate2UpFeatureManager != null && _uiPrivate2UpFeatureManager.IsSupported())
            {
                // The private handler is detached during the write, so setting the private value
                // does not run UiPrivate_2Up_CurrentValueChanged and push the value back into the
                // real feature. It is reattached at the end.
                _uiPrivate2UpFeatureManager.CurrentValueChanged -= UiPrivate_2Up_CurrentValueChanged;
                // Snapshot of the real 2-up value, used by the off branch of
                // UiPrivate_2Up_CurrentValueChanged to restore the user's non-smart choice.
                _nUpCurrentValueEnum = _2UpFeatureManager.GetCurrentValue();
                if (_nUpCurrentValueEnum != ValueEnum.COM_2_UP_SMART_EARTH_D)
                {
                    _uiPrivate2UpFeatureManager.SetCurrentValue(false);
                    _lastPrivate2upValueSet = false;
                }
                else
                {
                    _uiPrivate2UpFeatureManager.SetCurrentValue(true);
                    _lastPrivate2upValueSet = true;
                }
                _uiPrivate2UpFeatureManager.CurrentValueChanged += UiPrivate_2Up_CurrentValueChanged;
            }
        }

        /// <summary>
        /// Mirrors draft mode into the private boolean: true only for COM_DRAFT_MODE_ON_D, false
        /// for every other value including base option.
        /// </summary>
        private void DraftMode_CurrentValueChanged(object sender, EventArgs e)
        {
            if (_uiPrivatedraftModeFeatureManager != null && _uiPrivatedraftModeFeatureManager.IsSupported())
            {
                if (_draftModeFeatureManager.GetCurrentValue() != ValueEnum.COM_DRAFT_MODE_ON_D)
                {
                    _uiPrivatedraftModeFeatureManager.SetCurrentValue(false);
                }
                else
                {
                    _uiPrivatedraftModeFeatureManager.SetCurrentValue(true);
                }
            }
        }

        /// <summary>
        /// Mirrors job type into the private proof print option. Either proof job type maps to
        /// SYSTEM_ON and anything else to SYSTEM_OFF. The private handler is detached during the
        /// write so the change does not echo back.
        /// </summary>
        private void jobType_CurrentValueChanged(object sender, EventArgs e)
        {
            if (_uiPrivateProofPrintfeatureManager != null && _uiPrivateProofPrintfeatureManager.IsSupported())
            {
                _uiPrivateProofPrintfeatureManager.CurrentValueChanged -= UiPrivate_ProofPrint_CurrentValueChanged;
                // Snapshot used later by UiPrivate_ProofPrint_CurrentValueChanged. It is not
                // refreshed while that handler itself writes the job type, because this handler is
                // detached then.
                _JobTypeCurrentValueEnum = _jobTypefeatureManager.GetCurrentValue();
                if (_JobTypeCurrentValueEnum == ValueEnum.COM_SAMPLE_PRINT_JOB_TYPE_PROOF_PRINT_D || _JobTypeCurrentValueEnum == ValueEnum.COM_SAMPLE_PRINT_JOB_TYPE_PROOF_SECURE_D)
                {
                    _uiPrivateProofPrintfeatureManager.SetCurrentValue(ValueEnum.SYSTEM_ON_D);
                    _lastPrivateJobTypeCurrentValueEnum = ValueEnum.SYSTEM_ON_D;
                }
                else
                {
                    _uiPrivateProofPrintfeatureManager.SetCurrentValue(ValueEnum.SYSTEM_OFF_D);
                    _lastPrivateJobTypeCurrentValueEnum = ValueEnum.SYSTEM_OFF_D;
                }

                _uiPrivateProofPrintfeatureManager.CurrentValueChanged += UiPrivate_ProofPrint_CurrentValueChanged;
            }
        }

        /// <summary>
        /// Pushes the private duplex toggle into real duplex. Turning it on restores the remembered
        /// mode, or BOOK if none was remembered. Turning it off writes OFF only when duplex is not
        /// already off or base option, which avoids a redundant set.
        /// </summary>
        private void UiPrivate_Duplex_CurrentValueChanged(object sender, EventArgs e)
        {
            if (_uiPrivateduplexFeatureManager.GetCurrentValue() == true)
            {
                if (_duplexCurrentValueEnum == ValueEnum.COM_DUPLEX_OFF_D || _duplexCurrentValueEnum == ValueEnum.COM_BASE_OPTION_D)
                {
                    _duplexFeatureManager.SetCurrentValue(ValueEnum.COM_DUPLEX_ON_BOOK_D);
                }
                else
                {
                    _duplexFeatureManager.SetCurrentValue(_duplexCurrentValueEnum);
                }
            }
            else
            {
                if (_duplexFeatureManager.GetCurrentValue() != ValueEnum.COM_BASE_OPTION_D && _duplexFeatureManager.GetCurrentValue() != ValueEnum.COM_DUPLEX_OFF_D)
                {
                    _duplexFeatureManager.SetCurrentValue(ValueEnum.COM_DUPLEX_OFF_D);
                }
            }//end of else for uiPrivateduplexCurrentValue==true
        }

        /// <summary>
        /// Pushes the private banner page choice into the job ID. When the preference flag is set,
        /// SPECIFIED restores the remembered job ID and NONE suppresses. Otherwise only NONE has an
        /// effect, suppressing the banner, and SPECIFIED leaves the job ID as it is.
        /// </summary>
        private void UiPrivate_BannerPage_CurrentValueChanged(object sender, EventArgs e)
        {
            if (_userHasMadeBannerSheetPreference == true)
            {
                if (_uiPrivateBannerPagefeatureManager.GetCurrentValue() == ValueEnum.EAR_BANNER_SPECIFIED_D)
                {
                    _jobIdFeatureManager.SetCurrentValue(_lastPrivateJobIdFeatureCurrentValueEnum);
                }
                else
                {
                    _jobIdFeatureManager.SetCurrentValue(ValueEnum.COM_BANNERSHEET_SUPPRESSED_D);
                }
            }
            else
            {
                if (_uiPrivateBannerPagefeatureManager.GetCurrentValue() == ValueEnum.EAR_BANNER_NONE_D)
                {
                    _jobIdFeatureManager.SetCurrentValue(ValueEnum.COM_BANNERSHEET_SUPPRESSED_D);
                }
            }
        }

        private void UiPrivate_JobId_CurrentValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Pushes the private 2-up toggle into the real 2-up and smart 2-up features. Values equal
        /// to _lastPrivate2upValueSet are ignored. The real 2-up handler is detached for the whole
        /// operation so these writes do not trigger a mirror back, and it is reattached on every
        /// exit path.
        /// </summary>
        private void UiPrivate_2Up_CurrentValueChanged(object sender, EventArgs e)
        {

            if (_uiPrivate2UpFeatureManager.GetCurrentValue() != _lastPrivate2upValueSet)
            {
                _2UpFeatureManager.CurrentValueChanged -= new System.EventHandler(twoUp_CurrentValueChanged);

                // Switching on records true first, so a repeat event with the same value is
                // ignored while the dialog below is open.
                if (_uiPrivate2UpFeatureManager.GetCurrentValue())
                {
                    _lastPrivate2upValueSet = true;

                    Obrefen.Printers.Extensions.Common.Data.ActionData actionData = new Obrefen.Printers.Extensions.Common.Data.ActionData();
                    actionData.Dialog = "smart-2up-dialog";
                    actionData.Request = Obrefen.Printers.Extensions.Common.Data.ActionRequest.OPEN_DIALOG;

                    // The smart 2-up dialog is shown only when smart 2-up is supported and
                    // currently set to OPTION2. In every other case the dialog is skipped and the
                    // flow goes straight to the mailbox check.
                    if (_Smart2UpFeatureManager != null && _Smart2UpFeatureManager.IsSupported() && _Smart2UpFeatureManager.GetCurrentValue() == ValueEnum.COM_SMART_2UP_SELECTED_OPTION2_D)
                    {
                        _uiServices.GetActionCenter().TakeAction(actionData);

                        // On cancel, the toggle is reverted to false with its own handler
                        // detached, so the revert is not treated as a new user change. Both
                        // handlers are restored before returning early.
                        if (!_userClickedOkOutOfDialog)
                        {
                            _lastPrivate2upValueSet = false;
                            _uiPrivate2UpFeatureManager.CurrentValueChanged -= new System.EventHandler(UiPrivate_2Up_CurrentValueChanged);
                            _uiPrivate2UpFeatureManager.SetCurrentValue(false);
                            _uiPrivate2UpFeatureManager.CurrentValueChanged += new System.EventHandler(UiPrivate_2Up_CurrentValueChanged);
                            _2UpFeatureManager.CurrentValueChanged += new System.EventHandler(twoUp_CurrentValueChanged);
                            return;
                        }
                    }
                    // If either the mailbox or the hidden mailbox delivery feature is currently
                    // on, the real 2-up is not switched to the smart value.
                    // _lastPrivate2upValueSet stays true in that case.
                    bool isMailboxOrPostScriptOrHpgl = false;
                    IBooleanFeatureManager outputHasMailBox = _uiServices.GetFeatureManagerProvider().GetBooleanFeatureManager(new FeatureIdentifierClr(FeatureEnum.COM_DELIVERY_MAILBOX_D));
                    if (outputHasMailBox != null && outputHasMailBox.GetCurrentValue())
                    {
                        isMailboxOrPostScriptOrHpgl = true;
                    }
                    IBooleanFeatureManager outputHasHiddenMailBox = _uiServices.GetFeatureManagerProvider().GetBooleanFeatureManager(new FeatureIdentifierClr(FeatureEnum.COM_HIDDEN_MAILBOX_D));
                    if (outputHasHiddenMailBox != null && outputHasHiddenMailBox.GetCurrentValue())
                    {
                        isMailboxOrPostScriptOrHpgl = true;
                    }
                    if (!isMailboxOrPostScriptOrHpgl)
                    {
                        _2UpFeatureManager.SetCurrentValue(ValueEnum.COM_2_UP_SMART_EARTH_D);
                    }
                }
                else
                {
                    _lastPrivate2upValueSet = false;
                    // Restores the pre-toggle 2-up value. If it was the smart value, OFF is used
                    // instead, and smart 2-up is set back to OPTION2. Example: with the snapshot
                    // SMART_EARTH, the 2-up becomes OFF and smart 2-up becomes OPTION2; with the
                    // snapshot OFF, 2-up is set to OFF and smart 2-up keeps its value.
                    _2UpFeatureManager.SetCurrentValue(_nUpCurrentValueEnum == ValueEnum.COM_2_UP_SMART_EARTH_D ? ValueEnum.COM_2_UP_OFF_D : _nUpCurrentValueEnum);

                    if (_Smart2UpFeatureManager != null && _Smart2UpFeatureManager.IsSupported())
                    {
                        _Smart2UpFeatureManager.SetCurrentValue(_nUpCurrentValueEnum == ValueEnum.COM_2_UP_SMART_EARTH_D ? ValueEnum.COM_SMART_2UP_SELECTED_OPTION2_D : _Smart2UpFeatureManager.GetCurrentValue());
                    }
                }
                // Reattaching here covers both the on path that did not return early and the off
                // path.
                _2UpFeatureManager.CurrentValueChanged += new System.EventHandler(twoUp_CurrentValueChanged);
            }
        }

        /// <summary>
        /// Maps the private draft boolean straight onto ON or OFF of the real draft mode. Unlike
        /// duplex, it writes even if the value is already there.
        /// </summary>
        private void UiPrivate_DraftMode_CurrentValueChanged(object sender, EventArgs e)
        {
            if (_uiPrivatedraftModeFeatureManager.GetCurrentValue() == true)
            {
                _draftModeFeatureManager.SetCurrentValue(ValueEnum.COM_DRAFT_MODE_ON_D);
            }
            else
            {
                _draftModeFeatureManager.SetCurrentValue(ValueEnum.COM_DRAFT_MODE_OFF_D);
            }
        }

        /// <summary>
        /// Pushes the private proof print toggle into the job type. Values equal to
        /// _lastPrivateJobTypeCurrentValueEnum are ignored. The job type handler is detached until
        /// the end, or until an early return restores it.
        /// </summary>
        private void UiPrivate_ProofPrint_CurrentValueChanged(object sender, EventArgs e)
        {
            if (_uiPrivateProofPrintfeatureManager.GetCurrentValue() != _lastPrivateJobTypeCurrentValueEnum)
            {
                _jobTypefeatureManager.CurrentValueChanged -= new System.EventHandler(jobType_CurrentValueChanged);

                if (_uiPrivateProofPrintfeatureManager.GetCurrentValue() == ValueEnum.SYSTEM_ON_D)
                {

                    _lastPrivateJobTypeCurrentValueEnum = ValueEnum.SYSTEM_ON_D;

                    // Switching to proof from secure print first shows an alert. Cancelling
                    // reverts the private toggle to OFF, with its own handler detached so the
                    // revert is not processed as a user change.
                    if (_JobTypeCurrentValueEnum == ValueEnum.COM_SAMPLE_PRINT_JOB_TYPE_SECURE_PRINT_D)
                    {

                        Obrefen.Printers.Extensions.Common.Data.ActionData actionData = new Obrefen.Printers.Extensions.Common.Data.ActionData();
                        actionData.Dialog = "secure-print-smart-sample-set-alert-dialog";
                        actionData.Request = Obrefen.Printers.Extensions.Common.Data.ActionRequest.OPEN_DIALOG;
                        _uiServices.GetActionCenter().TakeAction(actionData);

                        if (!_userClickedOkOutOfDialog)
                        {
                            _lastPrivateJobTypeCurrentValueEnum = ValueEnum.SYSTEM_OFF_D;
                            _uiPrivateProofPrintfeatureManager.CurrentValueChanged -= new System.EventHandler(UiPrivate_ProofPrint_CurrentValueChanged);
                            _uiPrivateProofPrintfeatureManager.SetCurrentValue(ValueEnum.SYSTEM_OFF_D);
                            _uiPrivateProofPrintfeatureManager.CurrentValueChanged += new System.EventHandler(UiPrivate_ProofPrint_CurrentValueChanged);
                            _jobTypefeatureManager.CurrentValueChanged += new System.EventHandler(jobType_CurrentValueChanged);
                            return;
                        }
                    }

                    // When smart sample set mode is on, the smart sample set dialog must be
                    // confirmed before the job type changes. Cancelling reverts the toggle exactly
                    // as in the secure print case above.
                    if (_SmartSampleSetFeatureManager.GetCurrentValue() == ValueEnum.COM_SMART_SAMPLE_SET_MODE_ON_D)
                    {
                        Obrefen.Printers.Extensions.Common.Data.ActionData actionData = new Obrefen.Printers.Extensions.Common.Data.ActionData();
                        actionData.Dialog = "smart-sample-set-dialog";
                        actionData.Request = Obrefen.Printers.Extensions.Common.Data.ActionRequest.OPEN_DIALOG;
                        _uiServices.GetActionCenter().TakeAction(actionData);

                        if (!_userClickedOkOutOfDialog)
                        {
                            _lastPrivateJobTypeCurrentValueEnum = ValueEnum.SYSTEM_OFF_D;
                            _uiPrivateProofPrintfeatureManager.CurrentValueChanged -= new System.EventHandler(UiPrivate_ProofPrint_CurrentValueChanged);
                            _uiPrivateProofPrintfeatureManager.SetCurrentValue(ValueEnum.SYSTEM_OFF_D);
                            _uiPrivateProofPrintfeatureManager.CurrentValueChanged += new System.EventHandler(UiPrivate_ProofPrint_CurrentValueChanged);
                            _jobTypefeatureManager.CurrentValueChanged += new System.EventHandler(jobType_CurrentValueChanged);
                            return;
                        }
                    }


                    // Both checks passed, or both dialogs were skipped, so the job type becomes
                    // the proof type found among the capabilities.
                    _jobTypefeatureManager.SetCurrentValue(eProofPrintJobTypeSupported);
                }
                else
                {
                    _lastPrivateJobTypeCurrentValueEnum = ValueEnum.SYSTEM_OFF_D;
                    // Switching off restores the pre-toggle job type, or SAMPLE_SET if it was the
                    // proof type, and re-enables smart sample set mode. Example: with the snapshot
                    // PROOF_PRINT and PROOF_PRINT as the supported proof type, the job type
                    // becomes SAMPLE_SET.
                    _jobTypefeatureManager.SetCurrentValue(_JobTypeCurrentValueEnum == eProofPrintJobTypeSupported ? ValueEnum.COM_SAMPLE_PRINT_JOB_TYPE_SAMPLE_SET_D : _JobTypeCurrentValueEnum);

                    if (_SmartSampleSetFeatureManager != null && _SmartSampleSetFeatureManager.IsSupported())
                    {
                        _SmartSampleSetFeatureManager.SetCurrentValue(ValueEnum.COM_SMART_SAMPLE_SET_MODE_ON_D);
                    }
                }

                _jobTypefeatureManager.CurrentValueChanged += new System.EventHandler(jobType_CurrentValueChanged);
            }
        }

        /// <summary>
        /// Declares the private features to the source data integrator, each with an initial value
        /// derived from its real feature, and snapshots the real values the reverse handlers rely
        /// on. It then fetches the private managers, subscribes to them, and seeds the
        /// echo-suppression fields. It must run before any private-to-real or real-to-private
        /// mirroring can happen.
        /// </summary>
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            List<ValueEnum> types = new List<ValueEnum>();

            if (_duplexFeatureManager != null && _duplexFeatureManager.IsSupported())
            {
                // Here only OFF gives an initial false. The current mode is also stored as the one
                // to restore, even if that mode is base option.
                sourceDataIntegrator.AddBooleanFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.UI_PRIVATE_DUPLEX_D), _duplexFeatureManager.GetCurrentValue() == ValueEnum.COM_DUPLEX_OFF_D ? false : true);
                _duplexCurrentValueEnum = _duplexFeatureManager.GetCurrentValue();
            }

            if (_jobIdFeatureManager != null && _jobIdFeatureManager.IsSupported())
            {
                List<ValueEnum> capabilities = _jobIdFeatureManager.GetCapabilities();

                for (int i = 0; i < capabilities.Count; i++)
                {
                    if (capabilities[i] == ValueEnum.COM_BANNERSHEET_SUPPRESSED_D)
                    {
                        _bannerSheetSuppported = true;
                    }
                }

                // The banner page option is offered only if there is more than one job ID
                // capability and one of them is suppressed. Example: {STANDARD, SUPPRESSED} gives
                // SPECIFIED and NONE, starting at NONE when the current value is suppressed.
                if (capabilities.Count > 1 && _bannerSheetSuppported == true)
                {
                    types.Add(ValueEnum.EAR_BANNER_SPECIFIED_D);
                    types.Add(ValueEnum.EAR_BANNER_NONE_D);
                    sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.UI_PRIVATE_BANNERPAGE_D), types, ValueEnum.COM_BASE_OPTION_D, _jobIdFeatureManager.GetCurrentValue() == ValueEnum.COM_BANNERSHEET_SUPPRESSED_D ? ValueEnum.EAR_BANNER_NONE_D : ValueEnum.EAR_BANNER_SPECIFIED_D, false, true);
                }
                // The list is reused for the proof print values below, so it must be emptied here.
                types.Clear();
            }

            if (_2UpFeatureManager != null && _2UpFeatureManager.IsSupported())
            {
                sourceDataIntegrator.AddBooleanFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.UI_PRIVATE_2_UP_D), _2UpFeatureManager.GetCurrentValue() == ValueEnum.COM_2_UP_SMART_EARTH_D);
                _nUpCurrentValueEnum = _2UpFeatureManager.GetCurrentValue();
            }


            if (_draftModeFeatureManager != null && _draftModeFeatureManager.IsSupported())
            {
                sourceDataIntegrator.AddBooleanFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.UI_PRIVATE_DRAFT_MODE_D), _draftModeFeatureManager.GetCurrentValue() == ValueEnum.COM_DRAFT_MODE_ON_D);
            }

            if (_jobTypefeatureManager != null && _jobTypefeatureManager.IsSupported())
            {
                List<ValueEnum> capabilities = _jobTypefeatureManager.GetCapabilities();

                for (int i = 0; i < capabilities.Count; i++)
                {
                    // Same first-match rule as the constructor. Initial private value is SYSTEM_ON
                    // only when the current job type equals that proof type.
                    if (capabilities[i] == ValueEnum.COM_SAMPLE_PRINT_JOB_TYPE_PROOF_PRINT_D || capabilities[i] == ValueEnum.COM_SAMPLE_PRINT_JOB_TYPE_PROOF_SECURE_D)
                    {
                        eProofPrintJobTypeSupported = capabilities[i];

                        types.Add(ValueEnum.SYSTEM_ON_D);
                        types.Add(ValueEnum.SYSTEM_OFF_D);
                        sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.UI_PRIVATE_PROOF_PRINT_D), types, ValueEnum.COM_BASE_OPTION_D, _jobTypefeatureManager.GetCurrentValue() == eProofPrintJobTypeSupported ? ValueEnum.SYSTEM_ON_D : ValueEnum.SYSTEM_OFF_D, false, true);
                        types.Clear();

                        _JobTypeCurrentValueEnum = _jobTypefeatureManager.GetCurrentValue();
                        break;
                    }
                }
            }

            // The private managers exist only after the features above were added. Any that were
            // not added stay unsupported or null and are skipped by every handler that checks
            // them.
            _uiPrivateduplexFeatureManager = _uiServices.GetFeatureManagerProvider().GetBooleanFeatureManager(new FeatureIdentifierClr(FeatureEnum.UI_PRIVATE_DUPLEX_D));

            if (_uiPrivateduplexFeatureManager != null && _uiPrivateduplexFeatureManager.IsSupported())
            {
                _uiPrivateduplexFeatureManager.CurrentValueChanged += new System.EventHandler(UiPrivate_Duplex_CurrentValueChanged);
            }

            _uiPrivateBannerPagefeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.UI_PRIVATE_BANNERPAGE_D));

            if (_uiPrivateBannerPagefeatureManager != null && _uiPrivateBannerPagefeatureManager.IsSupported())
            {
                _uiPrivateBannerPagefeatureManager.CurrentValueChanged += new System.EventHandler(UiPrivate_BannerPage_CurrentValueChanged);
            }

            _uiPrivate2UpFeatureManager = _uiServices.GetFeatureManagerProvider().GetBooleanFeatureManager(new FeatureIdentifierClr(FeatureEnum.UI_PRIVATE_2_UP_D));

            if (_uiPrivate2UpFeatureManager != null && _uiPrivate2UpFeatureManager.IsSupported())
            {

                _uiPrivate2UpFeatureManager.CurrentValueChanged += new System.EventHandler(UiPrivate_2Up_CurrentValueChanged);
                // Seeds the echo guard with the private 2-up value just registered, so the first
                // real user toggle differs from it and is acted on.
                _lastPrivate2upValueSet = _uiPrivate2UpFeatureManager.GetCurrentValue();
            }

            _uiPrivatedraftModeFeatureManager = _uiServices.GetFeatureManagerProvider().GetBooleanFeatureManager(new FeatureIdentifierClr(FeatureEnum.UI_PRIVATE_DRAFT_MODE_D));

            if (_uiPrivatedraftModeFeatureManager != null && _uiPrivatedraftModeFeatureManager.IsSupported())
            {
                _uiPrivatedraftModeFeatureManager.CurrentValueChanged += new System.EventHandler(UiPrivate_DraftMode_CurrentValueChanged);
            }

            _uiPrivateProofPrintfeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.UI_PRIVATE_PROOF_PRINT_D));

            if (_uiPrivateProofPrintfeatureManager != null && _uiPrivateProofPrintfeatureManager.IsSupported())
            {
                _uiPrivateProofPrintfeatureManager.CurrentValueChanged += new System.EventHandler(UiPrivate_ProofPrint_CurrentValueChanged);
                // Seeds the proof print echo guard the same way, with SYSTEM_ON or SYSTEM_OFF as
                // registered above.
                _lastPrivateJobTypeCurrentValueEnum = _uiPrivateProofPrintfeatureManager.GetCurrentValue();
            }

            return true;
        }

        public void Dispose()
        {
        }

    }
}
