using System;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
	/// <summary>
	/// Binds an integer feature to a tile. Assigning CurrentValue or calling SetCurrentValue sends
	/// the value to the feature manager; while active, changes made in the model come back
	/// through CurrentValueChanged.
	/// </summary>
	public class IntegerFeatureDataBinding : FeatureDataBindingBase<IIntegerFeatureManager>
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
			using (SetCurrentValueContext("Assigning '{0}' to '{1}'", iNewValue))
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

		protected override void ReadCurrentValue()
		{
			_currentValue = _featureManager.GetCurrentValue();
		}

		protected override void ReadCapabilities()
		{
			Range = _featureManager.GetCapabilities();
		}

		public IntegerFeatureDataBinding(FeatureIdentifierClr oFeatureIdentifierClr, FeatureIdentifierClr oContext, IUIServices uiServices)
			: base(oFeatureIdentifierClr, oContext, uiServices, (provider, identifier) => provider.GetIntegerFeatureManager(identifier))
		{
			if (_featureManager == null)
				return;

			_range = _featureManager.GetCapabilities();
			ReadCurrentValue();
		}

		private int _currentValue;
		private Tuple<int, int> _range;
	}
}
