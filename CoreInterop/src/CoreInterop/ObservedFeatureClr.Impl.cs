/*
 * Keeps one data model observer registration per change category, keyed by the six category
 * constants, and turns delivered changes into dirty flags and pending-event flags. Construction
 * subscribes to the coordinator, syncs support and registers for current value changes. Register
 * does nothing for a category that is already registered. Unregister drops a registration only
 * when forced, or when no sync flag, delegate or non-empty proxy list still needs it, and each
 * Unregister method resets its want flag to whether the registration survived.
 * ReleaseManagedResources undoes the coordinator subscription and every registration before
 * disposing the feature reference.
 */
using System;
using System.Collections.Generic;
using CoreInterop.Engine;
using ObbeNo;
using Obrefen.Printers.Extensions.Common.Utility;
using static ObbeNo.FeatureServicesEnumsClr;
using static ObbeNo.ObserverEnumsClr;

namespace CoreInterop
{
	/// <summary>
	/// The half of ObservedFeatureClr that meets the data model. For each category it is asked to
	/// follow (current value, default value, supported values, state information, support,
	/// required/user-definable) the observed feature registers its observer with the data model at
	/// the invalidate-cache priority; a delivered change marks that category's cache dirty and its
	/// event pending, and the coordinator then has every observed feature raise its pending events.
	/// </summary>
	public abstract partial class ObservedFeatureClr
	{
		/// <summary>
		/// Holds at most one registration per category. Categories that share settings, such as
		/// current value and state information, still get separate registrations with different
		/// change kinds.
		/// </summary>
		private readonly Dictionary<int, ObserverRegistration> m_Registrations = new Dictionary<int, ObserverRegistration>();

		private const int CurrentValueCategory = 0;
		private const int DefaultValueCategory = 1;
		private const int SupportedValuesCategory = 2;
		private const int StateInformationCategory = 3;
		private const int SupportedFeatureCategory = 4;
		private const int DetailedCapabilitiesCategory = 5;

		protected unsafe ObservedFeatureClr(IFeatureServicesClr hoFeatureServices, ObservedFeatureNotificationCoordinatorClr hoObservedFeatureNotificationCoordinatorClr, FeatureRefClr hoFeatureRefClr)
			: base(null)
		{
			m_hoFeatureServices = hoFeatureServices;
			m_hoObservedFeatureNotificationCoordinatorClr = hoObservedFeatureNotificationCoordinatorClr;
			m_hoFeatureRefClr = hoFeatureRefClr;
			// From here on the coordinator's NotifyExternalObserversEvent reaches this object;
			// ReleaseManagedResources removes the handler again.
			m_hoObservedFeatureNotificationCoordinatorClr.NotifyExternalObserversEvent += NotifyExternalObservers;
			// Support is needed before anything else is read, and is kept in step from the start.
			SetObjectToKeepSupportedFeatureCapabilitySynchronizedWithDataModel(SyncWithDataModelEnum.E_SYNC_CACHE_WITH_DATAMODEL);
			GetSupportedFeatureCapabilityFromDataModelAndUpdateDirtyFlag();
			// Current value changes are followed from construction, before any handler is
			// attached, and the want flag is set to true.
			RegisterWithDataModelForChangesToCurrentValue();
		}

		/// <summary>
		/// Reads through m_hoFeatureRefClr, so it can only be used until ReleaseManagedResources
		/// nulls that reference.
		/// </summary>
		private DataModel Model => m_hoFeatureRefClr.Model;

