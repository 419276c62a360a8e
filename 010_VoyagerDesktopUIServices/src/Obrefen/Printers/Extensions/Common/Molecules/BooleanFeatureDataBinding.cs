using System;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
	/// <summary>
	/// Binds a boolean feature to a tile. Assigning CurrentValue or calling SetCurrentValue sends
	/// the value to the feature manager; while active, model changes come back through
	/// CurrentValueChanged.
	/// </summary>
	public class BooleanFeatureDataBinding : DataBindingBase
	{
		public bool CurrentValue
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

		public void SetCurrentValue(bool bNewValue)
		{
			_currentValue = bNewValue;
			using (ObrefenExecutionContext ec = new ObrefenExecutionContext(
				Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.SetCurrentValue,
				"Assigning '{0}' to '{1}'",
				bNewValue,
				_featureManager != null ? _featureManager.GetFeature().DisplayString : ""))
			{
				_featureManager.SetCurrentValue(bNewValue);
			}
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

		public override void Activate()
		{
			if (_featureManager != null)
			{
				_currentValue = _featureManager.GetCurrentValue();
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

		public BooleanFeatureDataBinding(FeatureIdentifierClr oFeatureIdentifierClr, FeatureIdentifierClr oContext, IUIServices uiServices)
			: base(oFeatureIdentifierClr, uiServices)
		{
			if (oContext != null)
			{
				_featureManager = _uiServices.GetFeatureManagerProvider().GetBooleanFeatureManager(new FeatureIdentifierClr(oContext, oFeatureIdentifierClr));
			}
			else
			{
				_featureManager = _uiServices.GetFeatureManagerProvider().GetBooleanFeatureManager(oFeatureIdentifierClr);
			}

			if (_featureManager == null)
				return;

			_currentValue = _featureManager.GetCurrentValue();
		}

		private bool _currentValue;
		private IBooleanFeatureManager _featureManager;
		private bool _isActive;
	}
}
