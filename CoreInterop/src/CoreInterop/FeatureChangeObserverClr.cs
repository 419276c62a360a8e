/*
 * Holds an observer registration for one feature change. It records the native data-model manager,
 * the settings context, a private copy of the feature identifier, the change kind and a priority,
 * then hands the caller's delegate to DoCommonConstruction to finish setup. Notifications reach
 * subscribers through a private event whose raise method invokes the combined delegate with a list
 * of notifications and a priority. Dispose calls ReleaseObserver.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Proxies;
using System.Runtime.ExceptionServices;
using System.Collections;

using DataModelIds;

namespace CoreInterop
{
    // CLR VERSION of FeatureChangeObserver Class defined
    // FeatureChangeObserver
    //
    unsafe public partial class FeatureChangeObserverClr : IDisposable
    {
        /// <summary>
        /// Callback signature: receives the batch of notifications together with the priority they
        /// were delivered at.
        /// </summary>
        public delegate void FeatureObserverClrDelegate(
            IList<FeatureChangeNotificationClr> hNotificationList,
            ObbeNo.ObserverEnumsClr.ObserverPriorityEnum ePriority);

        /// <summary>
        /// Stored exactly as given; this class never frees it.
        /// </summary>
        private DataModelManager* m_roDataModelManager;
        /// <summary>
        /// Left null by the constructor.
        /// </summary>
        private InteropObserverClr m_oInteropObserverClr;
        private ObbeNo.FeatureServicesEnumsClr.SettingsEnum m_eSettings;
        private CoreInterop.FeatureIdentifierClr m_hoFeatureIdentifierClr;
        private ObbeNo.ObserverEnumsClr.FeatureChangeEnum m_eFeatureChange;
        private ObbeNo.ObserverEnumsClr.ObserverPriorityEnum m_ePriority;
        private FeatureObserverClrDelegate m_pClrNotificationReceivedFeatureChangeDelegate;

        public FeatureChangeObserverClr(DataModelManager* roDataModelManager,
             FeatureChangeObserverClr.FeatureObserverClrDelegate hFeatureChangeObserver,
             ObbeNo.FeatureServicesEnumsClr.SettingsEnum eSettings,
             CoreInterop.FeatureIdentifierClr hoFeatureIdentifierClr,
             ObbeNo.ObserverEnumsClr.FeatureChangeEnum eFeatureChange,
             ObbeNo.ObserverEnumsClr.ObserverPriorityEnum ePriority)
        {
            // Copy Parameters
            //
            m_roDataModelManager = roDataModelManager;

            // Member Initialization
            m_oInteropObserverClr = null;
            m_eSettings = eSettings;
            // Takes its own identifier copy, so the caller may dispose the one it passed.
            m_hoFeatureIdentifierClr = new FeatureIdentifierClr(hoFeatureIdentifierClr);
            m_eFeatureChange = eFeatureChange;
            m_ePriority = ePriority;

            // Finish method init.
            //
            this.DoCommonConstruction(hFeatureChangeObserver);
        }

        private void ProcessEventWithFeatureNotificationClr(
            EventWithFeatureNotification* kroEventWithFeatureNotification,
            uint uiPriority)
        {
            return;
        }

        private void ProcessEventNotificationClr(
            EventNotification* kroEventNotification,
            uint uiPriority)
        {
            return;
        }

        /// <summary>
        /// Delegate.Combine and Delegate.Remove each return a new delegate, so every add or remove
        /// replaces the field; removing the last handler leaves it null.
        /// </summary>
        private event FeatureObserverClrDelegate NotificationReceivedFeatureChanges
        {
            add
            {
                m_pClrNotificationReceivedFeatureChangeDelegate =
                     (FeatureObserverClrDelegate)
                     Delegate.Combine(m_pClrNotificationReceivedFeatureChangeDelegate, value);

                GC.KeepAlive(this);
            }
            remove
            {
                m_pClrNotificationReceivedFeatureChangeDelegate =
                     (FeatureObserverClrDelegate)
                     Delegate.Remove(m_pClrNotificationReceivedFeatureChangeDelegate, value);

                GC.KeepAlive(this);
            }
        }
        private void raise_NotificationReceivedFeatureChanges(
                IList<FeatureChangeNotificationClr> hNotificationList,
                ObbeNo.ObserverEnumsClr.ObserverPriorityEnum ePriority)
        {
            // With no subscribers the field is null and the call is skipped; otherwise every
            // combined handler runs in subscription order with the same list and priority.
            if (m_pClrNotificationReceivedFeatureChangeDelegate != null &&
                 m_pClrNotificationReceivedFeatureChangeDelegate.GetInvocationList().Length > 0)
            {
                m_pClrNotificationReceivedFeatureChangeDelegate(hNotificationList, ePriority);
            }

            GC.KeepAlive(this);
        }
        /// <summary>
        /// The observer is released only on explicit disposal; a call with false leaves it
        /// registered.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                this.ReleaseObserver();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);

            GC.KeepAlive(this);
        }
    }

} // namespace CoreInterop
