/*
 * Caches one integer feature's current value, default, factory default and supported range,
 * reading each from an IntegerFeatureRefClr. A getter reloads its value when the base class
 * reports that cache as dirty, through the base's ...AndUpdateDirtyFlag methods. Writes to the
 * current value or the range go straight to the feature ref and are then reported to the base
 * through its OnSet...InDataModel hooks. The factory default is read together with the default, so
 * both share one dirty flag.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ObbeNo;

namespace CoreInterop
{
	public class IntegerObservedFeatureClr : ObservedFeatureClr
	{
		private IntegerFeatureRefClr m_hoIntegerFeatureRefClr;

		private int m_currentValue;
		private int m_defaultValue;
		private int m_factoryDefaultValue;
		/// <summary>
		/// Stays null until the first read; a null value forces a load even when the cache is
		/// clean.
		/// </summary>
		private Tuple<int, int> m_supportedValuesCapabilities;

		//---------------------------------------------------------------
		//	Constructor/destructor for this factory class
		//---------------------------------------------------------------
		public IntegerObservedFeatureClr(IFeatureServicesClr hoFeatureServices, ObservedFeatureNotificationCoordinatorClr hoObservedFeatureNotificationCoordinatorClr, IntegerFeatureRefClr hoIntegerFeatureRefClr) :
			base(hoFeatureServices, hoObservedFeatureNotificationCoordinatorClr, hoIntegerFeatureRefClr)
		{
			m_hoIntegerFeatureRefClr = hoIntegerFeatureRefClr;
			m_currentValue = 0;
			m_defaultValue = 0;
			m_factoryDefaultValue = 0;
		}
		//---------------------------------------------------------------
		
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Explicit disposal runs this class's own cleanup first, and the finally makes the
			// base cleanup run even if that throws; the finalizer path calls only the base.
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

		public int CurrentValue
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
						// A write happens when the cache is dirty, the value differs, or no value
						// has been specified yet. For example, with 5 cached and specified,
						// setting 5 does nothing while setting 7 writes. Unsupported features
						// ignore the set entirely.
						if ((IsCurrentValueCacheDirty) || (m_currentValue != value) || !m_fIsSpecified)
						{
							m_currentValue = value;
							m_fIsSpecified = true;

							m_hoIntegerFeatureRefClr.SetCurrentIntegerValue(value);
							OnSetCurrentValueInDataModel();
						}
					}
				}
			}
		}//---------------------------

		public int DefaultValue
		{
			get
			{
				if (IsDefaultValueCacheDirty)
				{
					GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
				}

				return m_defaultValue;
			}
		}//---------------------------

		public int FactoryDefaultValue
		{
			get
			{
				if (IsDefaultValueCacheDirty)
				{
					GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
				}

				return m_factoryDefaultValue;
			}
		}//---------------------------

		public Tuple<int, int> SupportedValuesCapabilities
		{
			get
			{
				// A clean cache that has no tuple loaded still triggers a load.
				if (IsSupportedValuesCacheDirty || (m_supportedValuesCapabilities == null))
				{
					GetSupportedValuesFromDataModelAndUpdateDirtyFlag();
				}

				// Callers get a new tuple holding the same two numbers, not the cached instance.
				Tuple<int, int> iSupportedValues = new Tuple<int, int>(m_supportedValuesCapabilities.Item1, m_supportedValuesCapabilities.Item2);
				GC.KeepAlive(this);
				return iSupportedValues;
			}
			set
			{
				// Tuple == compares references, so only passing the cached instance itself is
				// skipped; an equal but new tuple is still written and reported.
				if (!IsSupportedValuesCacheDirty && (m_supportedValuesCapabilities != null) && (m_supportedValuesCapabilities == value))
				{
					// The values did not change; do nothing.
				}
				else
				{
					m_supportedValuesCapabilities = value;
					m_hoIntegerFeatureRefClr.SetSupportedValueRangeForInteger(value);
					OnSetSupportedValuesInDataModel();
				}
			}
		}//---------------------------
		//---------------------------------------------------------------

		//---------------------------------------------------------------
		//---------------------------------------------------------------
		//		Private access functions
		//---------------------------------------------------------------
		//---------------------------------------------------------------

		protected override void GetCurrentValueFromDataModel()
		{
			// The feature ref also sets m_fIsSpecified through the ref argument.
			m_currentValue = m_hoIntegerFeatureRefClr.GetCurrentIntegerValue(ref m_fIsSpecified);
			GC.KeepAlive(this);
		}

		protected override void GetDefaultValuesFromDataModel()
		{
			m_defaultValue = m_hoIntegerFeatureRefClr.GetDefaultIntegerValue(ref m_fIsSpecifiedDefaultValue);
			// While factory defaults are active, the factory default copies the default and its
			// specified flag without a second native read; otherwise it is read separately.
			if (m_hoIntegerFeatureRefClr.AreFactoryDefaultsActive())
			{
				m_factoryDefaultValue = m_defaultValue;
				m_fIsSpecifiedFactoryDefaultValue = m_fIsSpecifiedDefaultValue;
			}
			else
			{
				m_factoryDefaultValue = m_hoIntegerFeatureRefClr.GetFactoryDefaultIntegerValue(ref m_fIsSpecifiedFactoryDefaultValue);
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
			// Replaces the cached range with the feature ref's current range.
			m_supportedValuesCapabilities = m_hoIntegerFeatureRefClr.GetSupportedValueRangeForInteger();
			GC.KeepAlive(this);
		}

		//---------------------------------------------------------------
		//---------------------------------------------------------------
		//---------------------------------------------------------------
	}
}
