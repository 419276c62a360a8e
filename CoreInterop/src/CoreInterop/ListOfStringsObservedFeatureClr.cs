/*
 * Exposes one list-of-strings feature of the data model to managed callers as cached properties
 * that raise change handling. The current, default and factory-default values sit in private
 * lists. They are refreshed only when the base class reports the matching cache dirty, through
 * base refresh methods that call back into the GetCurrentValueFromDataModel and
 * GetDefaultValuesFromDataModel overrides. Every getter returns a new copy. The setter stores a
 * copy, writes it to the feature reference, reads back the specified flag and then calls the base
 * change hook.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace CoreInterop
{
	public class ListOfStringsObservedFeatureClr : ListOfValuesObservedFeatureClr
	{
		/// <summary>
		/// Typed view of the same reference handed to the base constructor; every data-model read
		/// and write in this class goes through it.
		/// </summary>
		private ListOfStringsFeatureRefClr m_hoListOfStringsFeatureRefClr;

		private List<string> m_currentValue;

		private List<string> m_defaultValue;

		private List<string> m_factoryDefaultValue;

		public ListOfStringsObservedFeatureClr(IFeatureServicesClr hoFeatureServices, ObservedFeatureNotificationCoordinatorClr hoObservedFeatureNotificationCoordinatorClr, ListOfStringsFeatureRefClr hoListOfStringsFeatureRefClr)
			: base(hoFeatureServices, hoObservedFeatureNotificationCoordinatorClr, hoListOfStringsFeatureRefClr)
		{
			this.m_hoListOfStringsFeatureRefClr = hoListOfStringsFeatureRefClr;
			// The caches start empty, so a getter that finds its cache clean before any refresh
			// copies an empty list.
			this.m_currentValue = new List<string>();
			this.m_defaultValue = new List<string>();
			this.m_factoryDefaultValue = new List<string>();
		}

		public List<string> CurrentValue
		{
			get
			{
				if (base.IsCurrentValueCacheDirty)
				{
					base.GetCurrentValueFromDataModelAndUpdateDirtyFlag();
				}
				// The copy is made item by item, so callers can change the returned list without
				// touching the cache.
				List<string> copy = new List<string>();
				foreach (string item in this.m_currentValue)
				{
					copy.Add(item);
				}
				GC.KeepAlive(this);
				return copy;
			}
			set
			{
				bool flag = base.IsSupported;
				// When the feature is not supported, the assignment is ignored without any error.
				if (base.IsSupported)
				{
					// The list comparison is by reference, and the getter only hands out copies,
					// so a list with the same items still counts as different and is written.
					if (base.IsCurrentValueCacheDirty || this.m_currentValue == null || this.m_currentValue != value || !this.m_fIsSpecified && value != null && value.Count > 0)
					{
						// The value is copied, so later changes to the caller's list do not reach
						// the data model. A null value leaves the cache empty and the feature
						// unspecified.
						this.m_currentValue = new List<string>();
						foreach (string item in value ?? new List<string>())
						{
							this.m_currentValue.Add(item);
						}
						// A null value reaches the data model as null rather than as the empty
						// cached list.
						this.m_hoListOfStringsFeatureRefClr.SetCurrentListOfStringsValue(value == null ? null : this.m_currentValue);
						// The specified flag is read back from the feature reference instead of
						// being inferred from the list contents.
						this.m_fIsSpecified = this.m_hoListOfStringsFeatureRefClr.IsSpecified();
						base.OnSetCurrentValueInDataModel();
					}
					else
					{
						return;
					}
				}
			}
		}

		public List<string> DefaultValue
		{
			get
			{
				if (base.IsDefaultValueCacheDirty)
				{
					base.GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
				}
				List<string> copy = new List<string>();
				foreach (string item in this.m_defaultValue)
				{
					copy.Add(item);
				}
				GC.KeepAlive(this);
				return copy;
			}
		}

		public List<string> FactoryDefaultValue
		{
			get
			{
				if (base.IsDefaultValueCacheDirty)
				{
					base.GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
				}
				List<string> copy = new List<string>();
				foreach (string item in this.m_factoryDefaultValue)
				{
					copy.Add(item);
				}
				GC.KeepAlive(this);
				return copy;
			}
		}

		private void ReleaseResources()
		{
		}

		protected override void AssertCurrentValueCacheIsNotStale()
		{
		}

		protected override void AssertDefaultValueCacheIsNotStale()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					return;
				}
				finally
				{
					// The finally block makes base.Dispose(true) run even though the try block
					// returns at once.
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}

		protected override void GetCurrentValueFromDataModel()
		{
			ListOfStringsFeatureRefClr listOfStringsFeatureRefClr = this.m_hoListOfStringsFeatureRefClr;
			this.m_currentValue = listOfStringsFeatureRefClr.GetCurrentListOfStringsValue(ref this.m_fIsSpecified);
			GC.KeepAlive(this);
		}

		protected override void GetDefaultValuesFromDataModel()
		{
			ListOfStringsFeatureRefClr listOfStringsFeatureRefClr;
			string str;
			ListOfStringsFeatureRefClr featureRef = this.m_hoListOfStringsFeatureRefClr;
			this.m_defaultValue = featureRef.GetDefaultListOfStringsValue(ref this.m_fIsSpecifiedDefaultValue);
			// When factory defaults are active, the factory value is built as a separate copy of
			// the default and takes the default's specified flag. For example, a default of ["A",
			// "B"] gives a new factory-default list ["A", "B"].
			if (!this.m_hoListOfStringsFeatureRefClr.AreFactoryDefaultsActive())
			{
				listOfStringsFeatureRefClr = this.m_hoListOfStringsFeatureRefClr;
				this.m_factoryDefaultValue = listOfStringsFeatureRefClr.GetFactoryDefaultListOfStringsValue(ref this.m_fIsSpecifiedFactoryDefaultValue);
			}
			else
			{
				this.m_factoryDefaultValue = new List<string>();
				if (0 < this.m_defaultValue.Count)
				{
					foreach (string item in this.m_defaultValue)
					{
						str = item;
						this.m_factoryDefaultValue.Add(str);
					}
				}
				this.m_fIsSpecifiedFactoryDefaultValue = this.m_fIsSpecifiedDefaultValue;
			}
			GC.KeepAlive(this);
		}

		protected override void GetSupportedValuesFromDataModel()
		{
		}
	}
}
