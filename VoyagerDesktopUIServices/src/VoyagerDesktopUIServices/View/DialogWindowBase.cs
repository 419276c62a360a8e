/*
 * Base of modal dialogs: the constructor fixes width, sizing and placement from the dialog data
 * and sets the title, Initialize receives the handler and commands, and OnOk or OnCancel end the
 * dialog by setting DialogResult. Subclasses supply the content panel.
 */
using System.Windows;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Base of the dialog windows that the presentation provider creates from dialog data. The
    /// dialog manager hands in the commands and shows the window modally; OK and Cancel close it
    /// with the matching dialog result.
    /// </summary>
    public abstract class DialogWindowBase : Window, IDialogPresenter
    {
        protected DialogData _data;
        protected IViewModelServices _viewModelServices;
        protected IActionHandler _actionHandler;
        protected RelayCommand _okCommand;
        protected RelayCommand _cancelCommand;
        protected RelayCommand _helpCommand;

        public DialogWindowBase(DialogData data, IViewModelServices viewModelServices)
        {
            _data = data;
            _viewModelServices = viewModelServices;

            // Each of the three hide styles gets the wider window; every other style gets the
            // standard width.
            Width = data.StyleType == DialogStyle.DIALOG_OK_CANCEL_HIDE || data.StyleType == DialogStyle.DIALOG_OK_HIDE
                    || data.StyleType == DialogStyle.DIALOG_OK_CANCEL_HIDE_WITHOUT_WARNING_ICON
                ? VDConstants.OK_CANCEL_HIDE_DIALOG_WINDOW_WIDTH
                : VDConstants.OK_CANCEL_DIALOG_WINDOW_WIDTH;
            // Width stays fixed and height follows the content.
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            if (data.DialogTitle != null)
            {
                viewModelServices.GetStringRequestManager().UpdateDisplayString(data.DialogTitle);
                Title = data.DialogTitle.DisplayString;
            }
        }

        /// <summary>
        /// Only stores the handler and commands; an override should call this so the fields are
        /// set.
        /// </summary>
        public virtual void Initialize(IActionHandler actionHandler, RelayCommand okCommand, RelayCommand cancelCommand, RelayCommand helpCommand)
        {
            _actionHandler = actionHandler;
            _okCommand = okCommand;
            _cancelCommand = cancelCommand;
            _helpCommand = helpCommand;
        }

        public abstract Panel GetContentPanel();

        public DialogPosition GetDialogPosition()
        {
            return _data.PositionType;
        }

        public virtual void OnOk()
        {
            // In WPF, setting DialogResult closes a window shown with ShowDialog and throws if it
            // was not shown modally.
            DialogResult = true;
        }

        public virtual void OnCancel()
        {
            DialogResult = false;
        }
    }
}
