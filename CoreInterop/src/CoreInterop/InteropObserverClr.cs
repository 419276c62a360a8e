/*
 * Holds a native InteropObserver pointer together with three managed callbacks, for notification
 * bundles, events with features and plain events. It exposes the pointer as an IObserver* for
 * registration. Disposing with managed cleanup calls ReleaseInteropObserver, while Dispose(false)
 * does nothing.
 */
using System;

namespace CoreInterop
{
    public partial class InteropObserverClr : IDisposable
    {
        private unsafe InteropObserver* m_poInteropObserver;
        /// <summary>
        /// Keeping the delegates in fields keeps each one reachable for as long as this object is.
        /// </summary>
        private ProcessNotificationBundleClrDelegate m_oProcessNotificationBundleClrDelegate;
        private ProcessEventWithFeatureNotificationClrDelegate m_oProcessEventWithFeatureNotificationClrDelegate;
        private ProcessEventNotificationClrDelegate m_oProcessEventNotificationClrDelegate;

        /// <summary>
        /// Each callback receives a pointer to the notification and its priority.
        /// </summary>
        public unsafe delegate void ProcessEventNotificationClrDelegate(EventNotification* kroEventNotification, uint uiPriority);
        public unsafe delegate void ProcessEventWithFeatureNotificationClrDelegate(EventWithFeatureNotification* kroEventWithFeatureNotification, uint uiPriority);
        public unsafe delegate void ProcessNotificationBundleClrDelegate(NotificationBundle* kroNotificationBundle, uint uiPriority);

        public unsafe IObserver* propObserverToRegister
        {
            get
            {
                return (IObserver*)m_poInteropObserver;
            }
        }

        protected virtual void Dispose(bool disposeManagedCode)
        {
            if (disposeManagedCode)
            {
                ReleaseInteropObserver();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
