#pragma warning disable CS0108

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using std;

namespace CoreInterop
{
	public abstract partial class ObservedFeatureClr : InteropObserverBaseClr
	{
		/// <summary>
		/// Matches the parameterless RegisterWithDataModelForChangesTo... methods, so
		/// AddHandlerProxyToSpecificHandlerProxyList can be given whichever one belongs to the
		/// proxy list it is changing.
		/// </summary>
		private delegate void RegistrationMethodDelegate();

		/// <summary>
		/// Matches the UnregisterWithDataModelForChangesTo... methods; the flag is marshalled as a
		/// one-byte bool, and every call made in this class passes false.
		/// </summary>
		private delegate void UnregistrationMethodDelegate([MarshalAs(UnmanagedType.U1)] bool fForceUnregistrationDueToUnsupportedFeature);

		/// <summary>
		/// Policy taken by the SetObjectToKeep...SynchronizedWithDataModel methods, which only test
		/// for E_SYNC_CACHE_WITH_DATAMODEL. The three aliases all equal that value (1), so any of
		/// them turns syncing on, while 0 or any other integer cast to this type turns it off.
		/// </summary>
		public enum SyncWithDataModelEnum : int
		{
			E_DO_NOT_SYNC_CACHE_WITH_DATAMODEL,
			E_SYNC_CACHE_WITH_DATAMODEL,
			SyncWithDataModel = E_SYNC_CACHE_WITH_DATAMODEL,
			SyncWithDataModelEver = E_SYNC_CACHE_WITH_DATAMODEL,
			UPDATE_IN_DATA_MODEL_AND_SYNCHRONIZED_WITH_DATA_MODEL = E_SYNC_CACHE_WITH_DATAMODEL
		}

		/// <summary>
		/// Cached "is specified" flags that derived data-model readers can fill; IsSpecified,
		/// IsSpecifiedDefaultValue and IsSpecifiedFactoryDefaultValue return them after refreshing
		/// their group when it is dirty.
		/// </summary>
		protected bool m_fIsSpecified = false;
		protected bool m_fIsSpecifiedDefaultValue = false;
		protected bool m_fIsSpecifiedFactoryDefaultValue = false;
		/// <summary>
		/// Keep-synchronized policy per cache group. When true, a group is fetched once and then
		/// served from cache until its dirty flag is set again. When false, the wrapper for that
		/// group fetches on every call and never clears the flag. Only the current value starts out
		/// synchronized; the other groups are switched on through their SetObjectToKeep... method.
		/// </summary>
		protected bool m_fKeepCurrentValueSynchronizedWithDataModel = true;
		protected bool m_fKeepDefaultValueSynchronizedWithDataModel = false;
		protected bool m_fKeepSupportedValuesSynchronizedWithDataModel = false;
		protected bool m_fKeepStateInformationSynchronizedWithDataModel = false;
		protected bool m_fKeepSupportedFeatureCapabilitySynchronizedWithDataModel = false;
		protected bool m_fKeepDetailedCapabilitiesAndPoliciesSynchronizedWithDataModel = false;
		private IFeatureServicesClr m_hoFeatureServices;
		
		private ObservedFeatureNotificationCoordinatorClr m_hoObservedFeatureNotificationCoordinatorClr;
		
		// ivar to hold the obj ref to the underlying FeatureRefClr obj
		private FeatureRefClr m_hoFeatureRefClr = null;

		// We have two ivars to hold a ptr to the contextspec/feature name of the parent
		// feature. They are needed for converson enum/list values where we lazily override a
		// list value provider with the underlying enum provider.
		private unsafe SettingIdentifier* m_poListOfValuesParentFeature = null;
		
		private ListOfValuesRefClr m_hoListOfValuesParentFeatureRefClr = null;

		// Used when we get a list of values from one attribute (that is the parent)
		// but still need to store the value using the child attribute. Used when we
		// have a list of values and we want to store the value at "0", "1", "2"
		// otherwise we just store at the current value (ie., "0", "1", "2") Normally m_poListOfValuesParentFeatureWithContext
		// will equal m_poFeatureRefClr so we don't need to assert here, but if it is
		// an enum conversion, they could be different
		private unsafe SettingIdentifier* m_poListOfValuesParentFeatureWithIndex = null;

		// a variant to hold other optional parents, such as the one with a list's index
		private unsafe AttributeParentList* m_pvoOtherListOfAttributesParents = null;

		// A type to keep track of the index of the list of attributes we use as 
		// parents for list of values In the case of regular parents, 
		// the parent always equals the observed feature handle at the list of values
		// In the case of a list of attributes, the parent will always be a list of 
		// attributes and hence the "handle" will be meaningless.
		// Hence we use an index here doubling as a flag to know if we have a valid
		// list of parents in the Observed feature
		private uint m_uiListOfValuesIndex = 2;

		// booleans we use to determine if we have been asked to be registered for certain events and such.
		private bool m_fWantToBeRegisteredForCurrentValueChanges = false;
		private bool m_fWantToBeRegisteredForDefaultValueChanges = false;
		private bool m_fWantToBeRegisteredForSupportedValuesChanges = false;
		private bool m_fWantToBeRegisteredForStateInformationChanges = false;
		private bool m_fWantToBeRegisteredForSupportedFeatureCapabilityChanges = false;
		private bool m_fWantToBeRegisteredForDetailedCapabilitiesAndPoliciesChanges = false;

		// These booleans are used to determine if we need to update ourselves before getting or setting a value.
		// We will also have a boolean determine if there is any dirty cache
		private bool m_fIsCurrentValueDirty = true;
		/// <summary>
		/// These flags and the current-value flag above all start true, so the first getter read of
		/// each group always goes to the data model, even for a synchronized group.
		/// </summary>
		private bool m_fIsDefaultValueDirty = true;
		private bool m_fAreSupportedValuesDirty = true;
		private bool m_fAreStateInformationValuesDirty = true;
		private bool m_fIsSupportedFeatureCapabilityValuesDirty = true;
		private bool m_fAreDetailedCapabilitiesAndPoliciesValuesDirty = true;

		// We have to use anonymous delegates so that the m_hoFeatureRefClr does not get GC'd.
		private EventHandler m_pClrCurrentValueChangedEventDelegate;
		/// <summary>
		/// Together with the current-value delegate above, these combine the handlers added through
		/// the public events; each Register...Changed method keeps a handler from being combined
		/// twice.
		/// </summary>
		private EventHandler m_pClrDefaultValueChangedEventDelegate;
		private EventHandler m_pClrSupportedValuesChangedEventDelegate;
		private EventHandler m_pClrIsSupportedFeatureChangedEventDelegate;
		private EventHandler m_pClrIsRequiredFeatureChangedEventDelegate;
		private EventHandler m_pClrIsUserDefinableFeatureChangedEventDelegate;
		private EventHandler m_pClrFeatureRestrictedStateChangedEventDelegate;
		private EventHandler m_pClrUnspecifiedRestrictedStateChangedEventDelegate;
		private EventHandler m_pClrOptionStatesChangedEventDelegate;

