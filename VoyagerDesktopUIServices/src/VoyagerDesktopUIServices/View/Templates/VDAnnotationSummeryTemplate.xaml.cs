/*
 * Lists the elements of the current annotation and passes edit and delete requests to the
 * annotation service. The load icon is picked once, at construction, from the system high-contrast
 * setting. Delete clicks and double-clicks are marked handled so they stop at the button. After a
 * delete, the list selection is resynced to the service. The tooltip text is fetched from the
 * service each time the tooltip opens.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// XAML backing for a templated annotation summary
    /// </summary>
    public partial class VDAnnotationSummeryTemplate : UserControl
    {
        /********************************************************************/
        #region Fields

        private IViewModelServices _viewModelServices;

        #endregion
        /********************************************************************/
        #region Constructor

        public VDAnnotationSummeryTemplate(IViewModelServices viewModelServices)
        {
            _viewModelServices = viewModelServices;
            InitializeComponent();

            // This setting is read only here, so if it changes later the icon is not swapped.
            if (SystemParameters.HighContrast)
            {
                LoadButtonImage.Source = new BitmapImage(new Uri(ImageData.GetImagePath("UI_Buttons_16_Open_737373.png"), UriKind.Relative));
            }
            else
            {
                LoadButtonImage.Source = new BitmapImage(new Uri(ImageData.GetImagePath("UI_Buttons_16_Open_000000.png"), UriKind.Relative));
            }
        }

        #endregion

        /********************************************************************/
        #region Control Event Handlers

        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModelServices.GetAnnotationService().EditAnnotationElement(-100);
        }
        /*****************************************************************/
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModelServices.GetAnnotationService().DeleteAnnotationElement();
            SyncListboxToHandlerIndex();
            // Marking the click handled stops it from bubbling up to the enclosing item.
            e.Handled = true;
        }

        private void DeleteButton_DoubleClick(object sender, RoutedEventArgs e)
        {
            // The double-click is also swallowed, so double-clicking delete triggers nothing
            // further up the tree.
            e.Handled = true;
        }
        /*****************************************************************/
        public void SyncListboxToHandlerIndex()
        {
            int index = (int) (_viewModelServices.GetAnnotationService().GetSelectedAnnotationElement());
            // Applies the index the service reports after the delete to the list.
            AnnotationListBox.SelectedIndex = index;
        }
        /*****************************************************************/
        private void Grid_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            Grid grid = sender as Grid;
            // The tooltip is rebuilt on every opening, so it shows the service's current summary.
            grid.ToolTip = _viewModelServices.GetAnnotationService().GetElementDetailSummery();
        }
        /****************************************************************/
        #endregion
    }
}
