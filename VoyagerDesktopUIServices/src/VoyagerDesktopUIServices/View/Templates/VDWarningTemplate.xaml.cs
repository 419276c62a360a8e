/*
 * Builds a warning dialog with OK and Cancel: the constructor loads the markup and sets both
 * button texts, and Initialize wires the commands, hiding Cancel when the caller passes no cancel
 * command.
 */
using System.Windows;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.ViewModel.Data;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Warning dialog: the warning icon beside the dialog content, with OK and Cancel.
    /// </summary>
    public partial class VDWarningTemplate : DialogWindowBase
    {
        public VDWarningTemplate(DialogData data, IViewModelServices viewModelServices)
            : base(data, viewModelServices)
        {
            InitializeComponent();

            Ok.Content = TextResources.TextResources.IDS_OK;
            Cancel.Content = TextResources.TextResources.IDS_CANCEL;
        }

        public override void Initialize(IActionHandler actionHandler, RelayCommand okCommand, RelayCommand cancelCommand, RelayCommand helpCommand)
        {
            base.Initialize(actionHandler, okCommand, cancelCommand, helpCommand);

            Ok.Command = okCommand;
            // With a null cancelCommand the Cancel button is collapsed rather than left without a
            // command, so the dialog offers OK alone.
            if (cancelCommand != null)
            {
                Cancel.Command = cancelCommand;
            }
            else
            {
                Cancel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hands the base class the panel that receives the dialog content beside the icon.
        /// </summary>
        public override Panel GetContentPanel()
        {
            return ContentPanel;
        }
    }
}
