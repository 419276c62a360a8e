/*
 * Keeps a list of option items for the feature's supported values and mirrors the feature's
 * current value into a radio list. The constructor subscribes to the data binding and fills the
 * list. BuildPresentation then builds the template and selects the current value, and only after
 * that listens for selection changes. A user's choice is written in one transaction together with
 * the option's action, and then the selection is read back from the feature. A change to
 * capabilities or value states rebuilds the list; a change to the current value only reselects.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Radio buttons for the supported values of an option feature, one per molecule option.
    /// Choosing one writes it to the feature and runs its action; the button beside an option
    /// with an action runs that action again.
    /// </summary>
    class RadioButtonTile : TileBase, IOptionTile
    {
        /// <summary>
        /// The template reads this through SupportedOptions; being observable, clearing and
        /// refilling it updates the list in place.
        /// </summary>
        private ObservableCollection<OptionItem> _supportedOptions = new ObservableCollection<OptionItem>();
        private OptionMoleculeData _data;
        private OptionFeatureDataBinding _dataBinding;
        private VDRadioTemplate _control;
        private RadioListBox _radioListBox;
        /// <summary>
        /// The item matching the feature's current value, or null when no supported option matches
        /// it.
        /// </summary>
        private OptionItem _currentOptionItem;
        /// <summary>
        /// Set while the code itself fills or selects the list, so RadioListBox_SelectionChanged
        /// does not write those changes back to the feature.
        /// </summary>
        private bool _isSelectingCurrentValue;

        public RadioButtonTile(OptionMoleculeData data, OptionFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _data = data;
            _dataBinding = dataBinding;
            // Subscribed before any control exists, so the handlers must cope with a null
            // _radioListBox, as SelectCurrentValue does.
            _dataBinding.PropertyChanged += DataBinding_PropertyChanged;

            if (data.VerticalSpacing != null)
            {
                VerticalSpacing = data.VerticalSpacing;
            }

            InitializeOptions();
        }

        public ObservableCollection<OptionItem> SupportedOptions
        {
            get { return _supportedOptions; }
        }

        public Style ButtonStyle { get; private set; }

        public Thickness ButtonTextMargin { get; private set; }

        public void BuildUI()
        {
            _control = new VDRadioTemplate();
            _control.DataContext = this;

            _radioListBox = _control.RadioListBox;
            _radioListBox.ButtonMargin = _data.RadioButtonMargin;
            _radioListBox.ImageMargin = _data.RadioButtonImageMargin;
            _radioListBox.IsTransparent = _data.UseTransparentBackground;
            _radioListBox.SetActionButtonCommand(new RelayCommand(param => OnActionButtonClick()));

            // Because of the as cast, ButtonStyle is null if the resource is not a Style.
            ButtonStyle = _control.FindResource(_data.UseBoldFont ? "RadioButtonBoldFontStyle" : "RadioButtonNormalFontStyle") as Style;
            ButtonTextMargin = _data.RadioButtonTextMargin;

            _control.OuterDockPanel.Background = _data.UseTransparentBackground
                ? new SolidColorBrush(Colors.Transparent)
                : _control.FindResource("BorderedElementBackgroundBrush") as Brush;

            _panel.Children.Add(_control);

            // Selecting before subscribing keeps the initial selection from being taken as a user
            // choice and written back.
            SelectCurrentValue();
            _radioListBox.SelectionChanged += RadioListBox_SelectionChanged;
        }

        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        /// <summary>
        /// The tile is valid once one of the options is chosen.
        /// </summary>
        public override bool IsValid()
        {
            // Before BuildUI there is no list, so the tile counts as valid. Afterwards
            // SelectedIndex is -1 while nothing is selected, for example when the current value is
            // not among the supported options.
            return _radioListBox == null || _radioListBox.SelectedIndex >= 0;
        }

        private void InitializeOptions()
        {
            // Any selection change the bound list raises while items are cleared and re-added is
            // ignored because of this flag.
            _isSelectingCurrentValue = true;
            _supportedOptions.Clear();
            // The old items are discarded, so the current item is forgotten until
            // SelectCurrentValue finds it again.
            _currentOptionItem = null;

            foreach (OptionData option in _data.Options)
            {
                // Unsupported options are left out, so the list can be shorter than the molecule's
                // options, or even empty.
                if (!_dataBinding.IsValueSupported(option.ValueEnum))
                {
                    continue;
                }

                _viewModelServices.GetStringRequestManager().UpdateDisplayString(option.DisplayData);
                // Each item records whether it holds the current value, whether it is enabled (not
                // restricted), and the two messages the binding gives for that value.
                _supportedOptions.Add(new OptionItem(option,
                                                     option.ValueEnum == _dataBinding.CurrentValue,
                                                     !_dataBinding.IsOptionRestricted(option.ValueEnum),
                                                     _dataBinding.GetCbrMessageForValue(option.ValueEnum),
                                                     _dataBinding.GetConfigRestrictionMessageForValue(option.ValueEnum)));
            }
            _isSelectingCurrentValue = false;
        }

        private void SelectCurrentValue()
        {
            if (_currentOptionItem != null)
            {
                _currentOptionItem.IsSelected = false;
            }

            _currentOptionItem = null;
            // Every match is marked selected; if several options share the current value, the last
            // one becomes the current item.
            foreach (OptionItem item in _supportedOptions)
            {
                if (item.Data.ValueEnum == _dataBinding.CurrentValue)
                {
                    _currentOptionItem = item;
                    item.IsSelected = true;
                }
            }

            if (_radioListBox != null)
            {
                _isSelectingCurrentValue = true;
                // With no match this passes null.
                _radioListBox.SetSelectedItem(_currentOptionItem);
                _isSelectingCurrentValue = false;
            }
        }

        private void RadioListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OptionItem selection = _radioListBox.SelectedItem as OptionItem;
            // Ignores selections made by the code itself, a cleared selection and a reselection of
            // the current item.
            if (_isSelectingCurrentValue || selection == null || selection == _currentOptionItem)
            {
                return;
            }

            // The value and the action are committed together by Close(true); the using block
            // disposes the transaction even if a step throws.
            using (TransactionRefClr transaction = _viewModelServices.GetOpenTransactionRefClr())
            {
                _dataBinding.SetCurrentValue(selection.Data.ValueEnum);

                if (selection.Data.Action != null)
                {
                    _viewModelServices.GetActionCenter().TakeAction(selection.Data.Action);
                }

                transaction.Close(true);
            }

            // Reads the selection back from the feature, so the list shows what the feature holds
            // after the write.
            SelectCurrentValue();
        }

        private void OnActionButtonClick()
        {
            // Does nothing when no option is current or the current option has no action.
            if (_currentOptionItem != null && _currentOptionItem.Data.Action != null)
            {
                _viewModelServices.GetActionCenter().TakeAction(_currentOptionItem.Data.Action);
            }
        }

        private void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Capabilities" || e.PropertyName == "ValueStates")
            {
                // InitializeOptions clears _currentOptionItem, so SelectCurrentValue must follow
                // to find it again and select it in the list.
                InitializeOptions();
                SelectCurrentValue();
            }
            else if (e.PropertyName == "CurrentValue")
            {
                SelectCurrentValue();
            }
        }

        protected override void ProcessIsHiddenChanged()
        {
            if (_control != null)
            {
                _control.Visibility = IsHidden ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
            if (_control != null)
            {
                _control.IsEnabled = IsEnabled;
            }
        }
    }
}
