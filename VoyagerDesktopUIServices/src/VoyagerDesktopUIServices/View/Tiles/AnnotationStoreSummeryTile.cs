/*
 * Shows the annotation stores in a list, mirrors the list selection into the annotation service's
 * selected-store index and treats a double-click on a selected store as confirming the current
 * dialog. BuildPresentation stores the panel and calls BuildUI, which creates the template, hooks
 * the selection and double-click handlers and binds the list to the annotation header's store
 * collection. The selection handler writes to the service when the list has a selection and reads
 * back from it when the list has none, so the two stay aligned. ProcessIsHiddenChanged depends on
 * the template created in BuildUI.
 */
using Obrefen.Printers.Extensions.Common;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using System.Windows.Controls;
using System.Windows;
using VoyagerDesktopUIServices.View.Templates;
using System.Windows.Input;

namespace VoyagerDesktopUIServices.View.Tiles
{
    public partial class AnnotationStoreSummeryTile : TileBase, Obrefen.Printers.Extensions.Common.Interfaces.IMultiFeatureObserverTile, Obrefen.Printers.Extensions.Common.Interfaces.ITile
    {
        protected Obrefen.Printers.Extensions.Common.Data.ObserverMoleculeData _data;
        private VDAnnotationStoreSummeryTemplate _annotationStoreSummeryTemplate;
        private Obrefen.Printers.Extensions.Common.ViewModel.Handlers.Annotation _annotation;
        public AnnotationStoreSummeryTile(Obrefen.Printers.Extensions.Common.Data.ObserverMoleculeData data, System.Collections.Generic.Dictionary<string, Obrefen.Printers.Extensions.Common.Molecules.DataBindingBase> bindings, Obrefen.Printers.Extensions.Common.Interfaces.IViewModelServices viewModelServices) : base(viewModelServices)
        {
            this._data = data;
        }
        public void BuildUI()
        {
            this._annotationStoreSummeryTemplate = new VDAnnotationStoreSummeryTemplate(this._viewModelServices);
            this._annotationStoreSummeryTemplate.DataContext = this;
            this._panel.Children.Add(this._annotationStoreSummeryTemplate);

            this._annotationStoreSummeryTemplate.AnnotationStoreListBox.SelectionChanged += new SelectionChangedEventHandler(AnnotationStoreListBox_SelectionChanged);
            this._annotationStoreSummeryTemplate.AnnotationStoreListBox.MouseDoubleClick += new MouseButtonEventHandler(AnnotationStoreListBox_MouseDoubleClick);
            this._annotation = this._viewModelServices.GetAnnotationService().GetAnnotation();
            this._annotationStoreSummeryTemplate.AnnotationStoreListBox.DataContext = this._annotation.GetAnnotationHeader().GetAnnotationStoreCol();
        }
        private void AnnotationStoreListBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            int annotationStoreSelectedIndex = this._annotationStoreSummeryTemplate.AnnotationStoreListBox.SelectedIndex;
            // When the list loses its selection (index -1), the service's stored index is read
            // back and reapplied, e.g. with the service holding 2 and the list reporting -1, index
            // 2 is selected again; setting SelectedIndex can run this handler again, which then
            // takes the first branch.
            if (annotationStoreSelectedIndex >= 0)
            {
                // This branch guarantees a non-negative index, so the cast to uint keeps the value
                // unchanged.
                this._viewModelServices.GetAnnotationService().SetSelectedAnnotation((uint)annotationStoreSelectedIndex);
            }
            else
            {
                annotationStoreSelectedIndex = (int)this._viewModelServices.GetAnnotationService().GetSelectedAnnotation();
            }
            this._annotationStoreSummeryTemplate.AnnotationStoreListBox.SelectedIndex = annotationStoreSelectedIndex;
            // Scrolling happens only when the selected item is itself a ListBoxItem; otherwise the
            // cast gives null and the step is skipped.
            ListBoxItem item = this._annotationStoreSummeryTemplate.AnnotationStoreListBox.SelectedItem as ListBoxItem;

            if (item != null)
            {
                item.BringIntoView();
            }
            e.Handled = true;
        }
        private void AnnotationStoreListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click with nothing selected does nothing; otherwise an
            // OK_OUT_OF_CURRENT_DIALOG request goes to the action center, so a double-click acts
            // like confirming the dialog with the selected store.
            if (this._annotationStoreSummeryTemplate.AnnotationStoreListBox.SelectedItem != null)
            {
                ActionData okLoadData = new ActionData();
                okLoadData.Request = ActionRequest.OK_OUT_OF_CURRENT_DIALOG;
                this._viewModelServices.GetActionCenter().TakeAction(okLoadData);
            }
        }
        public override void BuildPresentation(Panel panel)
        {
            this._panel = panel;
            this.BuildUI();
        }
        protected override void ProcessIsHiddenChanged()
        {
            // Collapsed removes the template from layout; this needs BuildPresentation to have run
            // first.
            this._annotationStoreSummeryTemplate.Visibility = this.IsHidden ? Visibility.Collapsed : Visibility.Visible;
        }
        protected override void ProcessIsEnabledChanged()
        {

        }
    }
}
