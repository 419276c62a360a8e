/*
 * Drives the inserts and exceptions dialogs for special pages, and maps the image-options dialog
 * to a colour or mono variant. An add or edit call runs the base step inside an open transaction,
 * enters a context-tracker non-job context and asks the action center to open the dialog. The
 * dialog manager then calls back into this object through the four listener registrations made in
 * the constructor. Opening sets CurrentContext and an action-center non-job context. OK parses the
 * user's page selection and adds or edits inserts or exceptions. Cancel removes the pending
 * collection, and closing exits both contexts and returns CurrentContext to JOB.
 */
using System.Collections.Generic;
using System.Windows;
using CoreInterop;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.TextResources;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    public class SpecialPagesHandler : SpecialPagesHandlerBase, IVDDialogListener
    {
        /// <summary>
        /// All four dialog ids are registered when the handler is built. The covers dialog reaches
        /// only the default branches below: JOB context on opening, change notification on OK and
        /// the shared reset on closing.
        /// </summary>
        public SpecialPagesHandler(IUIServices uiServices, IDataModelManager dataModelManager) : base(uiServices, dataModelManager)
        {
            _uiServices.GetDialogManager().AddDialogListener("covers-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("inserts-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("exceptions-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("image-options-dialog", this);
        }

        /// <summary>
        /// Both context fields are read here, and each caller runs its base step first, so whatever
        /// that step leaves in them is what gets entered. DialogIsClosing exits this context only
        /// for the inserts and exceptions dialogs, which are the only dialogs opened through this
        /// method.
        /// </summary>
        protected void OpenSpecialPagesDialog(string dialog)
        {
            _uiServices.GetContextTracker().EnterNonJobContext(_currentSpecialPageContext, _currentSpecialPageContextIndex);

            ActionData actionData = new ActionData();
            actionData.Request = ActionRequest.OPEN_DIALOG;
            actionData.Dialog = dialog;

            _uiServices.GetActionCenter().TakeAction(actionData);
        }

        #region Add, Edit

        protected override void DoAddException()
        {
            // The base step and the open-dialog request share one transaction, which is closed
            // with true before the using block disposes it. The other three add and edit overrides
            // follow the same order with their own dialog id.
            using (TransactionRefClr transactionRef = _uiServices.GetOpenTransactionRefClr())
            {
                base.DoAddException();
                OpenSpecialPagesDialog("exceptions-dialog");
                transactionRef.Close(true);
            }
        }

        protected override void DoAddInsert()
        {
            using (TransactionRefClr transactionRef = _uiServices.GetOpenTransactionRefClr())
            {
                base.DoAddInsert();
                OpenSpecialPagesDialog("inserts-dialog");
                transactionRef.Close(true);
            }
        }

        /// <summary>
        /// Edit differs from add only in the base step: the same inserts dialog opens, and
        /// UserClickedOk later picks edit or add from _editState.
        /// </summary>
        protected override void DoEditInsert(SpecialPageItem specialPageItem)
        {
            using (TransactionRefClr transactionRef = _uiServices.GetOpenTransactionRefClr())
            {
                base.DoEditInsert(specialPageItem);
                OpenSpecialPagesDialog("inserts-dialog");
                transactionRef.Close(true);
            }
        }

        protected override void DoEditException()
        {
            using (TransactionRefClr transactionRef = _uiServices.GetOpenTransactionRefClr())
            {
                base.DoEditException();
                OpenSpecialPagesDialog("exceptions-dialog");
                transactionRef.Close(true);
            }
        }

        #endregion

        #region IDialogListener

        public bool DialogIsOpening(string dialogId)
        {
            // Each branch records which special-page kind the dialog works on. Any other
            // registered dialog, such as covers or image options, sets CurrentContext to JOB and
            // enters no action-center context.
            if(dialogId == "inserts-dialog")
            {
                CurrentContext = SpecialPageContext.INSERTS;
                /******************************************************************
                 * ActionCenter non-job context is used to enable or disable
                 * widgets within special pages dialog
                 * ******************************************************************/
                _uiServices.GetActionCenter().EnterNonJobContext(CurrentContext.ToString());
            }
            else if (dialogId == "exceptions-dialog")
            {
                CurrentContext = SpecialPageContext.EXCEPTIONS;
                /******************************************************************
                 * ActionCenter non-job context is used to enable or disable
                 * widgets within special pages dialog
                 * ******************************************************************/
                _uiServices.GetActionCenter().EnterNonJobContext(CurrentContext.ToString());
            }
            else
            {
                CurrentContext = SpecialPageContext.JOB;
            }

            // Opening is never refused.
            return true;
        }

        public void AdjustDialogDataPriorToOpening(string dialogId, DialogData data)
        {
        }

        public void DialogIsClosing(string dialogId, bool isOk)
        {
            // This exit mirrors the context-tracker enter in OpenSpecialPagesDialog, so it is
            // limited to the two dialogs that go through that method.
            if(dialogId == "inserts-dialog")
            {
                _uiServices.GetContextTracker().ExitNonJobContext();
            }
            else if (dialogId == "exceptions-dialog")
            {
                _uiServices.GetContextTracker().ExitNonJobContext();
            }
            // These two lines run for every registered dialog, whether closed with OK or not. They
            // also exit the action-center non-job context that DialogIsOpening entered only for
            // inserts and exceptions.
            CurrentContext = SpecialPageContext.JOB;
            _uiServices.GetActionCenter().ExitNonJobContext();
        }

        public bool UserClickedOk(string dialogId)
        {
            // Everything below runs inside a DESKTOP_UI execution context that is disposed when
            // the method returns, including on the early false return.
            using (new ObrefenExecutionContext(ExecutionContextEnum.DESKTOP_UI, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
            {
                if (dialogId == "inserts-dialog")
                {
                    using (TransactionRefClr transactionRef = _uiServices.GetOpenTransactionRefClr())
                    {
                        List<uint> pagesList = new List<uint>();
                        
                        IOptionFeatureManager insertLocationFeatureManager = _uiServices.GetFeatureManagerProvider()
                            .GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_PRIV_UI_COVER_INSERT_EXCEPTION_INSERT_LOCATION));
                        // Proportional placement stores a single placeholder page 0. Fixed
                        // placement parses the user's selection text, where an open-ended range
                        // may run until the end of the collation.
                        if(insertLocationFeatureManager.GetCurrentValue() == ValueEnum.E_VALUE_PROPORTIONAL)
                        {
                            // Insert page has only controls to select proportional location.
                            // Core takes care of removing proportional location based on number of pages in the collation.
                            pagesList.Add(0);
                        }
                        else
                        {
                            string selection = _uiServices.GetFeatureManagerProvider()
                                    .GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_COVER_INSERT_EXCEPTION_USER_DEFINED_SELECTION)).GetCurrentValue();
                            _specialPagesServices.GetListOfPagesForInserts(selection,
                                CoreInterop.ISpecialPagesServicesClr.OpenEndedRangePolicyEnum.UNTIL_END_OF_COLLATION_ALLOWED, ref pagesList);
                        }

                        // The cap applies to the parsed page count, not to the text: a selection
                        // that yields 251 pages is rejected, 250 passes, and a proportional insert
                        // always has 1.
                        const int MAX_INSERT_PAGES = 250;
                        if (pagesList.Count > MAX_INSERT_PAGES)
                        {
                            string msgString = string.Format(TextResources.TextResources.IDS_INVALID_INSERT_PAGE_RANGE, MAX_INSERT_PAGES.ToString());
                            MessageBox.Show(msgString, TextResources.TextResources.IDS_ERROR, MessageBoxButton.OK, MessageBoxImage.Warning);

                            // The transaction is closed and false is returned before any insert is
                            // added or edited, so the job's inserts are left unchanged.
                            transactionRef.Close(true);
                            return false;
                        }

                        // The wait cursor covers only the add or edit call and is cleared right
                        // after it.
                        System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                        // Only the edit path passes _currentSelectedItems along with the new
                        // pages; add and replace pass just the pages and the context.
                        if (_editState == EditState.EDIT_INSERT)
                        {
                            _specialPagesServices.EditAndCreateInserts(_currentSelectedItems, pagesList, _currentSpecialPageContext);
                        }
                        else // Add/Replace
                        {
                            _specialPagesServices.AddInserts(pagesList, _currentSpecialPageContext);
                        }

                        System.Windows.Input.Mouse.OverrideCursor = null;

                        /************************************
                         * Sending back close status to core
                         * ***********************************/
                        insertLocationFeatureManager.SetCurrentValue(ValueEnum.E_VALUE_PERFORM_NOW);

                        transactionRef.Close(true);
                    }
                }
                else if (dialogId == "exceptions-dialog")
                {
                    using (TransactionRefClr transactionRef = _uiServices.GetOpenTransactionRefClr())
                    {
                        // rangesList starts null and is filled through the ref parameter. Unlike
                        // the inserts path, an open-ended range here may extend to the beginning
                        // of the next collation, and no count cap is applied.
                        List<PageRangeClr> rangesList = null;
                        string selection = _uiServices.GetFeatureManagerProvider()
                            .GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_COVER_INSERT_EXCEPTION_USER_DEFINED_SELECTION)).GetCurrentValue();
                        _specialPagesServices.GetListOfPageRangesForExceptions(selection,
                            CoreInterop.ISpecialPagesServicesClr.OpenEndedRangePolicyEnum.BEGINNING_OF_NEXT_COLLATION_ALLOWED, ref rangesList);

                        System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                        // Same edit-or-add split as for inserts, keyed on EDIT_EXCEPTION instead
                        // of EDIT_INSERT.
                        if (_editState == EditState.EDIT_EXCEPTION)
                        {
                            _specialPagesServices.EditAndCreateExceptions(_currentSelectedItems, rangesList, _currentSpecialPageContext);
                        }
                        else // Add/Replace
                        {
                            _specialPagesServices.AddExceptions(rangesList, _currentSpecialPageContext);
                        }
                        System.Windows.Input.Mouse.OverrideCursor = null;

                        transactionRef.Close(true);
                    }
                }
                // Listeners are notified and true is returned for every dialog id, including
                // covers and image options, which have no branch above.
                NotifySpecialPagesChangedListeners();
                return true;
            }
        }

        /// <summary>
        /// Runs on cancel, before the transaction is rolled back. For inserts or exceptions it
        /// removes the collection made for the pending add or edit in the current context, each in
        /// its own closed transaction. Other dialog ids do nothing.
        /// </summary>
        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.DESKTOP_UI, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
            {
                if ( dialogId == "inserts-dialog" )
                {
                    using (TransactionRefClr transactionRef = _uiServices.GetOpenTransactionRefClr())
                    {
                        /******************************************************
                         * Based on the context and current selected items, find the page collection in the job, remove it
                         * ******************************************************/
                        _specialPagesServices.RemoveInsertCollectionforAddOrEditDueToCancelOrError(
                           _currentSpecialPageContext);

                        transactionRef.Close(true);
                    }
                }
                else if ( dialogId == "exceptions-dialog" )
                {
                    using (TransactionRefClr transactionRef = _uiServices.GetOpenTransactionRefClr())
                    {
                        _specialPagesServices.RemoveExceptionCollectionforAddOrEditDueToCancelOrError(
                            _currentSpecialPageContext);

                        transactionRef.Close(true);
                    }
                }
            }
        }

        /// <summary>
        /// Only image-options is substituted. When the option type is supported, colour and mono
        /// values give the matching production dialog. Any other value asserts and falls through,
        /// as does an unsupported or null manager, so the original id is returned.
        /// </summary>
        public string CalculateDialogToDisplay(string dialogId)
        {
            // Handle "FEAT_PRIV_UI_IMAGE_OPTIONS_TYPE"
            if (dialogId == "image-options-dialog")
            {
                IOptionFeatureManager imageOptionsTypeFeatureManager = _uiServices.GetFeatureManagerProvider()
                                    .GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_PRIV_UI_IMAGE_OPTIONS_TYPE));
                if(imageOptionsTypeFeatureManager != null && imageOptionsTypeFeatureManager.IsSupported())
                {
                    switch(imageOptionsTypeFeatureManager.GetCurrentValue())
                    {
                        default:
                            // Filter Unsupported selections, add cases as necessary
                            ObrefenDebug.Assert(false, "Unhandled value for FEAT_PRIV_UI_IMAGE_OPTIONS_TYPE: " + imageOptionsTypeFeatureManager.GetCurrentValue().ToString());
                            break;
                        case ValueEnum.E_VALUE_COLOR:
                            return "production-color-dialog";
                        case ValueEnum.E_VALUE_MONO:
                            return "production-mono-dialog";
                    }
                }
            }

            return dialogId;
        }

        #endregion
    }
}
