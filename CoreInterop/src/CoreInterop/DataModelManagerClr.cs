/*
 * Wraps a native DataModelManager pointer as the managed feature, annotation, special-pages and
 * saved-settings services. Observers are registered by building FeatureChangeObserverClr or
 * EventObserverClr objects bound to that pointer. Stock library services are created on first
 * request and then reused. Special-pages changes go out through a private multicast event: a
 * native notification-bundle callback raises it, and handlers join or leave it through the event
 * accessors. Most calls that hand the pointer to native code end with GC.KeepAlive(this), so the
 * wrapper stays reachable until the native work returns.
 */
using System;
using System.Collections.Generic;
using ObbeNo;
using static ObbeNo.FeatureServicesEnumsClr;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.ObserverEnumsClr;
using System.Runtime.InteropServices;
using VoyagerDesktopUtilities.PrintTicketUtilities;
using CoreInterop.Engine;

namespace CoreInterop
{
	public partial class DataModelManagerClr : IFeatureServicesClr, IAnnotationServicesClr, ISpecialPagesServicesClr, ISavedSettingsServicesClr, IDisposable
	{
		/// <summary>
		/// Native manager passed to every observer, to the stock library services and to the
		/// print-ticket import.
		/// </summary>
		private unsafe DataModelManager* m_roDataModelManager;
		/// <summary>
		/// Created on the first GetStockLibraryServices call and returned on every later one.
		/// </summary>
		private StockLibraryServicesClr m_hoStockLibraryServices;
		private ObservedFeatureNotificationCoordinatorClr m_hoObservedFeatureNotificationCoordinatorClr;
		private unsafe PrintTicketValueDictionary* m_poPrintTicketValueDictionary;
		/// <summary>
		/// Backing field of AnySpecialPagesChangedEvent; it is null whenever no handler is
		/// attached.
		/// </summary>
		private ISpecialPagesServicesClr.SpecialPagesFeaturesChangedDelegate m_oAnySpecialPagesInteropObserverClr;
		private ObserverPriorityEnum m_eSpecialPagesObserverPriority;
		/// <summary>
		/// Unregistering a special-pages handler does nothing while this is false.
		/// </summary>
		private bool m_fSpecialPagesNotificationsRegisteredWithDataModel;
		private InteropObserverClr m_oAllSpecialPagesInteropObserverClr;

		//---------------------------------------------------------------
		//	Constructor/destructor for this factory class
		//---------------------------------------------------------------
        unsafe public DataModelManagerClr(DataModelManager* roDataModelManager)
		{
			// Only the pointer comes from the caller; the other members start null or false and
			// are filled later, the stock library services lazily.
			m_roDataModelManager = roDataModelManager;
			m_hoStockLibraryServices = null;
			m_hoObservedFeatureNotificationCoordinatorClr = null;
			m_poPrintTicketValueDictionary = null;
			m_eSpecialPagesObserverPriority = ObserverPriorityEnum.OBSERVER_PRIORITY_FEATURE_READ_ONLY;
			m_fSpecialPagesNotificationsRegisteredWithDataModel = false;
			m_oAllSpecialPagesInteropObserverClr = null;
		}

