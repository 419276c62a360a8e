/*
 * Base class for receiving observer notifications. Its constructor builds an InteropObserverClr
 * whose three callbacks are bound to this object's virtual Process methods, and subclasses
 * override those to handle notification bundles, events with features and plain events. The native
 * pointer to register is read through propObserverToRegister, and Dispose releases the inner
 * observer.
 */
using System;

namespace CoreInterop
{
    public class InteropObserverBaseClr : IDisposable
    {
        private InteropObserverClr m_oInteropObserverClr;

        public unsafe InteropObserverBaseClr(CPString* krsDebugDisplayDetails)
        {
            // The field is null until the inner observer exists, so Dispose skips it if
            // construction throws.
            m_oInteropObserverClr = null;
            m_oInteropObserverClr = new InteropObserverClr(krsDebugDisplayDetails, new InteropObserverClr.ProcessNotificationBundleClrDelegate(ProcessNotificationBundleClr), new InteropObserverClr.ProcessEventWithFeatureNotificationClrDelegate(ProcessEventWithFeatureNotificationClr), new InteropObserverClr.ProcessEventNotificationClrDelegate(ProcessEventNotificationClr));
        }

        protected virtual void Dispose(bool disposeManagedCode)
        {
            if (disposeManagedCode)
            {
                // Dispose managed objects/resources
                if (m_oInteropObserverClr != null)
                    ((IDisposable)m_oInteropObserverClr).Dispose();
                m_oInteropObserverClr = null;
            }
        }

        /// <summary>
        /// Throws NullReferenceException once disposed, since the field is then null. KeepAlive
        /// keeps this object reachable until the pointer has been read.
        /// </summary>
        public unsafe IObserver* propObserverToRegister
        {
            get
            {
                IObserver* result = m_oInteropObserverClr.propObserverToRegister;
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// These are empty by default, so notifications are ignored unless a subclass overrides
        /// them.
        /// </summary>
        public virtual unsafe void ProcessNotificationBundleClr(NotificationBundle* kroNotificationBundle, uint uiPriority)
        {
        }

        public virtual unsafe void ProcessEventWithFeatureNotificationClr(EventWithFeatureNotification* kroEventWithFeatureNotification, uint uiPriority)
        {
        }

        public virtual unsafe void ProcessEventNotificationClr(EventNotification* kroEventNotification, uint uiPriority)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
