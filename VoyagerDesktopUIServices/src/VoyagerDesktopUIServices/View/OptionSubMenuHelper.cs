using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Controls;

using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Interfaces;

using VoyagerDesktopUIServices.ViewModel.Data;

using CoreInterop;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// A helper class for CreateMenu and other classes that use an option menu to present the list
    /// of user selectable options to the user.
    /// 
    /// As the name of the class suggests, this class assumes this menu is going to be used to 
    /// control settings (e.g. OptionFeatureDataBinding). As a result, it contains methods that call
    /// the OptionFeatureDataBinding to select a different value and the code to actually update the
    /// option menu when the OptionFeatureDataBinding's current value changes.
    /// 
    /// It does not contain handling for actual menus since this class works equally well when assigned 
    /// to a ToggleButton, a MenuItem, or a Button with a popup that has a list of buttons in it.
    /// </summary>
    internal class OptionSubMenuHelper
	{
        /// <summary>
        /// Base helper: builds the option rows from UI data and the data binding, and keeps the
        /// selected row in step with the binding's current value.
        /// </summary>
        protected OptionFeatureDataBinding _dataBinding;
        protected OptionsMenuItemData _menuData;

        protected List<OptionData> _uiData;
        /// <summary>
        /// Holds OptionItem rows and Separator objects; every lookup skips anything that is not an
        /// OptionItem.
        /// </summary>
        protected ObservableCollection<object> _supportedOptions = new ObservableCollection<object>();

        protected bool _allowDynamicValues;
        /// <summary>
        /// At most one item should have IsSelected true; every change of selection clears the old
        /// item before setting the new one.
        /// </summary>
        protected OptionItem _currentSelectedItem;

        protected IViewModelServices _viewModelServices;

        protected PropertyChangedEventHandler _propertyChangedEventHandler;

        protected string _stateId;

        protected string _actionContext;

        /// <summary>
        /// Initializes the view helper using a OptionsMenuItemData instance.
        /// 
        /// This constructor is the most common and it is what should be used by default.
        /// 
        /// </summary>
        /// <param name="dataBinding">The single selection feature that this helper class is monitoring</param>
        /// <param name="menuData">The menu structure and UI data that is to be used to create the view</param>
        /// <param name="viewModelServices">The services provided by the shell that is using this helper class.</param>
        public OptionSubMenuHelper(OptionFeatureDataBinding dataBinding, OptionsMenuItemData menuData, IViewModelServices viewModelServices, string actionContext)
        {
            // _menuData and _actionContext must be set before InitializeHelper, because
            // InitializeHelper calls the virtual InitializeOptions, which reads them.
            _menuData = menuData;
            _actionContext = actionContext;
            InitializeHelper(dataBinding, menuData.Options, menuData.AllowDynamicValues, menuData.Label,
                menuData.Action, viewModelServices, menuData.StateId);
        }

        /// <summary>
        /// Initializes the view helper based on the individual data values.
        /// 
        /// There are a few calling situations that simply cannot use the OptionsMenuData class
        /// as their container. Those situations can instead use this method.
        /// </summary>
        /// <param name="dataBinding">The single selection feature that this helper class is monitoring</param>
        /// <param name="data">The UI data to use</param>
        /// <param name="allowDynamicValues">True if user selectable options are to be created for all ValueEnums reported by the OptionFeatureDataBinding, false to restrict the values to the ones in the UI Data</param>
        /// <param name="featureName">The name of the feature for the list</param>
        /// <param name="optionGroupAction">The action associated with all the options in this feature.</param>
        public OptionSubMenuHelper(OptionFeatureDataBinding dataBinding, List<OptionData> data, bool allowDynamicValues, StringData featureName,
            ActionData optionGroupAction, IViewModelServices viewModelServices, string stateId)
        {
            InitializeHelper(dataBinding, data, allowDynamicValues, featureName, optionGroupAction, viewModelServices, stateId);
        }

        /// <summary>
        /// Initializes the OptionSubMenuHelper instance
        /// </summary>
        /// <param name="dataBinding">The single selection feature that this helper class is monitoring.</param>
        /// <param name="data">The UI Data to use for the features in this list.</param>
        /// <param name="allowDynamicValues">True to have the list populated with we live rules when the feature changes.
        /// False for a list that will only be updated if the service or UI Data changes.</param>
        /// <param name="optionGroupAction">The action associated with this item.</param>
        /// <param name="featureName">The name of the feature being controlled</param>
        /// <param name="viewModelServices">The view model services to perform action requests.</param>
        private void InitializeHelper(OptionFeatureDataBinding dataBinding,
            List<OptionData> data, bool allowDynamicValues, StringData featureName,
            ActionData optionGroupAction, IViewModelServices viewModelServices, string stateId)
        {
            _dataBinding = dataBinding;
            _uiData = data;
            _allowDynamicValues = allowDynamicValues;

            _viewModelServices = viewModelServices;

            OptionGroupAction = optionGroupAction;
            FeatureName = featureName;
            _stateId = stateId;

            // Virtual call made from the constructor: a subclass override runs before that
            // subclass's own constructor body, so its fields are still unset at this point.
            InitializeOptions();
        }

        /// <summary>
        /// Gets or sets the collection of supported features
        /// </summary>
        public ObservableCollection<Object> SupportedOptions
        {
            get { return _supportedOptions; }
            private set { _supportedOptions = value; }
        }

        /// <summary>
        /// Gets or sets the feature being displayed in the submenu. This will be added to all the OptionData instances
        /// created for the submenu.
        /// </summary>
        public StringData FeatureName { get; set; }

        /// <summary>
        /// Gets or sets the action associated with this feature and the options in this feature's option stack.
        /// </summary>
        public ActionData OptionGroupAction { get; set; }

        /// <summary>
        /// Gets the state used by this class to show or hide the menu button
        /// </summary>
        public string StateId { get { return _stateId; } }

        /// <summary>
        /// Gets the currently selected option item (the one view data object that is
        /// visually indicating that it is selected).
        /// </summary>
        /// <remarks>This method does fix up the option if it is not marked as selected</remarks>
        /// <returns>An OptionItem instance of the default view data</returns>
        public OptionItem GetCurrentlySelectedOption()
        {
            // Selection is lazy: if no row matched when the options were built, it is looked up
            // again now. The result can still be null.
            if (_currentSelectedItem == null)
            {
                SetCurrentValue(DisplayContext.UNSPECIFIED);
            }
            return _currentSelectedItem;
        }

        /// <summary>
        /// Changes the UI to match the OptionFeatureDataBinding's value change
        /// </summary>
        /// <remarks>This method updates the options to ensure the selected option
        /// is the one associated with the current value of the feature. Then the
        /// selected options display string is returned.
        /// </remarks>
        /// <return>The display string of the selected item</return>
        public virtual string ProcessCurrentValueChange()
        {
            return SetCurrentValue(DisplayContext.SUMMARY);
        }

        public void ProcessCapabilitiesChange()
        {
            // A new collection replaces the old one, so a view bound to the old SupportedOptions
            // instance does not see the rebuilt list.
            _supportedOptions = new ObservableCollection<object>();
            InitializeOptions();
            SetCurrentValue(DisplayContext.UNSPECIFIED);
        }

        /// <summary>
        /// Changes the OptionFeatureDataBinding's value based on the user's input
        /// </summary>
        /// <remarks>Callers of this method will continue to have an out of date UI until
        /// the OptionFeatureDataBinding changes the value back to what the user has selected.
        /// But if this method does not get called, we might end up with a case of the UI not matching
        /// what the users think should be active</remarks>
        /// <param name="selection">The OptionItem that the user has selected.</param>
        public virtual void ProcessMenuItemSelection(OptionItem selection)
        {
            // selection is dereferenced here and below even though the format argument checks it
            // for null, so a null selection throws.
            using (new ObrefenExecutionContext(ExecutionContextEnum.XRX_UI_SERVICES_BIT | ExecutionContextEnum.SEV_DEBUG | ExecutionContextEnum.MOD0,
                "{0} ({1}) for {2}", selection != null ? selection.ToString() : "", 
                ValueIdClr.GetDisplayStringFromValueEnum(selection.Data.ValueEnum), 
                _dataBinding.GetFeatureIdentifierClr().DisplayString, 
                ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
            {

                // Clicking the row that is already selected skips the swap but still writes the
                // value to the binding and runs the action again.
                if (selection != null && selection != _currentSelectedItem)
                {
                    if (_currentSelectedItem != null)
                    {
                        _currentSelectedItem.IsSelected = false;
                    }
                    _currentSelectedItem = selection;
                }

                selection.IsSelected = true;

                // The binding is updated before the action runs, so the action sees the new value.
                _dataBinding.SetCurrentValue(selection.Data.ValueEnum);

                if (selection.Data.Action != null)
                {
                    // The action carries the helper's context, which can be null when built
                    // without OptionsMenuItemData.
                    selection.Data.Action.Context = _actionContext;
                    HandleOptionAction(selection.Data.Action);
                }
            }
        }

        /// <summary>
        /// Adds an event handler that will be called whenever the feature changes
        /// </summary>
        /// <param name="Feature_PropertyChanged">The method to call when the feature changes</param>
        public void RegisterPropertyChangedEventHandler(PropertyChangedEventHandler Feature_PropertyChanged)
        {
            // Only the last handler is remembered; a second registration makes the first one
            // impossible to remove through Unregister.
            _dataBinding.PropertyChanged += Feature_PropertyChanged;
            _propertyChangedEventHandler = Feature_PropertyChanged;
        }

        /// <summary>
        /// Removes the event handler from the feature
        /// </summary>
        public void UnregisterPropertyChangedEventHandler()
        {
            if (_propertyChangedEventHandler != null)
            {
                // The field is not cleared, so a second call tries to remove the same handler
                // again.
                _dataBinding.PropertyChanged -= _propertyChangedEventHandler;
            }
        }

        /// <summary>
        /// Determines if there is only option that is not disable
        /// </summary>
        /// <returns>True iff there is only one option that is not disabled. False, otherwise </returns>
        public bool IsOnlyOneValueEnabled()
        {
            int activeValues = 0;
            foreach (Object option in _supportedOptions)
            {
                if (option is OptionItem)
                {
                    OptionItem item = (OptionItem)option;
                    if (item.IsEnabled)
                    {
                        activeValues++;
                    }
                }
            }
            // Separators are not counted; zero or more than one enabled row both return false.
            return (activeValues == 1);
        }

        /// <summary>
        /// Gets the display string of this feature's current value
        /// If the current value is not found as a supported item already, then
        /// create a StringData object to retrieve a display string for the value.
        /// </summary>
        /// <returns>display string of the feature's current value</returns>
        public string GetDisplayStringForCurrentValue()
        {
            string result = GetDisplayStringForValue(_dataBinding.CurrentValue);
            // An empty string means the value has no row in the menu, so the binding's own display
            // string is used instead.
            if (result != "")
            {
                return result;
            }
            return _dataBinding.GetDisplayString(_dataBinding.CurrentValue);
        }

        /// <summary>
        /// Gets the display string for the requested value
        /// </summary>
        /// <returns>display string of the feature's requested value</returns>
        public string GetDisplayStringForValue(ValueEnum value)
        {
            OptionItem item = GetValueAsItemInCollection(value);
            if (item != null)
            {
                return item.Data.DisplayData.DisplayString;
            }
            return "";
        }


        /// <summary>
        /// return it's visibility state
        /// </summary>
        /// <returns>this feature's visibility state</returns>
        public StateEnum GetState()
        {
            if (_stateId != null)
            {
                // With no state id the feature counts as UNRESTRICTED.
                return _viewModelServices.GetStateManager().GetStateForId(_stateId);
            }
            return StateEnum.UNRESTRICTED;
        }

        /// <summary>
        /// Does the feature being controlled by the menu allow itself to accept user definable values? 
        /// For example, custom value or custom range.
        /// </summary>
        /// <return>True iff user defined values are welcome</return>
        public bool DoesFeatureSupportUserDefinableValues()
        {
            return _dataBinding.IsUserDefinable;
        }

        /// <summary>
        /// gets the enum id for the feature that this helper is associated with
        /// </summary>
        /// <returns></returns>
        public FeatureEnum GetFeatureEnum()
        {
            return _dataBinding.FeatureEnum;
        }

        #region Initialize Options

        /// <summary>
        /// Replaces the existing _supportedOptions with the values from the DataModelId
        /// </summary>
        /// <remarks>
        /// By adding the UI Data first, any dynamic values added by the OptionFeatureDataBinding 
        /// will appear at the bottom of the list.
        /// </remarks>
        protected virtual void InitializeOptions()
        {
            // A null data binding leaves the option list empty.
            if (_dataBinding != null)
            {
                List<ValueEnum> dataModelValues = new List<ValueEnum>(_dataBinding.SupportedOptions);
                ValueEnum currentValue = _dataBinding.CurrentValue;

                // Fixed UI options come first and remove their values from dataModelValues, so
                // only the leftover values become dynamic rows.
                InitFixedOptions(dataModelValues, currentValue);

                InitDynamicOptions(dataModelValues, currentValue, true);
            }
        }

        /// <summary>
        /// Adds all the fixed options from the UI Data to the option menu
        /// </summary>
        protected virtual void InitFixedOptions(List<ValueEnum> dataModelValues, ValueEnum eCurrentValue)
        {
            if (_dataBinding != null && _uiData != null)
            {
                foreach (OptionData data in _uiData)
                {
                    if (data.ValueEnum != ValueEnum.INVALID)
                    {
                        if (ValueIsSupported(data))
                        {
                            // The UI data is copied so clearing its action below does not change
                            // the shared menu data.
                            OptionData option = new OptionData(data);
                            if (option.Action != null)
                            {
                                if (option.Action.Request == ActionRequest.OPEN_DIALOG)
                                {
                                    if (_viewModelServices.GetDialogManager().IsDialogEmpty(option.Action.Dialog))   
                                    {
                                        // An action that would open an empty or unneeded dialog is
                                        // dropped, so the option only selects its value.
                                        option.Action = null;
                                    }
                                }
                                else if (option.Action.Request == ActionRequest.CALCULATE_AND_OPEN_DIALOG)
                                {
                                    if (!_viewModelServices.GetDialogManager().IsDialogNeeded(option.Action.Dialog))
                                    {
                                        option.Action = null;
                                    }
                                }
                            }   
                            AddOptionAsSupported(option, eCurrentValue);
                            dataModelValues.Remove(data.ValueEnum);
                        }
                    }
                    else
                    {
                        // An INVALID value in UI data marks where a separator goes.
                        _supportedOptions.Add(new Separator());
                    }
                }
            }
        }

        /// <summary>
        /// Adds a row for each supported value that no fixed option claimed. This only happens when
        /// dynamic values are allowed, and values meant to be hidden from the user are skipped.
        /// </summary>
        protected virtual void InitDynamicOptions(List<ValueEnum> dataModelValues, ValueEnum eCurrentValue, bool fShowSeparator)
        {
            // If we allow dynamic values, add any values we haven't already added as an option
            if (_allowDynamicValues)
            {
                if (dataModelValues.Count > 0)
                {
                    if (fShowSeparator)
                    {
                        _supportedOptions.Add(new Separator());
                    }
                    foreach (ValueEnum item in dataModelValues)
                    {
                        if (!HiddenValueUtility.IsValuePurposefullyHiddenFromUser(_dataBinding.FeatureEnum, item))
                        {
                            OptionData option = new OptionData();
                            option.FeatureName = FeatureName;
                            option.ValueEnum = item;
                            option.DisplayData = new StringData();
                            option.DisplayData.BaseString = _dataBinding.GetDisplayString(item);
                            option.DisplayData.Request = StringRequest.BASE_STRING;
                            UpdateDisplayStringForOption(option);
                            if ((_menuData != null) && (_menuData.DynamicValueImage != null))
                            {
                                // The menu's default dynamic image is set first so
                                // UpdateImageForOption can replace it.
                                option.Image = _menuData.DynamicValueImage;
                            }
                            UpdateImageForOption(option);
                            // Dynamic rows ignore the menu state id; they are enabled only when
                            // the value is not restricted.
                            OptionItem newItem =
                                new OptionItem(option,
                                                    item == eCurrentValue,
                                                    !_dataBinding.IsOptionRestricted(item),
                                                    _dataBinding.GetCbrMessageForValue(item), // no overrides: we use global strings
                                                    _dataBinding.GetConfigRestrictionMessageForValue(item)); // no overrides: we use global strings
                            _supportedOptions.Add(newItem);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Create an OptionData object and add it to the supported collection
        /// </summary>
        /// <param name="option">the valid option to add to the menu</param>
        /// <returns>the OptionItem view data object created</returns>
        protected virtual OptionItem AddOptionAsSupported(OptionData option, ValueEnum eCurrentValue)
        {
            // Display string and image are set before the row is built, so overrides act on the
            // option.
            UpdateDisplayStringForOption(option);
            UpdateImageForOption(option);
            option.FeatureName = FeatureName;

            // See if the current value in the data model is what this option is
            bool isSelected = (option.ValueEnum == eCurrentValue);

            //option is initially enabled if the option is enabled and not restricted
            bool isEnabled = true;

            //if the submenu has a StateId, use staeId instead of CBR
            if (_stateId != null && _stateId.Length != 0 && _viewModelServices.GetStateManager().GetStateForId(_stateId) == StateEnum.DISABLED)
            {
                //the option is disabled if its state is DISABLED
                if (!isSelected || option.Action == null || !option.Action.MakeActionVisibleToUser)
                {
                    // With a DISABLED menu state, only the selected option whose action is visible
                    // to the user stays enabled.
                    isEnabled = false;
                }
            }
            else if (_stateId == null || _stateId.Length == 0 || _viewModelServices.GetStateManager().GetStateForId(_stateId) != StateEnum.ENABLED)
            {
                //if the menu state is enabled, all the options are enabled
                //otherwise the option is disabled if its state is restricted by CBR
                isEnabled = !_dataBinding.IsOptionRestricted(option.ValueEnum);
            }

            OptionItem newItem =
                new OptionItem(option,
                                    isSelected,
                                    isEnabled,
                                    _dataBinding.GetCbrMessageForValue(option.ValueEnum), // no overrides: we use global strings
                                    _dataBinding.GetConfigRestrictionMessageForValue(option.ValueEnum)); // no overrides: we use global strings
            if (isSelected)
            {
                // The last added option with the current value becomes the tracked selection.
                _currentSelectedItem = newItem;
            }
            _supportedOptions.Add(newItem);

            return newItem;            
        }

        /// <summary>
        /// Create a display string from the option data object
        /// </summary>
        /// <param name="option">the options data object to get the string from</param>
        protected virtual void UpdateDisplayStringForOption(OptionData option)
        {
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(option.DisplayData,
                _dataBinding.GetFeatureIdentifierClr(), option.ValueEnum, DisplayContext.UNSPECIFIED);
        }

        /// <summary>
        /// Update the image of the option data object
        /// </summary>
        /// <param name="option">the options data object to update the image for</param>
        protected virtual void UpdateImageForOption(OptionData option)
        {

        }

        /// <summary>
        /// Is the requestion option supported (not CBR restricted) by passing the option data to the data binding
        /// </summary>
        /// <param name="option">the options data object to get the string from</param>
        /// <returns>True iff the option data is supported (not CBR restricted)</returns>
        protected bool ValueIsSupported(OptionData option)
        {
            //if this data option is for Summary screen purposes only, see if a data option for this same value has already been added to the menu
            if (option.IsForSummaryPurposesOnly)
            {
                // A summary-only option is dropped if a row for the same value is already in the
                // menu, so it only fills in when no earlier row has that value.
                foreach (Object menuOption in _supportedOptions)
                {
                    if ((menuOption is OptionItem) && 
                        (menuOption as OptionItem).Data.ValueEnum == option.ValueEnum)
                    {
                        //an option with this value has already been added to the menu, so this one is surplus
                        return false;
                    }
                }
            }

            if (_dataBinding != null)
            {
                return _dataBinding.IsValueSupported(option.ValueEnum);
            }
            // With no data binding every value counts as unsupported.
            return false; 
        }

        #endregion

        /// <summary>
        /// Update the selected item in the list and return the display value
        /// </summary>
        /// <returns>Returns the selected option's display string. If there is nothing to select, then the empty string is returned</returns>
        protected virtual string SetCurrentValue(DisplayContext context = DisplayContext.UNSPECIFIED)
        {
            OptionItem item = GetCurrentValueAsItemInCollection();

            // The old row is cleared even when the new value has no row, so afterwards no row may
            // be selected.
            if (_currentSelectedItem != item)
            {
                if (_currentSelectedItem != null)
                {
                    _currentSelectedItem.IsSelected = false;
                }
                _currentSelectedItem = item;
            }
            // Returns null when the current value has no row in the menu.
            string result = null;
            if (item != null)
            {
                if (context == DisplayContext.UNSPECIFIED)
                {
                    result = item.Data.DisplayData.DisplayString;
                }
                else
                {
                    // The string is rebuilt on a copy for the given context, so the menu row keeps
                    // its own text.
                    StringData dataClone = new StringData(item.Data.DisplayData);
                    _viewModelServices.GetStringRequestManager().UpdateDisplayString(dataClone,
                        _dataBinding.GetFeatureIdentifierClr(), item.Data.ValueEnum, context);
                    result = dataClone.DisplayString;
                }
                item.IsSelected = true;
            }
            return result;
        }

        protected OptionItem GetCurrentValueAsItemInCollection()
        {
            if (_dataBinding != null)
            {
                ValueEnum currentDataValue = _dataBinding.CurrentValue;
                return GetValueAsItemInCollection(currentDataValue);
            }
            return null;
        }

        /// <summary>
        /// Returns the first matching row; separators are skipped.
        /// </summary>
        private OptionItem GetValueAsItemInCollection(ValueEnum value)
        {
            foreach (Object option in _supportedOptions)
            {
                if (option is OptionItem)
                {
                    OptionItem json = (OptionItem)option;
                    if (json.Data.ValueEnum == value)
                    {
                        return json;
                    }
                }
            }
            return null;
        }

        private void HandleOptionAction(ActionData action)
        {
            _viewModelServices.GetActionCenter().TakeAction(action);
        }
    }
}
