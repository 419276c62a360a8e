/*
 * Builds the about box content with a single OK button: the constructor loads the markup and sets
 * the button's text, and Initialize later wires the OK command after the base class has taken the
 * handlers.
 */
using System.Windows;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.ViewModel.Data;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// About box: the dialog content with an OK button.
    /// </summary>
    public partial class VDAboutBoxTemplate : DialogWindowBase
    {
        public VDAboutBoxTemplate(DialogData data, IViewModelServices viewModelServices)
            : base(data, viewModelServices)
        {
            InitializeComponent();

            // Ok exists only after InitializeComponent has run, so its text is set here rather
            // than earlier.
            Ok.Content = TextResources.TextResources.IDS_OK;
        }

        public override void Initialize(IActionHandler actionHandler, RelayCommand okCommand, RelayCommand cancelCommand, RelayCommand helpCommand)
        {
            base.Initialize(actionHandler, okCommand, cancelCommand, helpCommand);

            Ok.Command = okCommand;
        }

        public override Panel GetContentPanel()
        {
            return ContentPanel;
        }
    }
}