		/// <summary>
		///  Dispose pattern for class w/ Finalize and Dispose methods
		/// Dispose can be called by client or our class and must be used 
		/// w/ a using clause to manage struct-based class
		/// Finalize is called by Garbage Collector before cleaning up memory
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Managed cleanup runs only on the explicit Dispose path; a false argument does
			// nothing here.
			if (disposing)
			{
				DisposeManagedFunction();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Dispose(true) has already done the cleanup, so finalization is suppressed; the
			// KeepAlive below holds this object reachable until that point.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		//---------------------------------------------------------------------------

		public virtual unsafe FeatureRefClr.FeatureRefTypeClr GetFeatureRefTypeForFeature(FeatureIdentifierClr hoFeatureIdentifierClr)
		{
			FeatureRefClr.FeatureRefTypeClr eFeatureRefType = FeatureRefClr.GetFeatureRefTypeForFeature(m_roDataModelManager, hoFeatureIdentifierClr);
			// Keeps this wrapper reachable until the static call that reads m_roDataModelManager
			// returns.
			GC.KeepAlive(this);
			return eFeatureRefType;
		}

		//---------------------------------------------------------------------------

		public virtual FeatureRefClr GetAppropriateFeatureRefClrFromDefaultSettings(FeatureIdentifierClr hoOriginalFeatureIdentifierClr)
		{
			// GetAppropriateFeatureForDefaults swaps the identifier first, so the lookup may use a
			// different feature than the one passed in.
			return GetFeatureRefClrFromDefaultSettings(GetAppropriateFeatureForDefaults(hoOriginalFeatureIdentifierClr));
		}

		public virtual FeatureRefClr GetAppropriateFeatureRefClrFromSupplementalDefaultSettings(FeatureIdentifierClr hoOriginalFeatureIdentifierClr)
		{
			// Uses the same substitution as above, but reads from the supplemental default
			// settings.
			return GetFeatureRefClrFromSupplementalDefaultSettings(GetAppropriateFeatureForDefaults(hoOriginalFeatureIdentifierClr));
		}

		public virtual void AddOptionFeatureAsSupported(FeatureIdentifierClr hoFeatureIdentifierClr, List<ValueEnum> hoListOfSupportedValues)
		{
			// Convenience overload that forwards with false as the third argument;
			// AddFeatureAsSupported below does the same.
			AddOptionFeatureAsSupported(hoFeatureIdentifierClr, hoListOfSupportedValues, false);
		}

		public virtual void AddFeatureAsSupported(FeatureIdentifierClr hoFeatureIdentifierClr)
		{
			AddFeatureAsSupported(hoFeatureIdentifierClr, false);
		}

		public virtual unsafe void ImportPrintTicketIntoCurrentSettingsAfterDataModelInit(IAbstractPrintTicket hPrintTicket, PrintTicketDataSourceClr hoPrintTicketDataSource)
		{
			// The using block disposes the print-ticket access wrapper right after the native
			// import has finished with its interface.
			using (InteropPrintTicketAccessClr InteropPrintTicketAccessClr = new InteropPrintTicketAccessClr(hPrintTicket))
			{
				JavaInterop.JavaInterop__ImportPrintTicketIntoCurrentSettingsAfterDataModelInit(m_roDataModelManager, InteropPrintTicketAccessClr.GetIPrintTicketAccess(), hoPrintTicketDataSource.GetNativeDataSource());
			}

			GC.KeepAlive(this);
		}

		//---------------------------------------------------------------

		public virtual unsafe FeatureChangeObserverClr RegisterObserver(FeatureChangeObserverClr.FeatureObserverClrDelegate hFeatureObserver, SettingsEnum eSettings, FeatureIdentifierClr hoFeatureIdentifierClr, FeatureChangeEnum eFeatureChange, ObserverPriorityEnum ePriority)
		{
			// A priority ordered before OBSERVER_PRIORITY_SYSTEM_START gets no observer and a null
			// return, so callers of this overload must check for null.
			if (ObserverPriorityEnum.OBSERVER_PRIORITY_SYSTEM_START <= ePriority)
			{
				return new FeatureChangeObserverClr(m_roDataModelManager, hFeatureObserver, eSettings, hoFeatureIdentifierClr, eFeatureChange, ePriority);
			}

			return null;
		}

		public virtual unsafe FeatureChangeObserverClr RegisterObserver(FeatureChangeObserverClr.FeatureObserverClrDelegate hFeatureObserver, SettingsEnum eSettings, FeatureIdentifierClr hoFeatureIdentifierClr, FeatureChangeEnum eFeatureChange)
		{
			// Without a priority argument the observer gets OBSERVER_PRIORITY_FEATURE_DEFAULT and
			// is always created.
			return new FeatureChangeObserverClr(m_roDataModelManager, hFeatureObserver, eSettings, hoFeatureIdentifierClr, eFeatureChange, ObserverPriorityEnum.OBSERVER_PRIORITY_FEATURE_DEFAULT);
		}

		public virtual unsafe FeatureChangeObserverClr RegisterObserver(FeatureChangeObserverClr.FeatureObserverClrDelegate hFeatureObserver, SettingsEnum eSettings, FeatureIdentifierClr hoFeatureIdentifierClr, ObserverPriorityEnum ePriority)
		{
			// Same priority gate as the five-argument overload; the change filter is
			// FEAT_CHANGE_ANY_BUT_PARENT_SPECIFIED_OR_CREATED.
			if (ObserverPriorityEnum.OBSERVER_PRIORITY_SYSTEM_START <= ePriority)
			{
				return new FeatureChangeObserverClr(m_roDataModelManager, hFeatureObserver, eSettings, hoFeatureIdentifierClr,
													FeatureChangeEnum.FEAT_CHANGE_ANY_BUT_PARENT_SPECIFIED_OR_CREATED, ePriority);
			}

			return null;
		}

		public virtual unsafe FeatureChangeObserverClr RegisterObserver(FeatureChangeObserverClr.FeatureObserverClrDelegate hFeatureObserver, SettingsEnum eSettings, FeatureIdentifierClr hoFeatureIdentifierClr)
		{
			return new FeatureChangeObserverClr(m_roDataModelManager, hFeatureObserver, eSettings, hoFeatureIdentifierClr,
												FeatureChangeEnum.FEAT_CHANGE_ANY_BUT_PARENT_SPECIFIED_OR_CREATED,
												ObserverPriorityEnum.OBSERVER_PRIORITY_FEATURE_DEFAULT);
		}

		public virtual unsafe EventObserverClr RegisterObserver(EventObserverClr.EventObserverClrDelegate hEventObserver, EventEnum eEvent)
		{
			// Event observers are created without any priority gate.
			return new EventObserverClr(m_roDataModelManager, hEventObserver, eEvent);
		}

		public virtual unsafe EventObserverClr RegisterObserver(EventObserverClr.EventObserverClrDelegate hEventObserver, EventEnum eEvent, ObserverPriorityEnum ePriority)
		{
			return new EventObserverClr(m_roDataModelManager, hEventObserver, eEvent, ePriority);
		}

		public virtual unsafe FeatureChangeObserverClr RegisterObserverAtHighPriority(FeatureChangeObserverClr.FeatureObserverClrDelegate hFeatureObserver, SettingsEnum eSettings, FeatureIdentifierClr hoFeatureIdentifierClr, FeatureChangeEnum eFeatureChange, ObserverPriorityEnum ePriority)
		{
			// Unlike RegisterObserver, this makes no priority check, so any priority produces an
			// observer.
			return new FeatureChangeObserverClr(m_roDataModelManager, hFeatureObserver, eSettings, hoFeatureIdentifierClr, eFeatureChange, ePriority);
		}

		public virtual unsafe FeatureChangeObserverClr RegisterObserverAtHighPriority(FeatureChangeObserverClr.FeatureObserverClrDelegate hFeatureObserver, SettingsEnum eSettings, FeatureIdentifierClr hoFeatureIdentifierClr, ObserverPriorityEnum ePriority)
		{
			return new FeatureChangeObserverClr(m_roDataModelManager, hFeatureObserver, eSettings, hoFeatureIdentifierClr,
												FeatureChangeEnum.FEAT_CHANGE_ANY_BUT_PARENT_SPECIFIED_OR_CREATED, ePriority);
		}

		//---------------------------------------------------------------

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsSavedSettingsInStore(FeatureIdentifierClr fwcSavedSettings)
		{
			// A saved setting is in the store when its index names a stored preset.
			SavedSettingsStore oStore = SavedSettings;
			// IndexOf is called on the type with the identifier's path, while the bound check uses
			// this store's preset list. For example, with three presets an index of 2 gives true
			// and -1 or 3 give false; a null store always gives false.
			int iIndex = SavedSettingsStore.IndexOf(fwcSavedSettings.Path);
			return oStore != null && iIndex >= 0 && iIndex < oStore.Presets.Count;
		}

		//---------------------------------------------------------------

		public virtual void UnregisterForAnySpecialPagesFeatureChanges(ISpecialPagesServicesClr.SpecialPagesFeaturesChangedDelegate hoHandlerToNotify, ObserverPriorityEnum eObserverPriority)
		{
			// Removal happens only for priorities at or after OBSERVER_PRIORITY_SYSTEM_START and
			// only once the registered flag is set; otherwise the call silently does nothing.
			if (ObserverPriorityEnum.OBSERVER_PRIORITY_SYSTEM_START <= eObserverPriority)
			{
				if (m_fSpecialPagesNotificationsRegisteredWithDataModel)
				{
					// Goes through the remove accessor; removing a handler that was never added
					// leaves the list unchanged.
					this.AnySpecialPagesChangedEvent -= hoHandlerToNotify;
				}
			}
		}

		//---------------------------------------------------------------

		public unsafe IStockLibraryServicesClr GetStockLibraryServices()
		{
			// The first call creates the service from the native pointer; later calls return that
			// same instance.
			if (m_hoStockLibraryServices == null)
			{
				DataModelManager* roDataModelManager = m_roDataModelManager;
				m_hoStockLibraryServices = new StockLibraryServicesClr(roDataModelManager);
			}

			return m_hoStockLibraryServices;
		}

		//---------------------------------------------------------------

		public unsafe DataModelManager* GetDataModelManager()
		{
			// Returns the same pointer that was given to the constructor.
			return m_roDataModelManager;
		}

		//---------------------------------------------------------------
		//---------------------------------------------------------------
		//		Private access functions
		//---------------------------------------------------------------

		unsafe private void AnySpecialPagesProcessNotificationBundleClr(NotificationBundle* kroNotificationBundle, UInt32 uiPriority)
		{
			// Bundle contents and priority are ignored; every bundle simply raises the
			// special-pages event.
			raise_AnySpecialPagesChangedEvent();
		}

		/// <summary>
		/// Discards the notification and its priority; the next handler does the same.
		/// </summary>
		unsafe private void DoNothingProcessEventWithFeatureNotificationClr(EventWithFeatureNotification* kroEventWithFeatureNotification, UInt32 uiPriority)
		{
			// Do Nothing
		}

		unsafe private void DoNothingProcessEventNotificationClr(EventNotification* kroEventNotification, UInt32 uiPriority)
		{
			// Do Nothing
		}


		/// <summary>
		/// Points an identifier at one special page: the step of the group (special pages or
		/// inserts) gets the item's index; an identifier without that step is put inside the item.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool AssignSpecificIndexToSpecialPagesFeatureIdentifierClr(ref FeatureIdentifierClr rhoFeatureIdentifier, FeatureEnum eGroupFeature, uint uiIndex)
		{
			// Walks the path from its first step; only the first step whose feature equals
			// eGroupFeature is re-indexed.
			CoreInterop.Engine.SettingPath oPath = rhoFeatureIdentifier.Path;
			for (int i = 0; i < oPath.Count; i++)
			{
				if (oPath[i].Feature == eGroupFeature)
				{
					// Example: path [G, X] with group feature G and index 2 becomes [G at index 2,
					// X].
					rhoFeatureIdentifier = new FeatureIdentifierClr(oPath.WithIndexAt(i, (int)uiIndex));
					return true;
				}
			}
			// No step matched, so a new path puts the group feature at index uiIndex in front of
			// the whole old path: [X] with group G and index 1 becomes [G at index 1, X]. Both
			// branches return true.
			rhoFeatureIdentifier = new FeatureIdentifierClr(CoreInterop.Engine.SettingPath.Of(eGroupFeature).WithLeafIndex((int)uiIndex).Append(oPath));
			return true;
		}

		//---------------------------------------------------------------
		//---------------------------------------------------------------
		//		Event Management
		//---------------------------------------------------------------
		//---------------------------------------------------------------

		private event ISpecialPagesServicesClr.SpecialPagesFeaturesChangedDelegate AnySpecialPagesChangedEvent
		{
			add
			{
				// Combine with a null field yields just the new handler; duplicates are kept, so a
				// handler added twice runs twice.
				m_oAnySpecialPagesInteropObserverClr = (ISpecialPagesServicesClr.SpecialPagesFeaturesChangedDelegate)Delegate.Combine(m_oAnySpecialPagesInteropObserverClr, value);
				GC.KeepAlive(this);
			}
			remove
			{
				// Remove drops the last matching occurrence and returns null once the final
				// handler is gone, which puts the field back to null.
				m_oAnySpecialPagesInteropObserverClr = (ISpecialPagesServicesClr.SpecialPagesFeaturesChangedDelegate)Delegate.Remove(m_oAnySpecialPagesInteropObserverClr, value);
				GC.KeepAlive(this);
			}
		}
		//---------------------------

		private void raise_AnySpecialPagesChangedEvent()
		{
			// Handlers run synchronously in the order they were added; if one throws, the later
			// ones are skipped and the exception reaches the notification callback.
			if (m_oAnySpecialPagesInteropObserverClr != null && m_oAnySpecialPagesInteropObserverClr.GetInvocationList().Length > 0)
			{
				m_oAnySpecialPagesInteropObserverClr();
			}

			GC.KeepAlive(this);
		}
	}
}
