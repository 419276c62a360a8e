/*
 * Binds a string-type printer feature to the UI through a string feature manager, caching its
 * current value, length range and supported characters. The CurrentValue setter pushes changes to
 * the manager and, for the document name feature, filters the text first. SetCurrentValue writes
 * to the manager without raising a notification, which leaves that to the manager's change event.
 * Activate reloads the value and range and subscribes to value changes, and Deactivate
 * unsubscribes. Restriction messages are localized only when the manager returns a non-empty one.
 */
using static ObbeNo.DataModelIdsClr;
using CoreInterop;  
using Obrefen.Printers.Extensions.Common.Utility;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using System.Collections.Generic;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
	public class StringFeatureDataBinding : DataBindingBase
	{
		/// <summary>
		/// The comparison uses the unfiltered input, while the filtered text is what gets stored
		/// and sent to the manager before the notification.
		/// </summary>
		public string CurrentValue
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
                    if (_featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.Document_Name)
                    {
                        //converting the utf16 string into list of utf32 integers
                        List<int> codePoints = new List<int>(value.Length);
                        // Walks the UTF-16 string one code point at a time and skips the low half
                        // of each surrogate pair. For example, "A", then a character above U+FFFF,
                        // then "B" gives three code points; the filter below drops the middle one,
                        // leaving "AB".
                        for (int i = 0; i < value.Length; i++)
                        {
                            codePoints.Add(char.ConvertToUtf32(value, i));
                            if (char.IsHighSurrogate(value[i])) // check if a character is consisting of two chars (surrogate pair)
                                i++;
                        }
                        //dropping the gender signs, the emoji variation selector and all characters outside the basic multilingual plane
                        int[] faceUTF32Array = codePoints.ToArray();
                        string sFoo = "";
                        for (int i = 0; i < faceUTF32Array.Length; i++)
                        {
                            // Every kept value is at most 0xFFFF, so casting it to a single char
                            // keeps it intact.
                            if (faceUTF32Array[i] != 0x2640 && faceUTF32Array[i] != 0x2642 && faceUTF32Array[i] != 0xFE0F &&  faceUTF32Array[i]  <= 0x00FFFF)
                            {
                                //converting the utf32 int into utf16 and adding to the existing string
                                sFoo += ((char)faceUTF32Array[i]).ToString();
                            }
                        }
                        //assigning the utf16 string
                        _currentValue = sFoo;
                    }
					_featureManager.SetCurrentValue(_currentValue);
					OnPropertyChanged("CurrentValue");
				}
			}
		}

		public string DefaultValue
		{
			get
			{
				return _featureManager.GetDefaultValue();
			}
		}

		public System.Tuple<int, int> Range
		{
			get
			{
				return _range;
			}
			set
			{
				// Compares tuple references, so any new tuple instance, even one with the same
				// bounds, raises the "Capabilities" notification.
				if (_range != value)
				{
					_range = value;
					OnPropertyChanged("Capabilities");
				}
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
		/// Sets the field and the manager but raises no notification itself. The execution context
		/// uses the feature's display string only when the manager exists and supports the feature.
		/// </summary>
		public void SetCurrentValue(string sNewValue)
		{
			_currentValue = sNewValue;
            using (ObrefenExecutionContext ec = new ObrefenExecutionContext(
                    Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.SetCurrentValue,
                    "Assigning '{0}' to '{1}'",
                    sNewValue,
                    _featureManager != null && _featureManager.IsSupported() ? _featureManager.GetFeature().DisplayString : ""))
            {
                _featureManager.SetCurrentValue(sNewValue);
            }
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


		public bool IsSpecified()
		{
			return _featureManager.IsSpecified();
		}

		/// <summary>
		/// Assigning through the CurrentValue setter means that a manager value differing from the
		/// cache is written back to the manager and notified, after the document-name filtering.
		/// Subscribes again on every call.
		/// </summary>
		public override void Activate()
		{
			if (_featureManager != null)
			{
				CurrentValue = _featureManager.GetCurrentValue();
				Range = _featureManager.GetCapabilities();
				RegisterForChangeEvents();
			}
		}

		public override void Deactivate()
		{
			if (_featureManager != null)
			{
				UnregisterForChangeEvents();
			}
		}

		private void RegisterForChangeEvents()
		{
			_featureManager.CurrentValueChanged += _featureManager_CurrentValueChanged;
		}

		private void UnregisterForChangeEvents()
		{
			_featureManager.CurrentValueChanged -= _featureManager_CurrentValueChanged;
		}

		/// <summary>
		/// Always notifies, without comparing against the cached value, and stores the manager's
		/// value unfiltered.
		/// </summary>
		private void _featureManager_CurrentValueChanged(object sender, System.EventArgs e)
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

		/// <summary>
		/// A binding without a manager is treated as neither supported nor required.
		/// </summary>
		public override bool IsRequired()
		{
			if (_featureManager == null)
				return false;

			return _featureManager.IsRequired();
		} 

		/// <summary>
		/// When no manager is found, the constructor returns early and leaves every cache null.
		/// </summary>
		public StringFeatureDataBinding(FeatureIdentifierClr oFeatureIdentifierClr, FeatureIdentifierClr oContext, IUIServices uiServices)
			: base(oFeatureIdentifierClr, uiServices)
		{
			if (oContext != null)
			{
				_featureManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(oContext, oFeatureIdentifierClr));
			}
			else
			{
				_featureManager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(oFeatureIdentifierClr);
			}

			if (_featureManager == null)
				return;

			this._range = _featureManager.GetCapabilities();
			this._supportedCharacters = _featureManager.GetSupportedCharacters();

			// an empty set of supported characters is treated as no restriction
			if (this._supportedCharacters != null && this._supportedCharacters.Length == 0)
			{
				this._supportedCharacters = null;
			}

			this._currentValue = _featureManager.GetCurrentValue();
		}

		private string _currentValue;
		private System.Tuple<int, int> _range;
		private string _supportedCharacters;
		private IStringFeatureManager _featureManager;
    }
}
