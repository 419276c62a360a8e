using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Tile that lists the printer models the binding supports, sorted alphabetically, and narrows
    /// them by a case-insensitive search on their display strings. Selecting an item writes its
    /// value straight into the data binding.
    /// </summary>
    class DeviceModelListTile : TileBase, IOptionTile
    {
        /// <summary>
        /// Rebuilt from _supportedItems on every filter change rather than edited in place, so the
        /// view always gets a new collection.
        /// </summary>
        private ObservableCollection<OptionItem> _filteredOptions = null;
        private OptionMoleculeData _data = null;
        private OptionFeatureDataBinding _dataBinding = null;
        private VDDeviceModelListTemplate _control = null;
        private OptionItem _currentOptionItem = null;
        /// <summary>
        /// Starts empty so ApplyFilter can read Length without a null check. Assigning null to
        /// SearchContent would make that read throw.
        /// </summary>
        private string _searchContent = "";

        //Initialize the supported items 
        private List<OptionItem> _supportedItems = new List<OptionItem>();

        /// <summary>
        /// The parameter names shadow the fields, so the assignments below need the explicit this.
        /// prefix.
        /// </summary>
        public DeviceModelListTile(OptionMoleculeData _data, OptionFeatureDataBinding _dataBinding, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            this._data = _data;
            this._dataBinding = _dataBinding;

            //Initialize all options that are supported and belong in the option list.
            InitializeOptions();
        }

        public ObservableCollection<OptionItem> FilteredOptions
        {
            get
            {
                return _filteredOptions;
            }
            private set
            {
                _filteredOptions = value;
                OnPropertyChanged("FilteredOptions");
            }
        }

        public string SearchContent
        {
            get
            {
                return _searchContent;
            }
            set
            {
                // An unchanged value is ignored so that retyping the same text doesn't rebuild the
                // list or raise change events.
                if ((value != _searchContent))
                {
                    _searchContent = value;
                    ApplyFilter();
                    OnPropertyChanged("SearchContent");
                }
            }
        }

        public List<OptionItem> FixedOptions
        {
            get;
            set;
        }


        //IOptionTile Implementation
        public void OnSelectionChanged(OptionItem selectedItem)
        {
            // Recorded even when null, and IsValid reads it, so clearing the selection makes the
            // tile invalid.
            _currentOptionItem = selectedItem;

            if (null != selectedItem)
            {
                // The set below performs all the 'action' client side.
                _dataBinding.SetCurrentValue(selectedItem.Data.ValueEnum);
            }
        }


        //ITile Implementation
        public override void BuildPresentation(System.Windows.Controls.Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        //Override handlers
        protected override void ProcessIsHiddenChanged()
        {
            // _control exists only after BuildPresentation, so a hidden or enabled change before
            // then would dereference null.
            if (true == IsHidden)
            {
                _control.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                _control.Visibility = System.Windows.Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
            if (true == IsEnabled)
            {
                _control.IsEnabled = true;
            }
            else
            {
                _control.IsEnabled = false;
            }

        }

        /// <summary>
        /// Valid only once the user has picked an item through OnSelectionChanged. The binding's
        /// initial value alone does not count.
        /// </summary>
        public override bool IsValid()
        {
            bool bIsPageValid = false;

            if (_currentOptionItem != null)
            {
                bIsPageValid = true;
            }

            return bIsPageValid;
        }

        //Given the _data fetch _source and display it on UI
        private void BuildUI()
        {
            //Objects
            _control = new VDDeviceModelListTemplate();
            _control.DataContext = this;
            _panel.Children.Add(_control);
        }

        /// <summary>
        /// Searches only the current filtered view, so it returns null when the current value is
        /// filtered out or is one of the fixed models.
        /// </summary>
        private OptionItem GetCurrentValueAsItemInCollection()
        {
            ValueEnum enumValue = _dataBinding.CurrentValue;

            foreach (OptionItem option in _filteredOptions)
            {
                if (option.Data.ValueEnum == enumValue)
                {
                    return option;
                }
            }
            
            //Else just return null
            return null;
        }

        /// <summary>
        /// Helper methods/classes follow.
        /// </summary>
        private void InitializeOptions()
        {
            ValueEnum eCurrentValue = _dataBinding.CurrentValue;

            // Feature name shared by every dynamic option. Its display string is resolved once
            // here and reused for each item.
            StringData sModelName = new StringData("DeviceModel", StringRequest.BASE_STRING, false);
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(sModelName);

            // Get all model names
            List<ValueEnum> modelNameValues = new List<ValueEnum>(_dataBinding.SupportedOptions);

            // Create the two families of display strings, fixed and "dynamic". Fixed models will
            // always appear on display, with the values being arbitrary and sent as part of the
            // molecules. They are always visible. Dynamic models will be displayed depending on
            // policies set and the user can search for them.
            InitializeFixedOptions(eCurrentValue);
            // Fixed options must be built first, but ApplyFilter has to run last, because
            // _supportedItems is empty until the dynamic pass fills it.
            InitializeDynamicOptions(eCurrentValue, sModelName, modelNameValues);

            // Search through the fixed and "dynamic" models
            ApplyFilter();
        }

        /// <summary>
        /// Only values the binding reports as supported become fixed items. The copy keeps the item
        /// from sharing an OptionData instance with the molecule.
        /// </summary>
        private void InitializeFixedOptions(ValueEnum eCurrentValue)
        {
            // Keeps track of all fixed string and value pairs
            FixedOptions = new List<OptionItem>();
            foreach (OptionData data in _data.Options)
            {
                if (_dataBinding.IsValueSupported(data.ValueEnum))
                {
                    OptionData copiedData = new OptionData(data);
                    // This resolves the display string on the original data's DisplayData after
                    // the copy has been made, so the copy sees the result only if OptionData's
                    // copy shares that reference.
                    _viewModelServices.GetStringRequestManager().UpdateDisplayString(data.DisplayData);
                    OptionItem item = new OptionItem(copiedData, data.ValueEnum == eCurrentValue, true);
                    FixedOptions.Add(item);
                }
            }
        }

        // Given a option enum, get it's StringData. Currently, DisplayData for the fixed
        // options are not provided at the View Model level and are provided by the data
        // binding. This method will search through the data options and get the
        // details. Only called for fixed strings.
        private StringData GetDisplayDataForFixedOption(ValueEnum value)
        {
            // Search through all model name options and return the StringData for
            // the given value.
            foreach (OptionData option in _data.Options)
            {
                if (option.ValueEnum == value)
                {
                    _viewModelServices.GetStringRequestManager().UpdateDisplayString(option.DisplayData);
                    return option.DisplayData;
                }
            }

            // Falls back to an empty StringData when the value is not among the molecule's
            // options, so callers never receive null.
            return new StringData();
        }

        // Updates list with all "dynamic" model names. Dynamic model names are those
        // that are not part of our fixed model names.
        private void InitializeDynamicOptions(ValueEnum eCurrentValue, StringData featureName, List<ValueEnum> dataModelValues)
        {
            List<OptionItem> items = new List<OptionItem>();

            // Temp list of all model names
            foreach (ValueEnum option in dataModelValues)
            {
                // Fixed models and the placeholder values are skipped here, so each model appears
                // in only one of the two lists.
                if (IsDynamicValue(option))
                {
                    // Temp model name for a given enum
                    OptionData optionInformation = new OptionData();

                    // Set the including feature name and the enum values
                    optionInformation.FeatureName = featureName;
                    optionInformation.ValueEnum = option;
                    optionInformation.DisplayData = new StringData();
                    // The binding's string goes in as the base string, then
                    // UpdateDisplayStringForOption resolves the final text by feature and value.
                    optionInformation.DisplayData.BaseString = _dataBinding.GetDisplayString(option);
                    optionInformation.DisplayData.Request = StringRequest.BASE_STRING;
                    UpdateDisplayStringForOption(optionInformation);

                    // Create the option item
                    OptionItem item = new OptionItem(optionInformation, option == eCurrentValue, true);
                    items.Add(item);
                }
            }

            // Sort into alpha order
            items.Sort(new OptionItemComparer());
            // AddRange appends, so calling this method twice would list each model twice.
            _supportedItems.AddRange(items);
        }

        // Test for a "dynamic" model. Dynamic models are all models that are not
        // the fixed models.
        private bool IsDynamicValue(ValueEnum option)
        {
            // Any value not named below counts as dynamic, including models added later.
            switch (option)
            {
                // Our fixed models - don't include them in the dynamic pool
                case ValueEnum.productdevicemodel:
                case ValueEnum.switchdevicemodel:
                case ValueEnum.truedevicemodel:
                case ValueEnum.mainframedevicemodel:
                case ValueEnum.devicemodel_nondefault_standard:
                case ValueEnum.devicemodel_nondefault_custom:

                // Other garbage model names we don't care about.
                case ValueEnum.Virtual:
                case ValueEnum.Nonstandard:
                case ValueEnum.Unknown:
                    return false;
            }

            return true;
        }

        // Updates the display string from the enum. We don't get it from the data
        // binding, so need to do it ourselves.
        private void UpdateDisplayStringForOption(OptionData option)
        {
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(option.DisplayData, _dataBinding.GetFeatureIdentifierClr(), option.ValueEnum, DisplayContext.UNSPECIFIED);
        }

        // Filters items based on if their display string contains the text as represented
        // by our data.
        private void ApplyFilter()
        {
            // If there is no request to search on, just add all items
            if(_searchContent.Length == 0)
            {
                _filteredOptions = new ObservableCollection<OptionItem>(_supportedItems);
            }
            // Otherwise, search through all supported items and see if they contain the search phrase...
            else
            {
                _filteredOptions = new ObservableCollection<OptionItem>();

                foreach(OptionItem firstItem in _supportedItems)
                {
                    // Compares two upper-cased strings, so "lx" matches "LX-500". The display
                    // strings must be resolved by now or the call throws on null.
                    if (firstItem.Data.DisplayData.DisplayString.ToUpper().Contains(_searchContent.ToUpper()))
                    {
                        _filteredOptions.Add(firstItem);
                    }
                }
            }

            // Force an update
            OnPropertyChanged("FilteredOptions");
        }
    }

    /// <summary>
    /// Orders items by ToString with the culture-sensitive string CompareTo, so the sort is only as
    /// alphabetical as OptionItem's ToString.
    /// </summary>
    class OptionItemComparer : IComparer<OptionItem>
    {
        public int Compare(OptionItem x, OptionItem y)
        {
            return x.ToString().CompareTo(y.ToString());
        }
    }
}
