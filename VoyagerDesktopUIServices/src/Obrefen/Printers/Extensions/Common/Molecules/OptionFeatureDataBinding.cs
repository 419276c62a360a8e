/*
 * Binds one option-type printer feature to the UI. It wraps an option feature manager obtained
 * from the UI services and caches the feature's supported options, current value, per-option
 * states, custom length range and supported characters, raising property-changed notifications
 * when these change. The constructor fills the caches once. Activate refreshes them through the
 * property setters and subscribes to the manager's change events, and Deactivate unsubscribes.
 * While the binding is active, CurrentValue reads come from the cache that the event handlers keep
 * current; while it is inactive they go straight to the manager. Restriction messages are
 * localized only when the manager returns a non-empty one.
 */
using System.Collections.Generic;

using CoreInterop;

using ObbeNo;
using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
	public class OptionFeatureDataBinding : DataBindingBase
	{
        public string ActionGlyph { get; set; }

        /// <summary>
        /// Returns the cached value only while active, because only then do the change-event
        /// handlers keep it in step with the manager. The setter only stores the value and
        /// notifies; it does not push the value to the manager, which SetCurrentValue does.
        /// </summary>
        public ValueEnum CurrentValue
        {
            get
            {
                if (_isActive)
                {
                    return _currentValue;
                }
                else
                {
                    return _featureManager.GetCurrentValue();
                }
            }
            set
            {
                if (_currentValue != value)
                {
                    _currentValue = value;
                    OnPropertyChanged("CurrentValue");
                }
            }
        }

        public ValueEnum DefaultValue
        {
            get
            {
                return _featureManager.GetDefaultValue();
            }
        }

		/// <summary>
		/// Listeners are told through the "Capabilities" property name, not "SupportedOptions", and
		/// Range uses that same name. The setter raises it only when SupportedOptionsHaveChanged
		/// finds a difference.
		/// </summary>
		public IList<ValueEnum> SupportedOptions
		{
			get 
			{
				return _supportedOptions;
			}
			set
			{
				if (SupportedOptionsHaveChanged(_supportedOptions, value))
				{
					_supportedOptions = value;
					OnPropertyChanged("Capabilities");
				}
			}
		}

		/// <summary>
		/// Compares element by element, and order matters. Null against null is no change, null
		/// against any list (even an empty one) is a change, and equal-length lists differ if any
		/// position holds a different value, so [A, B] against [B, A] counts as changed.
		/// </summary>
		private bool SupportedOptionsHaveChanged(IList<ValueEnum> currentOptions, IList<ValueEnum> newOptions)
		{
			if (currentOptions == null)
				return (newOptions != null);
			if (newOptions == null)
				return true;
			if (currentOptions.Count != newOptions.Count)
				return true;
			for (int i = 0; i < currentOptions.Count; i++)
			{
				if (currentOptions[i] != newOptions[i])
				return true;
			}
			return false;
		}

		/// <summary>
		/// The getter reloads the list from the manager on every read and overwrites the cache, so
		/// the lookups below always see the manager's current states, including their message
		/// fields. The setter compares the new list with the cache and stores a copy through
		/// UpdateValueStates.
		/// </summary>
		public List<OptionWithStateCS> ValueStates
		{
			get 
			{
				_valueStates = _featureManager.GetOptionsWithState();
				return _valueStates;
			}
			set
			{
				if (!OptionWithStateCS.Compare(_valueStates, value))
				{
					UpdateValueStates(value);
					OnPropertyChanged("ValueStates");
				}
			}
		}

		/// <summary>
		/// Holds the custom length capabilities; like SupportedOptions, a change is announced as
		/// "Capabilities".
		/// </summary>
		public System.Tuple<int, int> Range
		{
			get 
			{
				return _range;
			}
			set
			{
				if (RangeHasChanged(_range, value))
				{
					_range = value;
					OnPropertyChanged("Capabilities");
				}
			}
		}

		/// <summary>
		/// Compares the two tuples by their items, so a new tuple with the same bounds, e.g. (1,
		/// 10) against (1, 10), is not a change.
		/// </summary>
		private bool RangeHasChanged(System.Tuple<int, int> currentRange, System.Tuple<int, int> newRange)
		{
			if (currentRange == null)
				return (newRange != null);
			if (newRange == null)
				return true;
			return (currentRange.Item1 != newRange.Item1 || currentRange.Item2 != newRange.Item2);
		}

		public bool IsActive
		{
			get { return _isActive; }
		}

		public bool IsUserDefinable
		{
			get
			{
				return _featureManager.IsUserDefinable;
			}
		}

		public string SupportedCharacters
		{
			get
			{
				return _supportedCharacters;
			}
		}

		/// <summary>
		/// Stores the value locally and sets the defer flag before writing to the manager. Because
		/// _currentValue already equals the new value, the CurrentValueChanged handler would
		/// otherwise see no difference and skip the notification; the flag makes the next handler
		/// call notify once. The write runs inside an execution context that describes the
		/// assignment with the display strings of the value and the feature.
		/// </summary>
		public void SetCurrentValue(ValueEnum eNewValue)
		{
			_currentValue = eNewValue;
			_deferCurrentValueChangeNotification = true;

            using (ObrefenExecutionContext ec = new ObrefenExecutionContext(
                    Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.SetCurrentValue,
                    "Assigning '{0}' to '{1}'",
                    _featureManager != null ? _featureManager.GetDisplayStringForValue(eNewValue) : "",
                    _featureManager != null ? _featureManager.GetFeature().DisplayString : ""))
            {
                _featureManager.SetCurrentValue(eNewValue);
            }
        }

		public void RefreshCurrentValue()
		{
			// Goes through the property setter, so a notification is raised only when the
			// manager's value differs from the cache.
			CurrentValue = _featureManager.GetCurrentValue();
		}

		public bool IsValueSupported(ValueEnum eValue)
		{
			if (_featureManager == null)
				return false;

			return _featureManager.IsValueSupported(eValue);
		}

		/// <summary>
		/// Searches the manager's current states in order; a value with no entry is reported as not
		/// restricted.
		/// </summary>
		public bool IsOptionRestricted(ValueEnum eValue)
		{
			foreach (OptionWithStateCS optionWithState in this.ValueStates)
			{
				if (optionWithState.Value == eValue)
					return optionWithState.IsRestricted;
			}
			return false;
		}

		/// <summary>
		/// Returns null when the value has no state entry, the raw empty string when its message is
		/// empty, and the localized form otherwise.
		/// </summary>
		public string GetCbrMessageForValue(ValueEnum eValue)
		{
			foreach (OptionWithStateCS optionWithState in this.ValueStates)
			{
				if (optionWithState.Value == eValue)
				{
					if (optionWithState.CbrBtnMsg.Length > 0)
					{
						return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(_oFeatureIdentifier, optionWithState.CbrBtnMsg);
					}
					return optionWithState.CbrBtnMsg;
				}
			}

			return null;
		}

		public string GetConfigRestrictionMessageForValue(ValueEnum eValue)
		{
			foreach (OptionWithStateCS optionWithState in this.ValueStates)
			{
				if (optionWithState.Value == eValue)
				{
					if (optionWithState.InfoBtnMsg.Length > 0)
					{
						return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(_oFeatureIdentifier, optionWithState.InfoBtnMsg);
					}
					return optionWithState.InfoBtnMsg;
				}
			}
			return null;
		}

		public string GetDisplayString(ValueEnum eValue)
		{
			return _featureManager.GetDisplayStringForValue(eValue);
		}

		public ValueEnum SetValue(string value)
		{
			return _featureManager.AddUserDefinedOption(value);
		}

		public void SetIsSpecified(bool isSpecified)
        {
            using (ObrefenExecutionContext ec = new ObrefenExecutionContext(
                Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.SetIsSpecified,
                "Assigning '{0}' to '{1}'",
                isSpecified ? "<specified>" : "<unspecified>",
                _featureManager != null ? _featureManager.GetFeature().DisplayString : ""))
            {
                _featureManager.SetIsSpecified(isSpecified);
            }
		}

		/// <summary>
		/// An empty manager message is returned as is; only a non-empty message is localized for
		/// this feature.
		/// </summary>
		public override string GetCbrMessage()
		{
			string message = _featureManager.GetCbrMessage();
			if (message.Length > 0)
			{
				return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(_oFeatureIdentifier, message);
			}
			return message;
		}

		public override string GetConfigRestrictionMessage()
		{
			string message = _featureManager.GetConfigRestrictionMessage();
			if (message.Length > 0)
			{
				return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(_oFeatureIdentifier, message);
			}
			return message;
		}

		/// <summary>
		/// Each setter compares against the cache and notifies only on a change. Subscription
		/// happens only on the first Activate, so repeated calls do not attach the handlers twice.
		/// </summary>
		public override void Activate()
		{
			this.SupportedOptions = _featureManager.GetCapabilities();
			this.ValueStates = _featureManager.GetOptionsWithState();
			this.CurrentValue = _featureManager.GetCurrentValue();
			this.Range = _featureManager.GetCustomLengthCapabilities();

			if (!_isActive)
			{
				RegisterForChangeEvents();
				_isActive = true;
			}
		}

		/// <summary>
		/// Unsubscribes and clears the flag, so later CurrentValue reads go back to the manager.
		/// </summary>
		public override void Deactivate()
		{
			UnregisterForChangeEvents();
			_isActive = false;
		}

		public ValueEnum GetEffectiveCurrentValue()
		{
			return _featureManager.GetEffectiveCurrentValue();
		}

		private void RegisterForChangeEvents()
		{
			_featureManager.CurrentValueChanged += _featureManager_CurrentValueChanged;
			_featureManager.ValueStatesChanged += _featureManager_ValueStatesChanged;
			_featureManager.SupportedValuesChanged += _featureManager_SupportedValuesChanged;
		}

		private void UnregisterForChangeEvents()
		{
			_featureManager.CurrentValueChanged -= _featureManager_CurrentValueChanged;
			_featureManager.ValueStatesChanged -= _featureManager_ValueStatesChanged;
			_featureManager.SupportedValuesChanged -= _featureManager_SupportedValuesChanged;
		}

		/// <summary>
		/// Notifies when the manager's value differs from the cache, or when SetCurrentValue asked
		/// for one deferred notification; the flag is cleared here.
		/// </summary>
		private void _featureManager_CurrentValueChanged(object sender, System.EventArgs e)
		{
			ValueEnum currentValue = _featureManager.GetCurrentValue();
			if (_deferCurrentValueChangeNotification || currentValue != _currentValue)
			{
				_currentValue = currentValue;
				_deferCurrentValueChangeNotification = false; // only work one time
				OnPropertyChanged("CurrentValue");
			}
		}

		/// <summary>
		/// Reloads the states and notifies only if they differ from the cached copy.
		/// </summary>
		private void _featureManager_ValueStatesChanged(object sender, System.EventArgs e)
		{
			if (!OptionWithStateCS.Compare(_valueStates, _featureManager.GetOptionsWithState()))
			{
				UpdateValueStates(_featureManager.GetOptionsWithState());
				OnPropertyChanged("ValueStates");
			}
		}

		private void _featureManager_SupportedValuesChanged(object sender, System.EventArgs e)
		{
			// Writes the field directly, so the notification is raised on every event without
			// comparing the old and new lists.
			_supportedOptions = _featureManager.GetCapabilities();
			OnPropertyChanged("Capabilities");
		}

		/// <summary>
		/// Builds a new list of new entries that carry only each entry's Value and IsRestricted.
		/// </summary>
		private void UpdateValueStates(IList<OptionWithStateCS> optionsWithState)
		{
			_valueStates = new List<OptionWithStateCS>();
			foreach (var item in optionsWithState)
			 {
				  OptionWithStateCS valueState = new OptionWithStateCS(item.Value, item.IsRestricted);
                _valueStates.Add(valueState);
			 }
		}

		public override bool IsSupported()
		{
			if (_featureManager == null)
				return false;

			return _featureManager.IsSupported();
		}  

        /// <summary>
        /// Combines the context with the feature identifier when a context is given. If no manager
        /// is found or the feature is unsupported, the constructor returns with every cache left at
        /// its default, and IsSupported then reports false.
        /// </summary>
        public OptionFeatureDataBinding(FeatureIdentifierClr oFeatureIdentifierClr, FeatureIdentifierClr oContext, IUIServices uiServices)
			: base(oFeatureIdentifierClr, uiServices)
		{
			if (oContext != null)
			{
				_featureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(oContext, oFeatureIdentifierClr));
			}
			else
			{
				_featureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(oFeatureIdentifierClr);
			}

           if (_featureManager == null || !_featureManager.IsSupported())
			{
				return;
			}

			this._supportedOptions = _featureManager.GetCapabilities();
			this._currentValue = _featureManager.GetCurrentValue();
			this._range = _featureManager.GetCustomLengthCapabilities();
			this._supportedCharacters = _featureManager.GetCustomSupportedCharacters();

			// an empty set of supported characters is treated as no restriction
			if (this._supportedCharacters != null && this._supportedCharacters.Length == 0)
			{
				this._supportedCharacters = null;
			}

			UpdateValueStates(_featureManager.GetOptionsWithState());
		}

		private IList<ValueEnum> _supportedOptions;
		private ValueEnum _currentValue;
		private List<OptionWithStateCS> _valueStates;
		private System.Tuple<int, int> _range;
		private string _supportedCharacters;
		private IOptionFeatureManager _featureManager;
		private bool _isActive;
		private bool _deferCurrentValueChangeNotification;
    }
}
