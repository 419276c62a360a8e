/*
 * Dialog contract: Initialize takes an action handler and OK, cancel and help commands; ShowDialog
 * returns a nullable bool result.
 */
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel.Interfaces
{
    public interface IDialogPresenter
    {
        void Initialize(IActionHandler actionHandler, RelayCommand okCommand, RelayCommand cancelCommand, RelayCommand helpCommand);
        bool? ShowDialog();
        void OnOk();
        void OnCancel();
    }
}
