/*
 * Lists the elements of the current annotation and lets the user add comment, time stamp and
 * picture elements, save or load the collection, and open an element for editing by double-click.
 * The constructor picks up the font-name binding. BuildPresentation then stores the panel and
 * calls BuildUI, which builds the template, wires the button and list handlers, subscribes to the
 * annotation service's AnnotationDataChanged event and binds the list to the element collection.
 * Each add handler goes through the annotation service and then calls SyncListboxToHandlerIndex,
 * so the list follows the service's current element. UpdateButtonState runs after the build and on
 * every data change, enabling Save and the add buttons from the element count.
 */
using Obrefen.Printers.Extensions.Common;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using System.Windows.Controls;
using System.Windows;
using VoyagerDesktopUIServices.View.Templates;
using System.Windows.Input;
using System.Windows.Media;

namespace VoyagerDesktopUIServices.View.Tiles
{
    public partial class AnnotationSummeryTile : TileBase, Obrefen.Printers.Extensions.Common.Interfaces.IMultiFeatureObserverTile, Obrefen.Printers.Extensions.Common.Interfaces.ITile, Obrefen.Printers.Extensions.Common.Interfaces.IStateChangeListener
    {
        protected Obrefen.Printers.Extensions.Common.Data.ObserverMoleculeData _data;
        private VDAnnotationSummeryTemplate _annotationSummeryTemplate;
        private Obrefen.Printers.Extensions.Common.Molecules.StringFeatureDataBinding _fontNameBinding;
        private Obrefen.Printers.Extensions.Common.ViewModel.Handlers.Annotation _annotation;

