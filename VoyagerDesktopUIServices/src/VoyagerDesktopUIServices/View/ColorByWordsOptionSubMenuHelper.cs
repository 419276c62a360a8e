/*
 * Builds the menu items for one option feature and applies the user's choice back to its data
 * binding. Both constructors store the binding, option data, services and state id, then call
 * InitializeOptions. InitializeOptions walks the configured options in order, turns each supported
 * one into an item through AddOptionAsSupported, turns each default-valued entry into a separator,
 * and can append items for supported values that no configured option covered. Selecting an item
 * moves the selected mark, writes the item's value to the binding, and hands any attached action
 * to the action center. For the media type feature with a modifier binding, that modifier's value
 * is changed on selection and can hide the selected mark.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Model;

namespace VoyagerDesktopUIServices.View
{
    internal class ColorByWordsOptionSubMenuHelper : OptionSubMenuHelper
    {
        /// <summary>
        /// Set only by the second constructor. When it is null the media-type handling in
        /// ProcessMenuItemSelection and AddOptionAsSupported is skipped.
        /// </summary>
        protected OptionFeatureDataBinding _modifierBinding;
        /// <summary>
        /// When true, each configured option's display string is refreshed with the feature
        /// identifier and its value before its item is built.
        /// </summary>
        bool _updateDisplayStrings = false;
        public ColorByWordsOptionSubMenuHelper(OptionFeatureDataBinding dataBinding, List<OptionData> data,
                                               bool allowDynamicValues, StringData featureName,
                                               ActionData optionGroupAction, IViewModelServices viewModelServices, string stateId, bool updateDisplayStrings)
            : base(dataBinding, null, false, featureName, null, viewModelServices, stateId)
        {
            this._dataBinding = dataBinding;
            this._uiData = data;
            this._viewModelServices = viewModelServices;
            this.OptionGroupAction = optionGroupAction;
            this.FeatureName = featureName;
            this._stateId = stateId;
            this._updateDisplayStrings = updateDisplayStrings;

            // This call must stay after the assignments, because InitializeOptions and
            // AddOptionAsSupported read _dataBinding, _uiData, _stateId, _updateDisplayStrings
            // and, in the other constructor, _modifierBinding.
            InitializeOptions();
        }
        public ColorByWordsOptionSubMenuHelper(OptionFeatureDataBinding dataBinding, OptionFeatureDataBinding modifierBinding, List<OptionData> data,
                                               bool allowDynamicValues, StringData featureName,
                                               ActionData optionGroupAction, IViewModelServices viewModelServices, string stateId, bool updateDisplayStrings)
            : base(dataBinding, null, false, featureName, null, viewModelServices, stateId)
        {
            this._dataBinding = dataBinding;
            this._uiData = data;
            this._modifierBinding = modifierBinding;
            this._viewModelServices = viewModelServices;
            this.OptionGroupAction = optionGroupAction;
            this.FeatureName = featureName;
            this._stateId = stateId;
            this._updateDisplayStrings = updateDisplayStrings;
            // _modifierBinding is already assigned here, so the media-type check in
            // AddOptionAsSupported can clear the selected mark while the items are built.
            InitializeOptions();
        }

        /// <summary>
        /// Moves the selected mark to the new item. The order of steps below matters for the
        /// modifier feature.
        /// </summary>
        public override void ProcessMenuItemSelection(OptionItem selection)
        {
            using (ObrefenExecutionContext context = new ObrefenExecutionContext(ExecutionContextEnum.E_OPTION_CHANGE_CALLED,
                                                                             "new selection {0} for {1}",
                                                                             selection != null ? selection.ToString() : "",
                                                                             _dataBinding.GetFeatureIdentifierClr().DisplayString))
            {
                // Choosing the item that is already selected skips the unmarking, so it stays
                // selected and its value is still written to the binding below.
                if (selection != null && selection != _currentSelectedItem)
                {
                    if (_currentSelectedItem != null) { _currentSelectedItem.IsSelected = false; }
                    _currentSelectedItem = selection;
                }
                // If selection is null, this line throws NullReferenceException, even though the
                // check above allowed null.
                selection.IsSelected = true;
                // Added for Mopier issue #6175
                if ((_dataBinding.FeatureEnum == FeatureEnum.MediaType_F_MEDIATYPE) && (_modifierBinding != null))
                {
                    // For media type only, the paper-match modifier is switched on and marked
                    // specified, then its value is reset to undefined, all before the media type
                    // value is written.
                    _modifierBinding.SetCurrentValue(ValueEnum.PaperMatchPMOn_V_ON);
                    _modifierBinding.SetIsSpecified(true);
                    _modifierBinding.SetCurrentValue(ValueEnum.Undefined_V_UNDEFINED);
                }
                // The action runs after the value is set, so the action sees the new selection.
                _dataBinding.SetCurrentValue(selection.Data.ValueEnum);

			    // Execute action if any
			    if (selection.Data.Action != null)
			    {
				    HandleOptionAction(selection.Data.Action);
			    }
            }
        }

        protected override void InitializeOptions()
        {
            if (_dataBinding != null && _uiData != null)
            {
                // The current value is read once, so every item built in this pass is compared
                // against the same value.
                ValueEnum currentValue = _dataBinding.CurrentValue;
                // Tracks supported values that no configured option covered. These are appended as
                // dynamic items after a separator.
                List<ValueEnum> unaddedSupportedValues = new List<ValueEnum>(_dataBinding.SupportedOptions);
                foreach (OptionData option in _uiData)
                {
                    //option could be a separator
                    if (option.ValueEnum != default(ValueEnum))
                    {
                        // An option that fails this check gets neither an item nor a separator,
                        // and the list of leftover values is left unchanged.
                        if (ValueIsSupported(option))
                        {
                            AddOptionAsSupported(option, currentValue);
                            // Remove takes out one occurrence. A value configured twice still gets
                            // two items, and it no longer counts as leftover.
                            unaddedSupportedValues.Remove(option.ValueEnum);
                        }
                    }
                    else
                    {
                        _supportedOptions.Add(new Separator());
                    }
                }

                // A separator is written only when there is at least one leftover value, so an
                // empty dynamic section adds nothing.
                if (_allowDynamicValues && unaddedSupportedValues.Count > 0)
                {
                    _supportedOptions.Add(new Separator());
                    foreach (ValueEnum value in unaddedSupportedValues)
                    {
                        OptionData dynamicOption = new OptionData();
                        dynamicOption.FeatureName = FeatureName;
                        dynamicOption.ValueEnum = value;
                        dynamicOption.DisplayData = new StringData();
                        dynamicOption.DisplayData.BaseString = _dataBinding.GetDisplayString(value);
                        dynamicOption.DisplayData.Request = StringRequest.BASE_STRING;
                        _viewModelServices.GetStringRequestManager().UpdateDisplayString(dynamicOption.DisplayData);

                        if (_menuData != null && _menuData.DynamicValueImage != null)
                        {
                            dynamicOption.Image = _menuData.DynamicValueImage;
                        }

                        // Dynamic items are enabled by restriction alone, ignoring _stateId. A
                        // matching dynamic item is shown as selected but does not become
                        // _currentSelectedItem, so the next selection will not unmark it.
                        OptionItem dynamicMenuItem = new OptionItem(dynamicOption, value == currentValue, !_dataBinding.IsOptionRestricted(value));
                        _supportedOptions.Add(dynamicMenuItem);
                    }
                }
            }
        }
        // updated for reset issue
        protected override OptionItem AddOptionAsSupported(OptionData option, ValueEnum eCurrentValue)
        {
            if (_updateDisplayStrings)
            {
                // This refresh passes the feature identifier and value, unlike the base-string
                // request used for dynamic options.
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(option.DisplayData, _dataBinding.GetFeatureIdentifierClr(), option.ValueEnum, DisplayContext.UNSPECIFIED);
            }
            option.FeatureName = FeatureName;
            // If several options carry the current value, each is shown as selected and
            // _currentSelectedItem ends on the last one added.
            bool selected = option.ValueEnum == eCurrentValue;
            bool enabled = true;
            // Options are enabled unconditionally only when stateId names a state that is ENABLED.
            // Otherwise each option is enabled according to the binding's restriction.
            if ((_stateId == null) || (_stateId.Length == 0 || _viewModelServices.GetStateManager().GetStateForId(_stateId) != StateEnum.ENABLED))
            {
                enabled = !_dataBinding.IsOptionRestricted(option.ValueEnum);
            }
            OptionItem supportedOption = new OptionItem(option, selected, enabled);
            if (selected)
            {
                // This sets the item that ProcessMenuItemSelection unmarks when the user picks a
                // different one.
                _currentSelectedItem = supportedOption;
            }

            //Added for Mopier issue #6175
            if (_dataBinding.FeatureEnum == FeatureEnum.MediaType_F_MEDIATYPE && _modifierBinding != null)
            {
                // While the paper-match modifier holds any value other than undefined, no media
                // type item is shown as selected.
                if (_modifierBinding.CurrentValue != (ValueEnum.Undefined_V_UNDEFINED))
                {
                    supportedOption.IsSelected = false;
                    // Clearing _currentSelectedItem means the next selection has no previous item
                    // to unmark.
                    _currentSelectedItem = null;
                }
            }
            // Items are appended in configuration order, so separators and items appear in the
            // order given in _uiData.
            SupportedOptions.Add(supportedOption);
            return (supportedOption);
        }

        private void HandleOptionAction(ActionData action)
        {
            // The action runs with the binding already holding the new value, because
            // ProcessMenuItemSelection writes the value first.
            _viewModelServices.GetActionCenter().TakeAction(action);
        }
    }
}
