/*
 * Forwards the job summary's reset and save-as clicks to the saved-settings handler that the
 * injected view-model services supply; those services are the only state the handlers share.
 */
using Obrefen.Printers.Extensions.Common.Interfaces;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using static ObbeNo.DataModelIdsClr;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDJobSummaryTemplate : UserControl
    {
        /// <summary>
        /// Both click handlers read this without a null check, so the constructor argument must be
        /// non-null.
        /// </summary>
        private IViewModelServices _viewModelServices;
        public VDJobSummaryTemplate(IViewModelServices viewModelServices)
        {
            InitializeComponent();
            // Assigned only after InitializeComponent returns, so the field is still null while
            // the XAML is being loaded.
            _viewModelServices = viewModelServices;
        }        

        private void OnPrintingRestrictionSelected(object sender, MouseButtonEventArgs e)
        {
        }

        private void OnResetClicked(object sender, RoutedEventArgs e)
        {
            // Reset is delegated to the saved-settings handler.
            _viewModelServices.GetSavedSettingsHandler().ResetSettings();
        }

        private void OnSaveAsClicked(object sender, RoutedEventArgs e)
        {
            // The job-summary value tells the handler which screen raised the save-as request.
            _viewModelServices.GetSavedSettingsHandler().ProcessSaveAsRequest(ValueEnum.UI_JOB_SUMMARY);
        }
    }
}
