using System;
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
	/// <summary>
	/// Binds a list-of-strings feature to a tile. Every edit (add, update, delete, move) works on
	/// a copy of the list and sends the whole new list to the feature manager.
	/// </summary>
	public class ListOfStringsFeatureDataBinding : DataBindingBase
	{
		public List<string> CurrentValue
		{
			get
			{
				return _currentValue;
			}
		}

		public void SetCurrentValue(List<string> newValue)
		{
			_currentValue = new List<string>(newValue);
			using (ObrefenExecutionContext ec = new ObrefenExecutionContext(
				Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.SetCurrentValue,
				"Assigning {0} strings to '{1}'",
				newValue.Count,
				_featureManager != null ? _featureManager.GetFeature().DisplayString : ""))
			{
				_featureManager.SetCurrentValue(new List<string>(_currentValue));
			}
			OnPropertyChanged("CurrentValue");
		}

		/// <summary>
		/// An index outside the list (such as -1) appends the string.
		/// </summary>
		public void AddString(string value, int index)
		{
			List<string> newValue = new List<string>(_currentValue);
			if (index < 0 || index >= newValue.Count)
			{
				newValue.Add(value);
			}
			else
			{
				newValue.Insert(index, value);
			}
			SetCurrentValue(newValue);
		}

		public void UpdateString(string value, int index)
		{
			if (index < 0 || index >= _currentValue.Count)
				return;

			List<string> newValue = new List<string>(_currentValue);
			newValue[index] = value;
			SetCurrentValue(newValue);
		}

		public void DeleteStringAtIndex(int index)
		{
			if (index < 0 || index >= _currentValue.Count)
				return;

			List<string> newValue = new List<string>(_currentValue);
			newValue.RemoveAt(index);
			SetCurrentValue(newValue);
		}

		/// <summary>
		/// Swaps the string with the one before it; the first string stays.
		/// </summary>
		public void MoveStringUp(int index)
		{
			if (index <= 0 || index >= _currentValue.Count)
				return;

			SwapAndSet(index, index - 1);
		}

		/// <summary>
		/// Swaps the string with the one after it; the last string stays.
		/// </summary>
		public void MoveStringDown(int index)
		{
			if (index < 0 || index >= _currentValue.Count - 1)
				return;

			SwapAndSet(index, index + 1);
		}

		private void SwapAndSet(int index, int otherIndex)
		{
			List<string> newValue = new List<string>(_currentValue);
			string temp = newValue[index];
			newValue[index] = newValue[otherIndex];
			newValue[otherIndex] = temp;
			SetCurrentValue(newValue);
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
				_currentValue = _featureManager.GetCurrentValue() ?? new List<string>();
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
			_currentValue = _featureManager.GetCurrentValue() ?? new List<string>();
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

		public ListOfStringsFeatureDataBinding(FeatureIdentifierClr oFeatureIdentifierClr, FeatureIdentifierClr oContext, IUIServices uiServices)
			: base(oFeatureIdentifierClr, uiServices)
		{
			if (oContext != null)
			{
				_featureManager = _uiServices.GetFeatureManagerProvider().GetListOfStringsFeatureManager(new FeatureIdentifierClr(oContext, oFeatureIdentifierClr));
			}
			else
			{
				_featureManager = _uiServices.GetFeatureManagerProvider().GetListOfStringsFeatureManager(oFeatureIdentifierClr);
			}

			if (_featureManager == null)
				return;

			_currentValue = _featureManager.GetCurrentValue() ?? new List<string>();
		}

		private List<string> _currentValue = new List<string>();
		private IListOfStringsFeatureManager _featureManager;
		private bool _isActive;
	}
}