        public AnnotationSummeryTile(Obrefen.Printers.Extensions.Common.Data.ObserverMoleculeData data, System.Collections.Generic.Dictionary<string, Obrefen.Printers.Extensions.Common.Molecules.DataBindingBase> bindings, Obrefen.Printers.Extensions.Common.Interfaces.IViewModelServices viewModelServices) : base(viewModelServices)
        {
            this._data = data;
            this.SetUpBindings(bindings);
        }
        public FontFamily TextFontFamily { get; set; }
        public void BuildUI()
        {
            this._annotationSummeryTemplate = new VDAnnotationSummeryTemplate(this._viewModelServices);
            this._annotationSummeryTemplate.DataContext = this;
            this._panel.Children.Add(this._annotationSummeryTemplate);
            this._annotationSummeryTemplate.CommentButton.Click += new RoutedEventHandler(CommentButton_Click);
            this._annotationSummeryTemplate.TimeStampButton.Click += new RoutedEventHandler(TimeStampButton_Click);
            this._annotationSummeryTemplate.PictureButton.Click += new RoutedEventHandler(PictureButton_Click);
            this._annotationSummeryTemplate.SaveButton.Click += new RoutedEventHandler(SaveButton_Click);
            this._annotationSummeryTemplate.LoadButton.Click += new RoutedEventHandler(LoadButton_Click);
            this._annotationSummeryTemplate.AnnotationListBox.SelectionChanged += new SelectionChangedEventHandler(AnnotationListBox_SelectionChanged);
            this._annotationSummeryTemplate.AnnotationListBox.MouseDoubleClick += new MouseButtonEventHandler(AnnotationListBox_MouseDoubleClick);

            // The annotation comes from the service here, and AnnotationDataChanged fetches it
            // again, so _annotation follows whatever object the service returns at each change.
            this._annotation = this._viewModelServices.GetAnnotationService().GetAnnotation();
            this._viewModelServices.GetAnnotationService().AnnotationDataChanged += new EventHandler(AnnotationDataChanged);
            // The list shows the element collection, while the template itself keeps this tile as
            // its DataContext.
            this._annotationSummeryTemplate.AnnotationListBox.DataContext = this._annotation.GetAnnotationElementCol();

            // Tutorial collections get a fixed list height of 165; every other collection keeps
            // the template's own height.
            if (this._annotation.GetAnnotationCollectionEnum() == ObbeNo.DataModelIdsClr.FeatureEnum.ANNOTATION_COLLECTION_TUTORIAL)
            {
                this._annotationSummeryTemplate.AnnotationListBox.Height = 165;
            }
            // Runs after the list is bound so the buttons match the element count from the start,
            // e.g. an empty annotation opens with Save disabled.
            this.UpdateButtonState();
        }
        private void SetUpBindings(Dictionary<string, DataBindingBase> bindings)
        {
            foreach (KeyValuePair<string, DataBindingBase> keyValuePair in bindings)
            {
                DataBindingBase value = keyValuePair.Value;
                if (value != null && value is StringFeatureDataBinding)
                {
                    StringFeatureDataBinding stringFeatureDataBinding = value as StringFeatureDataBinding;
                    string key;
                    if ((key = keyValuePair.Key) != null)
                    {
                        // Only a StringFeatureDataBinding under this key is kept and subscribed
                        // to; its PropertyChanged handler has an empty body, so a font change
                        // triggers no update in this tile.
                        if (key == "font-name-api")
                        {
                            this._fontNameBinding = stringFeatureDataBinding;
                            this._fontNameBinding.PropertyChanged += new PropertyChangedEventHandler(FontName_DataBinding_PropertyChanged);
                        }
                    }
                }
            }
        }
        public void FontName_DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        private void AnnotationDataChanged(object sender, EventArgs e)
        {
            // The annotation is fetched again before counting, so button state reflects the
            // service's current annotation rather than the one captured in BuildUI.
            this._annotation = this._viewModelServices.GetAnnotationService().GetAnnotation();
            this.UpdateButtonState();
        }
        private void UpdateButtonState()
        {
            // Save needs at least one element: a count of 0 disables it and dims it to half
            // opacity, and any other count restores it.
            if (this._annotation.GetAnnotationElementCol().Count == 0)
            {
                this._annotationSummeryTemplate.SaveButton.IsEnabled = false;
                this._annotationSummeryTemplate.SaveButton.Opacity = 0.5;
            }
            else
            {
                this._annotationSummeryTemplate.SaveButton.IsEnabled = true;
                this._annotationSummeryTemplate.SaveButton.Opacity = 1;
            }

            // The three add buttons are disabled together once the count reaches
            // VDConstants.ANNOTATION_MAX_ELEMENTS, so with a limit of N, holding N elements blocks
            // adding another; below the limit they are enabled at full opacity.
            if (this._annotation.GetAnnotationElementCol().Count >= VDConstants.ANNOTATION_MAX_ELEMENTS)
            {
                this._annotationSummeryTemplate.CommentButton.IsEnabled = false;
                this._annotationSummeryTemplate.TimeStampButton.IsEnabled = false;
                this._annotationSummeryTemplate.PictureButton.IsEnabled = false;

                this._annotationSummeryTemplate.CommentButton.Opacity = 0.5;
                this._annotationSummeryTemplate.TimeStampButton.Opacity = 0.5;
                this._annotationSummeryTemplate.PictureButton.Opacity = 0.5;
            }
            else
            {
                this._annotationSummeryTemplate.CommentButton.IsEnabled = true;
                this._annotationSummeryTemplate.TimeStampButton.IsEnabled = true;
                this._annotationSummeryTemplate.PictureButton.IsEnabled = true;

                this._annotationSummeryTemplate.CommentButton.Opacity = 1;
                this._annotationSummeryTemplate.TimeStampButton.Opacity = 1;
                this._annotationSummeryTemplate.PictureButton.Opacity = 1;
            }
        }
        private void AnnotationListBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            int annotationSelectedIndex = this._annotationSummeryTemplate.AnnotationListBox.SelectedIndex;
            // A non-negative index is stored in the service; at -1 the service's stored index is
            // read back and reapplied, so the list does not stay empty while the service holds a
            // selection.
            if (annotationSelectedIndex >= 0)
            {
                this._viewModelServices.GetAnnotationService().SetSelectedAnnotationElement((uint)annotationSelectedIndex);
            }
            else
            {
                annotationSelectedIndex = (int)this._viewModelServices.GetAnnotationService().GetSelectedAnnotationElement();
            }
            this._annotationSummeryTemplate.AnnotationListBox.SelectedIndex = annotationSelectedIndex;