		private void Register(int iCategory, SettingsEnum eSettings, FeatureChangeEnum eChange)
		{
			// A second request for a registered category adds nothing, so repeated registration
			// keeps exactly one observer per category.
			if (!m_Registrations.ContainsKey(iCategory))
			{
				unsafe
				{
					// Every category uses the invalidate-cache priority, and the coordinator's own
					// registration is ordered after it.
					m_Registrations[iCategory] = Model.RegisterObserver(InteropObserver.Of(propObserverToRegister), eSettings, m_hoFeatureRefClr.Path, eChange,
						(uint)ObserverPriorityEnum.OBSERVER_PRIORITY_OBSERVED_FEATURE_CLR_INVALIDATE_CACHE_PRIORITY);
				}
			}
			// Keeps this object from being collected before this point, while the native
			// registration is being made.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Drops a category's registration when nothing needs it any more: no sync, no event
		/// handler and no handler proxy (or when forced).
		/// </summary>
		private void Unregister(int iCategory, bool fForce, bool fKeepSynchronized, params object[] aoHandlers)
		{
			ObserverRegistration oRegistration;
			if (!m_Registrations.TryGetValue(iCategory, out oRegistration))
			{
				return;
			}
			// Need is worked out per handler: a proxy list counts only when it has entries, and
			// any other object counts when it is not null. Example: no sync, a null delegate and
			// an empty proxy list give false, so the registration is dropped; a single proxy keeps
			// it.
			bool fStillNeeded = fKeepSynchronized;
			foreach (object oHandler in aoHandlers)
			{
				List<KeyValuePair<EventHandler, object>> proxies = oHandler as List<KeyValuePair<EventHandler, object>>;
				fStillNeeded |= proxies != null ? proxies.Count > 0 : oHandler != null;
			}
			// fForce drops the registration even while it is still needed.
			if (fForce || !fStillNeeded)
			{
				Model.UnregisterObserver(oRegistration);
				m_Registrations.Remove(iCategory);
			}
		}

		private void RegisterWithDataModelForChangesToCurrentValue()
		{
			m_fWantToBeRegisteredForCurrentValueChanges = true;
			Register(CurrentValueCategory, SettingsEnum.SETTINGS_CURRENT, FeatureChangeEnum.FEAT_CHANGE_VALUE_CHANGED);
		}

		private void UnregisterWithDataModelForChangesToCurrentValue(bool fForceUnregistrationDueToUnsupportedFeature)
		{
			Unregister(CurrentValueCategory, fForceUnregistrationDueToUnsupportedFeature, m_fKeepCurrentValueSynchronizedWithDataModel,
				m_pClrCurrentValueChangedEventDelegate, m_hoCurrentValueHandlerProxies);
			// The want flag ends true only if the registration survived because something still
			// needs it.
			m_fWantToBeRegisteredForCurrentValueChanges = m_Registrations.ContainsKey(CurrentValueCategory);
		}

		private void RegisterWithDataModelForChangesToDefaultValue()
		{
			m_fWantToBeRegisteredForDefaultValueChanges = true;
			Register(DefaultValueCategory, SettingsEnum.SETTINGS_DEFAULT, FeatureChangeEnum.FEAT_CHANGE_VALUE_CHANGED);
		}

		private void UnregisterWithDataModelForChangesToDefaultValue(bool fForceUnregistrationDueToUnsupportedFeature)
		{
			Unregister(DefaultValueCategory, fForceUnregistrationDueToUnsupportedFeature, m_fKeepDefaultValueSynchronizedWithDataModel,
				m_pClrDefaultValueChangedEventDelegate, m_hoDefaultValueHandlerProxies);
			m_fWantToBeRegisteredForDefaultValueChanges = m_Registrations.ContainsKey(DefaultValueCategory);
		}

		private void RegisterWithDataModelForChangesToSupportedValues()
		{
			m_fWantToBeRegisteredForSupportedValuesChanges = true;
			Register(SupportedValuesCategory, SettingsEnum.SETTINGS_CAPABILITIES, FeatureChangeEnum.FEAT_CHANGE_VALUE_CHANGED);
		}

		private void UnregisterWithDataModelForChangesToSupportedValues(bool fForceUnregistrationDueToUnsupportedFeature)
		{
			Unregister(SupportedValuesCategory, fForceUnregistrationDueToUnsupportedFeature, m_fKeepSupportedValuesSynchronizedWithDataModel,
				m_pClrSupportedValuesChangedEventDelegate, m_hoSupportedValuesHandlerProxies);
			m_fWantToBeRegisteredForSupportedValuesChanges = m_Registrations.ContainsKey(SupportedValuesCategory);
		}

		private void RegisterWithDataModelForChangesToStateInformation()
		{
			m_fWantToBeRegisteredForStateInformationChanges = true;
			Register(StateInformationCategory, SettingsEnum.SETTINGS_CURRENT, FeatureChangeEnum.FEAT_CHANGE_STATE_CHANGED);
		}

		private void UnregisterWithDataModelForChangesToStateInformation(bool fForceUnregistrationDueToUnsupportedFeature)
		{
			// State information stays needed while any of its three delegates or three proxy lists
			// is in use.
			Unregister(StateInformationCategory, fForceUnregistrationDueToUnsupportedFeature, m_fKeepStateInformationSynchronizedWithDataModel,
				m_pClrFeatureRestrictedStateChangedEventDelegate, m_pClrUnspecifiedRestrictedStateChangedEventDelegate, m_pClrOptionStatesChangedEventDelegate,
				m_hoFeatureRestrictedStateHandlerProxies, m_hoUnspecifiedStateHandlerProxies, m_hoOptionStatesHandlerProxies);
			m_fWantToBeRegisteredForStateInformationChanges = m_Registrations.ContainsKey(StateInformationCategory);
		}

		private void RegisterWithDataModelForChangesToSupportedFeatureCapability()
		{
			m_fWantToBeRegisteredForSupportedFeatureCapabilityChanges = true;
			Register(SupportedFeatureCategory, SettingsEnum.SETTINGS_CAPABILITIES, FeatureChangeEnum.FEAT_CHANGE_SUPPORTED_CHANGED);
		}

		private void UnregisterWithDataModelForChangesToSupportedFeatureCapability(bool fForceUnregistrationDueToUnsupportedFeature)
		{
			Unregister(SupportedFeatureCategory, fForceUnregistrationDueToUnsupportedFeature, m_fKeepSupportedFeatureCapabilitySynchronizedWithDataModel,
				m_pClrIsSupportedFeatureChangedEventDelegate, m_hoSupportedFeatureHandlerProxies);
			m_fWantToBeRegisteredForSupportedFeatureCapabilityChanges = m_Registrations.ContainsKey(SupportedFeatureCategory);
		}

		private void RegisterWithDataModelForChangesToDetailedCapabilitiesAndPolicies()
		{
			m_fWantToBeRegisteredForDetailedCapabilitiesAndPoliciesChanges = true;
			// Detailed capabilities take any capabilities change, so the bundle handler sorts
			// required and user-definable changes from the rest.
			Register(DetailedCapabilitiesCategory, SettingsEnum.SETTINGS_CAPABILITIES, FeatureChangeEnum.FEAT_CHANGE_ANY);
		}

		private void UnregisterWithDataModelForChangesToDetailedCapabilitiesAndPolicies(bool fForceUnregistrationDueToUnsupportedFeature)
		{
			Unregister(DetailedCapabilitiesCategory, fForceUnregistrationDueToUnsupportedFeature, m_fKeepDetailedCapabilitiesAndPoliciesSynchronizedWithDataModel,
				m_pClrIsRequiredFeatureChangedEventDelegate, m_pClrIsUserDefinableFeatureChangedEventDelegate,
				m_hoRequiredCapabilityHandlerProxies, m_hoUserDefinableCapabilityHandlerProxies);
			m_fWantToBeRegisteredForDetailedCapabilitiesAndPoliciesChanges = m_Registrations.ContainsKey(DetailedCapabilitiesCategory);
		}

		/// <summary>
		/// Marks the caches the delivered changes make stale and the events they call for; the
		/// events are raised when the coordinator calls NotifyExternalObservers.
		/// </summary>
		public override unsafe void ProcessNotificationBundleClr(NotificationBundle* kroNotificationBundle, uint uiPriority)
		{
			// Flags are only set here, never cleared, and they build up over every change in the
			// bundle; a bundle with a value change and a state change sets both groups.
			foreach (FeatureChangeData oChange in NotificationBundle.Of(kroNotificationBundle).Changes)
			{
				if (oChange.Settings == SettingsEnum.SETTINGS_CAPABILITIES)
				{
					switch (oChange.Change)
					{
						// A support change also marks the current and default values dirty, so
						// both are read again after support is updated.
						case FeatureChangeEnum.FEAT_CHANGE_SUPPORTED_CHANGED:
							m_fIsSupportedFeatureCapabilityValuesDirty = true;
							m_fIsCurrentValueDirty = true;
							m_fIsDefaultValueDirty = true;
							m_fNeedToFireSupportedFeatureChangedEvent = true;
							break;
						case FeatureChangeEnum.FEAT_CHANGE_REQUIRED_CHANGED:
							m_fAreDetailedCapabilitiesAndPoliciesValuesDirty = true;
							m_fNeedToFireRequiredFeatureChangedEvent = true;
							break;
						case FeatureChangeEnum.FEAT_CHANGE_USER_DEFINABLE_CHANGED:
							m_fAreDetailedCapabilitiesAndPoliciesValuesDirty = true;
							m_fNeedToFireUserDefinableFeatureChangedEvent = true;
							break;
						// Any other capabilities change, including the value change the
						// supported-values category registers for, marks supported values and
						// state information dirty together.
						default:
							m_fAreSupportedValuesDirty = true;
							m_fAreStateInformationValuesDirty = true;
							m_fNeedToFireSupportedValuesChangedEvent = true;
							break;
					}
				}
				else if (oChange.Change == FeatureChangeEnum.FEAT_CHANGE_VALUE_CHANGED)
				{
					if (oChange.Settings == SettingsEnum.SETTINGS_CURRENT)
					{
						m_fIsCurrentValueDirty = true;
						m_fNeedToFireCurrentValueChangedEvent = true;
					}
					else
					{
						// A value change on any settings other than current, such as
						// SETTINGS_DEFAULT, is taken as a default value change.
						m_fIsDefaultValueDirty = true;
						m_fNeedToFireDefaultValueChangedEvent = true;
					}
				}
				else
				{
					// Every remaining change on non-capability settings is a state change. Those
					// that are neither options nor unspecified state changes count as feature
					// restricted state changes.
					m_fAreStateInformationValuesDirty = true;
					if (oChange.Change == FeatureChangeEnum.FEAT_CHANGE_OPTIONS_STATE_CHANGED)
					{
						m_fNeedToFireOptionStatesChangedEvent = true;
					}
					else if (oChange.Change == FeatureChangeEnum.FEAT_CHANGE_UNSPECIFIED_STATE_CHANGED)
					{
						m_fNeedToFireUnspecifiedRestrictedStateChangedEvent = true;
					}
					else
					{
						m_fNeedToFireFeatureRestrictedStateChangedEvent = true;
					}
				}
			}
			// Called once per bundle, even if the bundle held no changes, so the coordinator knows
			// to have observed features raise their pending events.
			m_hoObservedFeatureNotificationCoordinatorClr.NotificationPending();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Raises an event to the delegate and then to each handler proxy with the proxy's own
		/// sender, inside the execution context iExecutionContext names.
		/// </summary>
		private void RaiseObservedFeatureClrEvent(int iExecutionContext, EventHandler hoDelegate, ref List<KeyValuePair<EventHandler, object>> rhoHandlerProxies, object sender, EventArgs e)
		{
			// The pushed context is popped in finally, so a throwing handler still leaves the
			// context stack as it found it.
			ExecutionContextLifetime.Push(iExecutionContext, GetFeatureIdentifierClr().DisplayString);
			try
			{
				if (hoDelegate != null)
				{
					hoDelegate(sender, e);
				}
				if (rhoHandlerProxies != null)
				{
					// Iterates a copy, so a handler that adds or removes proxies while the event
					// runs does not break the loop. Each proxy gets its own stored object as
					// sender, not the sender passed in.
					foreach (KeyValuePair<EventHandler, object> oProxy in rhoHandlerProxies.ToArray())
					{
						oProxy.Key(oProxy.Value, e);
					}
				}
			}
			finally
			{
				ExecutionContextLifetime.Pop(iExecutionContext);
			}
			GC.KeepAlive(this);
		}

		private void ReleaseManagedResources()
		{
			if (m_hoObservedFeatureNotificationCoordinatorClr != null)
			{
				// Unsubscribed first, so no further NotifyExternalObservers calls arrive while
				// registrations are torn down.
				m_hoObservedFeatureNotificationCoordinatorClr.NotifyExternalObserversEvent -= NotifyExternalObservers;
			}
			foreach (ObserverRegistration oRegistration in m_Registrations.Values)
			{
				// Registrations are removed while Model still works, since Model reads through the
				// feature reference disposed below. The cleared map then makes later Unregister
				// calls return at once.
				Model.UnregisterObserver(oRegistration);
			}
			m_Registrations.Clear();
			if (m_hoFeatureRefClr != null)
			{
				m_hoFeatureRefClr.Dispose();
				m_hoFeatureRefClr = null;
			}
		}
	}
}
