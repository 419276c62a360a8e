/*
 * Imports and exports job tickets as .xpf files through the data model manager, acting as listener
 * for the import and export dialogs. Export runs when the export dialog is confirmed. Import runs
 * when the import dialog opens: the handler saves the job, sender and recipient names and the
 * banner and start messages, joins the open group transaction, then imports. Confirming closes the
 * transaction with true and puts the saved text back wherever the imported ticket enabled the
 * matching option, while cancelling closes it with false. The saved fields and _transactionRef
 * carry state from DialogIsOpening to the OK or cancel callback.
 */
using System.Collections.Generic;

        using TR = VoyagerDesktopUIServices.TextResources.TextResources;

using UIS = VoyagerDesktopUIServices.ViewModel;
using Obrefen.Printers.Extensions.Common;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using static ObbeNo.DataModelIdsClr;
using CoreInterop;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    //handler class to import and export XPIF
    public class ImportExportXpifHandler : IUIHandler, IVDDialogListener
    {
        private UIS.UIServices _uiServices;
        private IDataModelManager _dataModelManager;

        /// <summary>
        /// Group transaction joined when an import starts. It is closed and disposed by
        /// UserClickedOk or ProcessDialogCancelBeforeRollingBackTransaction for the import dialog.
        /// </summary>
        private TransactionRefClr _transactionRef;

        /// <summary>
        /// Read just before ImportXpif runs, so these hold the state from before the import, which
        /// UserClickedOk can write back.
        /// </summary>
        private string _sSaveJobName;
        private string _sSaveSenderName;
        private string _sSaveRecipientName;
        private string _sSaveBannerMsg;
        private string _sSaveStartMsg;

        /// <summary>
        /// Whether each name was specified before the import. False makes UserClickedOk clear that
        /// name instead of writing back the saved text.
        /// </summary>
        private bool _bJobNameSpecified = false;
        private bool _bSenderNameSpecified = false;
        private bool _bRecipientNameSpecified = false;


        public ImportExportXpifHandler(UIS.UIServices uiServices, IDataModelManager dataModelManager)
        {
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;

            // Both dialogs send their open, OK and cancel callbacks to this one instance, so each
            // callback below branches on dialogId.
            _uiServices.GetDialogManager().AddDialogListener("import-xpif-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("export-xpif-dialog", this);
        }


        //used to integrate source data that is required by the handler
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            // All five features get the same two-value list, with VALUE_ENUM_DISABLED passed for
            // both value arguments. These are the five options that UserClickedOk tests after an
            // import.
            List<ValueEnum> OptionValues = new List<ValueEnum>();

            OptionValues.Add(ValueEnum.VALUE_ENUM_ENABLED);
            OptionValues.Add(ValueEnum.VALUE_ENUM_DISABLED);

            sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_FAX_SEND), OptionValues, ValueEnum.VALUE_ENUM_DISABLED, ValueEnum.VALUE_ENUM_DISABLED, true, true);
            sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_FAX_RECEIVE), OptionValues, ValueEnum.VALUE_ENUM_DISABLED, ValueEnum.VALUE_ENUM_DISABLED, true, true);
            sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_SPLIT_JOB), OptionValues, ValueEnum.VALUE_ENUM_DISABLED, ValueEnum.VALUE_ENUM_DISABLED, true, true);
            sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_BANNER_SHEET_PRINTING), OptionValues, ValueEnum.VALUE_ENUM_DISABLED, ValueEnum.VALUE_ENUM_DISABLED, true, true);
            sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_START_MESSAGE_PRINTING), OptionValues, ValueEnum.VALUE_ENUM_DISABLED, ValueEnum.VALUE_ENUM_DISABLED, true, true);

            return true;
        }


        //IVDDialogListener methods
        public bool DialogIsOpening(string dialogId)
        {
            if (dialogId == "import-xpif-dialog")
            {             
                //prompt user for file to be used for the import
                Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
                // File dialog filters use description|pattern pairs, so the picker shows the
                // localized job ticket label and lists only *.xpf files. The existence and name
                // checks make the picker reject a path to a missing file.
                fileDialog.Filter = TR.IDS_OBREFEN_JOB_TICKET + " (*.xpf)|*.xpf";
                fileDialog.Title = TR.IDS_IMPORT_OBREFEN_JOB_TICKET;
                fileDialog.CheckFileExists = true;
                fileDialog.CheckPathExists = true;
                fileDialog.ValidateNames = true;
                fileDialog.DefaultExt = ".xpf";

                string fileName = "";

                // ShowDialog returns a nullable bool. Only true means a file was chosen; false or
                // null both take the cancel branch.
                bool? dialogFlag = fileDialog.ShowDialog();

                if (dialogFlag == true)
                {
                    fileName = fileDialog.FileName;

                    // These values must be read before ImportXpif, which may overwrite these
                    // features.
                    _bJobNameSpecified = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_JOB_NAME)).IsSpecified();
                    _sSaveJobName = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_JOB_NAME)).GetCurrentValue();

                    _bSenderNameSpecified = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_SENDER_NAME)).IsSpecified();
                    _sSaveSenderName = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_SENDER_NAME)).GetCurrentValue();

                    _bRecipientNameSpecified = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_RECIPIENT_NAME)).IsSpecified();
                    _sSaveRecipientName = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_RECIPIENT_NAME)).GetCurrentValue();

                    IStringFeatureManager sfm = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_BANNER_MESSAGE));
                    // The banner and start messages are saved only when specified; otherwise the
                    // field is cleared, so nothing from an earlier import is restored on OK.
                    _sSaveBannerMsg = null;
                    _sSaveStartMsg = null;
                    if (sfm != null && sfm.IsSpecified() == true)
                    {
                        _sSaveBannerMsg = sfm.GetCurrentValue();
                    }

                    IStringFeatureManager sfm2 = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_START_PAGE_MESSAGE));
                    if (sfm2 != null && sfm2.IsSpecified() == true)
                    {
                        _sSaveStartMsg = sfm2.GetCurrentValue();
                    }

                    //become an owner of an open group transaction
                    _transactionRef = _uiServices.GetOpenGroupTransactionRefClr();

                    // The transaction is taken before importing, so the imported changes join it.
                    // It stays open until the user confirms or cancels the import dialog.
                    _dataModelManager.GetManagedDataModelManager().ImportXpif(fileName);
                }
                else
                {
                    // Cancelling the file picker returns false without taking a transaction or
                    // changing any saved field.
                    return false;
                }
            }

            // Any other dialog, including the export dialog, opens with no preparation.
            return true;
        }

        //IVDDialogListener methods
        public bool UserClickedOk(string dialogId)
        {
            // Export runs only on OK. If the save picker is cancelled, nothing is written and the
            // method still returns true.
            if (dialogId == "export-xpif-dialog")
            {
                Microsoft.Win32.SaveFileDialog fileDialog = new Microsoft.Win32.SaveFileDialog();
                fileDialog.Filter = TR.IDS_OBREFEN_JOB_TICKET + " (*.xpf)|*.xpf";
                fileDialog.Title = TR.IDS_EXPORT_OBREFEN_JOB_TICKET;
                fileDialog.DefaultExt = ".xpf";

                string fileName = "";

                bool? dialogFlag = fileDialog.ShowDialog();

                if (dialogFlag == true)
                {
                    fileName = fileDialog.FileName;

                    _dataModelManager.GetManagedDataModelManager().ExportXpif(fileName);
                }
            }
            else if(dialogId == "import-xpif-dialog")
            {
                //close the transaction, inform all listeners featue(s) may have been updated
                _transactionRef.Close(true);
                // After disposal the reference is not used again until the next import sets it.
                _transactionRef.Dispose();

                // Each block below checks an option as the import left it and, when that option is
                // enabled, undoes the import's change to the related text. Example: the job name
                // was unspecified before the import, and the ticket enables fax send and sets a
                // job name. The name is then reset to an empty, unspecified value. Had the name
                // been specified before, its saved text would be written back instead.
                if(_uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_FAX_SEND)).GetCurrentValue() == ValueEnum.VALUE_ENUM_ENABLED)
                {
                    if (_bJobNameSpecified == false)
                    {
                        _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_JOB_NAME)).SetCurrentValue("");
                        _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_JOB_NAME)).SetIsSpecified(false);
                    }
                    else
                    {
                        _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_JOB_NAME)).SetCurrentValue(_sSaveJobName);
                    }
                }
                else
                {
                    // With fax send not enabled, the imported job name is kept unless it is null
                    // or empty. In that case it is set to an empty string and marked unspecified.
                    string fax_job_name = "";
                    fax_job_name = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_JOB_NAME)).GetCurrentValue();

                    if (string.IsNullOrEmpty(fax_job_name))
                    {
                        _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_JOB_NAME)).SetCurrentValue("");
                        _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_JOB_NAME)).SetIsSpecified(false);
                    }
                }

                // The sender name follows the job name rule, tied to fax receive. With fax receive
                // not enabled, the imported sender name is kept as it is.
                if (_uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_FAX_RECEIVE)).GetCurrentValue() == ValueEnum.VALUE_ENUM_ENABLED)
                {
                    if (_bSenderNameSpecified == false)
                    {
                        _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_SENDER_NAME)).SetCurrentValue("");
                        _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_SENDER_NAME)).SetIsSpecified(false);
                    }
                    else
                    {
                        _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_SENDER_NAME)).SetCurrentValue(_sSaveSenderName);
                    }
                }

                // The recipient name follows the split job option in the same way, with no change
                // when split job is not enabled.
                if (_uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_SPLIT_JOB)).GetCurrentValue() == ValueEnum.VALUE_ENUM_ENABLED)
                {
                    if (_bRecipientNameSpecified == false)
                    {
                        _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_RECIPIENT_NAME)).SetCurrentValue("");
                        _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_RECIPIENT_NAME)).SetIsSpecified(false);
                    }
                    else
                    {
                        _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_RECIPIENT_NAME)).SetCurrentValue(_sSaveRecipientName);
                    }
                }

                // Banner and start messages are written back without touching their specified
                // flag. A null manager skips the write.
                if (_uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_BANNER_SHEET_PRINTING)).GetCurrentValue() == ValueEnum.VALUE_ENUM_ENABLED)
                {
                    IStringFeatureManager sfm = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_BANNER_MESSAGE));
                    
                    if (sfm != null)
                    {
                        // This may write null if no banner message was saved for this import.
                        sfm.SetCurrentValue(_sSaveBannerMsg);
                    }
                }

                if (_uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_START_MESSAGE_PRINTING)).GetCurrentValue() == ValueEnum.VALUE_ENUM_ENABLED)
                {
                    IStringFeatureManager sfm = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_START_PAGE_MESSAGE));
                    
                    if (sfm != null)
                    {
                        // Writes null when no start message was specified before the import.
                        sfm.SetCurrentValue(_sSaveStartMsg);
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Only the import dialog holds a transaction. It is closed with false, the opposite of the
        /// OK path, and disposed, so the reference is not used again until the next import.
        /// </summary>
        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
            if (dialogId == "import-xpif-dialog")
            {
                _transactionRef.Close(false);
                _transactionRef.Dispose();
            }
        }


        /// <summary>
        /// Nothing is needed at close, because OK and cancel are handled in UserClickedOk and
        /// ProcessDialogCancelBeforeRollingBackTransaction.
        /// </summary>
        public void DialogIsClosing(string dialogId, bool isOk)
        {
        }

        public void AdjustDialogDataPriorToOpening(string dialogId, VoyagerDesktopUIServices.ViewModel.Data.DialogData data)
        {
        }

        /// <summary>
        /// Returns the requested id unchanged, so neither dialog is swapped for another.
        /// </summary>
        public string CalculateDialogToDisplay(string dialogId)
        {
            return dialogId;
        }

        public void Dispose()
        {
        }
    }
}
