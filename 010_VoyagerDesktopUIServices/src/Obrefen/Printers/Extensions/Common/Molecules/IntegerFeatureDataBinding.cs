using System;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
	/// <summary>
	/// Binds an integer feature to a tile. Assigning CurrentValue or calling SetCurrentValue sends
	/// the value to the feature manager; while active, changes made in the model come back
	/// through CurrentValueChanged.
	/// </summary>
	public class IntegerFeatureDataBinding : DataBindingBase
	{
		public int CurrentValue
		{
			get
			{
				return _currentValue;
			}
			set
			{
				if (_currentValue != value)
				{
					_currentValue = value;
					_featureManager.SetCurrentValue(_currentValue);
					OnPropertyChanged("CurrentValue");
				}
			}
		}

		/// <summary>
		/// Minimum and maximum the feature accepts.
		/// </summary>
		public Tuple<int, int> Range
		{
			get
			{
				return _range;
			}
			set
			{
				if (_range != value)
				{
					_range = value;
					OnPropertyChanged("Capabilities");
				}
			}
		}

		/// <summary>
		/// Raises no PropertyChanged itself; the manager's CurrentValueChanged does that while the
		/// binding is active.
		/// </summary>
		public void SetCurrentValue(int iNewValue)
		{
			_currentValue = iNewValue;
			using (ObrefenExecutionContext ec = new ObrefenExecutionContext(
				Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.SetCurrentValue,
				"Assigning '{0}' to '{1}'",
				iNewValue,
				_featureManager != null ? _featureManager.GetFeature().DisplayString : ""))
			{
				_featureManager.SetCurrentValue(iNewValue);
			}
		}

		public bool IsSpecified()
		{
			return _featureManager.IsSpecified();
		}

		public void SetIsSpecified(bool isSpecified)
		{
			_featureManager.SetIsSpecified(isSpecified);
		}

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
		/// Refreshes the cache from the manager and listens to it; repeated calls subscribe once.
		/// </summary>
		public override void Activate()
		{
			if (_featureManager != null)
			{
				_currentValue = _featureManager.GetCurrentValue();
				Range = _featureManager.GetCapabilities();
				if (!_isActive)
				{
					_featureManager.CurrentValueChanged += _featureManager_CurrentValueChanged;
					_isActive = true;
				}
				OnPropertyChanged("CurrentValue");
			}
		}

		public override void Deactivate()
		{
			if (_featureManager != null)
			{
				_featureManager.CurrentValueChanged -= _featureManager_CurrentValueChanged;
				_isActive = false;
			}
		}

		private void _featureManager_CurrentValueChanged(object sender, EventArgs e)
		{
			_currentValue = _featureManager.GetCurrentValue();
			OnPropertyChanged("CurrentValue");
		}

		public override bool IsSupported()
		{
			if (_featureManager == null)
				return false;

			return _featureManager.IsSupported();
		}

		public override bool IsRequired()
		{
			if (_featureManager == null)
				return false;

			return _featureManager.IsRequired();
		}

		/// <summary>
		/// With a context the manager is looked up under the context-qualified identifier. Without
		/// a manager the fields keep their defaults and IsSupported reports false.
		/// </summary>
		public IntegerFeatureDataBinding(FeatureIdentifierClr oFeatureIdentifierClr, FeatureIdentifierClr oContext, IUIServices uiServices)
			: base(oFeatureIdentifierClr, uiServices)
		{
			if (oContext != null)
			{
				_featureManager = _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(oContext, oFeatureIdentifierClr));
			}
			else
			{
				_featureManager = _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(oFeatureIdentifierClr);
			}

			if (_featureManager == null)
				return;

			_range = _featureManager.GetCapabilities();
			_currentValue = _featureManager.GetCurrentValue();
		}

		private int _currentValue;
		private Tuple<int, int> _range;
		private IIntegerFeatureManager _featureManager;
		private bool _isActive;
	}
}
