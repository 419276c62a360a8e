/*
 * A user control that stores the view-model services passed to it and then builds its XAML-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;


namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDAnnotationStoreSummeryForSaveDialog : UserControl
    {
        /// <summary>
        /// Assigned in the constructor before InitializeComponent, so it is already set when the
        /// XAML content is created.
        /// </summary>
        private IViewModelServices _viewModelServices;

        public VDAnnotationStoreSummeryForSaveDialog(IViewModelServices viewModelServices)
        {
            _viewModelServices = viewModelServices;

            InitializeComponent();
        }
    }
}
