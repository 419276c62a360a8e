/*
 * Wraps native observers around managed delegates and registers them with the data model.
 * InteropObserverClr builds the native observer from three delegates. FeatureChangeObserverClr and
 * EventObserverClr each make one at construction and register it for features or for an event; on
 * release they unregister all its registrations before disposing it. The coordinator registers
 * once for every setting, feature and change at the update-cache priority, and it only records
 * that notifications are pending.
 */
using System;
using System.Collections.Generic;
using CoreInterop.Engine;
using ObbeNo;
using static ObbeNo.FeatureServicesEnumsClr;
using static ObbeNo.ObserverEnumsClr;

namespace CoreInterop
{
    /// <summary>
    /// The native observer behind an InteropObserverClr: the data model calls it, it calls the
    /// three delegates.
    /// </summary>
    public partial class InteropObserverClr
    {
        /// <summary>
        /// The delegates are held in fields as well as handed to the native implementation, so they
        /// stay referenced as long as this object; a null debug string becomes empty.
        /// </summary>
        public unsafe InteropObserverClr(CPString* krsDebugDisplayDetails, ProcessNotificationBundleClrDelegate oProcessNotificationBundleClrDelegate,
                                         ProcessEventWithFeatureNotificationClrDelegate oProcessEventWithFeatureNotificationClrDelegate,
                                         ProcessEventNotificationClrDelegate oProcessEventNotificationClrDelegate)
        {
            m_oProcessNotificationBundleClrDelegate = oProcessNotificationBundleClrDelegate;
            m_oProcessEventWithFeatureNotificationClrDelegate = oProcessEventWithFeatureNotificationClrDelegate;
            m_oProcessEventNotificationClrDelegate = oProcessEventNotificationClrDelegate;
            m_poInteropObserver = NativeHandle.Create<InteropObserver>(new InteropObserver.Impl(
                krsDebugDisplayDetails == null ? "" : krsDebugDisplayDetails->Value,
                oProcessNotificationBundleClrDelegate, oProcessEventWithFeatureNotificationClrDelegate, oProcessEventNotificationClrDelegate));
        }

        private unsafe void ReleaseInteropObserver()
        {
            // Reading into a local and nulling the field afterwards makes a second call do
            // nothing, so the handle is freed once.
            InteropObserver* poInteropObserver = m_poInteropObserver;
            if (poInteropObserver != null)
            {
                NativeHandle.Free(poInteropObserver);
            }
            m_poInteropObserver = null;
        }
    }

    /// <summary>
    /// Reads the event out of a native event notification.
    /// </summary>
    internal static class EventNotificationClr
    {
        public static unsafe int GetEvent(EventNotification* kroEventNotification) => kroEventNotification->m_eEvent;
    }

    public partial class FeatureChangeNotificationClr
    {
        /// <summary>
        /// The cast keeps the numeric value, so the name comes from whichever SettingsEnum member
        /// has the same number as eSettings; the two enums must stay numbered alike. The next
        /// method does the same for change kinds.
        /// </summary>
        public static unsafe CXString* ConvertSettingsEnum(DataModelIds.SettingsEnum eSettings)
        {
            return CXString.Temporary(EnumNames<SettingsEnum>.Of((SettingsEnum)eSettings));
        }

        public static unsafe CXString* ConvertFeatureChangeEnum(DataModelIds.FeatureChangeEnum eFeatureChange)
        {
            return CXString.Temporary(EnumNames<FeatureChangeEnum>.Of((FeatureChangeEnum)eFeatureChange));
        }
    }

    /// <summary>
    /// Registration of a feature change observer: its interop observer is registered with the
    /// data model for the settings, feature, change kind and priority given at construction, and
    /// each bundle the data model delivers reaches the handler as a list of notifications.
    /// </summary>
    public unsafe partial class FeatureChangeObserverClr
    {
        private void DoCommonConstruction(FeatureObserverClrDelegate hFeatureChangeObserver)
        {
            // The handler is attached before registering, so a bundle delivered as soon as the
            // registration exists already reaches it.
            NotificationReceivedFeatureChanges += hFeatureChangeObserver;
            m_oInteropObserverClr = new InteropObserverClr(null, ProcessNotificationBundleClr, ProcessEventWithFeatureNotificationClr, ProcessEventNotificationClr);
            // Settings, feature path, change kind and priority are the ones fixed at construction.
            DataModelManager.ModelOf(m_roDataModelManager).RegisterObserver(InteropObserver.Of(m_oInteropObserverClr.propObserverToRegister), m_eSettings,
                m_hoFeatureIdentifierClr.Path, m_eFeatureChange, (uint)m_ePriority);
        }