            // If the value read back from the service converts to a negative int, the list stays
            // unselected and scrolling is skipped; scrolling also needs the selected item to be a
            // ListBoxItem.
            if (annotationSelectedIndex >= 0)
            {
                ListBoxItem item = this._annotationSummeryTemplate.AnnotationListBox.SelectedItem as ListBoxItem;

                if (item != null)
                {
                    item.BringIntoView();
                }
            }
            e.Handled = true;
        }
        private void CommentButton_Click(object sender, RoutedEventArgs e)
        {
            // The service creates an element of the named dialog kind first, and only then is the
            // list synced, so the list shows the index the service holds after the add.
            this._viewModelServices.GetAnnotationService().NewAnnotationElement("annotation-comment-dialog");
            this._annotationSummeryTemplate.SyncListboxToHandlerIndex();
        }
        private void TimeStampButton_Click(object sender, RoutedEventArgs e)
        {
            this._viewModelServices.GetAnnotationService().NewAnnotationElement("annotation-time-stamp-dialog");
            this._annotationSummeryTemplate.SyncListboxToHandlerIndex();
        }
        private void BatesStampButton_Click(object sender, RoutedEventArgs e)
        {
            // Follows the same add-then-sync pattern for the bates-stamp dialog kind.
            this._viewModelServices.GetAnnotationService().NewAnnotationElement("annotation-bates-stamp-dialog");
            this._annotationSummeryTemplate.SyncListboxToHandlerIndex();
        }

        private void PictureButton_Click(object sender, RoutedEventArgs e)
        {
            this._viewModelServices.GetAnnotationService().NewAnnotationElement("annotation-picture-dialog");
            this._annotationSummeryTemplate.SyncListboxToHandlerIndex();
        }
        private void PageNumberButton_Click(object sender, RoutedEventArgs e)
        {
            // Follows the same add-then-sync pattern for the line-numbers dialog kind.
            this._viewModelServices.GetAnnotationService().NewAnnotationElement("annotation-line-numbers-dialog");
            this._annotationSummeryTemplate.SyncListboxToHandlerIndex();
        }
        private void LoadButton_Click(object sender, RoutedEventArgs e)
        {
            // Loading is left entirely to the annotation service; this tile changes its button
            // state only when the service raises AnnotationDataChanged.
            this._viewModelServices.GetAnnotationService().LoadAnnotationCollection();
        }
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Save is reachable only while UpdateButtonState keeps the button enabled, that is,
            // with at least one element.
            this._viewModelServices.GetAnnotationService().SaveAnnotationElementCollection();
        }

        private void AnnotationListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this._annotationSummeryTemplate.AnnotationListBox.SelectedItem != null)
            {
                // A double-click whose source is the remove icon image is excluded, so
                // double-clicking an element's remove button does not also open the editor; the
                // check compares the type name and the image URI as strings, so changing that
                // image path in the template stops the exclusion from matching.
                if(!(e.OriginalSource.ToString() == "System.Windows.Controls.Image" && ((Image)e.OriginalSource).Source.ToString() == "pack://application:,,,/belvinor-UIServices;component/images/UI_Buttons_16_Remove_000000.png"))
                {
                    this._viewModelServices.GetAnnotationService().EditAnnotationElement(-100);
                }
            }
        }
        public override void BuildPresentation(System.Windows.Controls.Panel panel)
        {
            this._panel = panel;
            this.BuildUI();
        }

        private void UpdateUiState()
        {

        }
        protected override void ProcessIsHiddenChanged()
        {
            // Collapsed removes the template from layout; this needs BuildPresentation to have
            // created the template.
            this._annotationSummeryTemplate.Visibility = this.IsHidden ? Visibility.Collapsed : Visibility.Visible;
        }
        protected override void ProcessIsEnabledChanged()
        {

        }
        /// <summary>
        /// State changes are forwarded to UpdateUiState, whose body is empty, so they have no
        /// visible effect here.
        /// </summary>
        public virtual void OnStateChanged(string stateId, Obrefen.Printers.Extensions.Common.Model.Interfaces.StateEnum eState)
        {
            this.UpdateUiState();
        }
    }
}