		// These are used as lists of handler proxies that represent handlers that
		// external objects wish to have notified when certain events occur.
		private List<KeyValuePair<EventHandler, object>> m_hoCurrentValueHandlerProxies = null;
		/// <summary>
		/// Like the current-value list above, these lists stay null until their first proxy is
		/// added; AddHandlerProxyToSpecificHandlerProxyList creates a list through its ref
		/// parameter.
		/// </summary>
		private List<KeyValuePair<EventHandler, object>> m_hoDefaultValueHandlerProxies = null;
		private List<KeyValuePair<EventHandler, object>> m_hoSupportedValuesHandlerProxies = null;
		private List<KeyValuePair<EventHandler, object>> m_hoFeatureRestrictedStateHandlerProxies = null;
		private List<KeyValuePair<EventHandler, object>> m_hoUnspecifiedStateHandlerProxies = null;
		private List<KeyValuePair<EventHandler, object>> m_hoOptionStatesHandlerProxies = null;
		private List<KeyValuePair<EventHandler, object>> m_hoSupportedFeatureHandlerProxies = null;
		private List<KeyValuePair<EventHandler, object>> m_hoUserDefinableCapabilityHandlerProxies = null;
		private List<KeyValuePair<EventHandler, object>> m_hoRequiredCapabilityHandlerProxies = null;

		/// <summary>
		/// Pending-event flags read by NotifyExternalObservers, which raises each flagged event
		/// once and clears the flag just before raising it.
		/// </summary>
		private bool m_fNeedToFireCurrentValueChangedEvent = false;
		private bool m_fNeedToFireDefaultValueChangedEvent = false;
		private bool m_fNeedToFireSupportedFeatureChangedEvent = false;
		private bool m_fNeedToFireSupportedValuesChangedEvent = false;
		private bool m_fNeedToFireRequiredFeatureChangedEvent = false;
		private bool m_fNeedToFireUserDefinableFeatureChangedEvent = false;
		private bool m_fNeedToFireFeatureRestrictedStateChangedEvent = false;
		private bool m_fNeedToFireUnspecifiedRestrictedStateChangedEvent = false;
		private bool m_fNeedToFireOptionStatesChangedEvent = false;

		// ivar to hold the state information about a feature
		private bool m_fIsSupported = false;
		/// <summary>
		/// Filled, together with m_fIsSupported above, by the Get...FromDataModel readers further
		/// down. Because m_fIsSupported starts false, the IsSpecified setter and the current and
		/// default value fetches stay inactive until the supported capability has been read.
		/// </summary>
		private bool m_fIsRequired = false;
		private bool m_fIsUserDefinable = false;
		private bool m_fIsFeatureRestricted = false;
		private bool m_fIsUnspecifiedRestricted = false;

		// ivars to hold other information about a feature
		private string m_sInfoBtnMsg = null;
		/// <summary>
		/// Filled together with the restriction flags by GetAllStateInformationFromDataModel, and
		/// null until that first runs.
		/// </summary>
		private string m_sCbrBtnMsg = null;

		// Abstract functions
		protected abstract void AssertCurrentValueCacheIsNotStale();
		protected abstract void AssertDefaultValueCacheIsNotStale();

		/// <summary>
		/// Implemented by derived classes to load the value caches; the matching
		/// ...AndUpdateDirtyFlag wrappers decide when each one runs.
		/// </summary>
		protected abstract void GetCurrentValueFromDataModel();
		protected abstract void GetDefaultValuesFromDataModel();
		protected abstract void GetSupportedValuesFromDataModel();

		/// <summary>
		/// Forwards to m_hoFeatureRefClr. GC.KeepAlive(this) after the call keeps this object
		/// reachable until the call returns, so it cannot be collected or finalized while its
		/// feature reference is still in use. The other forwarding methods in this class follow the
		/// same pattern.
		/// </summary>
		public FeatureRefClr.FeatureRefTypeClr GetFeatureRefType()
		{
			var eRetVal = m_hoFeatureRefClr.GetFeatureRefType();

			GC.KeepAlive(this);
			return eRetVal;
		}

		public unsafe FeatureIdentifierClr GetFeatureIdentifierClr()
		{
			// Wraps the identifier pointer returned by the feature reference in a new
			// FeatureIdentifierClr on every call.
			FeatureIdentifierClr hoRetVal = new FeatureIdentifierClr(m_hoFeatureRefClr.GetFeatureIdWithContextRef());
			GC.KeepAlive(this);
			return hoRetVal;
		}

		/// <summary>
		/// The U1 return marshalling exposes the result as a one-byte bool to interop callers; the
		/// other bool members marked the same way are handled alike.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsParentEffectivelySpecifiedInDefaults()
		{
			var fRetVal = m_hoFeatureRefClr.IsParentEffectivelySpecifiedInDefaults();

			GC.KeepAlive(this);
			return fRetVal;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsParentEffectivelySpecifiedInFactoryDefaults()
		{
			var fRetVal = m_hoFeatureRefClr.IsParentEffectivelySpecifiedInFactoryDefaults();

			GC.KeepAlive(this);
			return fRetVal;
		}

		public bool IsSpecified
		{
			// Refreshes only when the current-value cache is dirty. With syncing off, nothing in
			// the refresh path clears the flag, so once it is dirty every read fetches again.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Check for opportunity to re-sync with DataModel and update dirty flags.
				if (m_fIsCurrentValueDirty)
				{
					GetCurrentValueFromDataModelAndUpdateDirtyFlag();
				}

				return m_fIsSpecified;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				// write-thru is expected, so ignore setting the value if it's not supported
				if (m_fIsSupported == true && (m_fIsCurrentValueDirty == true || value != m_fIsSpecified))
				{
					// Marking the cache dirty before the write-through forces the refresh below to
					// run the derived reader again after SetIsSpecified. Example: the feature is
					// supported, the cache is clean and m_fIsSpecified is false; assigning true
					// differs from the cached value, so it writes through and re-reads. Assigning
					// true again while the cache is clean is skipped.
					m_fIsCurrentValueDirty = true;
					m_fIsSpecified = value;
					m_hoFeatureRefClr.SetIsSpecified(m_fIsSpecified);
					GetCurrentValueFromDataModelAndUpdateDirtyFlag();

					if (m_fKeepCurrentValueSynchronizedWithDataModel == true)
					{
						m_fIsCurrentValueDirty = false;
					}
				}
			}
		}

		// This property will only be valid if we own a list of values.  
		// In the future, we may want to make another maintain a subclass of observed feature
		// that doe the correct things for a list of values rather than adding yet another parameter
		// to the list of params to this class.
		public bool IsSpecifiedDefaultValue
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Check for opportunity to re-sync with DataModel and update dirty flags.
				if (m_fIsDefaultValueDirty == true)
				{
					// IsSpecifiedDefaultValue and IsSpecifiedFactoryDefaultValue share
					// m_fIsDefaultValueDirty, so one default-values refresh fills both before
					// either is returned.
					GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
				}

				return m_fIsSpecifiedDefaultValue;
			}

