using VoyagerDesktopUIServices.ViewModel.Data;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// Registered with the DialogManager for a dialog id; told as the dialog opens and closes.
    /// </summary>
    public interface IVDDialogListener
    {
        /// <summary>
        /// Returning false keeps the dialog from opening.
        /// </summary>
        bool DialogIsOpening(string dialogId);

        /// <summary>
        /// Returns the id of the dialog to show instead, or null when no dialog is needed.
        /// </summary>
        string CalculateDialogToDisplay(string dialogId);

        void AdjustDialogDataPriorToOpening(string dialogId, DialogData data);

        /// <summary>
        /// Returning false keeps the dialog open.
        /// </summary>
        bool UserClickedOk(string dialogId);

        void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId);

        void DialogIsClosing(string dialogId, bool isOk);
    }
}
