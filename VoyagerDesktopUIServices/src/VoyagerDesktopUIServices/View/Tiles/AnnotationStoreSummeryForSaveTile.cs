/*
 * Shows the list of annotation stores inside a save dialog and copies the name of the store the
 * user picks into a string feature binding, so the picked store's name becomes the save name. The
 * constructor scans the supplied bindings and keeps only the one under the save-annotation-name
 * key. BuildPresentation must run next: it stores the host panel and calls BuildUI, which creates
 * the template, adds it to the panel, hooks the selection handler and points the list at the
 * annotation header's store collection. ProcessIsHiddenChanged depends on that template already
 * existing.
 */
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using System.Windows.Controls;
using System.Windows;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    public partial class AnnotationStoreSummeryForSaveTile : TileBase, Obrefen.Printers.Extensions.Common.Interfaces.IMultiFeatureObserverTile, Obrefen.Printers.Extensions.Common.Interfaces.ITile
    {
        protected Obrefen.Printers.Extensions.Common.Data.ObserverMoleculeData _data;
        private VDAnnotationStoreSummeryForSaveDialog _annotationStoreSummeryTemplateForSave;
        private Obrefen.Printers.Extensions.Common.ViewModel.Handlers.Annotation _annotation;
        private Obrefen.Printers.Extensions.Common.Molecules.StringFeatureDataBinding _SaveNameBinding;
        public AnnotationStoreSummeryForSaveTile(Obrefen.Printers.Extensions.Common.Data.ObserverMoleculeData data, System.Collections.Generic.Dictionary<string, Obrefen.Printers.Extensions.Common.Molecules.DataBindingBase> bindings, Obrefen.Printers.Extensions.Common.Interfaces.IViewModelServices viewModelServices) : base(viewModelServices)
        {
            this._data = data;
            this.SetUpBindings(bindings);
        }
        public void BuildUI()
        {
            this._annotationStoreSummeryTemplateForSave = new VDAnnotationStoreSummeryForSaveDialog(this._viewModelServices);
            this._annotationStoreSummeryTemplateForSave.DataContext = this;
            this._panel.Children.Add(this._annotationStoreSummeryTemplateForSave);

            this._annotationStoreSummeryTemplateForSave.AnnotationStoreListBoxForSaveDialog.SelectionChanged += new SelectionChangedEventHandler(AnnotationStoreListBox_SelectionChanged);

            this._annotation = this._viewModelServices.GetAnnotationService().GetAnnotation();
            // The template as a whole keeps this tile as its DataContext, while only the list box
            // is pointed at the store collection.
            this._annotationStoreSummeryTemplateForSave.AnnotationStoreListBoxForSaveDialog.DataContext = this._annotation.GetAnnotationHeader().GetAnnotationStoreCol();
        }
        private void SetUpBindings(Dictionary<string, DataBindingBase> bindings)
        {
            // Only a StringFeatureDataBinding under the exact key is kept, and dictionary keys are
            // unique, so at most one entry matches; with no match _SaveNameBinding stays null and
            // selections are not forwarded.
            foreach (KeyValuePair<string, DataBindingBase> keyValuePair in bindings)
            {
                DataBindingBase value = keyValuePair.Value;
                if (value != null && value is StringFeatureDataBinding)
                {
                    StringFeatureDataBinding stringFeatureDataBinding = value as StringFeatureDataBinding;
                    string key;
                    if ((key = keyValuePair.Key) != null)
                    {
                        if (key == "xdrv-priv-save-annotation-name")
                        {
                            _SaveNameBinding = stringFeatureDataBinding;
                        }
                    }
                }
            }
        }
        private void AnnotationStoreListBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            int annotationStoreSelectedIndex = _annotationStoreSummeryTemplateForSave.AnnotationStoreListBoxForSaveDialog.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected, and then nothing is written; otherwise
            // the selected item's ToString() text is used as the store name.
            if (annotationStoreSelectedIndex >= 0)
            {
                string annotationStoreName = _annotationStoreSummeryTemplateForSave.AnnotationStoreListBoxForSaveDialog.SelectedItem.ToString();
                if (_SaveNameBinding != null)
                {
                    _SaveNameBinding.SetCurrentValue(annotationStoreName);
                }
            }

            // SelectionChanged is a bubbling routed event, so marking it handled keeps it from
            // reaching selectors further up the dialog.
            e.Handled = true;
        }
        public override void BuildPresentation(Panel panel)
        {
            this._panel = panel;
            this.BuildUI();
        }
        protected override void ProcessIsHiddenChanged()
        {
            // Collapsed removes the template from layout instead of only hiding it; this needs
            // BuildPresentation to have created the template.
            this._annotationStoreSummeryTemplateForSave.Visibility = this.IsHidden ? Visibility.Collapsed : Visibility.Visible;
        }
        protected override void ProcessIsEnabledChanged()
        {

        }
    }
}
