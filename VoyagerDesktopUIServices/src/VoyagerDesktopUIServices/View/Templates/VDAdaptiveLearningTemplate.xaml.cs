/*
 * Code-behind for a dialog window that binds its grid to itself and sizes itself. The width is set
 * to the app window width for two columns, then grows by half again for wide dialogs.
 */
using System.Windows;
using System.Windows.Controls;

using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;


namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDAdaptiveLearningTemplate : DialogWindowBase
    {
        public VDAdaptiveLearningTemplate(DialogData data, IViewModelServices viewModelServices, int totalColumns=1)
            : base(data, viewModelServices)
        {
            InitializeComponent();
            WindowGrid.DataContext = this;
            if (totalColumns == 2)
            {
                Width = VDConstants.APP_WINDOW_WIDTH;
            }
            // Runs after the two-column step, so a wide two-column dialog ends up at 1.5 times
            // APP_WINDOW_WIDTH.
            if (data.Width == DialogData.WidthType.WIDE)
                Width = (Width * 3) / 2; 
        }

        public override Panel GetContentPanel()
        {
            return ContentPanel;
        }
    }
}
