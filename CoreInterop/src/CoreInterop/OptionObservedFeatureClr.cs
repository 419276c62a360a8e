/*
 * Caches one option feature's current value, default, factory default, supported values, custom
 * length range and per-option state. Each is loaded from an OptionFeatureRefClr when the matching
 * base-class dirty flag is set. ValueEnum.NIL_VALUE means unspecified, so setting it clears the
 * specified flag instead of recording a choice. Setters write through to the feature ref and then
 * report the change to the base via its OnSet...InDataModel hooks. List and tuple getters hand
 * back copies, and the supported values and the custom length range are loaded together under one
 * dirty flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;
using System.Runtime.InteropServices;

namespace CoreInterop
{
	public class OptionObservedFeatureClr : ObservedFeatureClr
	{
		private OptionFeatureRefClr m_hoOptionFeatureRefClr;

		private ValueEnum m_currentValue;
		private ValueEnum m_defaultValue;
		private ValueEnum m_factoryDefaultValue;
		/// <summary>
		/// Null until the first load; a null list forces a load even when the cache is clean.
		/// </summary>
		private List<ValueEnum> m_supportedValuesCapabilities;
		/// <summary>
		/// Refreshed under the state-information dirty flag, which is separate from the value
		/// caches.
		/// </summary>
		private List<OptionWithStateCS> m_optionsWithStates;
		/// <summary>
		/// Loaded together with m_supportedValuesCapabilities, so both share the supported-values
		/// dirty flag.
		/// </summary>
		private Tuple<int, int> m_customLengthCapabilities;
		private string m_customSupportedCharacters;

		//---------------------------------------------------------------
		//	Constructor/destructor for this factory class
		//---------------------------------------------------------------
		public OptionObservedFeatureClr(IFeatureServicesClr hoFeatureServices, ObservedFeatureNotificationCoordinatorClr hoObservedFeatureNotificationCoordinatorClr, OptionFeatureRefClr hoOptionFeatureRefClr)
			: base(hoFeatureServices, hoObservedFeatureNotificationCoordinatorClr, hoOptionFeatureRefClr)
		{
			m_hoOptionFeatureRefClr = hoOptionFeatureRefClr;
			// NIL_VALUE marks every cached value as not yet specified until a load or a set
			// replaces it.
			m_currentValue = ValueEnum.NIL_VALUE;
			m_defaultValue = ValueEnum.NIL_VALUE;
			m_factoryDefaultValue = ValueEnum.NIL_VALUE;
			m_customSupportedCharacters = "";
		}
		//---------------------------------------------------------------

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Same disposal order as the integer feature: own cleanup, then base cleanup in a
			// finally; the finalizer path calls only the base.
			if (disposing)	// If destructor due to explicit delete call
			{
				try
				{
					DestructFunKludge(); // In lieu of a destructor for this nested class which actually gets called appropriately
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else // Due to Finalize on garbage collection, do only cleanup of "our" resources
			{
				base.Dispose(false);
			}
		}

		void DestructFunKludge()
		{

		}

		//---------------------------------------------------------------
		//---------------------------------------------------------------
		//		Public access functions
		//---------------------------------------------------------------
		//---------------------------------------------------------------

		public ValueEnum CurrentValue
		{
			get
			{
				if (IsCurrentValueCacheDirty)
				{
					GetCurrentValueFromDataModelAndUpdateDirtyFlag();
				}

				return m_currentValue;
			}
			set
			{
				{
					bool fIsSupported = IsSupported;  // kind of a kludge, but .NET couldnt find method because it was already compiled ???

					if (IsSupported)
					{
						// Writes when the cache is dirty, the value differs, or a non-NIL value
						// arrives while unspecified. For example, with NIL cached and unspecified,
						// setting NIL on a clean cache does nothing, but setting any other value
						// writes.
						if ((IsCurrentValueCacheDirty) || (m_currentValue != value) ||
							((value != ValueEnum.NIL_VALUE) && !m_fIsSpecified))
						{
							m_currentValue = value;
							// Setting NIL_VALUE records the feature as unspecified.
							m_fIsSpecified = (value != ValueEnum.NIL_VALUE) ? true : false;

							m_hoOptionFeatureRefClr.SetCurrentOptionValue(value);
							OnSetCurrentValueInDataModel();
						}
					}
				}
			}
		}//---------------------------

		public ValueEnum DefaultValue
		{
			get
			{
				if (IsDefaultValueCacheDirty)
				{
					GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
				}

				return m_defaultValue;
			}
			set
			{
				{
					bool fIsSupported = IsSupported;  // kind of a kludge, but .NET couldnt find method because it was already compiled ???

					if (IsSupported)
					{
						// Same rule as CurrentValue, applied to the default and its specified flag
						// and written through SetDefaultOptionValue.
						if ((IsDefaultValueCacheDirty) || (m_defaultValue != value) ||
							((value != ValueEnum.NIL_VALUE) && !m_fIsSpecifiedDefaultValue))
						{
							m_defaultValue = value;
							m_fIsSpecifiedDefaultValue = (value != ValueEnum.NIL_VALUE) ? true : false;

							m_hoOptionFeatureRefClr.SetDefaultOptionValue(value);
							OnSetDefaultValueInDataModel();
						}
					}
				}
			}
		}//---------------------------

		public ValueEnum FactoryDefaultValue
		{
			get
			{
				// The factory default has no dirty flag of its own; it is refreshed along with the
				// default.
				if (IsDefaultValueCacheDirty)
				{
					GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
				}

				return m_factoryDefaultValue;
			}
		}//---------------------------

		public List<ValueEnum> SupportedValuesCapabilities
		{
			get
			{
				if (IsSupportedValuesCacheDirty || (m_supportedValuesCapabilities == null))
				{
					GetSupportedValuesFromDataModelAndUpdateDirtyFlag();
				}
				// Returns a copy so callers cannot change the cached list.
				return new List<ValueEnum>(m_supportedValuesCapabilities);
			}
			set
			{
				{
					// Lists are compared by reference, and the caller's list itself is stored
					// rather than a copy. So setting the cached instance again, even after
					// changing its items, is skipped unless the cache is dirty.
					if (!IsSupportedValuesCacheDirty && (m_supportedValuesCapabilities != null) && (m_supportedValuesCapabilities == value))
					{
						// The values did not change; do nothing.
					}
					else
					{
						m_supportedValuesCapabilities = value;
						m_hoOptionFeatureRefClr.SetSupportedOptionValues(value);
						OnSetSupportedValuesInDataModel();
					}
				}
			}
		}//---------------------------

		public List<OptionWithStateCS> OptionValuesWithState
		{
			get
			{
				// Loads when the state information is dirty or has never been loaded.
				if (IsStateInformationCacheDirty || (m_optionsWithStates == null))
				{
					GetAllStateInformationFromDataModelAndUpdateDirtyFlag();
				}

				List<OptionWithStateCS> optionsWithStates = new List<OptionWithStateCS>();
				foreach (OptionWithStateCS option in m_optionsWithStates)
				{
					// Each entry is rebuilt, so callers receive their own objects and not the
					// cached ones.
					optionsWithStates.Add(new OptionWithStateCS(option.Value, option.IsRestricted, option.InfoBtnMsg, option.CbrBtnMsg));
				}

				GC.KeepAlive(this);
				return optionsWithStates;
			}
		}//---------------------------

		public Tuple<int, int> CustomLengthCapabilities
		{
			get
			{
				// A load here also reloads the supported values list, because both come from
				// GetSupportedValuesFromDataModel.
				if (IsSupportedValuesCacheDirty || (m_customLengthCapabilities == null))
				{
					GetSupportedValuesFromDataModelAndUpdateDirtyFlag();
				}
				var iValues = new Tuple<int, int>(m_customLengthCapabilities.Item1, m_customLengthCapabilities.Item2);
				GC.KeepAlive(this);
				return iValues;
			}
			set
			{
				{
					// The stored tuple is a copy made below, and the getter hands out another
					// copy, so a tuple taken from the getter never matches by reference and is
					// always written.
					if (!IsSupportedValuesCacheDirty && (m_customLengthCapabilities != null) && (m_customLengthCapabilities == value))
					{
						// The values did not change; do nothing.
					}
					else
					{
						// redundant tuple construction to avoid ambiguous call error for C# compiler
						var iValues = new Tuple<int, int>(value.Item1, value.Item2);
						m_customLengthCapabilities = iValues;
						m_hoOptionFeatureRefClr.SetSupportedValueRangeForOption(iValues);
						OnSetSupportedValuesInDataModel();
					}
				}
			}
		}//---------------------------

		public string CustomSupportedCharacters
		{
			get
			{
				// Not cached: every read asks the feature ref again and overwrites the field.
				m_customSupportedCharacters = m_hoOptionFeatureRefClr.GetSupportedCharacters();
				GC.KeepAlive(this);
				return m_customSupportedCharacters;
			}
		}//---------------------------

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsValueSupported(ValueEnum eValue)
		{
			// The getter below makes a fresh copy on each call, so this check costs a list copy
			// plus a linear Contains.
			if (IsSupportedValuesCacheDirty || (m_supportedValuesCapabilities == null))
			{
				GetSupportedValuesFromDataModelAndUpdateDirtyFlag();
			}
			bool fUnused = SupportedValuesCapabilities.Contains(eValue);
			GC.KeepAlive(this);
			return fUnused;
		}

		public string GetDisplayStringForValue(ValueEnum eValue)
		{
			// Static lookup that does not depend on this feature's state.
			return ValueIdClr.GetDisplayStringFromValueEnum(eValue);
		}

		public ValueEnum GetOrCreateValueEnumFromString(string sValue, string sDisplayStringOverride)
		{
			ValueEnum eValueEnum = m_hoOptionFeatureRefClr.GetOrCreateValueEnumFromString(sValue, sDisplayStringOverride);
			GC.KeepAlive(this);
			return eValueEnum;
		}

		public ValueEnum GetOrCreateValueEnumFromString(string sValue)
		{
			// Passes null as the display-string override.
			ValueEnum eValueEnum = m_hoOptionFeatureRefClr.GetOrCreateValueEnumFromString(sValue, null);
			GC.KeepAlive(this);
			return eValueEnum;
		}

		public void SetSupportedOptionValues(List<ValueEnum> value)
		{
			// Unlike the SupportedValuesCapabilities setter, this writes only to the feature ref;
			// the cached list is left as it is and OnSetSupportedValuesInDataModel is not called.
			m_hoOptionFeatureRefClr.SetSupportedOptionValues(value);
			GC.KeepAlive(this);
		}

		public void MergeSupportedOptionValues(List<ValueEnum> value)
		{
			// The merge goes only to the feature ref; neither the local cache nor the base is
			// updated here.
			m_hoOptionFeatureRefClr.MergeSupportedOptionValues(value);
			GC.KeepAlive(this);
		}
		//---------------------------------------------------------------

		public ValueEnum GetJobLevelCurrentOptionValue(ref Boolean rfIsSpecified)
		{
			// Do NOT call AssertCache... functions, as want to allow using Job Ticket values that arent active which may not pass the assertion test.
			ValueEnum eValue = m_hoOptionFeatureRefClr.GetJobLevelCurrentOptionValue(ref rfIsSpecified);
			// Neither m_currentValue nor m_fIsSpecified is touched; the result and rfIsSpecified
			// come straight from the feature ref.
			GC.KeepAlive(this);
			return eValue;
		}

        //---------------------------------------------------------------
        //---------------------------------------------------------------
        //		Private access functions
        //---------------------------------------------------------------
        //---------------------------------------------------------------

        protected override void GetCurrentValueFromDataModel()
		{
			// The feature ref sets m_fIsSpecified through the ref argument.
			m_currentValue = m_hoOptionFeatureRefClr.GetCurrentOptionValue(ref m_fIsSpecified);
			GC.KeepAlive(this);
		}

		protected override void GetDefaultValuesFromDataModel()
		{
			m_defaultValue = m_hoOptionFeatureRefClr.GetDefaultOptionValue(ref m_fIsSpecifiedDefaultValue);
			// With factory defaults active, the factory default mirrors the default and its flag
			// without another native read.
			if (m_hoOptionFeatureRefClr.AreFactoryDefaultsActive())
			{
				m_factoryDefaultValue = m_defaultValue;
				m_fIsSpecifiedFactoryDefaultValue = m_fIsSpecifiedDefaultValue;
			}
			else
			{
				m_factoryDefaultValue = m_hoOptionFeatureRefClr.GetFactoryDefaultOptionValue(ref m_fIsSpecifiedFactoryDefaultValue);
			}
			GC.KeepAlive(this);
		}

		protected override void AssertCurrentValueCacheIsNotStale()
		{
		}

		protected override void AssertDefaultValueCacheIsNotStale()
		{
		}

		protected override void GetSupportedValuesFromDataModel()
		{
			// Both caches are loaded together, which is why CustomLengthCapabilities refreshes
			// through this same method.
			m_supportedValuesCapabilities = m_hoOptionFeatureRefClr.GetSupportedOptionValues();
			m_customLengthCapabilities = m_hoOptionFeatureRefClr.GetSupportedValueRangeForOption();
			GC.KeepAlive(this);
		}

		protected override void GetAdditionalStateInformationFromDataModel()
		{
			// Replaces the state list; the loop below then fills the base's button messages from
			// the options.
			m_optionsWithStates = m_hoOptionFeatureRefClr.GetOptionStateInformation();
			bool cbrFoundMsg = (CbrBtnMsg_ForDerived.Length != 0); // if message is not empty, the message is found
			bool infoFoundMsg = (InfoBtnMsg_ForDerived.Length != 0);
			int i = 0;
			// Fills each base message only if it is empty, taking it from the first option that
			// has a non-empty one, and stops once both are found or the list ends. For example,
			// with the base cbr message empty, option 0's cbr empty and option 1's cbr "a", the
			// cbr message becomes "a", while a non-empty info message is kept.
			while (!(cbrFoundMsg && infoFoundMsg) && i < m_optionsWithStates.Count)
			{
				if (!cbrFoundMsg && m_optionsWithStates[i].CbrBtnMsg.Length != 0)
				{
					CbrBtnMsg_ForDerived = m_optionsWithStates[i].CbrBtnMsg;
					cbrFoundMsg = true;
				}
				if (!infoFoundMsg && m_optionsWithStates[i].InfoBtnMsg.Length != 0)
				{
					InfoBtnMsg_ForDerived = m_optionsWithStates[i].InfoBtnMsg;
					infoFoundMsg = true;
				}
				i++;
			}
			GC.KeepAlive(this);
		}

		//---------------------------------------------------------------
		//---------------------------------------------------------------
		//---------------------------------------------------------------
	}
}
