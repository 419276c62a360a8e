/*
 * A dialog window that asks the CBR handler for restrictions HTML and passes it to the embedded
 * HTML viewer when it is non-empty. Its close button cancels through the base class's command.
 */
using System.Windows;
using System.Windows.Controls;

using VoyagerDesktopUIServices.ViewModel.Data;

using Obrefen.Printers.Extensions.Common.Interfaces;


namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDCbrSummaryTemplate : DialogWindowBase
    {
        public VDCbrSummaryTemplate(DialogData data, IViewModelServices viewModelServices)
            : base(data, viewModelServices)
        {
            InitializeComponent();
            string html = viewModelServices.GetCbrHandler().GetRestrictionsHtml();
            // An empty string skips navigation and leaves the viewer blank.
            if(html.Length > 0)
            {
                HtmlViewer.Navigate(html);
            }

            this.Loaded += VDCbrSummaryTemplate_Loaded;
        }

        private void VDCbrSummaryTemplate_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Returns null, so this dialog offers callers no content panel to fill.
        /// </summary>
        public override Panel GetContentPanel()
        {
            return null;
        }

        private void CloseCbr_Click(object sender, RoutedEventArgs e)
        {
            // The cancel command comes from DialogWindowBase; when it is null the click does
            // nothing.
            if (_cancelCommand != null)
                _cancelCommand.Execute(null);
        }
    }
}
