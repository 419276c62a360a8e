using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
	/// <summary>
	/// Binds a boolean feature to a tile. Assigning CurrentValue or calling SetCurrentValue sends
	/// the value to the feature manager; while active, model changes come back through
	/// CurrentValueChanged.
	/// </summary>
	public class BooleanFeatureDataBinding : FeatureDataBindingBase<IBooleanFeatureManager>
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
			using (SetCurrentValueContext("Assigning '{0}' to '{1}'", bNewValue))
			{
				_featureManager.SetCurrentValue(bNewValue);
			}
		}

		protected override void ReadCurrentValue()
		{
			_currentValue = _featureManager.GetCurrentValue();
		}

		public BooleanFeatureDataBinding(FeatureIdentifierClr oFeatureIdentifierClr, FeatureIdentifierClr oContext, IUIServices uiServices)
			: base(oFeatureIdentifierClr, oContext, uiServices, (provider, identifier) => provider.GetBooleanFeatureManager(identifier))
		{
			if (_featureManager != null)
			{
				ReadCurrentValue();
			}
		}

		private bool _currentValue;
	}
}