        private void ProcessNotificationBundleClr(NotificationBundle* kroNotificationBundle, uint uiPriority)
        {
            // Builds one FeatureChangeNotificationClr per change, in bundle order. It then raises
            // once with the whole list and the priority cast back to ObserverPriorityEnum.
            List<FeatureChangeNotificationClr> notifications = new List<FeatureChangeNotificationClr>();
            foreach (FeatureChangeData oChange in NotificationBundle.Of(kroNotificationBundle).Changes)
            {
                notifications.Add(new FeatureChangeNotificationClr(oChange.Settings, new FeatureIdentifierClr(oChange.Path), oChange.Change));
            }
            raise_NotificationReceivedFeatureChanges(notifications, (ObserverPriorityEnum)uiPriority);
        }

        private void ReleaseObserver()
        {
            if (m_oInteropObserverClr != null)
            {
                DataModel oModel = DataModelManager.ModelOf(m_roDataModelManager);
                // If the model is gone there is nothing to unregister from, but the interop
                // observer is still disposed.
                if (oModel != null)
                {
                    oModel.UnregisterAll(InteropObserver.Of(m_oInteropObserverClr.propObserverToRegister));
                }
                m_oInteropObserverClr.Dispose();
                m_oInteropObserverClr = null;
            }
            if (m_hoFeatureIdentifierClr != null)
            {
                m_hoFeatureIdentifierClr.Dispose();
                m_hoFeatureIdentifierClr = null;
            }
            m_pClrNotificationReceivedFeatureChangeDelegate = null;
        }
    }

    public partial class EventObserverClr
    {
        private unsafe void DoCommonConstruction(EventObserverClrDelegate hEventObserver)
        {
            NotificationReceivedEvent += hEventObserver;
            m_oInteropObserverClr = new InteropObserverClr(null, ProcessNotificationBundleClr, ProcessEventWithFeatureNotificationClr, ProcessEventNotificationClr);
            // An event observer listens for the single event m_eEvent rather than for feature
            // changes.
            DataModelManager.ModelOf(m_roDataModelManager).RegisterEventObserver(InteropObserver.Of(m_oInteropObserverClr.propObserverToRegister), m_eEvent, (uint)m_ePriority);
        }

        /// <summary>
        /// Same teardown as ReleaseObserver, except there is no feature identifier to dispose.
        /// </summary>
        private unsafe void FinalizeMembers()
        {
            if (m_oInteropObserverClr != null)
            {
                DataModel oModel = DataModelManager.ModelOf(m_roDataModelManager);
                if (oModel != null)
                {
                    oModel.UnregisterAll(InteropObserver.Of(m_oInteropObserverClr.propObserverToRegister));
                }
                m_oInteropObserverClr.Dispose();
                m_oInteropObserverClr = null;
            }
            m_pClrNotificationReceivedEventDelegate = null;
        }
    }

    /// <summary>
    /// The coordinator registers with the data model, for every change, at a priority after the
    /// one the observed features invalidate their caches at; so when it is told, every observed
    /// feature has marked what changed, and it lets them all raise their events.
    /// </summary>
    public partial class ObservedFeatureNotificationCoordinatorClr
    {
        public unsafe ObservedFeatureNotificationCoordinatorClr(DataModelManager* roDataModelManager)
            : base(null)
        {
            // The manager pointer is stored as a FeatureChangeObserverManager pointer, and Model
            // reads the data model back through it.
            m_roFeatureChangeObserverManager = (FeatureChangeObserverManager*)roDataModelManager;
            // SETTINGS_ANY, a null path and FEAT_CHANGE_ANY cover every change. The update-cache
            // priority puts this registration after the observed features' invalidate-cache
            // registrations.
            DataModelManager.ModelOf(roDataModelManager).RegisterObserver(InteropObserver.Of(propObserverToRegister), SettingsEnum.SETTINGS_ANY, null,
                FeatureChangeEnum.FEAT_CHANGE_ANY, (uint)ObserverPriorityEnum.OBSERVER_PRIORITY_OBSERVED_FEATURE_CLR_UPDATE_CACHE_PRIORITY);
        }

        internal unsafe DataModel Model => NativeHandle.Get<DataModel>(m_roFeatureChangeObserverManager);

        /// <summary>
        /// Marks that an observed feature has events to raise.
        /// </summary>
        internal void NotificationPending()
        {
            // Only sets the flag; each observed feature calls this once per bundle it processes.
            m_fObservedFeatureClrNotifierNotificationPending = true;
        }
    }
}
