using System;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using static ObbeNo.DataModelIdsClr;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using CoreInterop;
using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using VoyagerDesktopUIServices.TextResources;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    /// <summary>
    /// Listens to the secure, proof, store-file, saved-job and delay dialogs so it can fill the
    /// save name and mailbox before they open, and keep the user's choice when they close.
    /// </summary>
    public class JobTypeHandler : JobTypeHandlerBase, IVDDialogListener
    {
        IVDUIServices _vdUIServices;
        /// <summary>
        /// Starts true so that ValidateJobType returns success if no listened dialog has closed
        /// yet. DialogIsClosing overwrites it with the result of the last dialog that closed.
        /// </summary>
        bool        _userClickedOkOutOfDialog = true;

        public JobTypeHandler(IVDUIServices uiServices, IPrinterPropertyBag userProperties)
            : base(uiServices, userProperties)
        {
            _vdUIServices = uiServices;

            _vdUIServices.GetDialogManager().AddDialogListener("secure-print-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("proof-print-with-job-name-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("store-file-in-folder-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("saved-job-dialog", this);

            _vdUIServices.GetDialogManager().AddDialogListener("delay-print-dialog", this);
        }

        #region IVDDialogListener Members

        public Boolean DialogIsOpening(String dialogId)
        {
            //Initialize use document name for job to true if it's not initialized. This is to handle
            //the situation when the job server is not available and the Save Name list is empty.
            if ((dialogId == "store-file-in-folder-dialog") || (dialogId == "saved-job-dialog"))
            {
                // Defaults to false so that a missing or unreadable property counts as "do not use
                // the document name".
                Boolean useDocNameProp = false;
                try
                {
                    useDocNameProp = _userProperties.GetBool(JobTypeHandlerBase.USE_DOCUMENT_NAME_FOR_JOB);
                }
                catch
                {

                }

                // Only applies when no save name was entered and the stored preference is to use
                // the document name. The placeholder text is written without marking the feature
                // as specified, so later checks still treat it as not user-entered.
                if ((_saveNameFeature.IsSpecified() == false) && (useDocNameProp == true))
                {
                    _saveNameFeature.SetCurrentValue(TextResources.TextResources.IDS_USE_DOCUMENT_NAME);
                    _saveNameFeature.SetIsSpecified(false);
                }

                // Fix CQ 00022798 - EA356W-AS01-34ppm - Microsoft-ANSI - V3CL
                // handle the select in mailbox scenario
                //
                // Implement two way syncrhonization from the selection in the mailbox drop down list to
                // the mailbox feature for the ability to select a mailbox in the library view and then
                // where select saved job is pressed the mailbox drop down list will reflect the select in
                // the mailbox features value!
                if (dialogId == "store-file-in-folder-dialog")
                {
                    ObrefenDebug.Assert(_mailboxFeature != null && _uiMailboxFeature != null);
                    // Item1 of the capabilities is treated as the default mailbox. A non-default
                    // value chosen elsewhere is copied into the drop-down so it shows as selected.
                    if (_mailboxFeature.GetCurrentValue() != _mailboxFeature.GetCapabilities().Item1)
                    {
                        // To cover the scenario when a user selects a mailbox from the library, then doesn't
                        // modify it and clicks Save action button. In that case we need to update the color
                        // of the mailbox drop down to the select value per requirements!
                        _uiMailboxFeature.SetCurrentValue(_mailboxFeature.GetCurrentValue());
                    }
                    else if (_mailboxFolder != _mailboxFeature.GetCurrentValue())
                    {
                        // Make sure that the color is reset to the default, e.g. not set by the user!
                        // Only call when the selection in the library has changed not if this is a default
                        // value or if the user changed the selection to the default value.
                        _uiMailboxFeature.SetIsSpecified(false);
                    }
                }
            }

            return true;
        }

        public void AdjustDialogDataPriorToOpening(String dialogId, DialogData data)
        {

        }

        public Boolean UserClickedOk(String dialogId)
        {
            //Update user property
            if ((dialogId == "store-file-in-folder-dialog") || (dialogId == "saved-job-dialog"))
            {
                // The flag is stored as the inverse of "save name specified". A typed name turns
                // document-name use off, and an empty name turns it on.
                _userProperties.SetBool(JobTypeHandlerBase.USE_DOCUMENT_NAME_FOR_JOB, !_saveNameFeature.IsSpecified());
            }

            // Fix CQ 00022798 - EA356W-AS01-34ppm - Microsoft-ANSI - V3CL
            // handle the select in mailbox scenario
            //
            if (dialogId == "store-file-in-folder-dialog")
            {
                ObrefenDebug.Assert(_mailboxFeature != null && _uiMailboxFeature != null);
                // The folder is cached here so DialogIsOpening can tell whether the mailbox
                // changed outside this dialog since the last OK.
                _mailboxFolder = _uiMailboxFeature.GetCurrentValue();
                _mailboxFeature.SetCurrentValue(_mailboxFolder);
            }

            return true;
        }
        /// <summary>
        /// Returns false when the user must fix missing job details and then cancels the reopened
        /// dialog. Each failure path shows an alert, reopens the matching dialog and returns the OK
        /// or Cancel result of that dialog.
        /// </summary>
        public Boolean ValidateJobType()
        {
            IFeatureManagerProvider featurMgrProvider = _uiServices.GetFeatureManagerProvider();
            using (OptionFeatureRefClr jobTypeFeatureRef = (OptionFeatureRefClr)featurMgrProvider.GetFeatureRef(new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PrintJobMedia_FN_JobType)))
            {
                if (_saveNameFeature != null && _saveNameFeature.IsSupported())
                {
                    Boolean useDocNameProp = false;

                    try
                    {
                        useDocNameProp = _userProperties.GetBool(JobTypeHandlerBase.USE_DOCUMENT_NAME_FOR_JOB);
                    }
                    catch
                    {

                    }

                    String saveName = _saveNameFeature.GetCurrentValue();
                    // The stored-job value is the fallback that GetCurrentOptionValue returns when
                    // no current option is set.
                    ValueEnum jobTypeValue = jobTypeFeatureRef.GetCurrentOptionValue(ValueEnum.PrintJobMedia_JobType_StoredJob);
                    // for the MFD Job Type is "Stored File", for the Printer Job Type is "Secure/Personal/Saved"
                    if ((jobTypeFeatureRef.IsValueSupported(ValueEnum.PrintJobMedia_JobType_StoreFile)) &&
                        (jobTypeFeatureRef.GetCurrentOptionValue(ValueEnum.PrintJobMedia_JobType_StoredJob) == ValueEnum.PrintJobMedia_JobType_StoreFile))
                    {
                        //// For the Stored File store to mailbox job, 
                        var storeFile = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.Save_FN_MailboxNumber, FeatureEnum.PrintJobMedia_FN_MailboxNumber, FeatureEnum.Save_FN));
                        bool secureSavedJob = _secureSavedJobFeature.GetCurrentValue();
                        bool mailboxFolderNumSpecified = storeFile.IsSpecified();
                        //// For the Stored File store to mailbox job, 
                        if (_mailboxFeature != null)
                        {
                            bool mailboxNameSpecified = _mailboxFeature.IsSpecified();
                            // This fails when there is no name and the document name is not used,
                            // when no mailbox is chosen, or when the secure option is on but no
                            // folder number was given.
                            if ((saveName.Length == 0 && !useDocNameProp) || (mailboxNameSpecified == false || (secureSavedJob && mailboxFolderNumSpecified == false)))
                            {   // Alert the user to fix the problem
                                // CalculateDialogToDisplay may return null under network
                                // accounting. In that case LaunchDialog receives null instead of a
                                // dialog id.
                                String dialogId = CalculateDialogToDisplay("store-file-in-folder-required-message-dialog");

                                // Set up the alert and show it
                                _uiServices.GetDialogManager().LaunchDialog(dialogId, null);

                                // Re-open the Save Options dialog
                                dialogId = CalculateDialogToDisplay("store-file-in-folder-dialog");
                                _uiServices.GetDialogManager().LaunchDialog(dialogId, null);

                                // This comes from DialogIsClosing for the reopened dialog, so it
                                // only reflects that dialog if LaunchDialog closes it before
                                // returning.
                                return _userClickedOkOutOfDialog;

                            }
                        }
                    }
                    else if ((jobTypeFeatureRef.IsValueSupported(ValueEnum.PrintJobMedia_JobType_Personal) && jobTypeFeatureRef.GetCurrentOptionValue(ValueEnum.PrintJobMedia_JobType_StoredJob) == ValueEnum.PrintJobMedia_JobType_Personal)
                            || (jobTypeFeatureRef.IsValueSupported(ValueEnum.PrintJobMedia_JobType_Saved) && jobTypeFeatureRef.GetCurrentOptionValue(ValueEnum.PrintJobMedia_JobType_StoredJob) == ValueEnum.PrintJobMedia_JobType_Saved))
                    {
                        IOptionFeatureManager typeOfJob = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_SAVE_DISPOSITION, FeatureEnum.JobAssembly_FN_OutputDestination));
                        ValueEnum outputDestination = typeOfJob.GetCurrentValue();
                        //// this is checking saved job
                        //// this is checking save location 
                        //// this is checking if Save Location = Delay 
                        // Title is empty no document name or use document name was checked.
                        if ((saveName.Length == 0 && !useDocNameProp))
                        {
                            // Save Name, Save Location and Save And / Or Print are not set to "Delay".
                            if ((_saveLocationFeature == null) || !_saveLocationFeature.IsSupported() ||
                                (((outputDestination == ValueEnum.JobAssembly_OutputDestination_Save) || (outputDestination == ValueEnum.JobAssembly_OutputDestination_SavePrint) || (outputDestination == ValueEnum.JobAssembly_OutputDestination_SaveHoldForPrint)) && (_saveDisposition != null && !_saveDisposition.IsValueSupported(ValueEnum.SaveDisposition_DelayUntilAvailable))))
                            {    // Alert the user to save title has no text. Must either enter text or select Delay in Save Options


                                String dialogVal = CalculateDialogToDisplay("saved-job-required-message3-dialog");
                                // Set up the alert and show it
                                _uiServices.GetDialogManager().LaunchDialog(dialogVal, null);

                                // Re-open the Save As dialog
                                dialogVal = CalculateDialogToDisplay("saved-job-dialog");
                                _uiServices.GetDialogManager().LaunchDialog(dialogVal, null);

                                return _userClickedOkOutOfDialog;
                            }

                            // Alert the user to fix the problem
                            String dialogId = CalculateDialogToDisplay("saved-job-required-message1-dialog");

                            // Set up the alert and show it
                            _uiServices.GetDialogManager().LaunchDialog(dialogId, null);

                            // Re-open the Save As dialog
                            dialogId = CalculateDialogToDisplay("saved-job-dialog");
                            _uiServices.GetDialogManager().LaunchDialog(dialogId, null);

                            return _userClickedOkOutOfDialog;

                        }
                    }
                }
            }
            return true;
        }

        public void ProcessDialogCancelBeforeRollingBackTransaction(String dialogId)
        {

        }
        #endregion

        #region IUIHandler Members

        public void DialogIsClosing(string dialogId, Boolean isOk)
        {
            _userClickedOkOutOfDialog = isOk;
        }
        #endregion
        #region ISourceDataIntegrator Members
        #endregion 

        #region IChangeable Members
        #endregion
        #region IDisplayValueTranslator
        #endregion
        #region IStringDisplayValueTranslator

        #endregion
        #region IBoolDisplayValueTranslator
        #endregion
        #region IDisposable Members
        #endregion

        #region Private Functions

        /// <summary>
        /// Standard accounting returns the id unchanged. Network accounting returns null, so no
        /// dialog is shown. Any other mode also returns the id unchanged.
        /// </summary>
        public String CalculateDialogToDisplay(string dialogId)
        {
            using (OptionFeatureRefClr accountingTypeFeatureRef = (OptionFeatureRefClr)_vdUIServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.AccountingAndJobLog_FN_AccountingType, FeatureEnum.PrintJobMedia_FN_UserName)))
            using (OptionFeatureRefClr authenticationFeatureRef = (OptionFeatureRefClr)_vdUIServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.AccountingAndJobLog_FN_AccountingType, FeatureEnum.AccountingAndJobLog_FN_AuthenticationMode)))
            {
                if (authenticationFeatureRef.IsSupported() && authenticationFeatureRef.GetCurrentOptionValue(ValueEnum.AccountingAndJobLog_AccountingType_Authentication) == ValueEnum.AccountingAndJobLog_AccountingType_Obrefen_Standard_Accounting)
                {
                    return dialogId;
                }
                else if (accountingTypeFeatureRef.IsSupported() && accountingTypeFeatureRef.GetCurrentOptionValue(ValueEnum.AccountingAndJobLog_AccountingType_Authentication) == ValueEnum.AccountingAndJobLog_AccountingType_NetworkAccounting)
                {
                    dialogId = null;
                }
            }
            return dialogId;
        }

        #endregion
    }
}
