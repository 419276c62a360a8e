using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
	/// <summary>
	/// Binds a list-of-strings feature to a tile. Every edit (add, update, delete, move) works on
	/// a copy of the list and sends the whole new list to the feature manager.
	/// </summary>
	public class ListOfStringsFeatureDataBinding : FeatureDataBindingBase<IListOfStringsFeatureManager>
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
			using (SetCurrentValueContext("Assigning {0} strings to '{1}'", newValue.Count))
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

		protected override void ReadCurrentValue()
		{
			_currentValue = _featureManager.GetCurrentValue() ?? new List<string>();
		}

		public ListOfStringsFeatureDataBinding(FeatureIdentifierClr oFeatureIdentifierClr, FeatureIdentifierClr oContext, IUIServices uiServices)
			: base(oFeatureIdentifierClr, oContext, uiServices, (provider, identifier) => provider.GetListOfStringsFeatureManager(identifier))
		{
			if (_featureManager != null)
			{
				ReadCurrentValue();
			}
		}

		private List<string> _currentValue = new List<string>();
	}
}
