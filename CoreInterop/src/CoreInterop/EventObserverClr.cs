/*
 * An observer of one data-model event that forwards native event notifications to managed
 * handlers. A constructor stores the DataModelManager pointer, the event and a priority, then
 * passes the caller's delegate to DoCommonConstruction. When ProcessEventNotificationClr gets a
 * native notification, it reads the event from it and raises NotificationReceivedEvent, whose
 * delegate combines every handler added through the event's accessors.
 */
using System;
using System.Reflection;
using ObbeNo;

namespace CoreInterop
{
    public partial class EventObserverClr : IDisposable
    {
        private unsafe DataModelManager* m_roDataModelManager;
        private InteropObserverClr m_oInteropObserverClr;
        private ObserverEnumsClr.EventEnum m_eEvent;
        private ObserverEnumsClr.ObserverPriorityEnum m_ePriority;
        private EventObserverClrDelegate m_pClrNotificationReceivedEventDelegate;

        public delegate void EventObserverClrDelegate(ObserverEnumsClr.EventEnum eEvent, ObserverEnumsClr.ObserverPriorityEnum ePriority);

        public unsafe EventObserverClr(DataModelManager* roDataModelManager, EventObserverClrDelegate hEventObserver, ObserverEnumsClr.EventEnum eEvent)
        {
            var uiNotificationPriority = default(UInt32);

            m_roDataModelManager = roDataModelManager;
            m_oInteropObserverClr = null;
            m_eEvent = eEvent;
            // Without a priority argument the observer uses OBSERVER_PRIORITY_EVENT_DEFAULT.
            m_ePriority = ObserverEnumsClr.ObserverPriorityEnum.OBSERVER_PRIORITY_EVENT_DEFAULT;

            DoCommonConstruction(hEventObserver);
        }
        public unsafe EventObserverClr(DataModelManager* roDataModelManager, EventObserverClrDelegate hEventObserver, ObserverEnumsClr.EventEnum eEvent, ObserverEnumsClr.ObserverPriorityEnum ePriority)
        {
            var uiNotificationPriority = default(UInt32);

            m_roDataModelManager = roDataModelManager;
            m_oInteropObserverClr = null;
            m_eEvent = eEvent;
            m_ePriority = ePriority;

            DoCommonConstruction(hEventObserver);
        }
        private unsafe void ProcessNotificationBundleClr(NotificationBundle* kroNotificationBundle, UInt32 uiPriority)
        {

        }
        private unsafe void ProcessEventWithFeatureNotificationClr(EventWithFeatureNotification* kroEventWithFeatureNotification, UInt32 uiPriority)
        {

        }
        private unsafe void ProcessEventNotificationClr(EventNotification* kroEventNotification, UInt32 uiPriority)
        {
            // The native event number and the UInt32 priority are cast straight to the managed
            // enums, so both enum sets have to keep the native numbering.
            RaiseNotificationReceivedEvent((ObserverEnumsClr.EventEnum)EventNotificationClr.GetEvent(kroEventNotification), (ObserverEnumsClr.ObserverPriorityEnum)uiPriority);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Private, so only code of this class subscribes; add and remove combine or strip handlers
        /// in one multicast delegate.
        /// </summary>
        private event EventObserverClrDelegate NotificationReceivedEvent
        {
            add
            {
                m_pClrNotificationReceivedEventDelegate = (EventObserverClrDelegate)Delegate.Combine(m_pClrNotificationReceivedEventDelegate, value);
                GC.KeepAlive(this);
            }
            remove
            {
                m_pClrNotificationReceivedEventDelegate = (EventObserverClrDelegate)Delegate.Remove(m_pClrNotificationReceivedEventDelegate, value);
                GC.KeepAlive(this);
            }
        }

        private void RaiseNotificationReceivedEvent(ObserverEnumsClr.EventEnum eEvent, ObserverEnumsClr.ObserverPriorityEnum ePriority)
        {
            // With no handlers the field is null and nothing is called; otherwise every handler
            // runs in the order it was added, on the calling thread.
            if (m_pClrNotificationReceivedEventDelegate != null && m_pClrNotificationReceivedEventDelegate.GetInvocationList().Length > 0)
            {
                m_pClrNotificationReceivedEventDelegate(eEvent, ePriority);
            }

            GC.KeepAlive(this);
        }

        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]Boolean disposing)
        {
            // Members are released only on explicit disposal, never on the finalizer path.
            if (disposing)
            {
                FinalizeMembers();
            }
        }


        public void Dispose()
        {
            // After the release, the runtime is told not to finalize this object.
            Dispose(true);
            GC.SuppressFinalize(this);

            GC.KeepAlive(this);
        }

    }

}