			// Assignments are discarded; this value only changes through the default-values
			// refresh.
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				//Nothing to do
			}
		}

		// This property will only be valid if we own a list of values.  
		// In the future, we may want to make another maintain a subclass of observed feature
		// that doe the correct things for a list of values rather than adding yet another parameter
		// to the list of params to this class.
		public bool IsSpecifiedFactoryDefaultValue
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Check for opportunity to re-sync with DataModel and update dirty flags.
				if (m_fIsDefaultValueDirty == true)
				{
					GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
				}

				return m_fIsSpecifiedFactoryDefaultValue;
			}
		}

		public bool IsSupported
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Check for opportunity to re-sync with DataModel and update dirty flags.
				if (m_fIsSupportedFeatureCapabilityValuesDirty == true)
				{
					// The capability refresh is not gated on m_fIsSupported, unlike the current
					// and default value refreshes that depend on the value it loads.
					GetSupportedFeatureCapabilityFromDataModelAndUpdateDirtyFlag();
				}

				return m_fIsSupported;
			}
		}

		public bool IsRequired
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Check for opportunity to re-sync with DataModel and update dirty flags.
				if (m_fAreDetailedCapabilitiesAndPoliciesValuesDirty == true)
				{
					// IsRequired and IsUserDefinable share one dirty flag, and one fetch sets both
					// fields.
					GetDetailedCapabilitiesAndPoliciesFromDataModelAndUpdateDirtyFlag();
				}

				return m_fIsRequired;
			}
		}

		public bool IsUserDefinable
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Check for opportunity to re-sync with DataModel and update dirty flags.
				if (m_fAreDetailedCapabilitiesAndPoliciesValuesDirty == true)
				{
					GetDetailedCapabilitiesAndPoliciesFromDataModelAndUpdateDirtyFlag();
				}

				return m_fIsUserDefinable;
			}
		}

		public bool IsFeatureRestricted
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Check for opportunity to re-sync with DataModel and update dirty flags.
				if (m_fAreStateInformationValuesDirty == true)
				{
					// The four state getters share m_fAreStateInformationValuesDirty. One fetch
					// fills both restriction flags and both messages, and also runs
					// GetAdditionalStateInformationFromDataModel.
					GetAllStateInformationFromDataModelAndUpdateDirtyFlag();
				}

				return m_fIsFeatureRestricted;
			}
		}

		public bool IsUnspecifiedRestricted
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Check for opportunity to re-sync with DataModel and update dirty flags.
				if (m_fAreStateInformationValuesDirty == true)
				{
					GetAllStateInformationFromDataModelAndUpdateDirtyFlag();
				}

				return m_fIsUnspecifiedRestricted;
			}
		}

		public string InfoBtnMsg
		{
			get
			{
				// Check for opportunity to re-sync with DataModel and update dirty flags.
				if (m_fAreStateInformationValuesDirty == true)
				{
					GetAllStateInformationFromDataModelAndUpdateDirtyFlag();
				}
				return m_sInfoBtnMsg;
			}
		}

		public string CbrBtnMsg
		{
			get
			{
				// Check for opportunity to re-sync with DataModel and update dirty flags.
				if (m_fAreStateInformationValuesDirty == true)
				{
					GetAllStateInformationFromDataModelAndUpdateDirtyFlag();
				}
				return m_sCbrBtnMsg;
			}
		}

		/// <summary>
		/// Stores the policy and registers or unregisters for current-value changes to match.
		/// Example: with E_DO_NOT_SYNC_CACHE_WITH_DATAMODEL the flag becomes false and
		/// unregistration runs with false. m_fIsCurrentValueDirty is not touched here, so a cache
		/// already marked clean stays clean until something sets the flag again.
		/// </summary>
		public void SetObjectToKeepCurrentValueSynchronizedWithDataModel(SyncWithDataModelEnum eSyncWithDataModelPolicy)
		{
			byte fKeepCurrentValueSynchronized = 0;

			if (eSyncWithDataModelPolicy == SyncWithDataModelEnum.E_SYNC_CACHE_WITH_DATAMODEL)
			{
				fKeepCurrentValueSynchronized = 1;
			}

			m_fKeepCurrentValueSynchronizedWithDataModel = (fKeepCurrentValueSynchronized == 1);

			if (fKeepCurrentValueSynchronized == 1)
			{
				// Always call. RegisterWithDataModelForChangesToCurrentValue() protects against repeat registrations.
				RegisterWithDataModelForChangesToCurrentValue();
			}
			else
			{
				UnregisterWithDataModelForChangesToCurrentValue(false);
			}
		}

		/// <summary>
		/// Same pattern as the current-value policy, applied to the default-values group and
		/// m_fKeepDefaultValueSynchronizedWithDataModel.
		/// </summary>
		public void SetObjectToKeepDefaultValueSynchronizedWithDataModel(SyncWithDataModelEnum eSyncWithDataModelPolicy)
		{
			byte fKeepDefaultValueSynchronized = 0;

			if (eSyncWithDataModelPolicy == SyncWithDataModelEnum.E_SYNC_CACHE_WITH_DATAMODEL)
			{
				fKeepDefaultValueSynchronized = 1;
			}

			m_fKeepDefaultValueSynchronizedWithDataModel = (fKeepDefaultValueSynchronized == 1);

			if (fKeepDefaultValueSynchronized == 1)
			{
				// Always call. RegisterWithDataModelForChangesToDefaultValue() protects against repeat registrations.
				RegisterWithDataModelForChangesToDefaultValue();
			}
			else
			{
				UnregisterWithDataModelForChangesToDefaultValue(false);
			}
		}

		/// <summary>
		/// Same pattern, applied to the supported-values group.
		/// </summary>
		public void SetObjectToKeepSupportedValuesSynchronizedWithDataModel(SyncWithDataModelEnum eSyncWithDataModelPolicy)
		{
			byte fKeepSupportedValuesSynchronized = 0;

			if (eSyncWithDataModelPolicy == SyncWithDataModelEnum.E_SYNC_CACHE_WITH_DATAMODEL)
			{
				fKeepSupportedValuesSynchronized = 1;
			}

			m_fKeepSupportedValuesSynchronizedWithDataModel = (fKeepSupportedValuesSynchronized == 1);

			if (fKeepSupportedValuesSynchronized == 1)
			{
				// Always call. RegisterWithDataModelForChangesToSupportedValues() protects against repeat registrations.
				RegisterWithDataModelForChangesToSupportedValues();
			}
			else
			{
				UnregisterWithDataModelForChangesToSupportedValues(false);
			}
		}

		/// <summary>
		/// Same pattern, applied to the state-information group shared by the restriction flags and
		/// both messages.
		/// </summary>
		public void SetObjectToKeepStateInformationSynchronizedWithDataModel(SyncWithDataModelEnum eSyncWithDataModelPolicy)
		{
			byte fKeepStateInformationSynchronized = 0;

			if (eSyncWithDataModelPolicy == SyncWithDataModelEnum.E_SYNC_CACHE_WITH_DATAMODEL)
			{
				fKeepStateInformationSynchronized = 1;
			}

			m_fKeepStateInformationSynchronizedWithDataModel = (fKeepStateInformationSynchronized == 1);

			if (fKeepStateInformationSynchronized == 1)
			{
				// Always call. RegisterWithDataModelForChangesToStateInformation() protects against repeat registrations.
				RegisterWithDataModelForChangesToStateInformation();
			}
			else
			{
				UnregisterWithDataModelForChangesToStateInformation(false);
			}
		}

		public void SetObjectToKeepSupportedFeatureCapabilitySynchronizedWithDataModel(SyncWithDataModelEnum eSyncWithDataModelPolicy)
		{
			// Unlike the other policy setters, this one only acts on the sync policy. Any other
			// value leaves both the flag and the registration unchanged, so capability syncing can
			// be switched on here but not off.
			if (eSyncWithDataModelPolicy == SyncWithDataModelEnum.E_SYNC_CACHE_WITH_DATAMODEL)
			{
				m_fKeepSupportedFeatureCapabilitySynchronizedWithDataModel = true;
				RegisterWithDataModelForChangesToSupportedFeatureCapability();
			}
		}

		public void SetObjectToKeepDetailedCapabilitiesAndPoliciesSynchronizedWithDataModel(SyncWithDataModelEnum eSyncWithDataModelPolicy)
		{
			// Same pattern as the current-value policy, applied to the group holding IsRequired
			// and IsUserDefinable.
			byte fKeepDetailedCapabilitiesAndPoliciesSynchronized = 0;

			if (eSyncWithDataModelPolicy == SyncWithDataModelEnum.E_SYNC_CACHE_WITH_DATAMODEL)
			{
				fKeepDetailedCapabilitiesAndPoliciesSynchronized = 1;
			}

			m_fKeepDetailedCapabilitiesAndPoliciesSynchronizedWithDataModel = (fKeepDetailedCapabilitiesAndPoliciesSynchronized == 1);

			if (fKeepDetailedCapabilitiesAndPoliciesSynchronized == 1)
			{
				// Always call. RegisterWithDataModelForChangesToDetailedCapabilitiesAndPolicies() protects against repeat registrations.
				RegisterWithDataModelForChangesToDetailedCapabilitiesAndPolicies();
			}
			else
			{
				UnregisterWithDataModelForChangesToDetailedCapabilitiesAndPolicies(false);
			}
		}

		private void RegisterForCurrentValueChanged(EventHandler hoHandlerToNotify)
		{
			// Registration with the data model happens before the duplicate check, so it is
			// requested even when the handler is already present. Delegate equality compares
			// target and method, so the same method on the same object is combined at most once.
			RegisterWithDataModelForChangesToCurrentValue();

			if (null != m_pClrCurrentValueChangedEventDelegate)
			{
				foreach (EventHandler pClrExistingHandler in m_pClrCurrentValueChangedEventDelegate.GetInvocationList())
				{
					if (hoHandlerToNotify == pClrExistingHandler)
					{
						GC.KeepAlive(this);
						return;
					}
				}
			}

			m_pClrCurrentValueChangedEventDelegate =
				(EventHandler)Delegate.Combine(m_pClrCurrentValueChangedEventDelegate, hoHandlerToNotify);
			GC.KeepAlive(this);
		}

		public event EventHandler CurrentValueChangedEvent
		{
			// Adding goes through the duplicate check. Removing takes out one instance with
			// Delegate.Remove and then always requests unregistration, whether or not other
			// handlers remain.
			add { RegisterForCurrentValueChanged(value); }

			remove
			{
				m_pClrCurrentValueChangedEventDelegate =
					(EventHandler)Delegate.Remove(m_pClrCurrentValueChangedEventDelegate, value);
				UnregisterWithDataModelForChangesToCurrentValue(false);
			}
		}

		private void raise_CurrentValueChangedEvent(Object sender, EventArgs e)
		{
			// Passes the combined delegate, and the proxy list by reference, to
			// RaiseObservedFeatureClrEvent under 31592, the same number NotifyExternalObservers
			// uses for the current-value event; each raise_ method below pairs its delegate and
			// list with the number used for it there.
			RaiseObservedFeatureClrEvent(31592, m_pClrCurrentValueChangedEventDelegate, ref m_hoCurrentValueHandlerProxies,
				sender, e);
		}

		private void RegisterForDefaultValueChanged(EventHandler hoHandlerToNotify)
		{
			// Same add pattern as the current-value handler, registered with the default-values
			// group.
			RegisterWithDataModelForChangesToDefaultValue();

			if (null != m_pClrDefaultValueChangedEventDelegate)
			{
				foreach (EventHandler pClrExistingHandler in m_pClrDefaultValueChangedEventDelegate.GetInvocationList())
				{
					if (hoHandlerToNotify == pClrExistingHandler)
					{
						GC.KeepAlive(this);
						return;
					}
				}
			}

			m_pClrDefaultValueChangedEventDelegate =
				(EventHandler)Delegate.Combine(m_pClrDefaultValueChangedEventDelegate, hoHandlerToNotify);
			GC.KeepAlive(this);
		}

		public event EventHandler DefaultValueChangedEvent
		{
			add { RegisterForDefaultValueChanged(value); }

			remove
			{
				m_pClrDefaultValueChangedEventDelegate =
					(EventHandler)Delegate.Remove(m_pClrDefaultValueChangedEventDelegate, value);
				UnregisterWithDataModelForChangesToDefaultValue(false);
			}
		}

		private void raise_DefaultValueChangedEvent(Object sender, EventArgs e)
		{
			RaiseObservedFeatureClrEvent(31593, m_pClrDefaultValueChangedEventDelegate, ref m_hoDefaultValueHandlerProxies,
				sender, e);
		}

		private void RegisterForSupportedValuesChanged(EventHandler hoHandlerToNotify)
		{
			// Same add pattern, registered with the supported-values group.
			RegisterWithDataModelForChangesToSupportedValues();

			if (null != m_pClrSupportedValuesChangedEventDelegate)
			{
				foreach (EventHandler pClrExistingHandler in m_pClrSupportedValuesChangedEventDelegate.GetInvocationList())
				{
					if (hoHandlerToNotify == pClrExistingHandler)
					{
						GC.KeepAlive(this);
						return;
					}
				}
			}

			m_pClrSupportedValuesChangedEventDelegate =
				(EventHandler)Delegate.Combine(m_pClrSupportedValuesChangedEventDelegate, hoHandlerToNotify);
			GC.KeepAlive(this);
		}

		public event EventHandler SupportedValuesChangedEvent
		{
			add { RegisterForSupportedValuesChanged(value); }

			remove
			{
				m_pClrSupportedValuesChangedEventDelegate =
					(EventHandler)Delegate.Remove(m_pClrSupportedValuesChangedEventDelegate, value);
				UnregisterWithDataModelForChangesToSupportedValues(false);
			}
		}

		private void raise_SupportedValuesChangedEvent(Object sender, EventArgs e)
		{
			RaiseObservedFeatureClrEvent(31600, m_pClrSupportedValuesChangedEventDelegate, ref m_hoSupportedValuesHandlerProxies,
				sender, e);
		}

		private void RegisterForSupportedFeatureChanged(EventHandler hoHandlerToNotify)
		{
			// Same add pattern, registered with the supported-capability group that loads
			// m_fIsSupported.
			RegisterWithDataModelForChangesToSupportedFeatureCapability();

			if (null != m_pClrIsSupportedFeatureChangedEventDelegate)
			{
				foreach (EventHandler pClrExistingHandler in m_pClrIsSupportedFeatureChangedEventDelegate.GetInvocationList())
				{
					if (hoHandlerToNotify == pClrExistingHandler)
					{
						GC.KeepAlive(this);
						return;
					}
				}
			}

			m_pClrIsSupportedFeatureChangedEventDelegate =
				(EventHandler)Delegate.Combine(m_pClrIsSupportedFeatureChangedEventDelegate, hoHandlerToNotify);
			GC.KeepAlive(this);
		}

		public event EventHandler IsSupportedFeatureChangedEvent
		{
			add { RegisterForSupportedFeatureChanged(value); }

			remove
			{
				m_pClrIsSupportedFeatureChangedEventDelegate =
					(EventHandler)Delegate.Remove(m_pClrIsSupportedFeatureChangedEventDelegate, value);
				UnregisterWithDataModelForChangesToSupportedFeatureCapability(false);
			}
		}

		private void raise_IsSupportedFeatureChangedEvent(Object sender, EventArgs e)
		{
			RaiseObservedFeatureClrEvent(31597, m_pClrIsSupportedFeatureChangedEventDelegate,
				ref m_hoSupportedFeatureHandlerProxies, sender, e);
		}

		private void RegisterForRequiredCapabilityChanged(EventHandler hoHandlerToNotify)
		{
			// Required and user-definable handlers both register with the detailed-capabilities
			// group, so either subscription makes both IsRequired and IsUserDefinable come from
			// that one registration.
			RegisterWithDataModelForChangesToDetailedCapabilitiesAndPolicies();

			if (null != m_pClrIsRequiredFeatureChangedEventDelegate)
			{
				foreach (EventHandler pClrExistingHandler in m_pClrIsRequiredFeatureChangedEventDelegate.GetInvocationList())
				{
					if (hoHandlerToNotify == pClrExistingHandler)
					{
						GC.KeepAlive(this);
						return;
					}
				}
			}

			m_pClrIsRequiredFeatureChangedEventDelegate =
				(EventHandler)Delegate.Combine(m_pClrIsRequiredFeatureChangedEventDelegate, hoHandlerToNotify);
			GC.KeepAlive(this);
		}

		public event EventHandler IsRequiredFeatureChangedEvent
		{
			add { RegisterForRequiredCapabilityChanged(value); }

			remove
			{
				m_pClrIsRequiredFeatureChangedEventDelegate =
					(EventHandler)Delegate.Remove(m_pClrIsRequiredFeatureChangedEventDelegate, value);
				// Unregistration runs for the whole shared group even when user-definable handlers
				// still exist.
				UnregisterWithDataModelForChangesToDetailedCapabilitiesAndPolicies(false);
			}
		}

		private void raise_IsRequiredFeatureChangedEvent(Object sender, EventArgs e)
		{
			RaiseObservedFeatureClrEvent(31596, m_pClrIsRequiredFeatureChangedEventDelegate,
				ref m_hoRequiredCapabilityHandlerProxies, sender, e);
		}

		private void RegisterForUserDefinableCapabilityChanged(EventHandler hoHandlerToNotify)
		{
			RegisterWithDataModelForChangesToDetailedCapabilitiesAndPolicies();

			if (null != m_pClrIsUserDefinableFeatureChangedEventDelegate)
			{
				foreach (EventHandler pClrExistingHandler in
					m_pClrIsUserDefinableFeatureChangedEventDelegate.GetInvocationList())
				{
					if (hoHandlerToNotify == pClrExistingHandler)
					{
						GC.KeepAlive(this);
						return;
					}
				}
			}

			m_pClrIsUserDefinableFeatureChangedEventDelegate =
				(EventHandler)Delegate.Combine(m_pClrIsUserDefinableFeatureChangedEventDelegate, hoHandlerToNotify);
			GC.KeepAlive(this);
		}

		public event EventHandler IsUserDefinableFeatureChangedEvent
		{
			add { RegisterForUserDefinableCapabilityChanged(value); }

			remove
			{
				m_pClrIsUserDefinableFeatureChangedEventDelegate =
					(EventHandler)Delegate.Remove(m_pClrIsUserDefinableFeatureChangedEventDelegate, value);
				UnregisterWithDataModelForChangesToDetailedCapabilitiesAndPolicies(false);
			}
		}

		private void raise_IsUserDefinableFeatureChangedEvent(Object sender, EventArgs e)
		{
			RaiseObservedFeatureClrEvent(31598, m_pClrIsUserDefinableFeatureChangedEventDelegate,
				ref m_hoUserDefinableCapabilityHandlerProxies, sender, e);
		}

		private void RegisterForFeatureRestrictedStateChanged(EventHandler hoHandlerToNotify)
		{
			// Feature-restricted, unspecified-restricted and option-state handlers all register
			// with the same state-information group.
			RegisterWithDataModelForChangesToStateInformation();

			if (null != m_pClrFeatureRestrictedStateChangedEventDelegate)
			{
				foreach (EventHandler pClrExistingHandler in
					m_pClrFeatureRestrictedStateChangedEventDelegate.GetInvocationList())
				{
					if (hoHandlerToNotify == pClrExistingHandler)
					{
						GC.KeepAlive(this);
						return;
					}
				}
			}

			m_pClrFeatureRestrictedStateChangedEventDelegate =
				(EventHandler)Delegate.Combine(m_pClrFeatureRestrictedStateChangedEventDelegate, hoHandlerToNotify);
			GC.KeepAlive(this);
		}

		public event EventHandler FeatureRestrictedStateChangedEvent
		{
			add { RegisterForFeatureRestrictedStateChanged(value); }

			remove
			{
				m_pClrFeatureRestrictedStateChangedEventDelegate =
					(EventHandler)Delegate.Remove(m_pClrFeatureRestrictedStateChangedEventDelegate, value);
				UnregisterWithDataModelForChangesToStateInformation(false);
			}
		}

		private void raise_FeatureRestrictedStateChangedEvent(Object sender, EventArgs e)
		{
			RaiseObservedFeatureClrEvent(31595, m_pClrFeatureRestrictedStateChangedEventDelegate,
				ref m_hoFeatureRestrictedStateHandlerProxies, sender, e);
		}

		private void RegisterForUnspecifiedStateChanged(EventHandler hoHandlerToNotify)
		{
			RegisterWithDataModelForChangesToStateInformation();

			if (null != m_pClrUnspecifiedRestrictedStateChangedEventDelegate)
			{
				foreach (EventHandler pClrExistingHandler in
					m_pClrUnspecifiedRestrictedStateChangedEventDelegate.GetInvocationList())
				{
					if (hoHandlerToNotify == pClrExistingHandler)
					{
						GC.KeepAlive(this);
						return;
					}
				}
			}

			m_pClrUnspecifiedRestrictedStateChangedEventDelegate =
				(EventHandler)Delegate.Combine(m_pClrUnspecifiedRestrictedStateChangedEventDelegate, hoHandlerToNotify);
			GC.KeepAlive(this);
		}

		public event EventHandler UnspecifiedRestrictedStateChangedEvent
		{
			add { RegisterForUnspecifiedStateChanged(value); }

			remove
			{
				m_pClrUnspecifiedRestrictedStateChangedEventDelegate =
					(EventHandler)Delegate.Remove(m_pClrUnspecifiedRestrictedStateChangedEventDelegate, value);
				// As with the other state-information events, removal requests unregistration of
				// the shared group regardless of the other two events' handlers.
				UnregisterWithDataModelForChangesToStateInformation(false);
			}
		}

		private void raise_UnspecifiedRestrictedStateChangedEvent(Object sender, EventArgs e)
		{
			RaiseObservedFeatureClrEvent(31601, m_pClrUnspecifiedRestrictedStateChangedEventDelegate,
				ref m_hoUnspecifiedStateHandlerProxies, sender, e);
		}

		private void RegisterForOptionStatesChanged(EventHandler hoHandlerToNotify)
		{
			RegisterWithDataModelForChangesToStateInformation();
 
			if (null != m_pClrOptionStatesChangedEventDelegate)
			{
				foreach (EventHandler pClrExistingHandler in
					m_pClrOptionStatesChangedEventDelegate.GetInvocationList())
				{
					if (hoHandlerToNotify == pClrExistingHandler)
					{
						GC.KeepAlive(this);
						return;
					}
				}
			}

			m_pClrOptionStatesChangedEventDelegate =
				(EventHandler)Delegate.Combine(m_pClrOptionStatesChangedEventDelegate, hoHandlerToNotify);
			GC.KeepAlive(this);
		}

		public event EventHandler OptionStatesChangedEvent
		{
			add { RegisterForOptionStatesChanged(value); }

			remove
			{
				m_pClrOptionStatesChangedEventDelegate =
					(EventHandler)Delegate.Remove(m_pClrOptionStatesChangedEventDelegate, value);
				UnregisterWithDataModelForChangesToStateInformation(false);
			}
		}

		private void raise_OptionStatesChangedEvent(Object sender, EventArgs e)
		{
			RaiseObservedFeatureClrEvent(31599, m_pClrOptionStatesChangedEventDelegate,
				ref m_hoOptionStatesHandlerProxies, sender, e);
		}

		// Support for the handler proxies
		//
		// These functions allow external objects to add and remove handlers via proxies. The handlers
		// and senders are stored in a specific list of handler proxies.

		public void AddCurrentValuesChangedHandlerProxy(EventHandler hoHandlerToNotify, object senderToUseWhenEventRaised)
		{
			// Each Add...HandlerProxy pairs one proxy list with the registration method for its
			// group. Several lists share a group: for example, the restricted, unspecified and
			// option-state proxies all use state information.
			AddHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoCurrentValueHandlerProxies, RegisterWithDataModelForChangesToCurrentValue);
		}

		public void AddDefaultValuesChangedHandlerProxy(EventHandler hoHandlerToNotify, object senderToUseWhenEventRaised)
		{
			AddHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoDefaultValueHandlerProxies, RegisterWithDataModelForChangesToDefaultValue);
		}

		public void AddSupportedValuesChangedHandlerProxy(EventHandler hoHandlerToNotify, object senderToUseWhenEventRaised)
		{
			AddHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoSupportedValuesHandlerProxies, RegisterWithDataModelForChangesToSupportedValues);
		}

		public void AddFeatureRestrictedStateChangedHandlerProxy(EventHandler hoHandlerToNotify,
			object senderToUseWhenEventRaised)
		{
			AddHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoFeatureRestrictedStateHandlerProxies, RegisterWithDataModelForChangesToStateInformation);
		}

		public void AddUnspecifiedStateChangedHandlerProxy(EventHandler hoHandlerToNotify, object senderToUseWhenEventRaised)
		{
			AddHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoUnspecifiedStateHandlerProxies, RegisterWithDataModelForChangesToStateInformation);
		}

		public void AddOptionStatesChangedHandlerProxy(EventHandler hoHandlerToNotify, object senderToUseWhenEventRaised)
		{
			AddHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoOptionStatesHandlerProxies, RegisterWithDataModelForChangesToStateInformation);
		}

		public void AddSupportedFeatureChangedHandlerProxy(EventHandler hoHandlerToNotify, object senderToUseWhenEventRaised)
		{
			AddHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoSupportedFeatureHandlerProxies, RegisterWithDataModelForChangesToSupportedFeatureCapability);
		}

		public void AddUserDefinableCapabilityChangedHandlerProxy(EventHandler hoHandlerToNotify,
			object senderToUseWhenEventRaised)
		{
			AddHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoUserDefinableCapabilityHandlerProxies, RegisterWithDataModelForChangesToDetailedCapabilitiesAndPolicies);
		}

		public void AddRequiredCapabilityChangedHandlerProxy(EventHandler hoHandlerToNotify, object senderToUseWhenEventRaised)
		{
			AddHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoRequiredCapabilityHandlerProxies, RegisterWithDataModelForChangesToDetailedCapabilitiesAndPolicies);
		}

		public void RemoveCurrentValuesChangedHandlerProxy(EventHandler hoHandlerToNotify,
			object senderToUseWhenEventRaised)
		{
			// Each Remove...HandlerProxy pairs the same list with the unregistration method for
			// its group.
			RemoveHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoCurrentValueHandlerProxies, UnregisterWithDataModelForChangesToCurrentValue);
		}

		public void RemoveDefaultValuesChangedHandlerProxy(EventHandler hoHandlerToNotify, object senderToUseWhenEventRaised)
		{
			RemoveHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoDefaultValueHandlerProxies, UnregisterWithDataModelForChangesToDefaultValue);
		}

		public void RemoveSupportedValuesChangedHandlerProxy(EventHandler hoHandlerToNotify,
			object senderToUseWhenEventRaised)
		{
			RemoveHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoSupportedValuesHandlerProxies, UnregisterWithDataModelForChangesToSupportedValues);
		}

		public void RemoveFeatureRestrictedStateChangedHandlerProxy(EventHandler hoHandlerToNotify,
			object senderToUseWhenEventRaised)
		{
			RemoveHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoFeatureRestrictedStateHandlerProxies, UnregisterWithDataModelForChangesToStateInformation);
		}

		public void RemoveUnspecifiedStateChangedHandlerProxy(EventHandler hoHandlerToNotify,
			object senderToUseWhenEventRaised)
		{
			RemoveHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoUnspecifiedStateHandlerProxies, UnregisterWithDataModelForChangesToStateInformation);
		}

		public void RemoveOptionStatesChangedHandlerProxy(EventHandler hoHandlerToNotify,
			object senderToUseWhenEventRaised)
		{
			RemoveHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoOptionStatesHandlerProxies, UnregisterWithDataModelForChangesToStateInformation);
		}

		public void RemoveSupportedFeatureChangedHandlerProxy(EventHandler hoHandlerToNotify, object senderToUseWhenEventRaised)
		{
			RemoveHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoSupportedFeatureHandlerProxies, UnregisterWithDataModelForChangesToSupportedFeatureCapability);
		}

		public void RemoveUserDefinableCapabilityChangedHandlerProxy(EventHandler hoHandlerToNotify,
			object senderToUseWhenEventRaised)
		{
			RemoveHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoUserDefinableCapabilityHandlerProxies, UnregisterWithDataModelForChangesToDetailedCapabilitiesAndPolicies);
		}

		public void RemoveRequiredCapabilityChangedHandlerProxy(EventHandler hoHandlerToNotify,
			object senderToUseWhenEventRaised)
		{
			RemoveHandlerProxyToSpecificHandlerProxyList(hoHandlerToNotify, senderToUseWhenEventRaised,
				ref m_hoRequiredCapabilityHandlerProxies, UnregisterWithDataModelForChangesToDetailedCapabilitiesAndPolicies);
		}

		// Support for JobContextEnabled

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsSupportedAtJobLevel()
		{
			// Forwards the job-level support query and keeps this object alive until it returns.
			bool fRetVal = m_hoFeatureRefClr.IsSupportedAtJobLevel();
			GC.KeepAlive(this);
			return fRetVal;
		}

		///// Support for EnableIf etc

		public void SignalOptionStatesOverride()
		{
			// Raises the option-state event and then the feature-restricted event right away, with
			// this object as sender. It neither reads nor clears the pending flags that
			// NotifyExternalObservers uses.
			EventArgs oOptionStateChangesEventArgs = EventArgs.Empty;
			RaiseObservedFeatureClrEvent(31599, m_pClrOptionStatesChangedEventDelegate,
				ref m_hoOptionStatesHandlerProxies, this, oOptionStateChangesEventArgs);
			EventArgs oFeatureRestrictedStateChangesEventArgs = EventArgs.Empty;
			RaiseObservedFeatureClrEvent(31595, m_pClrFeatureRestrictedStateChangedEventDelegate,
				ref m_hoFeatureRestrictedStateHandlerProxies, this, oFeatureRestrictedStateChangesEventArgs);
		}

		protected string InfoBtnMsg_ForDerived
		{
			// Gives derived classes direct access to the message fields, without the dirty check
			// and refresh that the public InfoBtnMsg and CbrBtnMsg apply.
			get { return m_sInfoBtnMsg; }

			set { m_sInfoBtnMsg = value; }
		}

		protected string CbrBtnMsg_ForDerived
		{
			get { return m_sCbrBtnMsg; }

			set { m_sCbrBtnMsg = value; }
		}

		protected unsafe SettingIdentifier* GetFeatureIdWithContextRef()
		{
			// Returns the raw pointer from the feature reference, unlike GetFeatureIdentifierClr,
			// which wraps it.
			SettingIdentifier* psId = m_hoFeatureRefClr.GetFeatureIdWithContextRef();
			GC.KeepAlive(this);
			return (psId);
		}

		protected void GetCurrentValueFromDataModelAndUpdateDirtyFlag()
		{
			// Reads the m_fIsSupported field, not IsSupported, so no capability fetch happens
			// here. While the field is false no current value is fetched, yet a synchronized cache
			// is still marked clean below. Example: synchronized, supported and dirty means a
			// fetch followed by a clean flag, and the next call skips the fetch. When
			// unsynchronized, every call fetches and the flag stays as it was.
			if (m_fIsSupported)
			{
				if ((false == m_fKeepCurrentValueSynchronizedWithDataModel) || (true == m_fIsCurrentValueDirty))
				{
					GetCurrentValueFromDataModel();
				}
			}

			// If synchronized, then synchronized above.
			if (m_fKeepCurrentValueSynchronizedWithDataModel == true)
			{
				m_fIsCurrentValueDirty = false;
			}
		}

		protected void GetDefaultValuesFromDataModelAndUpdateDirtyFlag()
		{
			// Same rules as the current-value wrapper, applied to the defaults group and
			// m_fIsDefaultValueDirty.
			if (m_fIsSupported)
			{
				if ((false == m_fKeepDefaultValueSynchronizedWithDataModel) || (true == m_fIsDefaultValueDirty))
				{
					GetDefaultValuesFromDataModel();
				}
			}

			// If synchronized, then synchronized above.
			if (m_fKeepDefaultValueSynchronizedWithDataModel == true)
			{
				m_fIsDefaultValueDirty = false;
			}
		}

		protected void GetSupportedValuesFromDataModelAndUpdateDirtyFlag()
		{
			// No m_fIsSupported gate here, so supported values are fetched even while the feature
			// is not marked supported.
			if ((false == m_fKeepSupportedValuesSynchronizedWithDataModel) || (true == m_fAreSupportedValuesDirty))
			{
				GetSupportedValuesFromDataModel();
			}

			// If synchronized, then synchronized above.
			if (m_fKeepSupportedValuesSynchronizedWithDataModel == true)
			{
				m_fAreSupportedValuesDirty = false;
			}
		}

		protected void GetAllStateInformationFromDataModelAndUpdateDirtyFlag()
		{
			// Same fetch-then-clear rule for state information; one fetch covers all four state
			// getters.
			if ((false == m_fKeepStateInformationSynchronizedWithDataModel) || (true == m_fAreStateInformationValuesDirty))
			{
				GetAllStateInformationFromDataModel();
			}

			// If synchronized, then synchronized above.
			if (true == m_fKeepStateInformationSynchronizedWithDataModel)
			{
				m_fAreStateInformationValuesDirty = false;
			}
		}

		protected void GetSupportedFeatureCapabilityFromDataModelAndUpdateDirtyFlag()
		{
			if ((false == m_fKeepSupportedFeatureCapabilitySynchronizedWithDataModel) ||
				(true == m_fIsSupportedFeatureCapabilityValuesDirty))
			{
				// This fetch updates m_fIsSupported, which in turn decides whether the current and
				// default value fetches run.
				GetSupportedFeatureCapabilityFromDataModel();
			}

			// If synchronized, then synchronized above.
			if (true == m_fKeepSupportedFeatureCapabilitySynchronizedWithDataModel)
			{
				m_fIsSupportedFeatureCapabilityValuesDirty = false;
			}
		}

		protected void GetDetailedCapabilitiesAndPoliciesFromDataModelAndUpdateDirtyFlag()
		{
			if ((false == m_fKeepDetailedCapabilitiesAndPoliciesSynchronizedWithDataModel) ||
				(true == m_fAreDetailedCapabilitiesAndPoliciesValuesDirty))
			{
				GetAllDetailedCapabilitiesAndPoliciesFromDataModel();
			}

			// If synchronized, then synchronized above.
			if (true == m_fKeepDetailedCapabilitiesAndPoliciesSynchronizedWithDataModel)
			{
				m_fAreDetailedCapabilitiesAndPoliciesValuesDirty = false;
			}
		}

		protected void GetAllStateInformationFromDataModel()
		{
			// Loads both restriction flags and both messages in one pass, then calls the derived
			// hook last, so a refresh triggered by any one state getter updates them all.
			m_fIsFeatureRestricted = m_hoFeatureRefClr.IsFeatureRestricted();
			m_fIsUnspecifiedRestricted = m_hoFeatureRefClr.IsUnspecifiedRestricted();
			m_sInfoBtnMsg = m_hoFeatureRefClr.GetInfoBtnMsg_OnlyForUseByObservedFeatureClr();
            m_sCbrBtnMsg = m_hoFeatureRefClr.GetCbrBtnMsg_OnlyForUseByObservedFeatureClr();
            GetAdditionalStateInformationFromDataModel();
		}

		protected void GetSupportedFeatureCapabilityFromDataModel()
		{
			// Only this method and the IsSupported refresh path assign m_fIsSupported in this
			// class.
			m_fIsSupported = m_hoFeatureRefClr.IsSupported();

			GC.KeepAlive(this);
		}

		protected void GetAllDetailedCapabilitiesAndPoliciesFromDataModel()
		{
			// One call loads both fields behind IsRequired and IsUserDefinable.
			m_fIsRequired = m_hoFeatureRefClr.IsRequired();
			m_fIsUserDefinable = m_hoFeatureRefClr.IsSupportingUserDefinedValues();

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Empty by default; overrides can read further state information as the last step of the
		/// same state refresh.
		/// </summary>
		protected virtual void GetAdditionalStateInformationFromDataModel()
		{
		}

		protected void OnSetCurrentValueInDataModel()
		{
			// For derived classes to call after writing to the data model. When the current value
			// is synchronized, the cache is treated as matching, so the next read does not fetch
			// again; otherwise the flag is left untouched.
			if (true == m_fKeepCurrentValueSynchronizedWithDataModel)
			{
				m_fIsCurrentValueDirty = false;
			}
		}

		protected void OnSetDefaultValueInDataModel()
		{
			// Same rule as OnSetCurrentValueInDataModel, applied to the defaults cache.
			if (true == m_fKeepDefaultValueSynchronizedWithDataModel)
			{
				m_fIsDefaultValueDirty = false;
			}
		}

		protected void OnSetSupportedValuesInDataModel()
		{
			// Same rule, applied to the supported-values cache.
			if (true == m_fKeepSupportedValuesSynchronizedWithDataModel)
			{
				m_fAreSupportedValuesDirty = false;
			}
		}

		/// <summary>
		/// Read-only views of the dirty flags for derived classes; reading them never triggers a
		/// refresh.
		/// </summary>
		protected bool IsCurrentValueCacheDirty
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (m_fIsCurrentValueDirty); }
		}

		protected bool IsDefaultValueCacheDirty
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (m_fIsDefaultValueDirty); }
		}

		protected bool IsSupportedValuesCacheDirty
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (m_fAreSupportedValuesDirty); }
		}

		protected bool IsStateInformationCacheDirty
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (m_fAreStateInformationValuesDirty); }
		}

		protected bool IsSupportedFeatureCapabilityCacheDirty
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (m_fIsSupportedFeatureCapabilityValuesDirty); }
		}

		protected bool IsDetailedCapabilitiesAndPoliciesCacheDirty
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return (m_fAreDetailedCapabilitiesAndPoliciesValuesDirty); }
		}

		private void NotifyExternalObservers()
		{
			// First call to send state information since its quick.
			if (m_fNeedToFireSupportedFeatureChangedEvent)
			{
				m_fNeedToFireSupportedFeatureChangedEvent = false;

				EventArgs eventArgs = EventArgs.Empty;
				RaiseObservedFeatureClrEvent(31597, m_pClrIsSupportedFeatureChangedEventDelegate,
					ref m_hoSupportedFeatureHandlerProxies, this, eventArgs);
			}

			if (m_fNeedToFireSupportedValuesChangedEvent)
			{
				m_fNeedToFireSupportedValuesChangedEvent = false;

				EventArgs eventArgs = EventArgs.Empty;
				RaiseObservedFeatureClrEvent(31600, m_pClrSupportedValuesChangedEventDelegate,
					ref m_hoSupportedValuesHandlerProxies, this, eventArgs);
			}

			if (m_fNeedToFireRequiredFeatureChangedEvent)
			{
				m_fNeedToFireRequiredFeatureChangedEvent = false;

				EventArgs eventArgs = EventArgs.Empty;
				RaiseObservedFeatureClrEvent(31596, m_pClrIsRequiredFeatureChangedEventDelegate,
					ref m_hoRequiredCapabilityHandlerProxies, this, eventArgs);
			}

			if (m_fNeedToFireUserDefinableFeatureChangedEvent)
			{
				m_fNeedToFireUserDefinableFeatureChangedEvent = false;

				EventArgs eventArgs = EventArgs.Empty;
				RaiseObservedFeatureClrEvent(31598, m_pClrIsUserDefinableFeatureChangedEventDelegate,
					ref m_hoUserDefinableCapabilityHandlerProxies, this, eventArgs);
			}

			if (m_fNeedToFireFeatureRestrictedStateChangedEvent)
			{
				m_fNeedToFireFeatureRestrictedStateChangedEvent = false;

				EventArgs eventArgs = EventArgs.Empty;
				RaiseObservedFeatureClrEvent(31595, m_pClrFeatureRestrictedStateChangedEventDelegate,
					ref m_hoFeatureRestrictedStateHandlerProxies, this, eventArgs);
			}

			if (m_fNeedToFireUnspecifiedRestrictedStateChangedEvent)
			{
				m_fNeedToFireUnspecifiedRestrictedStateChangedEvent = false;

				EventArgs eventArgs = EventArgs.Empty;
				RaiseObservedFeatureClrEvent(31601, m_pClrUnspecifiedRestrictedStateChangedEventDelegate,
					ref m_hoUnspecifiedStateHandlerProxies, this, eventArgs);
			}

			// OptionStatesChanged 
			if (m_fNeedToFireOptionStatesChangedEvent)
			{
				m_fNeedToFireOptionStatesChangedEvent = false;

				// This event is only for UI observers
				EventArgs eventArgs = EventArgs.Empty;
				RaiseObservedFeatureClrEvent(31599, m_pClrOptionStatesChangedEventDelegate,
					ref m_hoOptionStatesHandlerProxies, this, eventArgs);
			}

			if (m_fNeedToFireDefaultValueChangedEvent)
			{
				m_fNeedToFireDefaultValueChangedEvent = false;

				EventArgs eventArgs = EventArgs.Empty;
				RaiseObservedFeatureClrEvent(31593, m_pClrDefaultValueChangedEventDelegate,
					ref m_hoDefaultValueHandlerProxies, this, eventArgs);
			}

			if (m_fNeedToFireCurrentValueChangedEvent)
			{
				m_fNeedToFireCurrentValueChangedEvent = false;

				EventArgs eventArgs = EventArgs.Empty;
				RaiseObservedFeatureClrEvent(31592, m_pClrCurrentValueChangedEventDelegate,
					ref m_hoCurrentValueHandlerProxies, this, eventArgs);
			}
		}

		// To add a handler, it has to be added to the appropriate handler proxy list.
		// This function can first call the registration function if the list is null or
		// empty, because that means we have no other handlers from C# using us.

		private void AddHandlerProxyToSpecificHandlerProxyList(EventHandler hoHandlerToNotify, object senderToUseWhenEventRaised,
			ref List<KeyValuePair<EventHandler, object>> rhoHandlerProxiesList, RegistrationMethodDelegate ofnRegistrationMethod)
		{
			// Registration runs only when the list is null or empty, which is the first proxy
			// since the list was last emptied. It runs before the list is created and before the
			// duplicate check, so emptying a list and adding a proxy again registers again.
			if (null == rhoHandlerProxiesList || (0 == rhoHandlerProxiesList.Count))
			{
				ofnRegistrationMethod();
			}

			if (null == rhoHandlerProxiesList)
			{
				rhoHandlerProxiesList = new List<KeyValuePair<EventHandler, object>>();
			}

			KeyValuePair<EventHandler, object> stHandlerProxy =
				new KeyValuePair<EventHandler, object>(hoHandlerToNotify, senderToUseWhenEventRaised);

			// KeyValuePair equality compares both the handler and the sender, so the same handler
			// paired with a different sender is stored as a separate proxy, while an identical
			// pair is stored once.
			if (false == rhoHandlerProxiesList.Contains(stHandlerProxy))
			{
				rhoHandlerProxiesList.Add(stHandlerProxy);
			}

			GC.KeepAlive(this);
		}

		// To remove a handler, it must be removed from the appropriate handler proxy list.
		// Then, if the list exists, we call the unregistration function.

		private void RemoveHandlerProxyToSpecificHandlerProxyList(EventHandler hoHandlerToNotify,
			object senderToUseWhenEventRaised, ref List<KeyValuePair<EventHandler, object>> rhoHandlerProxiesList,
			UnregistrationMethodDelegate ofnUnregistrationMethod)
		{
			// With a null list, nothing is removed and no unregistration runs. Otherwise
			// unregistration runs with false whether or not the pair was found and whether or not
			// other proxies remain.
			if (null != rhoHandlerProxiesList)
			{
				KeyValuePair<EventHandler, object> stHandlerProxy =
					new KeyValuePair<EventHandler, object>(hoHandlerToNotify, senderToUseWhenEventRaised);

				if (rhoHandlerProxiesList.Contains(stHandlerProxy))
				{
					rhoHandlerProxiesList.Remove(stHandlerProxy);
				}

				ofnUnregistrationMethod(false);
			}

			GC.KeepAlive(this);
		}

		/// <summary>
		/// On .NET Framework this attribute lets corrupted-state exceptions reach this method's
		/// handlers. The try/finally makes base.Dispose(true) run even if ReleaseManagedResources
		/// throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposeAllResources)
		{
			if (fDisposeAllResources == true)
			{
				try
				{
					ReleaseManagedResources();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				// The false path skips ReleaseManagedResources and only passes false on to the
				// base class.
				base.Dispose(false);
			}
		}

	}
}
