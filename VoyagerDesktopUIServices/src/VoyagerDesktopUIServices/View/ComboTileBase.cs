/*
 * Keeps a combo box and an option feature in step both ways. The constructor subscribes to the
 * binding and fills the supported list before any UI exists. BuildPresentation stores the panel,
 * and BuildUI binds the combo to that list, selects the current value and shows the control.
 * Changes from the binding go through SelectCurrentValue, which sets _isSelectingCurrentValue so
 * the combo's echoing SelectionChanged is ignored. A user's choice goes the other way through
 * comboBox_SelectionChanged, which nothing in this class subscribes to the combo.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Base of the tiles that offer an option feature in a combo box. It keeps the supported
    /// options (the molecule's options that the feature supports, each enabled unless
    /// restricted), keeps the combo's selection on the current value, and writes a choice made in
    /// the combo to the feature, running the option's action. The subclass creates the template
    /// and names its user control and combo box.
    /// </summary>
    public abstract class ComboTileBase : TileBase, IOptionTile
    {
        /// <summary>
        /// Source of every option; InitializeOptions keeps only the supported ones.
        /// </summary>
        protected OptionMoleculeData _moleculeData;
        protected OptionFeatureDataBinding _dataBinding;
        protected UserControl _userControl;
        protected ComboBox _comboBox;
        /// <summary>
        /// The item currently marked IsSelected; SetCurrentItem moves the mark so at most one item
        /// holds it, and the combo handler compares against it to skip reselecting the same item.
        /// </summary>
        protected OptionItem _currentSelectedItem;

        /// <summary>
        /// Rebuilt in place with Clear and Add, never replaced, so the ItemsSource set in BuildUI
        /// keeps following it.
        /// </summary>
        private ObservableCollection<OptionItem> _supportedOptions = new ObservableCollection<OptionItem>();
        /// <summary>
        /// True while this class itself changes the list or the combo's SelectedItem;
        /// comboBox_SelectionChanged returns at once while it is set.
        /// </summary>
        private bool _isSelectingCurrentValue;

        public ComboTileBase(OptionMoleculeData data, OptionFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _moleculeData = data;
            _dataBinding = dataBinding;

            // Without a label in the data, Label stays null.
            if (data.Label != null)
            {
                // The display string is refreshed through the string request manager before it is
                // copied into Label.
                viewModelServices.GetStringRequestManager().UpdateDisplayString(data.Label);
                Label = data.Label.DisplayString;
            }

            if (data.VerticalSpacing != null)
            {
                VerticalSpacing = data.VerticalSpacing;
            }

            _dataBinding.PropertyChanged += DataBinding_PropertyChanged;

            // Runs inside the base constructor, so an IsSupported override runs before the
            // subclass constructor body and cannot rely on fields that body sets.
            InitializeOptions();
        }

        public string Label { get; private set; }

        public ObservableCollection<OptionItem> SupportedOptions
        {
            get { return _supportedOptions; }
        }

        /// <summary>
        /// ItemsSource is set before SelectCurrentValue so the selected item is one of the combo's
        /// items; _comboBox, _userControl and _panel must all be set by then.
        /// </summary>
        public virtual void BuildUI()
        {
            _comboBox.ItemsSource = _supportedOptions;
            SelectCurrentValue();
            _panel.Children.Add(_userControl);
        }

        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        /// <summary>
        /// Keeps an option only when the binding supports its value; override to filter further.
        /// </summary>
        protected virtual bool IsSupported(OptionData option)
        {
            return _dataBinding.IsValueSupported(option.ValueEnum);
        }

        /// <summary>
        /// Called after the current value changed, from the feature or from the combo.
        /// </summary>
        protected virtual void HandleCurrentValueChange()
        {
        }

        /// <summary>
        /// The supported option for the feature's current value, or null when it is not offered.
        /// </summary>
        protected OptionItem GetCurrentValueAsItemInCollection()
        {
            // Linear search by value; with duplicate values the first supported option wins.
            foreach (OptionItem item in _supportedOptions)
            {
                if (item.Data.ValueEnum == _dataBinding.CurrentValue)
                {
                    return item;
                }
            }
            return null;
        }

        protected void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OptionItem selection = _comboBox.SelectedItem as OptionItem;
            if (_isSelectingCurrentValue || selection == null || selection == _currentSelectedItem)
            {
                return;
            }

            SetCurrentItem(selection);

            // The value write and the option's action share one transaction, closed with true
            // after both.
            using (TransactionRefClr transaction = _viewModelServices.GetOpenTransactionRefClr())
            {
                _dataBinding.SetCurrentValue(selection.Data.ValueEnum);

                if (selection.Data.Action != null)
                {
                    _viewModelServices.GetActionCenter().TakeAction(selection.Data.Action);
                }

                transaction.Close(true);
            }

            // Runs after the transaction is disposed.
            HandleCurrentValueChange();
        }

        private void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // "Capabilities" or "ValueStates" rebuild the list and reselect without the hook;
            // "CurrentValue" reselects and calls the hook; any other name does nothing.
            if (e.PropertyName == "Capabilities" || e.PropertyName == "ValueStates")
            {
                InitializeOptions();
            }
            else if (e.PropertyName != "CurrentValue")
            {
                return;
            }

            SelectCurrentValue();
            if (e.PropertyName == "CurrentValue")
            {
                HandleCurrentValueChange();
            }
        }

        private void InitializeOptions()
        {
            _isSelectingCurrentValue = true;
            _supportedOptions.Clear();
            // Dropped without clearing IsSelected, since the old items leave the list.
            _currentSelectedItem = null;

            // Items follow the molecule's option order; each starts selected when its value is
            // current, enabled unless restricted, with the restriction messages for its info
            // badge.
            foreach (OptionData option in _moleculeData.Options)
            {
                if (!IsSupported(option))
                {
                    continue;
                }

                _viewModelServices.GetStringRequestManager().UpdateDisplayString(option.DisplayData);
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
            // Null when the current value is not offered, which leaves the combo with no
            // selection.
            SetCurrentItem(GetCurrentValueAsItemInCollection());

            // Before the subclass has created the combo, only the item's mark is updated.
            if (_comboBox != null)
            {
                _isSelectingCurrentValue = true;
                _comboBox.SelectedItem = _currentSelectedItem;
                _isSelectingCurrentValue = false;
            }
        }

        private void SetCurrentItem(OptionItem item)
        {
            if (_currentSelectedItem != null)
            {
                _currentSelectedItem.IsSelected = false;
            }

            _currentSelectedItem = item;

            if (_currentSelectedItem != null)
            {
                _currentSelectedItem.IsSelected = true;
            }
        }

        protected override void ProcessIsHiddenChanged()
        {
            // Collapsed rather than Hidden, so a hidden tile takes no space in the panel.
            if (_userControl != null)
            {
                _userControl.Visibility = IsHidden ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
            if (_comboBox != null)
            {
                _comboBox.IsEnabled = IsEnabled;
            }
        }
    }
}
