/*
 * Main window contract: initialized with an action handler and view model services, attached to a
 * parent window handle, titled, shown and hidden. It has OK, Cancel, Close, initialized and help
 * commands, a content panel to fill, and a LogCurrentSettings event.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel.Interfaces
{
    public interface IMainWindow
    {
        void Initialize(IActionHandler actionHandler, IViewModelServices viewModelServices);
        void SetParent(IntPtr intPtr);
        void SetWindowTitle(string sTitle);
        void ShowWindow();
        void HideWindow();
        ICommand OkCommand { get; set; }
        ICommand CancelCommand { get; set; }
        ICommand CloseCommand { get; set; }
        ICommand InitializedCommand { get; set; }
        RelayCommand HelpCommand { get; set; }
        Panel GetContentPanel();
        event EventHandler LogCurrentSettings;
    }
}
