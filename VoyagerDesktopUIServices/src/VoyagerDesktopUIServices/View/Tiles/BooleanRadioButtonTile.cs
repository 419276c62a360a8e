/*
 * Shows a two-option radio list for a boolean feature, where option 0 stands for false and option
 * 1 for true, and keeps the list selection and the binding's CurrentValue in step in both
 * directions. The constructor subscribes to the binding and builds the option items.
 * BuildPresentation then stores the panel and calls BuildUI, which creates the template, hooks
 * selection and action-button handling, applies styles and selects the current value. A user
 * selection writes the value inside an open transaction and may run the option's action, and a
 * binding change reselects the matching item. The flags _processingControlSelectionChanged and
 * _bSkipAction coordinate these two paths so a selection made from code does not run an option's
 * action.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using System.Collections.ObjectModel;
using Obrefen.Printers.Extensions.Common.Data;
using System.ComponentModel;
using Obrefen.Printers.Extensions.Common.Utility;
using System.Windows.Media.Imaging;
using System;
using Obrefen.Printers.Extensions.Common;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    internal partial class BooleanRadioButtonTile : TileBase, Obrefen.Printers.Extensions.Common.Interfaces.IOptionTile, Obrefen.Printers.Extensions.Common.Interfaces.ITile
    {
        /// <summary>
        /// Filled once by InitializeOptions in the order of _data.Options; value lookup relies on
        /// exactly two entries, with index 0 meaning false and index 1 meaning true.
        /// </summary>
        private ObservableCollection<OptionItem> _supportedOptions = new ObservableCollection<OptionItem>();
        private Style _buttonStyle;
        private Thickness _buttonTextMargin;

        private OptionMoleculeData _data;
        private BooleanFeatureDataBinding _dataBinding;
        /// <summary>
        /// The DA Framework creates this from a resource style, but I don't want to use a control with a built-in control template.
        /// To replicate Framework behavior in WPF, create a UserControl that grabs all the resource values from the application-level resource dictionary.
        /// You cannot invoke a full datatemplate in the dialog DataTemplate system, but you can invoke a Control or other UserControl (since it is
        /// a DataTemplate under the hood).
        /// </summary>
        private VDRadioTemplate _radioMoleculeControl;
        private RadioListBox _radioListBox;
        private Image _image;

        /// <summary>
        /// The item currently marked IsSelected, kept so it can be unmarked when the selection
        /// moves.
        /// </summary>
        private OptionItem _currentOptionItem;
        /// <summary>
        /// Set when the coming selection change is caused by code rather than a click, so
        /// radioListBox_SelectionChanged uses up the flag instead of running the option's action.
        /// </summary>
        private bool _bSkipAction = false;
        /// <summary>
        /// True only while radioListBox_SelectionChanged runs, so the CurrentValue notification
        /// caused by its own write is not treated as an outside change.
        /// </summary>
        private bool _processingControlSelectionChanged = false;

        /// <summary>
        /// Create a regular radio button tile. This RadioButtonTile will allow 2 options to be displayed.
        /// </summary>
        /// <param name="_data">The option molecule data</param>
        /// <param name="_dataBinding">The boolean feature data binding</param>
        /// <param name="viewModelServices">The View Models service</param>
        public BooleanRadioButtonTile(Obrefen.Printers.Extensions.Common.Data.OptionMoleculeData _data,
                Obrefen.Printers.Extensions.Common.Molecules.BooleanFeatureDataBinding _dataBinding,
                Obrefen.Printers.Extensions.Common.Interfaces.IViewModelServices viewModelServices) : base(viewModelServices)
        {
            this._data = _data;
            this._dataBinding = _dataBinding;
            this._image = null;

            this._dataBinding.PropertyChanged += new PropertyChangedEventHandler(DataBinding_PropertyChanged);

            InitializeOptions();
        }

        public ObservableCollection<OptionItem> SupportedOptions
        {
            get
            {
                return _supportedOptions;
            }
            private set
            {
                _supportedOptions = value;
                OnPropertyChanged("SupportedOptions");
            }
        }

        public bool UseBoldFont { get; private set; }

        public string Label { get; private set; }

        public Style ButtonStyle
        {
            get
            {
                return _buttonStyle;
            }
            private set
            {
                _buttonStyle = value;
                OnPropertyChanged("ButtonStyle");
            }
        }

        public Thickness ButtonTextMargin
        {
            get
            {
                return _buttonTextMargin;
            }
            private set
            {
                _buttonTextMargin = value;
                OnPropertyChanged("ButtonTextMargin");
            }
        }

        public void BuildUI()
        {
            this._radioMoleculeControl = new VDRadioTemplate();
            this._radioMoleculeControl.DataContext = this;

            this._radioListBox = this._radioMoleculeControl.RadioListBox;
            this._radioListBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.radioListBox_SelectionChanged);

            // The list's action button runs the action of whichever option is selected at click
            // time.
            RelayCommand actionButtonCommand = new RelayCommand(param => {
                this.OnActionButtonClick();
            });
            this._radioListBox.SetActionButtonCommand(actionButtonCommand);

            // Spacing from the data is applied only when present; otherwise the tile keeps its
            // existing value.
            if (this._data.VerticalSpacing != null)
            {
                this.VerticalSpacing = this._data.VerticalSpacing;
            }

            this._radioListBox.ButtonMargin = this._data.RadioButtonMargin;
            this._radioListBox.ImageMargin = this._data.RadioButtonImageMargin;

            this.UseBoldFont = this._data.UseBoldFont;
            // Picks one of two named styles from the template's resources; FindResource throws if
            // the key is missing rather than returning null.
            this.ButtonStyle = this._data.UseBoldFont
                ? this._radioMoleculeControl.FindResource("RadioButtonBoldFontStyle") as Style
                : this._radioMoleculeControl.FindResource("RadioButtonNormalFontStyle") as Style;

            this.ButtonTextMargin = this._data.RadioButtonTextMargin;

            // With a transparent background, both the outer panel and the list are made
            // transparent; otherwise the panel uses the shared bordered-element brush.
            this._radioMoleculeControl.OuterDockPanel.Background = this._data.UseTransparentBackground ?
                new SolidColorBrush(Colors.Transparent) :
                this._radioMoleculeControl.FindResource("BorderedElementBackgroundBrush") as Brush;

            this._radioMoleculeControl.RadioListBox.IsTransparent = this._data.UseTransparentBackground;

            this._panel.Children.Add(this._radioMoleculeControl);

            // Runs after the control is added so the list exists and can receive the initial
            // selection.
            this.SetCurrentValue();
        }

        public void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each of the three handled property names goes to its own step, and every other name
            // is ignored.
            if (e.PropertyName == "CurrentValue")
            {
                this.ProcessCurrentValueChange();
                return;
            }

            if (e.PropertyName == "Capabilities")
            {
                this.ProcessCapabilitiesChange();
                return;
            }

            if (e.PropertyName == "ValueStates")
            {
                this.ProcessValueStateChange();
            }
        }

        public override bool IsValid()
        {
            // Before BuildUI there is no list and the tile counts as valid; afterward, valid means
            // an option is selected (index 0 or 1).
            if (this._radioListBox != null)
            {
                return (this._radioListBox.SelectedIndex >= 0);
            }

            return true;
        }

        private void ProcessCurrentValueChange()
        {
            // If the SelectionChanged event from the control triggered this change, do not change the current value!
            if (!this._processingControlSelectionChanged)
            {
                // A CurrentValue change that did not come from the control marks the reselection
                // as programmatic, so the matching option's action is not run.
                this._bSkipAction = true;
            }

            this.SetCurrentValue();
        }

        private void ProcessValueStateChange()
        {
            // Copy the technique from OptionTile... turn off the item template selector and turn it back on.
            if (this._radioListBox != null)
            {
                // Clearing and restoring the ItemTemplateSelector makes the list choose templates
                // again, so the items are restyled for their new value states.
                DataTemplateSelector dataTemplate = this._radioListBox.ItemTemplateSelector;
                this._radioListBox.ItemTemplateSelector = null;
                this._radioListBox.ItemTemplateSelector = dataTemplate;
            }

            this.OnPropertyChanged("SupportedOptions");
        }

        private void SetCurrentValue()
        {
            // If this was automatically selected, change to it. The GetCurrentValueAsItemInCollection method
            // will only return a valid option if it is found in the list of supported options.
            OptionItem newCurrentValue = this.GetCurrentValueAsItemInCollection();
            // When the value maps to a different item, the old item is unmarked first, so no more
            // than one item carries IsSelected.
            if (newCurrentValue != this._currentOptionItem)
            {
                if (this._currentOptionItem != null)
                {
                    this._currentOptionItem.IsSelected = false;
                }

                this._currentOptionItem = newCurrentValue;
            }

            // A null result, which happens when there are not exactly two options, clears the list
            // selection.
            if (this._currentOptionItem == null)
            {
                if (this._radioListBox != null)
                {
                    this._radioListBox.SelectedIndex = -1;
                }
            }
            else
            {
                this._currentOptionItem.IsSelected = true;

                // The control will automatically update image, because this is: (DataTemplate + ItemsControl-ItemType + IsChecked).
                if (this._radioListBox != null)
                {
                    this._radioListBox.SetSelectedItem(this._currentOptionItem);
                }

                this.UpdateImageForSelectedOption(this._currentOptionItem);
            }
        }

        private OptionItem GetCurrentValueAsItemInCollection()
        {
            bool boolean = this._dataBinding.CurrentValue;

            // False maps to item 0 and true to item 1; with any other option count nothing
            // matches, e.g. three options give null whatever the value.
            if (this.SupportedOptions != null && this.SupportedOptions.Count == 2)
            {
                if (boolean == false)
                {
                    return this.SupportedOptions[0];
                }

                return this.SupportedOptions[1];
            }

            return null;
        }

        private void InitializeOptions()
        {
            bool currentValue = this._dataBinding.CurrentValue;
            // The options are treated as a fixed list, and the assertion checks that assumption.
            ObrefenDebug.Assert(this._data.AllowDynamicValues == false, "BooleanRadioButtonTile is not prepared to handle dynamic values. Talk to Dana if you see this message.");

            foreach (OptionData optionData in this._data.Options)
            {
                // Display strings are refreshed before the items are built, so each item carries
                // resolved text.
                this._viewModelServices.GetStringRequestManager().UpdateDisplayString(optionData.DisplayData);

                // An OPEN_DIALOG action whose dialog is empty is dropped, so choosing that option
                // opens nothing and the action button ignores it.
                if (optionData.Action != null && optionData.Action.Request == ActionRequest.OPEN_DIALOG && this._viewModelServices.GetDialogManager().IsDialogEmpty(optionData.Action.Dialog))
                {
                    optionData.Action = null;
                }

                // When the option matching the current value has an action, the first selection
                // made from code should not run it, so _bSkipAction is set before BuildUI's
                // initial SetCurrentValue.
                if (
                    ((currentValue == false && this._data.Options[0] == optionData) || (currentValue == true && this._data.Options[1] == optionData)) 
                    && optionData.Action != null)
                {
                    // This is the preferred way to set the current value in this case.
                    this._bSkipAction = true;
                }

                optionData.FeatureName = this._data.FeatureName;
                // Only the item that matches the current value starts selected: false marks
                // Options[0] and true marks Options[1].
                OptionItem optionItem = new OptionItem(optionData, (currentValue == false && this._data.Options[0] == optionData) || (currentValue && this._data.Options[1] == optionData), true, "", "", null);
                this._supportedOptions.Add(optionItem);
            }

            this.OnPropertyChanged("SupportedOptions");
        }


        private void radioListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // This flag covers the whole handler and is cleared at the end together with
            // _bSkipAction, so neither outlasts one selection change.
            this._processingControlSelectionChanged = true;

            if (this._currentOptionItem != null)
            {
                this._currentOptionItem.IsSelected = false;
            }

            RadioListBox listBox = sender as RadioListBox;
            if (listBox != null && listBox.SelectedItem != null)
            {
                this._currentOptionItem = (OptionItem)listBox.SelectedItem;
                this._currentOptionItem.IsSelected = true;

                if (this._currentOptionItem != null)
                {         
                    // The write runs inside a trace context labelled with the option and feature
                    // text, and inside a transaction that is closed with true after the value,
                    // image and action steps; index 0 writes false and any other index writes
                    // true.
                    using (new ObrefenExecutionContext(ExecutionContextEnum.ANNOTATION_TRACE,
                        "{0} {1} for {2}",
                        this._data.Label == null ? "" : this._data.Label.DebugDisplayString,
                        listBox.SelectedIndex == 0 ? "<false>" : "<true>",
                        this._data.Feature == null ? "" : this._data.Feature.DisplayString))
                    using (CoreInterop.TransactionRefClr transaction = this._viewModelServices.GetOpenTransactionRefClr())
                    {
                        if (listBox.SelectedIndex == 0)
                        {
                            this._dataBinding.SetCurrentValue(false);
                        }
                        else
                        {
                            this._dataBinding.SetCurrentValue(true);
                        }

                        this.UpdateImageForSelectedOption(this._currentOptionItem);

                        if (this._currentOptionItem != null && this._currentOptionItem.Data.Action != null)
                        {
                            // An action runs only for a user pick; a pending skip is used up
                            // instead, e.g. the initial programmatic selection of an option that
                            // has an action leaves that action unrun.
                            if (!this._bSkipAction)
                            {
                                this.HandleOptionAction(this._currentOptionItem.Data.Action);
                            }
                            else
                            {
                                this._bSkipAction = false;
                            }
                        }

                        transaction.Close(true);
                    }
                }
            }

            this._processingControlSelectionChanged = false;
            this._bSkipAction = false;
        }

        private void UpdateImageForSelectedOption(OptionItem selection)
        {
            // The image changes only when an image control exists, the tile's image is
            // option-based and the chosen option has its own image; otherwise the current image
            // stays.
            if (this._image != null && this._data.Image != null && this._data.Image.Request == ImageRequest.OPTION_BASED && selection.Data.Image != null)
            {
                string imagePath = Obrefen.Printers.Extensions.Common.Data.ImageData.GetImagePath(selection.Data.Image.Source);
                // The path returned by ImageData.GetImagePath is treated as a relative URI.
                BitmapImage image = new BitmapImage(new Uri(imagePath, UriKind.Relative));

                this._image.Source = image;
            }
        }

        private void HandleOptionAction(ActionData action)
        {
            // Option actions from both paths, a selection and the action button, go through the
            // action center.
            this._viewModelServices.GetActionCenter().TakeAction(action);
        }

        private void OnActionButtonClick()
        {
            // The button does nothing when no option is selected or the selected option has no
            // action, e.g. after an empty-dialog action was dropped in InitializeOptions.
            if (this._currentOptionItem != null && this._currentOptionItem.Data.Action != null)
            {
                this.HandleOptionAction(this._currentOptionItem.Data.Action);
            }
        }

        public override void BuildPresentation(Panel panel)
        {
            this._panel = panel;
            this.BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            // Collapsed removes the control from layout; this needs BuildPresentation to have
            // created it.
            if (this.IsHidden)
            {
                this._radioMoleculeControl.Visibility = Visibility.Collapsed;
            }
            else
            {
                this._radioMoleculeControl.Visibility = Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {

        }
    }
}
