using System;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Handlers;

namespace VoyagerDesktopUIServices.ViewModel.Molecules
{
    /// <summary>
    /// This class is the molecule used to display and validate the Accouting Tab
    /// </summary>
    internal class AccountingTabItemMolecule : TabItemMolecule
    {
        /// <summary>
        /// The handler used to display and validate accouting
        /// </summary>
        private AccountingCodesHandler _accountingCodesHandler;

        /// <summary>
        /// This constructor initializes the tab display & validation handler
        /// </summary>
        /// <param name="data">The tab data</param>
        /// <param name="uiServices">The instance of the UIServices</param>
        public AccountingTabItemMolecule(TabData data, IUIServices uiServices)
            : base(data, uiServices)
        {
            // The handler is only obtained when the services object is the concrete UIServices;
            // with any other implementation it stays null.
            _accountingCodesHandler = uiServices is UIServices ? (uiServices as UIServices).GetAccountingCodesHandler() : null;
        }

        /// <summary>
        /// Tests if the tab is valid
        /// </summary>
        /// <returns>True if the tab is valid</returns>
        public bool IsValidTab()
        {
            try
            {
                // If the handler is null this call throws and the catch below treats the tab as
                // valid.
                AccountingCodesHandler.ErrorType validationError = _accountingCodesHandler.GetValidationError();
                if (validationError != AccountingCodesHandler.ErrorType.NONE)
                {
                    // Only one message is shown per check, the single error type the handler
                    // reports.
                    DisplayInvalidOrMissingInputDialog(validationError);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                // Any exception during validation is reported through the assert and then the tab
                // counts as valid, so a fault in the handler never blocks leaving the tab.
                ObrefenDebug.Assert(false, "Exception thrown when validating Accounting Tab: " + e.Message);
                return true;
            }
        }

        /// <summary>
        /// Displays the specific error message
        /// </summary>
        /// <param name="errorType">The error type that indicates the message to display</param>
        private void DisplayInvalidOrMissingInputDialog(AccountingCodesHandler.ErrorType errorType)
        {
            // Unknown error types show no dialog, but the tab is still reported invalid by the
            // caller.
            switch (errorType)
            {
                case AccountingCodesHandler.ErrorType.INVALID_ID:
                    System.Windows.MessageBox.Show(TextResources.TextResources.IDS_INVALID_ID_MESSAGE, TextResources.TextResources.IDS_INVALID_ID, System.Windows.MessageBoxButton.OK);
                    break;
                case AccountingCodesHandler.ErrorType.INVALID_PASSCODE:
                    System.Windows.MessageBox.Show(TextResources.TextResources.IDS_INVALID_PASSCODE_MESSAGE, TextResources.TextResources.IDS_INVALID_PASSCODE, System.Windows.MessageBoxButton.OK);
                    break;
                case AccountingCodesHandler.ErrorType.EMPTY_REQUIRED_FIELD:
                    System.Windows.MessageBox.Show(TextResources.TextResources.IDS_REQUIRED_FIELD_EMPTY, TextResources.TextResources.IDS_ACCOUNTING_CODES_REQUIRED, System.Windows.MessageBoxButton.OK);
                    break;
                default:
                    break;
            }
        }
    }
}
