/*
 * Shows the stored annotations in a list and passes rename and delete requests to the annotation
 * service from the injected view-model services. When the control loads, it selects and focuses
 * the first item. Hovering over an item records that item's index in the service, so the edit and
 * delete buttons act on the item under the pointer. After a confirmed delete, the list selection
 * is set back to the index the service now reports as selected.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// XAML backing for a templated annotation store summary
    /// </summary>
    public partial class VDAnnotationStoreSummeryTemplate : UserControl
    {
        /********************************************************************/
        #region Fields

        private IViewModelServices _viewModelServices;

        #endregion
        /********************************************************************/
        #region Constructor

        public VDAnnotationStoreSummeryTemplate(IViewModelServices viewModelServices)
        {
            _viewModelServices = viewModelServices;
            InitializeComponent();
        }

        #endregion

        /********************************************************************/
        #region Control Event Handlers

        private void InitComplete(object sender, RoutedEventArgs e)
        {
            // An empty list gets no selection and no focus.
            if (AnnotationStoreListBox.Items.Count > 0)
            {
                AnnotationStoreListBox.SelectedIndex = 0;
                // Focus goes to the item's generated container rather than the ListBox, so
                // keyboard navigation starts on the first item.
                ListBoxItem container = (ListBoxItem)AnnotationStoreListBox.ItemContainerGenerator.ContainerFromItem(AnnotationStoreListBox.SelectedItem);
                container.Focus();
            }
        }
        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            // No index is passed here: the rename acts on whichever item the mouse-enter handler
            // last recorded in the service.
            _viewModelServices.GetAnnotationService().RenameAnnotation();
        }
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result;
            result = MessageBox.Show(TextResources.TextResources.IDS_DELETE_ANNOTATION_WARNING, TextResources.TextResources.IDS_DELETE, MessageBoxButton.YesNo,
                MessageBoxImage.Question);

            // Only Yes deletes; any other answer leaves the store unchanged.
            if (result == MessageBoxResult.Yes)
            {
                _viewModelServices.GetAnnotationService().DeleteAnnotation();
                // The delete changes the service's selection, so the list is resynced to stay in
                // step with it.
                SyncListboxToHandlerIndex();
            }
        }
        public void SyncListboxToHandlerIndex()
        {
            // The service's selected value is cast to int and used as the list index; in WPF a
            // value of -1 clears the selection.
            int index = (int)(_viewModelServices.GetAnnotationService().GetSelectedAnnotation());
            AnnotationStoreListBox.SelectedIndex = index;
        }

        private void StoreListItem_MouseEnter(object sender, MouseEventArgs e)
        {
            // Items are matched by comparing each item's ToString text with the hovered
            // container's Content string, and the first match wins. For example, with items "A",
            // "B", "A", hovering over the second "A" records index 0. If nothing matches, no index
            // is recorded.
            for (int index = 0; index < AnnotationStoreListBox.Items.Count; index++)
            {
                if ((AnnotationStoreListBox.Items[index]).ToString() == (string)((ListBoxItem)(sender)).Content)
                {
                    _viewModelServices.GetAnnotationService().setAnnotationStoreItemThatClickedTheEditOrDeleteButtons(index);
                    return;
                }
            }
        }
        #endregion

    }
}
